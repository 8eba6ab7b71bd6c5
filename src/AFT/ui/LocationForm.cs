/*
 * Wizard page for one file-transfer location: a name, a connection picked from a list or marked to
 * be created, a directory and a test option. It reports connection choice, new-connection and test
 * box changes to the wizard through three events. It returns its values by writing them into the
 * Location object it holds. ValidateForm checks the fields before the wizard moves on, and
 * TestConnection opens a connection and probes the directory's file system, while a hint under the
 * directory box follows the text as it changes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

using com.lorvatra.common.forms;
using com.lorvatra.common.files;
using RentaRelLogger;

namespace com.lorvatra.aft.ui
{
	public class LocationForm : System.Windows.Forms.UserControl, WizardForm
	{
		public static readonly string LOCATION_NAME = "LocationForm";
		public event CreateNewEventHandler CreateConnectionCheckChanged;
		public event LocationFormEventHandler ConnectionChanged;
		public event ConnectionTestEventHandler TestConnectionChanged;
		
		private System.Windows.Forms.Button DirectoryBrowseBtn;
		private System.Windows.Forms.CheckBox NewConnectionChk;
		private System.Windows.Forms.ComboBox LocConnectionDrp;
		private System.Windows.Forms.TextBox DirectoryTxt;
		private System.Windows.Forms.Label DirectoryLbl;
		private System.Windows.Forms.Label LocConnectionLbl;
		private System.Windows.Forms.TextBox LocationNameTxt;
		private System.Windows.Forms.Label LocationNameLbl;
		/// <summary>
		/// Object returned by GetLocation; not null after the constructor, since an empty one is
		/// made when none is given.
		/// </summary>
		private Location location;
		private System.Windows.Forms.FolderBrowserDialog BrowseFolderDialog;
		/// <summary>
		/// Dropdown source: a placeholder string at index 0 followed by the caller's connections,
		/// so real entries start at index 1.
		/// </summary>
		private ArrayList connections;
		/// <summary>
		/// Existing locations, checked for a name clash only while the name box is enabled, which
		/// is the case for a new location.
		/// </summary>
		private IList Locations;
		private System.Windows.Forms.CheckBox TestLocationChk;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lblLocationDirectoryHint;
		private string title;
		
		public LocationForm(Location theLocation, ArrayList theConnections, IList theLocations)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.location = theLocation;
			this.Locations = theLocations;
			
			this.connections = new ArrayList();
			this.connections.Add("<---Select--->");
			this.connections.AddRange(theConnections);
			
			// Must run after the list is built, since it binds the dropdown to it.
			this.InitializeLocationForm();
		}
		
		public void SetTitle(string theTitle)
		{
			this.title = theTitle;
		}
		
		public string GetTitle()
		{
			return this.title;
		}
		
		/// <summary>
		/// Writes straight into the held location; the wizard calls it on Finish before
		/// GetLocation.
		/// </summary>
		public void SetConnection(Connection connection)
		{
			location.Connection = connection;
		}
		
		/// <summary>
		/// Copies the directory and name boxes into the held location and returns that same object
		/// each time.
		/// </summary>
		public Location GetLocation()
		{
			String directory = this.DirectoryTxt.Text;
			
			this.location.Directory = directory;
			this.location.Name = this.LocationNameTxt.Text;
			return this.location;
		}
		
		/// <summary>
		/// Gets a connection from the factory, opens it, gets the file system at the location's
		/// directory and lists its root directories as a probe. The finally block closes any
		/// connection that was obtained, and an error goes on to the caller, which shows it.
		/// </summary>
		public void TestConnection(Location theLocation, Connection theConnection)
		{
			IFSConnection conn = null;
			
			try
			{
				conn = FSConnectionFactory.getConnection(theConnection, Logger.GetLogger("AFTLogger"));
				
				conn.Open();
				IFileSystem fileSystem = conn.GetFileSystem(theLocation.Directory);
				fileSystem.GetRootDirectories();
				
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				if(conn != null) conn.Close();
			}
		}
		
		
		private void InitializeComponent()
		{
            this.DirectoryBrowseBtn = new System.Windows.Forms.Button();
            this.NewConnectionChk = new System.Windows.Forms.CheckBox();
            this.LocConnectionDrp = new System.Windows.Forms.ComboBox();
            this.DirectoryTxt = new System.Windows.Forms.TextBox();
            this.DirectoryLbl = new System.Windows.Forms.Label();
            this.LocConnectionLbl = new System.Windows.Forms.Label();
            this.LocationNameTxt = new System.Windows.Forms.TextBox();
            this.LocationNameLbl = new System.Windows.Forms.Label();
            this.BrowseFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.TestLocationChk = new System.Windows.Forms.CheckBox();
            this.lblLocationDirectoryHint = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // DirectoryBrowseBtn
            // 
            this.DirectoryBrowseBtn.Location = new System.Drawing.Point(273, 155);
            this.DirectoryBrowseBtn.Name = "DirectoryBrowseBtn";
            this.DirectoryBrowseBtn.Size = new System.Drawing.Size(24, 23);
            this.DirectoryBrowseBtn.TabIndex = 16;
            this.DirectoryBrowseBtn.Text = "...";
            this.DirectoryBrowseBtn.Click += new System.EventHandler(this.DirectoryBrowseBtn_Click);
            // 
            // NewConnectionChk
            // 
            this.NewConnectionChk.Location = new System.Drawing.Point(16, 104);
            this.NewConnectionChk.Name = "NewConnectionChk";
            this.NewConnectionChk.Size = new System.Drawing.Size(136, 16);
            this.NewConnectionChk.TabIndex = 13;
            this.NewConnectionChk.Text = "&New Connection";
            this.NewConnectionChk.CheckedChanged += new System.EventHandler(this.NewConnectionChk_CheckedChanged);
            // 
            // LocConnectionDrp
            // 
            this.LocConnectionDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.LocConnectionDrp.Location = new System.Drawing.Point(16, 80);
            this.LocConnectionDrp.Name = "LocConnectionDrp";
            this.LocConnectionDrp.Size = new System.Drawing.Size(136, 21);
            this.LocConnectionDrp.TabIndex = 12;
            this.LocConnectionDrp.SelectedIndexChanged += new System.EventHandler(this.LocConnectionDrp_SelectedIndexChanged);
            // 
            // DirectoryTxt
            // 
            this.DirectoryTxt.Location = new System.Drawing.Point(16, 155);
            this.DirectoryTxt.Name = "DirectoryTxt";
            this.DirectoryTxt.Size = new System.Drawing.Size(248, 20);
            this.DirectoryTxt.TabIndex = 15;
            this.DirectoryTxt.TextChanged += new System.EventHandler(this.DirectoryTxt_TextChanged);
            this.DirectoryTxt.Enter += new System.EventHandler(this.DirectoryTxt_Enter);
            // 
            // DirectoryLbl
            // 
            this.DirectoryLbl.Location = new System.Drawing.Point(16, 139);
            this.DirectoryLbl.Name = "DirectoryLbl";
            this.DirectoryLbl.Size = new System.Drawing.Size(112, 16);
            this.DirectoryLbl.TabIndex = 14;
            this.DirectoryLbl.Text = "&Directory";
            // 
            // LocConnectionLbl
            // 
            this.LocConnectionLbl.Location = new System.Drawing.Point(16, 64);
            this.LocConnectionLbl.Name = "LocConnectionLbl";
            this.LocConnectionLbl.Size = new System.Drawing.Size(112, 16);
            this.LocConnectionLbl.TabIndex = 11;
            this.LocConnectionLbl.Text = "&Connection";
            // 
            // LocationNameTxt
            // 
            this.LocationNameTxt.Location = new System.Drawing.Point(16, 24);
            this.LocationNameTxt.Name = "LocationNameTxt";
            this.LocationNameTxt.Size = new System.Drawing.Size(136, 20);
            this.LocationNameTxt.TabIndex = 10;
            // 
            // LocationNameLbl
            // 
            this.LocationNameLbl.Location = new System.Drawing.Point(16, 8);
            this.LocationNameLbl.Name = "LocationNameLbl";
            this.LocationNameLbl.Size = new System.Drawing.Size(112, 16);
            this.LocationNameLbl.TabIndex = 9;
            this.LocationNameLbl.Text = "&Location Name";
            // 
            // TestLocationChk
            // 
            this.TestLocationChk.Location = new System.Drawing.Point(16, 179);
            this.TestLocationChk.Name = "TestLocationChk";
            this.TestLocationChk.Size = new System.Drawing.Size(136, 16);
            this.TestLocationChk.TabIndex = 17;
            this.TestLocationChk.Text = "&Test Location";
            this.TestLocationChk.CheckedChanged += new System.EventHandler(this.TestLocationChk_CheckedChanged);
            // 
            // lblLocationDirectoryHint
            // 
            this.lblLocationDirectoryHint.AutoSize = true;
            this.lblLocationDirectoryHint.Location = new System.Drawing.Point(13, 206);
            this.lblLocationDirectoryHint.Name = "lblLocationDirectoryHint";
            this.lblLocationDirectoryHint.Size = new System.Drawing.Size(0, 13);
            this.lblLocationDirectoryHint.TabIndex = 18;
            // 
            // LocationForm
            // 
            this.Controls.Add(this.lblLocationDirectoryHint);
            this.Controls.Add(this.TestLocationChk);
            this.Controls.Add(this.DirectoryBrowseBtn);
            this.Controls.Add(this.NewConnectionChk);
            this.Controls.Add(this.LocConnectionDrp);
            this.Controls.Add(this.DirectoryTxt);
            this.Controls.Add(this.DirectoryLbl);
            this.Controls.Add(this.LocConnectionLbl);
            this.Controls.Add(this.LocationNameTxt);
            this.Controls.Add(this.LocationNameLbl);
            this.Name = "LocationForm";
            this.Size = new System.Drawing.Size(312, 224);
            this.Load += new System.EventHandler(this.LocationForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		public bool ValidateForm()
		{
			// Checks stop at the first failure, showing a message box and focusing the offending
			// field.
			if (this.LocationNameTxt.Text.Trim().Equals(string.Empty))
			{
				MessageBox.Show("Please enter Location name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.LocationNameTxt.Focus();
				return false;
			}
			else if ((this.LocConnectionDrp.SelectedIndex == 0) && (! this.NewConnectionChk.Checked))
			{
				MessageBox.Show("Please select a connection or check 'New Connection'.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.LocConnectionDrp.Focus();
				return false;
			}
			else if(this.DirectoryTxt.Text.StartsWith(@"\")) // when network location is selected browse button returns network path as these paths are starting with '\\'
			{
				MessageBox.Show("Please enter valid directory path.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.DirectoryTxt.Focus();
				return false;
			}

			// The typed name is trimmed and lower-cased before comparing, so "Src " clashes with
			// an existing "src".
			if (this.LocationNameTxt.Enabled)
			{
				IEnumerator e = this.Locations.GetEnumerator();
				while (e.MoveNext())
				{
					Location l = (Location) e.Current;
					if (l.Name.ToLower().Equals(this.LocationNameTxt.Text.Trim().ToLower()))
					{
						MessageBox.Show("The specified location name already exists.  Please specify a unique location name.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
						this.LocationNameTxt.Focus();
						return false;						
					}
				}
			}
			
			return true;
		}

		/// <summary>
		/// Checking the box resets the dropdown to the placeholder, which raises ConnectionChanged
		/// with a null connection when the index changes, and then reports the new box state.
		/// </summary>
		private void NewConnectionChk_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this.NewConnectionChk.Checked)
			{
				this.LocConnectionDrp.SelectedIndex = 0;
				this.LocConnectionDrp.Enabled = false;
			}
			else
			{
				this.LocConnectionDrp.Enabled = true;
			}
			
			if (CreateConnectionCheckChanged != null)
			{
				CreateConnectionCheckChanged(this, this.NewConnectionChk.Checked);
			}
			
			this.NewConnectionChk.Focus();
		}

		private void LocationForm_Load(object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// For an existing location its values fill the boxes and the name is locked; otherwise the
		/// boxes are cleared and an empty Location is made so later setters have an object to write
		/// into.
		/// </summary>
		private void InitializeLocationForm()
		{
			this.LocConnectionDrp.DataSource = this.connections;
			
			if (this.location != null)
			{
				this.LocationNameTxt.Text = this.location.Name;
				this.LocationNameTxt.Enabled = false;
				this.DirectoryTxt.Text = this.location.Directory;
				// Selects the entry whose display text equals the connection's name.
				this.LocConnectionDrp.SelectedIndex = this.LocConnectionDrp.FindStringExact(this.location.Connection.Name);
			}
			else
			{
				this.LocationNameTxt.Text = string.Empty;
				this.LocationNameTxt.Enabled = true;
				this.DirectoryTxt.Text = string.Empty;
				this.LocConnectionDrp.SelectedIndex = 0;
				this.location = new Location();
			}
			
			this.LocationNameTxt.Focus();
		}

		/// <summary>
		/// Network-path trimming example: a selected path \\server\share\dir loses its first
		/// backslash, then the second, then "server\", leaving share\dir in the box.
		/// </summary>
		private void DirectoryBrowseBtn_Click(object sender, System.EventArgs e)
		{	
			this.BrowseFolderDialog.ShowNewFolderButton = true;
			this.BrowseFolderDialog.SelectedPath = "";
			if (DialogResult.OK == this.BrowseFolderDialog.ShowDialog(this))
			{
				string directory = this.BrowseFolderDialog.SelectedPath;

				//remove server and share names if the selected directory is network location
				if(directory.StartsWith(@"\"))
				{
					directory = directory.Substring(directory.IndexOf(@"\") + 1);
					if(directory.StartsWith(@"\"))
					{
						directory = directory.Substring(directory.IndexOf(@"\") + 1);
						directory = directory.Substring(directory.IndexOf(@"\") + 1);
					}
				}
				this.DirectoryTxt.Text = directory;
			}
		}
		
		public void SetLocation(Location theLocation)
		{
			this.location = theLocation;
			this.InitializeLocationForm();
		}


		private void LocConnectionDrp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (ConnectionChanged != null)
			{
				ConnectionChanged(this);
			}
		}
		
		/// <summary>
		/// Returns null for the placeholder at index 0; any other entry is a Connection from the
		/// caller's list.
		/// </summary>
		public Connection GetConnection()
		{
			if (this.LocConnectionDrp.SelectedIndex != 0)
			{
				return (Connection) this.LocConnectionDrp.SelectedValue;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Raised without a null check, so it relies on a subscriber being attached, as JobWizard
		/// does in its constructor.
		/// </summary>
		private void TestLocationChk_CheckedChanged(object sender, System.EventArgs e)
		{
			this.TestConnectionChanged(this, this.TestLocationChk.Checked);
		}
		//***********************************************
		/// 2009-08-21 ShowDirectoryHint
		private void ShowDirectoryHint()
		{
			// Cases in order: a leading slash gives the FTP hint, fewer than three characters
			// clear the hint, ":\" as the second and third characters, as in C:\data, gives the
			// local hint, and anything else gives the relative or shared hint.
			if (this.DirectoryTxt.Text.StartsWith("/"))
			{
				this.lblLocationDirectoryHint.Text = "Hint : Absolute path of an FTP location.";
			}
				// Check for less than 3 characters
			else if (this.DirectoryTxt.Text.Length < 3)
			{
				this.lblLocationDirectoryHint.Text = "";
			}
				// Check if 3rd character in the path is ":"
			else if (this.DirectoryTxt.Text.Substring(1,2) == @":\")
			{
				// If the first character is "/", treat it as an Absolute path of an FTP location and flag as an invalid path
				if (this.DirectoryTxt.Text.StartsWith("/"))
				{
					this.lblLocationDirectoryHint.Text = "Hint : Invalid path.";
				}
					// else treat it as local path of current system
				else
				{
					this.lblLocationDirectoryHint.Text = "Hint : Local path.";
				}
			}
				// For all other cases, treat as relative or network path
			else 
			{
				this.lblLocationDirectoryHint.Text = "Hint : Relative/Shared path of an FTP/Network location.";
			}
		}
		//***********************************************
		/// 2009-08-21 DirectoryTxt_TextChanged
		private void DirectoryTxt_TextChanged(object sender, System.EventArgs e)
		{
			this.ShowDirectoryHint();
		}
		//***********************************************
		/// 2009-08-21 DirectoryTxt_Enter
		private void DirectoryTxt_Enter(object sender, System.EventArgs e)
		{
			this.ShowDirectoryHint();
		}

		//***********************************************

	}
}
