/*
 * Lets a user define or edit one named connection of local, network-share or FTP type as a wizard
 * page. InitializeConnectionForm fills the controls from an existing Connection or clears them for
 * a new one. The radio, checkbox and key-press handlers keep the network and FTP groups, the
 * secure-mode certificate controls and the typed characters in step. ValidateForm checks the
 * active group and stops at the first bad field. getConnection then parses the fields, encrypts
 * the secrets and writes the result into the same Connection instance, which TestConnection uses
 * to open and close an FTP session.
 */
#region Namespaces

using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Text.RegularExpressions;
using com.lorvatra.aft;
using com.lorvatra.common.files;
using com.lorvatra.common.files.ftp;
using com.lorvatra.common.files.local;
using com.lorvatra.common.files.network;
using com.lorvatra.common.forms;
using com.lorvatra.common.util;
using RentaRelLogger;

#endregion

namespace com.lorvatra.aft.ui
{
    /// <summary>
    /// Implements WizardForm; its public methods read and write the single Connection held in the
    /// connection field.
    /// </summary>
    public class ConnectionForm : System.Windows.Forms.UserControl, WizardForm
    {
        /// <summary>
        /// Public name for this page; it equals the Name that InitializeComponent gives the
        /// control.
        /// </summary>
        public static readonly string FORM_NAME = "ConnectionForm";
        private System.Windows.Forms.TextBox ConnectionNameTxt;
        private System.Windows.Forms.GroupBox NetworkConnGrp;
        private System.Windows.Forms.TextBox NetworkHostTxt;
        private System.Windows.Forms.Label NetworkHostLbl;
        private System.Windows.Forms.GroupBox FTPGrp;
        private System.Windows.Forms.ComboBox CompatibilityFlagDrp;
        private System.Windows.Forms.Label PassphraseLbl;
        private System.Windows.Forms.Label CompatibilityFlagLbl;
        private System.Windows.Forms.Button KeyFileBrowseBtn;
        private System.Windows.Forms.TextBox KeyFileTxt;
        private System.Windows.Forms.Label KeyFileLbl;
        private System.Windows.Forms.Button ClientCertBrowseBtn;
        private System.Windows.Forms.TextBox ClientCertTxt;
        private System.Windows.Forms.Label ClientCertLbl;
        private System.Windows.Forms.TextBox PasswordTxt;
        private System.Windows.Forms.Label PasswordLbl;
        private System.Windows.Forms.TextBox UserNameTxt;
        private System.Windows.Forms.Label UserLbl;
        private System.Windows.Forms.TextBox commonNameTxt;
        private System.Windows.Forms.Label CommonNameLbl;
        private System.Windows.Forms.ComboBox ConnectionModeDrp;
        private System.Windows.Forms.Label ConnectionModeLbl;
        private System.Windows.Forms.TextBox FTPPortTxt;
        private System.Windows.Forms.Label FTPPortLbl;
        private System.Windows.Forms.TextBox FTPHostTxt;
        private System.Windows.Forms.Label FTPHostLbl;
        private System.Windows.Forms.GroupBox ConnectionGrp;
        private System.Windows.Forms.RadioButton LocalRadio;
        private System.Windows.Forms.RadioButton NetworkRadio;
        private System.Windows.Forms.RadioButton FTPRadio;
        private System.Windows.Forms.Label ConnectionTypeLbl;
        private System.Windows.Forms.Label ConnNameLbl;
        private System.Windows.Forms.TextBox PassphraseTxt;

        #region Private Instance Variables

        /// <summary>
        /// The Connection being edited. getConnection overwrites its Name, Type and ConnectionInfo
        /// in place and returns this same object, and InitializeConnectionForm replaces a null with
        /// a new Connection.
        /// </summary>
        private Connection connection;

        /// <summary>
        /// Bound as the connection-mode list's DataSource when an existing connection is edited.
        /// getConnection casts the selected index straight to ConnectionMode, so the order ACTIVE,
        /// PASSIVE must follow that enum's numeric values.
        /// </summary>
        private ArrayList ConnectionModes;
        private System.Windows.Forms.OpenFileDialog CertifcateFileDialog;
        /// <summary>
        /// Same role for the compatibility list: indices 0 DATA, 1 CONTROL and 2 NONE are cast to
        /// ServerCompatibility, and a new connection starts at index 2.
        /// </summary>
        private ArrayList CompatibilityFlags;
        private System.Windows.Forms.OpenFileDialog KeyFileDialog;
        /// <summary>
        /// Connections already defined, which ValidateForm enumerates to reject a duplicate name.
        /// It is read only while the name box is enabled, which is the case only for a new
        /// connection.
        /// </summary>
        private IList Connections;

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox commandTimeOutTxt;
        private System.Windows.Forms.Label AuthLbl;
        private System.Windows.Forms.GroupBox AuthModeGrp;
        private System.Windows.Forms.RadioButton SecureRadio;
        private System.Windows.Forms.RadioButton StandardRadio;
        private string title;
        private System.Windows.Forms.LinkLabel lnkLblCertMgr;
        /// <summary>
        /// Mirrors the authentication radio buttons, because their handlers set it when they become
        /// checked. getConnection reads the radio buttons themselves, not this field.
        /// </summary>
        public AuthenticationMode authMode;
        /// <summary>
        /// Handed to FSConnectionFactory when TestConnection builds a live connection.
        /// </summary>
        public Logger logger = Logger.GetLogger("AFTLogger");
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox MaxTransferRatetxt;
        private System.Windows.Forms.Label labMaxTransferRate;
        private System.Windows.Forms.CheckBox chkRequireClientCertificate;

        #region Constructor

        /// <summary>
        /// The order matters here. The controls must exist before values are copied into them, and
        /// both lists must be filled before InitializeConnectionForm, which binds them as
        /// DataSource when theConnection is not null. Passing null starts a blank new connection.
        /// </summary>
        public ConnectionForm(Connection theConnection, IList theConnections)
        {
            InitializeComponent();
            connection = theConnection;
            Connections = theConnections;

            ConnectionModes = new ArrayList();
            CompatibilityFlags = new ArrayList();

            ConnectionModes.Add("ACTIVE");
            ConnectionModes.Add("PASSIVE");

            CompatibilityFlags.Add("DATA");
            CompatibilityFlags.Add("CONTROL");
            CompatibilityFlags.Add("NONE");

            InitializeConnectionForm();
        }

        #endregion

        #region WizardForm Interface Methods

        public void SetTitle(string theTitle)
        {
            title = theTitle;
        }

        public string GetTitle()
        {
            return title;
        }

        /// <summary>
        /// Only an FTP choice is tested; local and network choices return false and do nothing. The
        /// connection is built through getConnection, so this also rewrites the edited Connection
        /// and throws on unparsable numbers. In secure mode with client certificates required, the
        /// key is verified before Open. Errors from these calls reach the caller, and true means
        /// Open returned normally.
        /// </summary>
        public bool TestConnection()
        {
            if (FTPRadio.Checked)
            {
                FTPConnection aFTPConn = null;
                try
                {
                    // The cast throws InvalidCastException unless the factory returns an
                    // FTPConnection for the FTP-typed Connection that getConnection produced.
                    aFTPConn = (FTPConnection)FSConnectionFactory.getConnection(getConnection(), logger);

                    if (SecureRadio.Checked && chkRequireClientCertificate.Checked)
                    {
                        // The passphrase is passed in the form EncryptionUtil.encrypt returns, the
                        // same form in which getConnection stores it.
                        aFTPConn.VerifyPrivateKey(KeyFileTxt.Text, EncryptionUtil.encrypt(PassphraseTxt.Text));
                    }

                    aFTPConn.Open();
                    return true;
                }
                finally
                {
                    // Close runs whether Open succeeded or not. The empty catch discards any error
                    // from Close, including when aFTPConn is still null because getConnection or
                    // the factory threw, so the caller sees the original exception.
                    try
                    {
                        aFTPConn.Close();
                    }
                    catch
                    {
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Reads the controls into a new connection-info object. The port goes through
        /// Convert.ToInt32 and the timeout and rate through long.Parse, none of them guarded, so
        /// non-numeric text throws FormatException; ValidateForm has to pass first. The mode and
        /// compatibility indices are cast straight to their enums. The result is written into the
        /// existing connection field, and that same object is returned.
        /// </summary>
        public Connection getConnection()
        {
            string aConnectionName = ConnectionNameTxt.Text;
            // LOCAL is the fallback: if no radio button were checked, the type would stay LOCAL
            // and aConnInfo would stay null.
            ConnectionType aConnectionType = ConnectionType.LOCAL;
            ConnectionInfo aConnInfo = null;

            if (FTPRadio.Checked)
            {
                aConnectionType = ConnectionType.FTP;

                if (StandardRadio.Checked)
                {
                    // Standard mode passes null for the common name, the certificate file, the key
                    // file and the passphrase, and false for requiring a certificate, so leftover
                    // secure-mode text in those boxes is not saved.
                    aConnInfo = new FTPConnectionInfo(FTPHostTxt.Text, Convert.ToInt32(FTPPortTxt.Text), UserNameTxt.Text,
                                                      EncryptionUtil.encrypt(PasswordTxt.Text),
                                                      (ConnectionMode)ConnectionModeDrp.SelectedIndex,
                                                      AuthenticationMode.STANDARD, null, false, null, null, null,
                                                      (ServerCompatibility)CompatibilityFlagDrp.SelectedIndex,
                                                      long.Parse(commandTimeOutTxt.Text),
                                                      long.Parse(MaxTransferRatetxt.Text),
                                                      false);
                                                        
                }
                else
                {
                    // These stay empty unless client certificates are required. With the checkbox
                    // cleared, only the server common name is kept from the certificate-related
                    // boxes.
                    string aClientCert = string.Empty;
                    string aKeyFile = string.Empty;
                    string anEncryptedPassPhrase = string.Empty;

                    if (chkRequireClientCertificate.Checked)
                    {
                        aClientCert = ClientCertTxt.Text;
                        aKeyFile = KeyFileTxt.Text;
                        // The passphrase, like the password, is stored in the form
                        // EncryptionUtil.encrypt returns.
                        anEncryptedPassPhrase = EncryptionUtil.encrypt(PassphraseTxt.Text);
                    }

                    aConnInfo = new FTPConnectionInfo(FTPHostTxt.Text, Convert.ToInt32(FTPPortTxt.Text), UserNameTxt.Text,
                                                      EncryptionUtil.encrypt(PasswordTxt.Text),
                                                      (ConnectionMode)ConnectionModeDrp.SelectedIndex,
                                                      AuthenticationMode.SECURE, commonNameTxt.Text,
                                                      chkRequireClientCertificate.Checked,
                                                      aClientCert,
                                                      aKeyFile,
                                                      anEncryptedPassPhrase,
                                                      (ServerCompatibility)CompatibilityFlagDrp.SelectedIndex,
                                                      long.Parse(commandTimeOutTxt.Text),
                                                      long.Parse(MaxTransferRatetxt.Text),
                                                      false);
                }
            }
            else if (NetworkRadio.Checked)
            {
                aConnectionType = ConnectionType.NETWORK;
                // Network and local infos take no credentials, and the host is passed as typed,
                // without trimming.
                aConnInfo = new NetworkConnectionInfo(NetworkHostTxt.Text, false);
            }
            else if (LocalRadio.Checked)
            {
                aConnectionType = ConnectionType.LOCAL;
                aConnInfo = new LocalConnectionInfo(false);
            }

            // Because the shared instance is changed in place, anyone holding the Connection given
            // to the constructor or to SetConnection sees these values, even after a call from
            // TestConnection alone.
            connection.Name = aConnectionName;
            connection.Type = aConnectionType;
            connection.ConnectionInfo = aConnInfo;

            return connection;
        }

        #endregion

        #region Windows Designer generated code

        /// <summary>
        /// Initialize the component.
        /// </summary>
        private void InitializeComponent()
        {
            ConnectionNameTxt = new System.Windows.Forms.TextBox();
            NetworkConnGrp = new System.Windows.Forms.GroupBox();
            NetworkHostTxt = new System.Windows.Forms.TextBox();
            NetworkHostLbl = new System.Windows.Forms.Label();
            FTPGrp = new System.Windows.Forms.GroupBox();
            this.chkRequireClientCertificate = new System.Windows.Forms.CheckBox();
            label2 = new System.Windows.Forms.Label();
            this.MaxTransferRatetxt = new System.Windows.Forms.TextBox();
            this.labMaxTransferRate = new System.Windows.Forms.Label();
            this.lnkLblCertMgr = new System.Windows.Forms.LinkLabel();
            AuthLbl = new System.Windows.Forms.Label();
            AuthModeGrp = new System.Windows.Forms.GroupBox();
            SecureRadio = new System.Windows.Forms.RadioButton();
            StandardRadio = new System.Windows.Forms.RadioButton();
            commandTimeOutTxt = new System.Windows.Forms.TextBox();
            label1 = new System.Windows.Forms.Label();
            CompatibilityFlagDrp = new System.Windows.Forms.ComboBox();
            PassphraseLbl = new System.Windows.Forms.Label();
            PassphraseTxt = new System.Windows.Forms.TextBox();
            CompatibilityFlagLbl = new System.Windows.Forms.Label();
            KeyFileBrowseBtn = new System.Windows.Forms.Button();
            KeyFileTxt = new System.Windows.Forms.TextBox();
            KeyFileLbl = new System.Windows.Forms.Label();
            ClientCertBrowseBtn = new System.Windows.Forms.Button();
            ClientCertTxt = new System.Windows.Forms.TextBox();
            ClientCertLbl = new System.Windows.Forms.Label();
            PasswordTxt = new System.Windows.Forms.TextBox();
            PasswordLbl = new System.Windows.Forms.Label();
            UserNameTxt = new System.Windows.Forms.TextBox();
            UserLbl = new System.Windows.Forms.Label();
            ConnectionModeDrp = new System.Windows.Forms.ComboBox();
            ConnectionModeLbl = new System.Windows.Forms.Label();
            FTPPortTxt = new System.Windows.Forms.TextBox();
            FTPPortLbl = new System.Windows.Forms.Label();
            FTPHostTxt = new System.Windows.Forms.TextBox();
            FTPHostLbl = new System.Windows.Forms.Label();
            CommonNameLbl = new System.Windows.Forms.Label();
            commonNameTxt = new System.Windows.Forms.TextBox();
            ConnectionGrp = new System.Windows.Forms.GroupBox();
            LocalRadio = new System.Windows.Forms.RadioButton();
            NetworkRadio = new System.Windows.Forms.RadioButton();
            FTPRadio = new System.Windows.Forms.RadioButton();
            ConnectionTypeLbl = new System.Windows.Forms.Label();
            ConnNameLbl = new System.Windows.Forms.Label();
            CertifcateFileDialog = new System.Windows.Forms.OpenFileDialog();
            KeyFileDialog = new System.Windows.Forms.OpenFileDialog();
            NetworkConnGrp.SuspendLayout();
            FTPGrp.SuspendLayout();
            AuthModeGrp.SuspendLayout();
            ConnectionGrp.SuspendLayout();
            this.SuspendLayout();
            // 
            // ConnectionNameTxt
            // 
            ConnectionNameTxt.Location = new System.Drawing.Point(138, 8);
            ConnectionNameTxt.Name = "ConnectionNameTxt";
            ConnectionNameTxt.Size = new System.Drawing.Size(128, 20);
            ConnectionNameTxt.TabIndex = 1;
            // 
            // NetworkConnGrp
            // 
            NetworkConnGrp.Controls.Add(NetworkHostTxt);
            NetworkConnGrp.Controls.Add(NetworkHostLbl);
            NetworkConnGrp.Location = new System.Drawing.Point(16, 85);
            NetworkConnGrp.Name = "NetworkConnGrp";
            NetworkConnGrp.Size = new System.Drawing.Size(304, 48);
            NetworkConnGrp.TabIndex = 3;
            NetworkConnGrp.TabStop = false;
            NetworkConnGrp.Text = "Network Connection";
            // 
            // NetworkHostTxt
            // 
            NetworkHostTxt.Location = new System.Drawing.Point(124, 16);
            NetworkHostTxt.Name = "NetworkHostTxt";
            NetworkHostTxt.Size = new System.Drawing.Size(128, 20);
            NetworkHostTxt.TabIndex = 1;
            this.NetworkHostTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.validateHost_KeyPress);
            // 
            // NetworkHostLbl
            // 
            NetworkHostLbl.Location = new System.Drawing.Point(16, 16);
            NetworkHostLbl.Name = "NetworkHostLbl";
            NetworkHostLbl.Size = new System.Drawing.Size(80, 20);
            NetworkHostLbl.TabIndex = 0;
            NetworkHostLbl.Text = "&Host";
            NetworkHostLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FTPGrp
            // 
            FTPGrp.Controls.Add(this.chkRequireClientCertificate);
            FTPGrp.Controls.Add(label2);
            FTPGrp.Controls.Add(this.MaxTransferRatetxt);
            FTPGrp.Controls.Add(this.labMaxTransferRate);
            FTPGrp.Controls.Add(this.lnkLblCertMgr);
            FTPGrp.Controls.Add(AuthLbl);
            FTPGrp.Controls.Add(AuthModeGrp);
            FTPGrp.Controls.Add(commandTimeOutTxt);
            FTPGrp.Controls.Add(label1);
            FTPGrp.Controls.Add(CompatibilityFlagDrp);
            FTPGrp.Controls.Add(PassphraseLbl);
            FTPGrp.Controls.Add(PassphraseTxt);
            FTPGrp.Controls.Add(CompatibilityFlagLbl);
            FTPGrp.Controls.Add(KeyFileBrowseBtn);
            FTPGrp.Controls.Add(KeyFileTxt);
            FTPGrp.Controls.Add(KeyFileLbl);
            FTPGrp.Controls.Add(ClientCertBrowseBtn);
            FTPGrp.Controls.Add(ClientCertTxt);
            FTPGrp.Controls.Add(ClientCertLbl);
            FTPGrp.Controls.Add(PasswordTxt);
            FTPGrp.Controls.Add(PasswordLbl);
            FTPGrp.Controls.Add(UserNameTxt);
            FTPGrp.Controls.Add(UserLbl);
            FTPGrp.Controls.Add(ConnectionModeDrp);
            FTPGrp.Controls.Add(ConnectionModeLbl);
            FTPGrp.Controls.Add(FTPPortTxt);
            FTPGrp.Controls.Add(FTPPortLbl);
            FTPGrp.Controls.Add(FTPHostTxt);
            FTPGrp.Controls.Add(FTPHostLbl);
            FTPGrp.Controls.Add(CommonNameLbl);
            FTPGrp.Controls.Add(commonNameTxt);
            FTPGrp.Location = new System.Drawing.Point(16, 139);
            FTPGrp.Name = "FTPGrp";
            FTPGrp.Size = new System.Drawing.Size(536, 301);
            FTPGrp.TabIndex = 4;
            FTPGrp.TabStop = false;
            FTPGrp.Text = "FTP Connection";
            this.FTPGrp.EnabledChanged += new System.EventHandler(this.FTPGrp_EnabledChanged);
            // 
            // chkRequireClientCertificate
            // 
            this.chkRequireClientCertificate.AutoSize = true;
            this.chkRequireClientCertificate.Checked = true;
            this.chkRequireClientCertificate.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkRequireClientCertificate.Enabled = false;
            this.chkRequireClientCertificate.Location = new System.Drawing.Point(20, 165);
            this.chkRequireClientCertificate.Name = "chkRequireClientCertificate";
            this.chkRequireClientCertificate.Size = new System.Drawing.Size(227, 17);
            this.chkRequireClientCertificate.TabIndex = 30;
            this.chkRequireClientCertificate.Text = "Require certificates from connected clients";
            this.chkRequireClientCertificate.UseVisualStyleBackColor = true;
            this.chkRequireClientCertificate.CheckedChanged += new System.EventHandler(this.chkRequireClientCertificate_CheckedChanged);
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(250, 107);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(31, 13);
            label2.TabIndex = 14;
            label2.Text = "KB/s";
            // 
            // MaxTransferRatetxt
            // 
            this.MaxTransferRatetxt.Location = new System.Drawing.Point(124, 104);
            this.MaxTransferRatetxt.MaxLength = 12;
            this.MaxTransferRatetxt.Name = "MaxTransferRatetxt";
            this.MaxTransferRatetxt.Size = new System.Drawing.Size(120, 20);
            this.MaxTransferRatetxt.TabIndex = 13;
            this.MaxTransferRatetxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MaxTransferRatetxt_KeyPress);
            // 
            // labMaxTransferRate
            // 
            this.labMaxTransferRate.AutoSize = true;
            this.labMaxTransferRate.Location = new System.Drawing.Point(16, 107);
            this.labMaxTransferRate.Name = "labMaxTransferRate";
            this.labMaxTransferRate.Size = new System.Drawing.Size(89, 13);
            this.labMaxTransferRate.TabIndex = 12;
            this.labMaxTransferRate.Text = "MaxTransferRate";
            // 
            // lnkLblCertMgr
            // 
            this.lnkLblCertMgr.ActiveLinkColor = System.Drawing.Color.Blue;
            this.lnkLblCertMgr.AllowDrop = true;
            this.lnkLblCertMgr.Enabled = false;
            this.lnkLblCertMgr.Location = new System.Drawing.Point(424, 131);
            this.lnkLblCertMgr.Name = "lnkLblCertMgr";
            this.lnkLblCertMgr.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lnkLblCertMgr.Size = new System.Drawing.Size(103, 23);
            this.lnkLblCertMgr.TabIndex = 17;
            this.lnkLblCertMgr.TabStop = true;
            this.lnkLblCertMgr.Text = "Certificate Manager";
            this.lnkLblCertMgr.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lnkLblCertMgr.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkLblCertMgr_LinkClicked);
            // 
            // AuthLbl
            // 
            AuthLbl.Location = new System.Drawing.Point(16, 135);
            AuthLbl.Name = "AuthLbl";
            AuthLbl.Size = new System.Drawing.Size(108, 20);
            AuthLbl.TabIndex = 15;
            AuthLbl.Text = "Authentication Mode";
            AuthLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // AuthModeGrp
            // 
            AuthModeGrp.Controls.Add(SecureRadio);
            AuthModeGrp.Controls.Add(StandardRadio);
            AuthModeGrp.Location = new System.Drawing.Point(124, 126);
            AuthModeGrp.Name = "AuthModeGrp";
            AuthModeGrp.Size = new System.Drawing.Size(272, 31);
            AuthModeGrp.TabIndex = 16;
            AuthModeGrp.TabStop = false;
            // 
            // SecureRadio
            // 
            SecureRadio.Location = new System.Drawing.Point(146, 8);
            SecureRadio.Name = "SecureRadio";
            SecureRadio.Size = new System.Drawing.Size(104, 19);
            SecureRadio.TabIndex = 1;
            SecureRadio.Text = "S&ecure";
            SecureRadio.CheckedChanged += new System.EventHandler(this.SecureRadio_CheckedChanged);
            // 
            // StandardRadio
            // 
            StandardRadio.Checked = true;
            StandardRadio.Location = new System.Drawing.Point(22, 9);
            StandardRadio.Name = "StandardRadio";
            StandardRadio.Size = new System.Drawing.Size(104, 19);
            StandardRadio.TabIndex = 0;
            StandardRadio.TabStop = true;
            StandardRadio.Text = "S&tandard";
            StandardRadio.CheckedChanged += new System.EventHandler(this.StandardRadio_CheckedChanged);
            // 
            // commandTimeOutTxt
            // 
            commandTimeOutTxt.Location = new System.Drawing.Point(405, 71);
            commandTimeOutTxt.MaxLength = 20;
            commandTimeOutTxt.Name = "commandTimeOutTxt";
            commandTimeOutTxt.Size = new System.Drawing.Size(120, 20);
            commandTimeOutTxt.TabIndex = 11;
            commandTimeOutTxt.Text = "60000";
            commandTimeOutTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.commandTimeOutTxt_KeyPress);
            // 
            // label1
            // 
            label1.Location = new System.Drawing.Point(282, 71);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(136, 20);
            label1.TabIndex = 10;
            label1.Text = "Command Time Out (ms)";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CompatibilityFlagDrp
            // 
            CompatibilityFlagDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            CompatibilityFlagDrp.Enabled = false;
            CompatibilityFlagDrp.Items.AddRange(new object[] {
            "DATA",
            "CONTROL",
            "NONE"});
            CompatibilityFlagDrp.Location = new System.Drawing.Point(124, 272);
            CompatibilityFlagDrp.Name = "CompatibilityFlagDrp";
            CompatibilityFlagDrp.Size = new System.Drawing.Size(120, 21);
            CompatibilityFlagDrp.TabIndex = 27;
            // 
            // PassphraseLbl
            // 
            PassphraseLbl.Enabled = false;
            PassphraseLbl.Location = new System.Drawing.Point(16, 241);
            PassphraseLbl.Name = "PassphraseLbl";
            PassphraseLbl.Size = new System.Drawing.Size(100, 20);
            PassphraseLbl.TabIndex = 24;
            PassphraseLbl.Text = "Passph&rase";
            PassphraseLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PassphraseTxt
            // 
            PassphraseTxt.Enabled = false;
            PassphraseTxt.Location = new System.Drawing.Point(124, 241);
            PassphraseTxt.Name = "PassphraseTxt";
            PassphraseTxt.PasswordChar = '*';
            PassphraseTxt.Size = new System.Drawing.Size(120, 20);
            PassphraseTxt.TabIndex = 25;
            // 
            // CompatibilityFlagLbl
            // 
            CompatibilityFlagLbl.Enabled = false;
            CompatibilityFlagLbl.Location = new System.Drawing.Point(16, 273);
            CompatibilityFlagLbl.Name = "CompatibilityFlagLbl";
            CompatibilityFlagLbl.Size = new System.Drawing.Size(96, 20);
            CompatibilityFlagLbl.TabIndex = 26;
            CompatibilityFlagLbl.Text = "Compatibility Fla&g";
            CompatibilityFlagLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // KeyFileBrowseBtn
            // 
            KeyFileBrowseBtn.Enabled = false;
            KeyFileBrowseBtn.Location = new System.Drawing.Point(435, 214);
            KeyFileBrowseBtn.Name = "KeyFileBrowseBtn";
            KeyFileBrowseBtn.Size = new System.Drawing.Size(24, 24);
            KeyFileBrowseBtn.TabIndex = 23;
            KeyFileBrowseBtn.Text = "...";
            KeyFileBrowseBtn.Click += new System.EventHandler(this.KeyFileBrowseBtn_Click);
            // 
            // KeyFileTxt
            // 
            KeyFileTxt.Enabled = false;
            KeyFileTxt.Location = new System.Drawing.Point(124, 215);
            KeyFileTxt.Name = "KeyFileTxt";
            KeyFileTxt.Size = new System.Drawing.Size(296, 20);
            KeyFileTxt.TabIndex = 22;
            KeyFileTxt.TabStop = false;
            // 
            // KeyFileLbl
            // 
            KeyFileLbl.Enabled = false;
            KeyFileLbl.Location = new System.Drawing.Point(16, 213);
            KeyFileLbl.Name = "KeyFileLbl";
            KeyFileLbl.Size = new System.Drawing.Size(100, 20);
            KeyFileLbl.TabIndex = 21;
            KeyFileLbl.Text = "Private &Key File";
            KeyFileLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ClientCertBrowseBtn
            // 
            ClientCertBrowseBtn.Enabled = false;
            ClientCertBrowseBtn.Location = new System.Drawing.Point(435, 186);
            ClientCertBrowseBtn.Name = "ClientCertBrowseBtn";
            ClientCertBrowseBtn.Size = new System.Drawing.Size(24, 24);
            ClientCertBrowseBtn.TabIndex = 20;
            ClientCertBrowseBtn.Text = "...";
            ClientCertBrowseBtn.Click += new System.EventHandler(this.ClientCertBrowseBtn_Click);
            // 
            // ClientCertTxt
            // 
            ClientCertTxt.Enabled = false;
            ClientCertTxt.Location = new System.Drawing.Point(124, 188);
            ClientCertTxt.Name = "ClientCertTxt";
            ClientCertTxt.Size = new System.Drawing.Size(296, 20);
            ClientCertTxt.TabIndex = 19;
            ClientCertTxt.TabStop = false;
            // 
            // ClientCertLbl
            // 
            ClientCertLbl.Enabled = false;
            ClientCertLbl.Location = new System.Drawing.Point(16, 188);
            ClientCertLbl.Name = "ClientCertLbl";
            ClientCertLbl.Size = new System.Drawing.Size(100, 20);
            ClientCertLbl.TabIndex = 18;
            ClientCertLbl.Text = "Cl&ient Certificate";
            ClientCertLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PasswordTxt
            // 
            PasswordTxt.Location = new System.Drawing.Point(405, 43);
            PasswordTxt.Name = "PasswordTxt";
            PasswordTxt.PasswordChar = '*';
            PasswordTxt.Size = new System.Drawing.Size(120, 20);
            PasswordTxt.TabIndex = 7;
            // 
            // PasswordLbl
            // 
            PasswordLbl.Location = new System.Drawing.Point(282, 43);
            PasswordLbl.Name = "PasswordLbl";
            PasswordLbl.Size = new System.Drawing.Size(100, 20);
            PasswordLbl.TabIndex = 6;
            PasswordLbl.Text = "Pass&word";
            PasswordLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UserNameTxt
            // 
            UserNameTxt.Location = new System.Drawing.Point(124, 43);
            UserNameTxt.Name = "UserNameTxt";
            UserNameTxt.Size = new System.Drawing.Size(120, 20);
            UserNameTxt.TabIndex = 5;
            // 
            // UserLbl
            // 
            UserLbl.Location = new System.Drawing.Point(16, 43);
            UserLbl.Name = "UserLbl";
            UserLbl.Size = new System.Drawing.Size(100, 20);
            UserLbl.TabIndex = 4;
            UserLbl.Text = "&User Name";
            UserLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ConnectionModeDrp
            // 
            ConnectionModeDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            ConnectionModeDrp.Items.AddRange(new object[] {
            "ACTIVE",
            "PASSIVE"});
            ConnectionModeDrp.Location = new System.Drawing.Point(124, 70);
            ConnectionModeDrp.Name = "ConnectionModeDrp";
            ConnectionModeDrp.Size = new System.Drawing.Size(120, 21);
            ConnectionModeDrp.TabIndex = 9;
            // 
            // ConnectionModeLbl
            // 
            ConnectionModeLbl.Location = new System.Drawing.Point(16, 71);
            ConnectionModeLbl.Name = "ConnectionModeLbl";
            ConnectionModeLbl.Size = new System.Drawing.Size(104, 20);
            ConnectionModeLbl.TabIndex = 8;
            ConnectionModeLbl.Text = "Connection &Mode";
            ConnectionModeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FTPPortTxt
            // 
            FTPPortTxt.Location = new System.Drawing.Point(405, 16);
            FTPPortTxt.Name = "FTPPortTxt";
            FTPPortTxt.Size = new System.Drawing.Size(120, 20);
            FTPPortTxt.TabIndex = 3;
            // 
            // FTPPortLbl
            // 
            FTPPortLbl.Location = new System.Drawing.Point(282, 16);
            FTPPortLbl.Name = "FTPPortLbl";
            FTPPortLbl.Size = new System.Drawing.Size(120, 20);
            FTPPortLbl.TabIndex = 2;
            FTPPortLbl.Text = "&Server Control Port";
            FTPPortLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FTPHostTxt
            // 
            FTPHostTxt.Location = new System.Drawing.Point(124, 16);
            FTPHostTxt.Name = "FTPHostTxt";
            FTPHostTxt.Size = new System.Drawing.Size(120, 20);
            FTPHostTxt.TabIndex = 1;
            this.FTPHostTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.validateHost_KeyPress);
            // 
            // FTPHostLbl
            // 
            FTPHostLbl.Location = new System.Drawing.Point(16, 16);
            FTPHostLbl.Name = "FTPHostLbl";
            FTPHostLbl.Size = new System.Drawing.Size(56, 20);
            FTPHostLbl.TabIndex = 0;
            FTPHostLbl.Text = "&Host";
            FTPHostLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CommonNameLbl
            // 
            CommonNameLbl.Enabled = false;
            CommonNameLbl.Location = new System.Drawing.Point(285, 273);
            CommonNameLbl.Name = "CommonNameLbl";
            CommonNameLbl.Size = new System.Drawing.Size(120, 20);
            CommonNameLbl.TabIndex = 28;
            CommonNameLbl.Text = "Server C&ommon Name";
            CommonNameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // commonNameTxt
            // 
            commonNameTxt.Enabled = false;
            commonNameTxt.Location = new System.Drawing.Point(405, 273);
            commonNameTxt.Name = "commonNameTxt";
            commonNameTxt.Size = new System.Drawing.Size(120, 20);
            commonNameTxt.TabIndex = 29;
            // 
            // ConnectionGrp
            // 
            ConnectionGrp.Controls.Add(LocalRadio);
            ConnectionGrp.Controls.Add(NetworkRadio);
            ConnectionGrp.Controls.Add(FTPRadio);
            ConnectionGrp.Location = new System.Drawing.Point(16, 33);
            ConnectionGrp.Name = "ConnectionGrp";
            ConnectionGrp.Size = new System.Drawing.Size(304, 48);
            ConnectionGrp.TabIndex = 2;
            ConnectionGrp.TabStop = false;
            ConnectionGrp.Text = "Connection Type";
            // 
            // LocalRadio
            // 
            LocalRadio.Checked = true;
            LocalRadio.Location = new System.Drawing.Point(212, 16);
            LocalRadio.Name = "LocalRadio";
            LocalRadio.Size = new System.Drawing.Size(64, 20);
            LocalRadio.TabIndex = 2;
            LocalRadio.TabStop = true;
            LocalRadio.Text = " &LOCAL";
            LocalRadio.CheckedChanged += new System.EventHandler(this.LocalRadio_CheckedChanged);
            // 
            // NetworkRadio
            // 
            NetworkRadio.Location = new System.Drawing.Point(100, 16);
            NetworkRadio.Name = "NetworkRadio";
            NetworkRadio.Size = new System.Drawing.Size(96, 20);
            NetworkRadio.TabIndex = 1;
            NetworkRadio.Text = " &NETWORK";
            NetworkRadio.CheckedChanged += new System.EventHandler(this.NetworkRadio_CheckedChanged);
            // 
            // FTPRadio
            // 
            FTPRadio.Location = new System.Drawing.Point(20, 17);
            FTPRadio.Name = "FTPRadio";
            FTPRadio.Size = new System.Drawing.Size(56, 20);
            FTPRadio.TabIndex = 0;
            FTPRadio.Text = " FT&P";
            FTPRadio.CheckedChanged += new System.EventHandler(this.FTPRadio_CheckedChanged);
            // 
            // ConnectionTypeLbl
            // 
            ConnectionTypeLbl.Location = new System.Drawing.Point(440, 56);
            ConnectionTypeLbl.Name = "ConnectionTypeLbl";
            ConnectionTypeLbl.Size = new System.Drawing.Size(112, 20);
            ConnectionTypeLbl.TabIndex = 0;
            ConnectionTypeLbl.Text = "Connection Type";
            ConnectionTypeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            ConnectionTypeLbl.Visible = false;
            // 
            // ConnNameLbl
            // 
            ConnNameLbl.Location = new System.Drawing.Point(17, 7);
            ConnNameLbl.Name = "ConnNameLbl";
            ConnNameLbl.Size = new System.Drawing.Size(104, 20);
            ConnNameLbl.TabIndex = 0;
            ConnNameLbl.Text = "Connection N&ame";
            ConnNameLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // CertifcateFileDialog
            // 
            CertifcateFileDialog.DefaultExt = "crt";
            CertifcateFileDialog.Filter = "CRT Files (*.crt)|*.crt|PEM Files (*.pem)|*.pem|CER Files(*.cer)|*.cer";
            // 
            // KeyFileDialog
            // 
            KeyFileDialog.DefaultExt = "pvk";
            KeyFileDialog.Filter = "PVK Files (*.pvk)|*.pvk";
            // 
            // ConnectionForm
            // 
            this.Controls.Add(ConnectionNameTxt);
            this.Controls.Add(NetworkConnGrp);
            this.Controls.Add(FTPGrp);
            this.Controls.Add(ConnectionGrp);
            this.Controls.Add(ConnectionTypeLbl);
            this.Controls.Add(ConnNameLbl);
            this.Name = "ConnectionForm";
            this.Size = new System.Drawing.Size(568, 448);
            NetworkConnGrp.ResumeLayout(false);
            NetworkConnGrp.PerformLayout();
            FTPGrp.ResumeLayout(false);
            FTPGrp.PerformLayout();
            AuthModeGrp.ResumeLayout(false);
            ConnectionGrp.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Validation Rules

        /// <summary>
        /// The checks run in a fixed order and stop at the first failure, which shows an error box,
        /// moves focus to that field and returns false. Which block runs depends on which group is
        /// enabled, and the radio handlers keep that in step with the radio buttons. The
        /// duplicate-name check runs last, in every mode.
        /// </summary>
        public bool ValidateForm()
        {
            // Whitespace-only names count as empty.
            if (ConnectionNameTxt.Text.Trim().Equals(string.Empty) == true)
            {
                System.Windows.Forms.MessageBox.Show("Please enter a valid Connection name", "Error",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);
                ConnectionNameTxt.Focus();
                return false;
            }

            if (FTPGrp.Enabled == true)
            {
                try
                {
                    // This first test only requires the port to parse as an integer, and it runs
                    // before the host test. An empty port fails here with FormatException, so the
                    // later emptiness test is reached only with numeric text.
                    Convert.ToInt32(FTPPortTxt.Text.Trim());
                }
                catch (FormatException)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid Server control port number", "Error",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    FTPPortTxt.Focus();
                    return false;
                }

                if (FTPHostTxt.Text.Trim().Equals(string.Empty) == true)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid Host", "Error",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    FTPHostTxt.Focus();
                    return false;
                }

                // ValidateHost shows its own message, so here only the focus is moved.
                bool isValidHost = ValidateHost(FTPHostTxt.Text);
                if (!isValidHost)
                {
                    FTPHostTxt.Focus();
                    return isValidHost;
                }

                // After the numeric test above, this in effect rejects a port of zero: "0" and
                // "000" both parse to 0 and stop here.
                if (FTPPortTxt.Text.Trim().Equals(string.Empty) == true || Convert.ToInt32(FTPPortTxt.Text) == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid Server control port.", "Error",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    FTPPortTxt.Focus();
                    return false;
                }

                if (UserNameTxt.Text.Trim().Equals(string.Empty) == true)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid User Name.", "Error",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    UserNameTxt.Focus();
                    return false;
                }

                // The password is trimmed only for this test; getConnection encrypts the untrimmed
                // text.
                if (PasswordTxt.Text.Trim().Equals(string.Empty) == true)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid Password.", "Error",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    PasswordTxt.Focus();
                    return false;
                }

                try
                {
                    Convert.ToInt64(commandTimeOutTxt.Text.Trim());
                }
                catch (FormatException)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid command timeout in milliseconds", "Error",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    commandTimeOutTxt.Focus();
                    return false;
                }
                try
                {
                 // Parsing as Int32 is stricter than the long.Parse in getConnection, so any value
                 // accepted here also parses there. An empty box fails with FormatException.
                 Convert.ToInt32(MaxTransferRatetxt.Text.Trim());
                }
                catch (FormatException)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid Max Transfer Rate in kilo bytes per Sec", "Error",
                                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    MaxTransferRatetxt.Focus();
                    return false;
                }
                // Secure mode needs either the client credentials or, when certificates are not
                // required, a server common name. The branches exclude each other, so with the
                // checkbox set the common name is not checked.
                if (SecureRadio.Checked == true)
                {
                    if (chkRequireClientCertificate.Checked)
                    {
                        if (ClientCertTxt.Text.Trim().Equals(string.Empty))
                        {
                            System.Windows.Forms.MessageBox.Show("Please select a valid Client certificate file.", "Error",
                                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                            ClientCertTxt.Focus();
                            return false;
                        }
                        // Existence is tested on the trimmed path, while getConnection stores the
                        // box text untrimmed.
                        if (!File.Exists(ClientCertTxt.Text.Trim()))
                        {
                            System.Windows.Forms.MessageBox.Show("Client Certificate File Not Found :" + ClientCertTxt.Text.Trim(), "Error",
                                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                            ClientCertTxt.Focus();
                            return false;
                        }
                        if (KeyFileTxt.Text.Trim().Equals(string.Empty) == true)
                        {
                            System.Windows.Forms.MessageBox.Show("Please enter a valid Key file.", "Error",
                                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                            KeyFileTxt.Focus();
                            return false;
                        }

                        if (!File.Exists(KeyFileTxt.Text.Trim()))
                        {
                            System.Windows.Forms.MessageBox.Show("Private Key File Not Found :" + KeyFileTxt.Text.Trim(), "Error",
                                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                            KeyFileTxt.Focus();
                            return false;
                        }
                        if (PassphraseTxt.Text.Trim().Equals(string.Empty) == true)
                        {
                            System.Windows.Forms.MessageBox.Show("Please enter a valid Passphrase.", "Error",
                                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                            PassphraseTxt.Focus();
                            return false;
                        }
                    }
                    else
                    {
                        if (commonNameTxt.Text.Trim().Equals(string.Empty) == true)
                        {
                            System.Windows.Forms.MessageBox.Show("Please enter a valid Server common name.", "Error",
                                                                 System.Windows.Forms.MessageBoxButtons.OK,
                                                                 System.Windows.Forms.MessageBoxIcon.Error);
                            commonNameTxt.Focus();
                            return false;
                        }
                    }
                }
            }
            else if (NetworkConnGrp.Enabled == true)
            {
                if (NetworkHostTxt.Text.Trim().Equals(string.Empty) == true)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid Network host.", "Error",
                                                         System.Windows.Forms.MessageBoxButtons.OK,
                                                         System.Windows.Forms.MessageBoxIcon.Error);
                    NetworkHostTxt.Focus();
                    return false;
                }
                // Rejects a backslash after the second character. "\\server" has its last
                // backslash at index 1 and passes, while "\\server\share" has one at index 8 and
                // is refused. Typed backslashes are already blocked by validateHost_KeyPress, so
                // this catches pasted text.
                if(NetworkHostTxt.Text.Trim().LastIndexOf(@"\") > 1)
                {
                    System.Windows.Forms.MessageBox.Show("Please enter a valid Network host.", "Error",
                                                      System.Windows.Forms.MessageBoxButtons.OK,
                                                      System.Windows.Forms.MessageBoxIcon.Error);
                    NetworkHostTxt.Focus();
                    return false;
                }
                bool isValidHost = ValidateHost(NetworkHostTxt.Text);
                if (!isValidHost)
                {
                    NetworkHostTxt.Focus();
                    return isValidHost;
                }
            }

            // The name box is disabled when an existing connection is loaded, so only new names
            // get this test, and Connections must then be non-null. The match ignores case and
            // trims the entry but not the stored names: with "Backup" stored, " backup " is
            // refused.
            if (ConnectionNameTxt.Enabled == true)
            {
                IEnumerator anIE = Connections.GetEnumerator();
                while (anIE.MoveNext())
                {
                    if (((Connection)anIE.Current).Name.ToLower().Equals(ConnectionNameTxt.Text.Trim().ToLower()) == true)
                    {
                        System.Windows.Forms.MessageBox.Show("The specified connection name already exists.  Please specify a unique connection name.", "Error",
                                                             System.Windows.Forms.MessageBoxButtons.OK,
                                                             System.Windows.Forms.MessageBoxIcon.Error);
                        ConnectionNameTxt.Focus();
                        return false;
                    }
                }
            }


            return true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Reports whether every box of the active group is filled, without trimming and without
        /// messages. For FTP it demands all the secure-mode boxes too, whatever authentication mode
        /// is chosen, while the network case needs only the host.
        /// </summary>
        private bool validateRadios()
        {
            if (FTPGrp.Enabled == true)
            {
                if (FTPHostTxt.Text.Equals(string.Empty) == true ||
                    FTPPortTxt.Text.Equals(string.Empty) == true ||
                    UserNameTxt.Text.Equals(string.Empty) == true ||
                    PasswordTxt.Text.Equals(string.Empty) == true ||
                    commonNameTxt.Text.Equals(string.Empty) == true ||
                    ClientCertTxt.Text.Equals(string.Empty) == true ||
                    KeyFileTxt.Text.Equals(string.Empty) == true ||
                    PassphraseTxt.Text.Equals(string.Empty) == true || 
                    commandTimeOutTxt.Text.Equals(string.Empty) == true)
                {
                    return false;
                }
            }
            else if (NetworkConnGrp.Enabled == true && NetworkHostTxt.Text.Equals(string.Empty) == true)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the controls from the connection field or, if it is null, creates a new Connection
        /// and clears every box. Setting radio buttons here fires their CheckedChanged handlers;
        /// this method relies on them and in places overrides what they set.
        /// </summary>
        private void InitializeConnectionForm()
        {
            if (connection != null)
            {
                // Bound only on the edit path. A new connection keeps the items listed in
                // InitializeComponent, which hold the same strings in the same order.
                ConnectionModeDrp.DataSource = ConnectionModes;
                CompatibilityFlagDrp.DataSource = CompatibilityFlags;

                ConnectionNameTxt.Text = connection.Name;
                // Locking the name on edit also turns off the duplicate-name check in
                // ValidateForm.
                ConnectionNameTxt.Enabled = false;

                if (connection.Type == ConnectionType.FTP)
                {
                    // Checking FTPRadio runs FTPRadio_CheckedChanged, which may put the default
                    // port, timeout and rate into empty boxes; the stored values assigned below
                    // overwrite them.
                    FTPRadio.Checked = true;
                    FTPGrp.Enabled = true;
                    NetworkConnGrp.Enabled = false;
                    FTPHostTxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).host;
                    FTPPortTxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).ServerControlPort.ToString();
                    commandTimeOutTxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).CommandTimeOut.ToString();
                    UserNameTxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).Username;
                    PasswordTxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).Password;
                    // FindString matches the start of an item, ignoring case, against the enum's
                    // name, so each enum name must begin its list entry. No match gives -1, which
                    // clears the selection.
                    CompatibilityFlagDrp.SelectedIndex = CompatibilityFlagDrp.FindString(Convert.ToString(((FTPConnectionInfo)connection.ConnectionInfo).ServerCompatibility));
                    ConnectionModeDrp.SelectedIndex = ConnectionModeDrp.FindString(Convert.ToString(((FTPConnectionInfo)connection.ConnectionInfo).ConnectionMode));
                    MaxTransferRatetxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).MaxTransferRate.ToString();
                    if (((FTPConnectionInfo)connection.ConnectionInfo).AuthMode == AuthenticationMode.STANDARD)
                    {
                        StandardRadio.Checked = true;
                    }
                    else if (((FTPConnectionInfo)connection.ConnectionInfo).AuthMode == AuthenticationMode.SECURE)
                    {
                        // Checking SecureRadio runs its handler, which forces the
                        // require-certificate box on. The stored RequireClientCertificate assigned
                        // two lines later is the value that stands.
                        SecureRadio.Checked = true;
                        commonNameTxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).ServerCommonName;
                        chkRequireClientCertificate.Checked = ((FTPConnectionInfo)connection.ConnectionInfo).RequireClientCertificate;
                        ClientCertTxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).ClientCertificateFile;
                        KeyFileTxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).ClientPrivateKeyFile;
                        PassphraseTxt.Text = ((FTPConnectionInfo)connection.ConnectionInfo).ClientPrivateKeyPassword;
                    }
                    CompatibilityFlagDrp.SelectedIndex = CompatibilityFlagDrp.FindString(Convert.ToString(((FTPConnectionInfo)connection.ConnectionInfo).ServerCompatibility));
                    ConnectionModeDrp.SelectedIndex = ConnectionModeDrp.FindString(Convert.ToString(((FTPConnectionInfo)connection.ConnectionInfo).ConnectionMode));
                    NetworkHostTxt.Text = "";
                }
                else if (connection.Type == ConnectionType.NETWORK)
                {
                    NetworkRadio.Checked = true;
                    FTPGrp.Enabled = false;
                    NetworkConnGrp.Enabled = true;
                    NetworkHostTxt.Text = ((NetworkConnectionInfo)connection.ConnectionInfo).host;
                    FTPHostTxt.Text = "";
                }
                else
                {
                    LocalRadio.Checked = true;
                    FTPGrp.Enabled = false;
                    NetworkConnGrp.Enabled = false;
                }
            }
            else
            {
                // A null connection means a new entry; creating it here gives getConnection an
                // instance to fill.
                connection = new Connection();

                ConnectionNameTxt.Text = string.Empty;
                ConnectionNameTxt.Enabled = true;
                FTPRadio.Checked = false;
                // LocalRadio_CheckedChanged fires only if the button was not already checked, so
                // the group states are also set directly and hold either way.
                LocalRadio.Checked = true;
                FTPGrp.Enabled = false;
                NetworkConnGrp.Enabled = false;
                FTPHostTxt.Text = string.Empty;
                FTPPortTxt.Text = string.Empty;
                commandTimeOutTxt.Text = string.Empty;
                UserNameTxt.Text = string.Empty;
                PasswordTxt.Text = string.Empty;
                commonNameTxt.Text = string.Empty;
                ClientCertTxt.Text = string.Empty;
                KeyFileTxt.Text = string.Empty;
                PassphraseTxt.Text = string.Empty;
                MaxTransferRatetxt.Text = string.Empty;
                // Index 2 is NONE and index 1 is PASSIVE in the items from InitializeComponent.
                // The empty port, timeout and rate boxes receive 21, 60000 and 1024 once FTP is
                // picked.
                CompatibilityFlagDrp.SelectedIndex = 2;
                ConnectionModeDrp.SelectedIndex = 1;
                NetworkHostTxt.Text = string.Empty;
            }
            ConnectionNameTxt.Focus();
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Fires both when FTP becomes checked and when it is cleared, so the work is guarded.
        /// Defaults go only into empty boxes, so switching away and back keeps what the user typed.
        /// </summary>
        private void FTPRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            if (FTPRadio.Checked)
            {
                FTPGrp.Enabled = true;
                NetworkConnGrp.Enabled = false;

                if (FTPPortTxt.Text.Equals(string.Empty))
                {
                    // 21 is the standard FTP control port, and 60000 ms, one minute, matches the
                    // timeout text that InitializeComponent sets.
                    FTPPortTxt.Text = "21";
                }

                if (commandTimeOutTxt.Text.Equals(string.Empty))
                {
                    commandTimeOutTxt.Text = "60000";
                }
                if (MaxTransferRatetxt.Text.Equals(string.Empty))
                {
                    MaxTransferRatetxt.Text = "1024";
                }
            }
        }

        private void NetworkRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            if (NetworkRadio.Checked)
            {
                FTPGrp.Enabled = false;
                NetworkConnGrp.Enabled = true;
            }
        }

        /// <summary>
        /// Local needs no settings, so both detail groups are disabled.
        /// </summary>
        private void LocalRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            if (LocalRadio.Checked)
            {
                FTPGrp.Enabled = false;
                NetworkConnGrp.Enabled = false;
            }
        }

        /// <summary>
        /// Seeds the dialog with the current path, and the box changes only when the user confirms
        /// with OK.
        /// </summary>
        private void ClientCertBrowseBtn_Click(object sender, System.EventArgs e)
        {
            CertifcateFileDialog.FileName = ClientCertTxt.Text;
            if (System.Windows.Forms.DialogResult.OK == CertifcateFileDialog.ShowDialog(this))
            {
                ClientCertTxt.Text = CertifcateFileDialog.FileName;
            }
        }

        /// <summary>
        /// Same pattern for the private key file; the dialog's filter from InitializeComponent
        /// offers only .pvk files.
        /// </summary>
        private void KeyFileBrowseBtn_Click(object sender, System.EventArgs e)
        {
            KeyFileDialog.FileName = KeyFileTxt.Text;
            if (System.Windows.Forms.DialogResult.OK == KeyFileDialog.ShowDialog(this))
            {
                KeyFileTxt.Text = KeyFileDialog.FileName;
            }
        }

        #endregion

        /// <summary>
        /// Switches the control to another connection and reloads every field. Null resets it for a
        /// new entry, which also unlocks the name box.
        /// </summary>
        public void SetConnection(Connection theConnection)
        {
            connection = theConnection;
            InitializeConnectionForm();
        }

        private void commandTimeOutTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Accepts the digits 0 to 9 (codes 48 to 57) and backspace (8). Any other key is
            // marked handled and does not reach the box. Pasted text raises no KeyPress, and
            // ValidateForm still parses it.
            if (e.KeyChar >= 48 && e.KeyChar <= 57)
            {
            }
            else if (e.KeyChar == 8)
            {
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Clearing the certificate checkbox fires chkRequireClientCertificate_CheckedChanged,
        /// which already disables the certificate boxes. The explicit call below covers a box that
        /// was already clear, when no event fires.
        /// </summary>
        private void StandardRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            if (StandardRadio.Checked == true)
            {
                authMode = AuthenticationMode.STANDARD;
                chkRequireClientCertificate.Checked = false;
                chkRequireClientCertificate.Enabled = false;
                CommonNameLbl.Enabled = false;
                commonNameTxt.Enabled = false;
                CompatibilityFlagDrp.Enabled = false;
                CompatibilityFlagLbl.Enabled = false;
                lnkLblCertMgr.Enabled = false;

                EnableDisableClientCertificateControls(false);
            }
        }

        /// <summary>
        /// The checkbox is enabled before it is checked. Checking it fires the handler that enables
        /// the certificate boxes, and the explicit call covers a box that was already checked. Each
        /// switch to Secure resets the requirement to on.
        /// </summary>
        private void SecureRadio_CheckedChanged(object sender, System.EventArgs e)
        {
            if (SecureRadio.Checked == true)
            {
                authMode = AuthenticationMode.SECURE;
                chkRequireClientCertificate.Enabled = true;
                chkRequireClientCertificate.Checked = true;

                EnableDisableClientCertificateControls(true);
                commonNameTxt.Enabled = true;
                CommonNameLbl.Enabled = true;
                CompatibilityFlagDrp.Enabled = true;
                CompatibilityFlagLbl.Enabled = true;
                lnkLblCertMgr.Enabled = true;
            }
        }

        /// <summary>
        /// Launches CertificateManager.exe from the folder of the assembly that defines AFTConsole:
        /// for X\bin\AFT.dll the folder is X\bin. Standard input is redirected and closed at once,
        /// so the tool sees end of input. WaitForExit runs on the UI thread, so this form stops
        /// responding until the tool exits. Any failure, such as a missing file, is shown in a
        /// message box.
        /// </summary>
        private void lnkLblCertMgr_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Windows.Forms.LinkLabel lnkCertMgr = (System.Windows.Forms.LinkLabel)sender;
                lnkCertMgr.LinkVisited = true;
                string dllLocation = typeof(AFTConsole).Assembly.Location;
                string installLocation = dllLocation.Substring(0, dllLocation.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                Process p = new Process();
                p.StartInfo.FileName = installLocation + System.IO.Path.DirectorySeparatorChar + "CertificateManager.exe";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.RedirectStandardInput = true;
                p.Start();
                p.StandardInput.AutoFlush = true;
                p.StandardInput.Close();
                p.WaitForExit();
                p.Dispose();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show("Could not start the Certificate Manager: " + ex.Message, "Error",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Lets through a to z (97 to 122), A to Z (65 to 90), digits (48 to 57), '.' (46),
        /// backspace (8) and '-' (45). Anything else, such as '_' or a backslash, is dropped. The
        /// FTP and network host boxes share this handler.
        /// </summary>
        private void validateHost_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar >= 97 && e.KeyChar <= 122)
            {
                e.Handled = false;
            }
            else if (e.KeyChar >= 65 && e.KeyChar <= 90)
            {
                e.Handled = false;
            }
            else if (e.KeyChar >= 48 && e.KeyChar <= 57)
            {
                e.Handled = false;
            }
            else if (e.KeyChar == 46)
            {
                e.Handled = false;
            }
            else if (e.KeyChar == 8)
            {
                e.Handled = false;
            }
            else if (e.KeyChar == 45)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Greys the certificate and key boxes when the whole FTP group is disabled, and makes them
        /// white on enable only in secure mode. In standard mode their color stays as
        /// EnableDisableClientCertificateControls last set it, and this handler does not change the
        /// passphrase box.
        /// </summary>
        private void FTPGrp_EnabledChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.GroupBox grp = (System.Windows.Forms.GroupBox)sender;

            if (grp.Enabled == false)
            {
                ClientCertTxt.BackColor = System.Drawing.SystemColors.Control;
                KeyFileTxt.BackColor = System.Drawing.SystemColors.Control;
            }
            else
            {
                if (grp.Enabled == true && SecureRadio.Checked == true)
                {
                    ClientCertTxt.BackColor = System.Drawing.Color.White;
                    KeyFileTxt.BackColor = System.Drawing.Color.White;
                }
            }
        }

        private bool ValidateIPAddress(string theIPAddress)
        {
            bool result = true;
            result = Regex.IsMatch(theIPAddress, (@"(^(([1-9])|([1-9][0-9])|([1][0-9][0-9])|([2][0-4][0-9])|([2][5][0-5]))[\.](([0-9])|([1-9][0-9])|([1][0-9][0-9])|([2][0-4][0-9])|([2][5][0-5]))[\.](([0-9])|([1-9][0-9])|([1][0-9][0-9])|([2][0-4][0-9])|([2][5][0-5]))[\.](([0-9])|([1-9][0-9])|([1][0-9][0-9])|([2][0-4][0-9])|([2][5][0-5])))$"));
            if (result == false)
            {
                System.Windows.Forms.MessageBox.Show("Please enter valid host", "Error",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);
            }
            return result;
        }

        /// <summary>
        /// Rejects a name made only of digits and a name ending in '-'. "1234" and "files-" fail,
        /// while "files-01.local" passes. Each failure shows its own message.
        /// </summary>
        private bool ValidateDNSAddress(string theDNSName)
        {
            bool result = true;
            //Check the whole string
            result = !Regex.IsMatch(theDNSName, @"^\d*$");
            if (result == false)
            {
                System.Windows.Forms.MessageBox.Show("DNS name should not contain all numbers ", "Error",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);
                return result;
            }

            if (theDNSName.EndsWith("-"))
            {
                System.Windows.Forms.MessageBox.Show("DNS name cannot end with '-'", "Error",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);

                result = false;
            }
            return result;
        }

        private bool ValidateHost(string hostAddress)
        {
            bool hostResult = true;

            if (hostAddress.Length < 2)
            {
                System.Windows.Forms.MessageBox.Show("Host should be greater than two characters.", "Error",
                                                     System.Windows.Forms.MessageBoxButtons.OK,
                                                     System.Windows.Forms.MessageBoxIcon.Error);
                hostResult = false;
                return hostResult;
            }

            if (Regex.IsMatch(hostAddress.Replace(".", ""), @"^\d*$"))
            {
                hostResult = ValidateIPAddress(hostAddress);
            }
            else
            {
                hostResult = ValidateDNSAddress(hostAddress);
            }
            return hostResult;
        }

        /// <summary>
        /// Same filter as commandTimeOutTxt_KeyPress, digits and backspace only;
        /// InitializeComponent caps this box at 12 characters.
        /// </summary>
        private void MaxTransferRatetxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar >= 48 && e.KeyChar <= 57)
            {

            }
            else if (e.KeyChar == 8)
            {

            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Keeps the certificate, key and passphrase controls in step with the checkbox, including
        /// when the authentication handlers change it in code.
        /// </summary>
        private void chkRequireClientCertificate_CheckedChanged(object sender, EventArgs e)
        {
            EnableDisableClientCertificateControls(this.chkRequireClientCertificate.Checked);
        }

        /// <summary>
        /// Switches the eight certificate, key and passphrase controls together. It paints the
        /// three text boxes white when they are enabled and in the system control color when
        /// disabled, so a disabled box looks greyed.
        /// </summary>
        private void EnableDisableClientCertificateControls(bool enable)
        {
            ClientCertTxt.Enabled = enable;
            ClientCertLbl.Enabled = enable;
            ClientCertBrowseBtn.Enabled = enable;
            KeyFileTxt.Enabled = enable;
            KeyFileLbl.Enabled = enable;
            KeyFileBrowseBtn.Enabled = enable;
            PassphraseTxt.Enabled = enable;
            PassphraseLbl.Enabled = enable;

            var color = System.Drawing.Color.White;

            if(!enable)
                color = System.Drawing.SystemColors.Control;

            ClientCertTxt.BackColor = color;
            KeyFileTxt.BackColor = color;
            PassphraseTxt.BackColor = color;
        }
    }
}
