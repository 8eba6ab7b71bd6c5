/*
 * A WinForms wizard page that edits one file transfer job. The constructor builds the location
 * list, InitializeComponent creates and wires the controls, and InitializeJobForm fills them from
 * the given FTJob or from defaults for a new job. Event handlers keep the dependent controls in
 * step along the chain source folder type, then days before, then folder order, then file order.
 * They also pass location choices on to the host through four events. The host is expected to call
 * ValidateForm before GetJob, because GetJob parses the numeric boxes with Convert.ToInt32 and
 * throws on text that validation would have rejected.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using com.lorvatra.common.forms;
using System.Collections.Specialized;

namespace com.lorvatra.aft.ui 
{
	/// <summary>
	/// Wizard page for entering the settings of a file transfer job.
	/// </summary>
	public class JobForm : System.Windows.Forms.UserControl,WizardForm 
	{
	    private System.Windows.Forms.CheckBox EnableArchiveChk;
		private System.Windows.Forms.GroupBox DestinationGrp;
		private System.Windows.Forms.ComboBox DestLocationDrp;
		private System.Windows.Forms.Label DestLocationLbl;
		private System.Windows.Forms.CheckBox NewDestLocChkBox;
		private System.Windows.Forms.GroupBox SourceGrp;
		private System.Windows.Forms.ComboBox SrcLocationDrp;
		private System.Windows.Forms.Label SourceLocationLbl;
		private System.Windows.Forms.CheckBox NewSourceLocChkBox;
		private System.Windows.Forms.TextBox JobNameTxt;
		private System.Windows.Forms.Label JobNameLbl;
		private System.Windows.Forms.Label MainFileExtLbl;
		private System.Windows.Forms.TextBox MainFileExtTxt;
		private System.Windows.Forms.TextBox ReadyFileExtTxt;
		private System.Windows.Forms.Label ReadyfileExtLbl;
	
		
		/// <summary>
		/// The job being edited. When the constructor receives null, InitializeJobForm replaces it
		/// with a new FTJob, so from then on it is never null. GetJob writes into this same
		/// instance and returns it.
		/// </summary>
		private FTJob FtJob;
		/// <summary>
		/// Holds a placeholder string at index 0, followed by the caller's locations. Both location
		/// dropdowns bind to this one list, so index 0 means "no location chosen" in ValidateForm,
		/// GetSrcLocation and GetDestLocation.
		/// </summary>
		private ArrayList Locations;
		/// <summary>
		/// The existing jobs. ValidateForm reads this only to reject a duplicate name when a new
		/// job is being created.
		/// </summary>
		private IList Jobs;

        /// <summary>
        /// Backing delegates for the custom event accessors below. The handlers invoke them only
        /// after a null check, so having no subscriber is allowed.
        /// </summary>
        private CreateNewEventHandler createSrcLocationCheckChangedEventHandler;
		private CreateNewEventHandler createDestLocationCheckChangedEventHandler;
        private JobFormEventHandler srcLocationChangedEventHandler; 
		private JobFormEventHandler destLocationChangedEventHandler;
		private System.Windows.Forms.ComboBox SrcFolderTypeDrp;
		private System.Windows.Forms.TextBox DaysBeforeTxt;
		private System.Windows.Forms.Label NoOfThreadsLbl;
		private System.Windows.Forms.TextBox NoOfThreadsTxt;
		public static readonly string FORM_NAME ="JobForm";
		/// <summary>
		/// Set by SetTitle and returned by GetTitle. Nothing else in this class reads it.
		/// </summary>
		private string title;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox FoldersDaysBeforeTxt;
		private System.Windows.Forms.Label DaysBeforeFolderLabt;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.CheckBox deleteFolderChk;
		private System.Windows.Forms.GroupBox deleteGrp;
		private System.Windows.Forms.Label SrcFolderTypeLbl;
		private System.Windows.Forms.ComboBox FolderTransferOrderDrp;
		private System.Windows.Forms.Label FolderTransferOrderLbl;
		private System.Windows.Forms.ComboBox FileTransferOrderDrp;
		private System.Windows.Forms.Label FileTransferOrderLbl;
		private System.Windows.Forms.Label DaysBeforeLbl;
		private System.Windows.Forms.ToolTip extnToolTip;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox OverwriteFileChk;
		
		public event CreateNewEventHandler CreateSrcLocationCheckChanged
		{
			add
			{
				createSrcLocationCheckChangedEventHandler += value;
			}
			remove
			{
				createSrcLocationCheckChangedEventHandler -= value;
			}
		}
		public event CreateNewEventHandler CreateDestLocationCheckChanged
		{
			add
			{
				createDestLocationCheckChangedEventHandler += value;
			}
			remove
			{
				createDestLocationCheckChangedEventHandler -= value;
			}
		}
		public event JobFormEventHandler SrcLocationChanged
		{
			add
			{
				srcLocationChangedEventHandler += value;
			}
			remove
			{
				srcLocationChangedEventHandler -= value;
			}
		}
		public event JobFormEventHandler DestLocationChanged
		{
			add
			{
				destLocationChangedEventHandler += value;
			}
			remove
			{
				destLocationChangedEventHandler -= value;
			}
		}
        /// <summary>
        /// Holds "yes" or "no" and follows deleteFolderChk. GetJob copies it into the job only when
        /// the source folder type is not None.
        /// </summary>
        private string deleteFolderStr = "no";
		/// <summary>
		/// Taken from an existing job's Active flag, otherwise true. No control edits it, so GetJob
		/// writes back the value it was loaded with.
		/// </summary>
		private bool jobStatus = true;


		/// <summary>
		/// InitializeComponent must run before InitializeJobForm, because the latter sets
		/// properties on the controls that the former creates.
		/// </summary>
		public JobForm(FTJob theFtJob,ArrayList theLocations, IList theJobs)
		{
			InitializeComponent();
			FtJob = theFtJob;
		    //Creating new array list to add a placeholder entry at the start
		    Locations = new ArrayList();
		    Locations.Add("<---Select--->");
			// AddRange copies the caller's elements into this new list, so the caller's ArrayList
			// gets no placeholder.
			Locations.AddRange(theLocations);
			Jobs = theJobs; 
			InitializeJobForm();
		}

		public void SetTitle(String theTitle)
		{
			title = theTitle;
		}  
		public String GetTitle()
		{
			return title;
		} 

		/// <summary>
		/// Writes straight into the job. GetJob never touches SrcLocation or DestLocation, so
		/// values set here survive it.
		/// </summary>
		public void SetSourceLocation(Location srcLocation)
		{
			FtJob.SrcLocation = srcLocation;
		}

		public void SetDestinationLocation(Location destLocation)
		{
			FtJob.DestLocation = destLocation;
		}

		/// <summary>
		/// Copies the control values into FtJob and returns that same object. NoOfThreadsTxt is
		/// parsed without a guard, so an empty box throws FormatException unless ValidateForm
		/// passed first.
		/// </summary>
		public FTJob GetJob()
		{
		    FtJob.Name = JobNameTxt.Text;
		    FtJob.MainFileExtension = MainFileExtTxt.Text;
		    FtJob.RdyFileExtension = ReadyFileExtTxt.Text;
		    FtJob.Archived = EnableArchiveChk.Checked;
			FtJob.OverwriteFile = OverwriteFileChk.Checked;
			FtJob.SrcFolderType = this.SrcFolderTypeDrp.Text;
			FtJob.NoOfThreads =Convert.ToInt32(this.NoOfThreadsTxt.Text);
			FtJob.Active = jobStatus;
			
			// With folder type None, the date fields get null or the sentinel -1, folder order is
			// forced to "NONE", and only the file order is taken from its dropdown.
			if(FtJob.SrcFolderType.ToUpper().Equals("NONE"))
			{
                FtJob.ReferenceDate = null;
				FtJob.Mask = null;
				FtJob.DaysAfter = -1;
				FtJob.DaysBefore = -1;
				FtJob.DaysBefore = -1;
				FtJob.FolderTransferOrder = "NONE";
				FtJob.FileTransferOrder = this.FileTransferOrderDrp.SelectedItem.ToString();
				FtJob.DeleteFolder = "no";
				FtJob.FoldersDaysBefore = -1;
			}
			else
			{
				// Dated types use a fixed reference of "today" with the mask "yyyyMMdd" and
				// DaysAfter 0. DaysBefore is parsed from its box.
				FtJob.ReferenceDate = "today";
				FtJob.Mask = "yyyyMMdd";
				FtJob.DaysAfter = 0;
				FtJob.DaysBefore =Convert.ToInt32(this.DaysBeforeTxt.Text);
				FtJob.FolderTransferOrder = this.FolderTransferOrderDrp.SelectedItem.ToString();
				FtJob.FileTransferOrder = this.FileTransferOrderDrp.SelectedItem.ToString();
				FtJob.DeleteFolder = deleteFolderStr;
				
				// An empty folder-age box becomes the sentinel -1. For example, "" gives -1 and
				// "7" gives 7.
				if(this.FoldersDaysBeforeTxt.Text.Equals(""))
				{
				    FtJob.FoldersDaysBefore = -1;
				}
				else
				{
				    FtJob.FoldersDaysBefore = Convert.ToInt32(this.FoldersDaysBeforeTxt.Text);
				}
			}
			return FtJob;
		}

		private void InitializeComponent() 
		{
			this.components = new System.ComponentModel.Container();
			this.EnableArchiveChk = new System.Windows.Forms.CheckBox();
			this.DestinationGrp = new System.Windows.Forms.GroupBox();
			this.DestLocationDrp = new System.Windows.Forms.ComboBox();
			this.DestLocationLbl = new System.Windows.Forms.Label();
			this.NewDestLocChkBox = new System.Windows.Forms.CheckBox();
			this.SourceGrp = new System.Windows.Forms.GroupBox();
			this.SrcLocationDrp = new System.Windows.Forms.ComboBox();
			this.SourceLocationLbl = new System.Windows.Forms.Label();
			this.NewSourceLocChkBox = new System.Windows.Forms.CheckBox();
			this.JobNameTxt = new System.Windows.Forms.TextBox();
			this.JobNameLbl = new System.Windows.Forms.Label();
			this.MainFileExtLbl = new System.Windows.Forms.Label();
			this.MainFileExtTxt = new System.Windows.Forms.TextBox();
			this.ReadyFileExtTxt = new System.Windows.Forms.TextBox();
			this.ReadyfileExtLbl = new System.Windows.Forms.Label();
			this.SrcFolderTypeLbl = new System.Windows.Forms.Label();
			this.SrcFolderTypeDrp = new System.Windows.Forms.ComboBox();
			this.DaysBeforeLbl = new System.Windows.Forms.Label();
			this.DaysBeforeTxt = new System.Windows.Forms.TextBox();
			this.NoOfThreadsLbl = new System.Windows.Forms.Label();
			this.NoOfThreadsTxt = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.FoldersDaysBeforeTxt = new System.Windows.Forms.TextBox();
			this.DaysBeforeFolderLabt = new System.Windows.Forms.Label();
			this.deleteFolderChk = new System.Windows.Forms.CheckBox();
			this.deleteGrp = new System.Windows.Forms.GroupBox();
			this.FolderTransferOrderDrp = new System.Windows.Forms.ComboBox();
			this.FolderTransferOrderLbl = new System.Windows.Forms.Label();
			this.FileTransferOrderDrp = new System.Windows.Forms.ComboBox();
			this.FileTransferOrderLbl = new System.Windows.Forms.Label();
			this.OverwriteFileChk = new System.Windows.Forms.CheckBox();
			this.extnToolTip = new System.Windows.Forms.ToolTip(this.components);
			this.DestinationGrp.SuspendLayout();
			this.SourceGrp.SuspendLayout();
			this.panel1.SuspendLayout();
			this.deleteGrp.SuspendLayout();
			this.SuspendLayout();
			// 
			// EnableArchiveChk
			// 
			this.EnableArchiveChk.Location = new System.Drawing.Point(184, 32);
			this.EnableArchiveChk.Name = "EnableArchiveChk";
			this.EnableArchiveChk.Size = new System.Drawing.Size(120, 24);
			this.EnableArchiveChk.TabIndex = 2;
			this.EnableArchiveChk.Text = "Enable &Archiving";
			// 
			// DestinationGrp
			// 
			this.DestinationGrp.Controls.Add(this.DestLocationDrp);
			this.DestinationGrp.Controls.Add(this.DestLocationLbl);
			this.DestinationGrp.Controls.Add(this.NewDestLocChkBox);
			this.DestinationGrp.Location = new System.Drawing.Point(296, 72);
			this.DestinationGrp.Name = "DestinationGrp";
			this.DestinationGrp.Size = new System.Drawing.Size(225, 100);
			this.DestinationGrp.TabIndex = 5;
			this.DestinationGrp.TabStop = false;
			this.DestinationGrp.Text = "Destination";
			// 
			// DestLocationDrp
			// 
			this.DestLocationDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DestLocationDrp.DropDownWidth = 150;
			this.DestLocationDrp.Location = new System.Drawing.Point(16, 40);
			this.DestLocationDrp.Name = "DestLocationDrp";
			this.DestLocationDrp.Size = new System.Drawing.Size(130, 21);
			this.DestLocationDrp.TabIndex = 1;
			this.DestLocationDrp.SelectedIndexChanged += new System.EventHandler(this.DestLocationDrp_SelectedIndexChanged);
			// 
			// DestLocationLbl
			// 
			this.DestLocationLbl.Location = new System.Drawing.Point(16, 24);
			this.DestLocationLbl.Name = "DestLocationLbl";
			this.DestLocationLbl.Size = new System.Drawing.Size(120, 16);
			this.DestLocationLbl.TabIndex = 0;
			this.DestLocationLbl.Text = "&Destination Location";
			// 
			// NewDestLocChkBox
			// 
			this.NewDestLocChkBox.Location = new System.Drawing.Point(16, 64);
			this.NewDestLocChkBox.Name = "NewDestLocChkBox";
			this.NewDestLocChkBox.Size = new System.Drawing.Size(168, 16);
			this.NewDestLocChkBox.TabIndex = 2;
			this.NewDestLocChkBox.Text = "New D&estination Location";
			this.NewDestLocChkBox.CheckedChanged += new System.EventHandler(this.NewDestLocChkBox_CheckedChanged);
			// 
			// SourceGrp
			// 
			this.SourceGrp.Controls.Add(this.SrcLocationDrp);
			this.SourceGrp.Controls.Add(this.SourceLocationLbl);
			this.SourceGrp.Controls.Add(this.NewSourceLocChkBox);
			this.SourceGrp.Location = new System.Drawing.Point(32, 72);
			this.SourceGrp.Name = "SourceGrp";
			this.SourceGrp.Size = new System.Drawing.Size(225, 100);
			this.SourceGrp.TabIndex = 4;
			this.SourceGrp.TabStop = false;
			this.SourceGrp.Text = "Source";
			// 
			// SrcLocationDrp
			// 
			this.SrcLocationDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SrcLocationDrp.DropDownWidth = 150;
			this.SrcLocationDrp.Location = new System.Drawing.Point(16, 40);
			this.SrcLocationDrp.Name = "SrcLocationDrp";
			this.SrcLocationDrp.Size = new System.Drawing.Size(130, 21);
			this.SrcLocationDrp.TabIndex = 1;
			this.SrcLocationDrp.SelectedIndexChanged += new System.EventHandler(this.SrcLocationDrp_SelectedIndexChanged);
			// 
			// SourceLocationLbl
			// 
			this.SourceLocationLbl.Location = new System.Drawing.Point(16, 24);
			this.SourceLocationLbl.Name = "SourceLocationLbl";
			this.SourceLocationLbl.Size = new System.Drawing.Size(112, 16);
			this.SourceLocationLbl.TabIndex = 0;
			this.SourceLocationLbl.Text = "&Source Location";
			// 
			// NewSourceLocChkBox
			// 
			this.NewSourceLocChkBox.Location = new System.Drawing.Point(16, 64);
			this.NewSourceLocChkBox.Name = "NewSourceLocChkBox";
			this.NewSourceLocChkBox.Size = new System.Drawing.Size(136, 16);
			this.NewSourceLocChkBox.TabIndex = 2;
			this.NewSourceLocChkBox.Text = "&New Source Location";
			this.NewSourceLocChkBox.CheckedChanged += new System.EventHandler(this.NewSourceLocChkBox_CheckedChanged);
			// 
			// JobNameTxt
			// 
			this.JobNameTxt.Location = new System.Drawing.Point(32, 32);
			this.JobNameTxt.Name = "JobNameTxt";
			this.JobNameTxt.Size = new System.Drawing.Size(128, 20);
			this.JobNameTxt.TabIndex = 1;
			this.JobNameTxt.Tag = "";
			// 
			// JobNameLbl
			// 
			this.JobNameLbl.Location = new System.Drawing.Point(32, 16);
			this.JobNameLbl.Name = "JobNameLbl";
			this.JobNameLbl.Size = new System.Drawing.Size(100, 16);
			this.JobNameLbl.TabIndex = 0;
			this.JobNameLbl.Text = "&Job Name";
			// 
			// MainFileExtLbl
			// 
			this.MainFileExtLbl.Location = new System.Drawing.Point(29, 194);
			this.MainFileExtLbl.Name = "MainFileExtLbl";
			this.MainFileExtLbl.Size = new System.Drawing.Size(104, 16);
			this.MainFileExtLbl.TabIndex = 6;
			this.MainFileExtLbl.Text = "&Main File Extension";
			this.MainFileExtLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MainFileExtTxt
			// 
			this.MainFileExtTxt.Location = new System.Drawing.Point(136, 193);
			this.MainFileExtTxt.Name = "MainFileExtTxt";
			this.MainFileExtTxt.Size = new System.Drawing.Size(120, 20);
			this.MainFileExtTxt.TabIndex = 7;
			this.MainFileExtTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainFileExtTxt_KeyPress);
			this.MainFileExtTxt.Enter += new System.EventHandler(this.ExtTxt_Enter);
			// 
			// ReadyFileExtTxt
			// 
			this.ReadyFileExtTxt.Location = new System.Drawing.Point(136, 225);
			this.ReadyFileExtTxt.Name = "ReadyFileExtTxt";
			this.ReadyFileExtTxt.Size = new System.Drawing.Size(120, 20);
			this.ReadyFileExtTxt.TabIndex = 9;
			this.ReadyFileExtTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ReadyFileExtTxt_KeyPress);
			this.ReadyFileExtTxt.Enter += new System.EventHandler(this.ExtTxt_Enter);
			// 
			// ReadyfileExtLbl
			// 
			this.ReadyfileExtLbl.Location = new System.Drawing.Point(29, 226);
			this.ReadyfileExtLbl.Name = "ReadyfileExtLbl";
			this.ReadyfileExtLbl.Size = new System.Drawing.Size(112, 16);
			this.ReadyfileExtLbl.TabIndex = 8;
			this.ReadyfileExtLbl.Text = "&Ready File Extension";
			this.ReadyfileExtLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SrcFolderTypeLbl
			// 
			this.SrcFolderTypeLbl.Location = new System.Drawing.Point(288, 194);
			this.SrcFolderTypeLbl.Name = "SrcFolderTypeLbl";
			this.SrcFolderTypeLbl.Size = new System.Drawing.Size(104, 16);
			this.SrcFolderTypeLbl.TabIndex = 12;
			this.SrcFolderTypeLbl.Text = "S&ource Folder Type";
			this.SrcFolderTypeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// SrcFolderTypeDrp
			// 
			this.SrcFolderTypeDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.SrcFolderTypeDrp.DropDownWidth = 130;
			this.SrcFolderTypeDrp.Items.AddRange(new object[] {
																  "None",
																  "Dated",
																  "DatedCurrentDayFirst"});
			this.SrcFolderTypeDrp.Location = new System.Drawing.Point(392, 192);
			this.SrcFolderTypeDrp.MaxDropDownItems = 3;
			this.SrcFolderTypeDrp.Name = "SrcFolderTypeDrp";
			this.SrcFolderTypeDrp.Size = new System.Drawing.Size(130, 21);
			this.SrcFolderTypeDrp.TabIndex = 13;
			this.SrcFolderTypeDrp.SelectedIndexChanged += new System.EventHandler(this.SrcFolderTypeDrp_SelectedIndexChanged);
			// 
			// DaysBeforeLbl
			// 
			this.DaysBeforeLbl.Location = new System.Drawing.Point(288, 226);
			this.DaysBeforeLbl.Name = "DaysBeforeLbl";
			this.DaysBeforeLbl.Size = new System.Drawing.Size(96, 16);
			this.DaysBeforeLbl.TabIndex = 14;
			this.DaysBeforeLbl.Text = "Days &Before";
			this.DaysBeforeLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// DaysBeforeTxt
			// 
			this.DaysBeforeTxt.Location = new System.Drawing.Point(392, 225);
			this.DaysBeforeTxt.MaxLength = 3;
			this.DaysBeforeTxt.Name = "DaysBeforeTxt";
			this.DaysBeforeTxt.Size = new System.Drawing.Size(130, 20);
			this.DaysBeforeTxt.TabIndex = 15;
			this.DaysBeforeTxt.Leave += new System.EventHandler(this.DaysBeforeTxt_Leave);
			this.DaysBeforeTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.DaysBeforeTxt_KeyPress);
			// 
			// NoOfThreadsLbl
			// 
			this.NoOfThreadsLbl.Location = new System.Drawing.Point(29, 260);
			this.NoOfThreadsLbl.Name = "NoOfThreadsLbl";
			this.NoOfThreadsLbl.Size = new System.Drawing.Size(80, 16);
			this.NoOfThreadsLbl.TabIndex = 10;
			this.NoOfThreadsLbl.Text = "No of &Threads";
			// 
			// NoOfThreadsTxt
			// 
			this.NoOfThreadsTxt.Location = new System.Drawing.Point(136, 257);
			this.NoOfThreadsTxt.MaxLength = 3;
			this.NoOfThreadsTxt.Name = "NoOfThreadsTxt";
			this.NoOfThreadsTxt.Size = new System.Drawing.Size(120, 20);
			this.NoOfThreadsTxt.TabIndex = 11;
			this.NoOfThreadsTxt.Text = "1";
			this.NoOfThreadsTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NoOfThreadsTxt_KeyPress);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.FoldersDaysBeforeTxt);
			this.panel1.Controls.Add(this.DaysBeforeFolderLabt);
			this.panel1.Location = new System.Drawing.Point(152, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(264, 32);
			this.panel1.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(216, 16);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(32, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Days";
			// 
			// FoldersDaysBeforeTxt
			// 
			this.FoldersDaysBeforeTxt.Location = new System.Drawing.Point(120, 6);
			this.FoldersDaysBeforeTxt.MaxLength = 3;
			this.FoldersDaysBeforeTxt.Name = "FoldersDaysBeforeTxt";
			this.FoldersDaysBeforeTxt.Size = new System.Drawing.Size(96, 20);
			this.FoldersDaysBeforeTxt.TabIndex = 1;
			this.FoldersDaysBeforeTxt.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FoldersDaysBeforeTxt_KeyPress);
			// 
			// DaysBeforeFolderLabt
			// 
			this.DaysBeforeFolderLabt.Location = new System.Drawing.Point(16, 8);
			this.DaysBeforeFolderLabt.Name = "DaysBeforeFolderLabt";
			this.DaysBeforeFolderLabt.Size = new System.Drawing.Size(104, 16);
			this.DaysBeforeFolderLabt.TabIndex = 0;
			this.DaysBeforeFolderLabt.Text = "Folders Older Than ";
			// 
			// deleteFolderChk
			// 
			this.deleteFolderChk.Location = new System.Drawing.Point(24, 24);
			this.deleteFolderChk.Name = "deleteFolderChk";
			this.deleteFolderChk.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			this.deleteFolderChk.Size = new System.Drawing.Size(96, 16);
			this.deleteFolderChk.TabIndex = 0;
			this.deleteFolderChk.Text = "Delete &Folder";
			this.deleteFolderChk.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.deleteFolderChk.CheckedChanged += new System.EventHandler(this.deleteFolderChk_CheckedChanged);
			// 
			// deleteGrp
			// 
			this.deleteGrp.Controls.Add(this.panel1);
			this.deleteGrp.Controls.Add(this.deleteFolderChk);
			this.deleteGrp.Location = new System.Drawing.Point(32, 320);
			this.deleteGrp.Name = "deleteGrp";
			this.deleteGrp.Size = new System.Drawing.Size(472, 56);
			this.deleteGrp.TabIndex = 20;
			this.deleteGrp.TabStop = false;
			this.deleteGrp.Text = "Delete Source Folders";
			// 
			// FolderTransferOrderDrp
			// 
			this.FolderTransferOrderDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FolderTransferOrderDrp.Items.AddRange(new object[] {
																		"NONE",
																		"ASC",
																		"DESC"});
			this.FolderTransferOrderDrp.Location = new System.Drawing.Point(392, 256);
			this.FolderTransferOrderDrp.Name = "FolderTransferOrderDrp";
			this.FolderTransferOrderDrp.Size = new System.Drawing.Size(130, 21);
			this.FolderTransferOrderDrp.TabIndex = 17;
			this.FolderTransferOrderDrp.EnabledChanged += new System.EventHandler(this.FolderTransferOrderDrp_EnabledChanged);
			this.FolderTransferOrderDrp.SelectedIndexChanged += new System.EventHandler(this.FolderTransferOrderDrp_SelectedIndexChanged);
			// 
			// FolderTransferOrderLbl
			// 
			this.FolderTransferOrderLbl.Location = new System.Drawing.Point(288, 258);
			this.FolderTransferOrderLbl.Name = "FolderTransferOrderLbl";
			this.FolderTransferOrderLbl.Size = new System.Drawing.Size(120, 16);
			this.FolderTransferOrderLbl.TabIndex = 16;
			this.FolderTransferOrderLbl.Text = "Folder Transfer Order";
			this.FolderTransferOrderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// FileTransferOrderDrp
			// 
			this.FileTransferOrderDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.FileTransferOrderDrp.Items.AddRange(new object[] {
																	  "NONE",
																	  "ASC",
																	  "DESC"});
			this.FileTransferOrderDrp.Location = new System.Drawing.Point(392, 288);
			this.FileTransferOrderDrp.Name = "FileTransferOrderDrp";
			this.FileTransferOrderDrp.Size = new System.Drawing.Size(130, 21);
			this.FileTransferOrderDrp.TabIndex = 19;
			// 
			// FileTransferOrderLbl
			// 
			this.FileTransferOrderLbl.Location = new System.Drawing.Point(288, 289);
			this.FileTransferOrderLbl.Name = "FileTransferOrderLbl";
			this.FileTransferOrderLbl.Size = new System.Drawing.Size(104, 16);
			this.FileTransferOrderLbl.TabIndex = 18;
			this.FileTransferOrderLbl.Text = "File Transfer Order";
			this.FileTransferOrderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// OverwriteFileChk
			// 
			this.OverwriteFileChk.AutoSize = true;
			this.OverwriteFileChk.Location = new System.Drawing.Point(335, 38);
			this.OverwriteFileChk.Name = "OverwriteFileChk";
			this.OverwriteFileChk.Size = new System.Drawing.Size(90, 17);
			this.OverwriteFileChk.TabIndex = 3;
			this.OverwriteFileChk.Text = "O&verwrite File";
			this.OverwriteFileChk.UseVisualStyleBackColor = true;
			// 
			// JobForm
			// 
			this.Controls.Add(this.OverwriteFileChk);
			this.Controls.Add(this.FileTransferOrderDrp);
			this.Controls.Add(this.FileTransferOrderLbl);
			this.Controls.Add(this.FolderTransferOrderDrp);
			this.Controls.Add(this.FolderTransferOrderLbl);
			this.Controls.Add(this.deleteGrp);
			this.Controls.Add(this.NoOfThreadsTxt);
			this.Controls.Add(this.NoOfThreadsLbl);
			this.Controls.Add(this.DaysBeforeTxt);
			this.Controls.Add(this.DaysBeforeLbl);
			this.Controls.Add(this.SrcFolderTypeDrp);
			this.Controls.Add(this.SrcFolderTypeLbl);
			this.Controls.Add(this.EnableArchiveChk);
			this.Controls.Add(this.DestinationGrp);
			this.Controls.Add(this.SourceGrp);
			this.Controls.Add(this.JobNameTxt);
			this.Controls.Add(this.JobNameLbl);
			this.Controls.Add(this.MainFileExtLbl);
			this.Controls.Add(this.MainFileExtTxt);
			this.Controls.Add(this.ReadyFileExtTxt);
			this.Controls.Add(this.ReadyfileExtLbl);
			this.Name = "JobForm";
			this.Size = new System.Drawing.Size(582, 390);
			this.Load += new System.EventHandler(this.JobForm_Load);
			this.DestinationGrp.ResumeLayout(false);
			this.SourceGrp.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.deleteGrp.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Runs the checks in a fixed order. At the first failure it shows one error box, focuses
		/// the offending control and returns false, so the user sees one problem at a time.
		/// </summary>
		public bool ValidateForm()
		{
			if(JobNameTxt.Text.Trim().Equals(string.Empty))
			{
				MessageBox.Show("Please enter job name","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				JobNameTxt.Focus();
				return false;
			}
			
			// SelectedIndex 0 is the placeholder. It is acceptable only when the user has chosen
			// to create a new location.
			if(SrcLocationDrp.SelectedIndex == 0 && (!NewSourceLocChkBox.Checked))
			{
				MessageBox.Show("Please select a source location or check 'New Source Location'",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				SrcLocationDrp.Focus();
				return false;
			}
			if(DestLocationDrp.SelectedIndex == 0 && (!NewDestLocChkBox.Checked))
			{
				MessageBox.Show("Please select a destination location or check 'New Destination Location'",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				DestLocationDrp.Focus();
				return false;
			}
			if(MainFileExtTxt.Text.Trim().Equals(string.Empty))
			{
				MessageBox.Show("Please enter Main file extension",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				MainFileExtTxt.Focus();
				return false;
			}
			if(ReadyFileExtTxt.Text.Trim().Equals(string.Empty))
			{
				MessageBox.Show("Please enter Ready file extension",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				ReadyFileExtTxt.Focus();
				return false;
			}
			// Compares the whole text case-insensitively, so "TXT" against "txt" is rejected.
			if(MainFileExtTxt.Text.Trim().ToLower().Equals(ReadyFileExtTxt.Text.Trim().ToLower()))
			{
				MessageBox.Show("The main file and ready file cannot have same extensions.",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				MainFileExtTxt.Focus();
				return false;
			}
			
			// The split does not trim its parts, and ContainsDuplicates is case-sensitive. So
			// "txt,txt" is caught, but "txt, txt" and "txt,TXT" are not.
			String readyFileExtensions = ReadyFileExtTxt.Text;
			if(ContainsDuplicates(readyFileExtensions.Split(','))==true)
			{
			MessageBox.Show("Duplicate ready file extensions found.",
				"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			ReadyFileExtTxt.Focus();
			return false;
		    }

			String mainFileExtensions = MainFileExtTxt.Text;
			if(ContainsDuplicates(mainFileExtensions.Split(','))==true)
			{
			MessageBox.Show("Duplicate main file extensions found.",
				"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			MainFileExtTxt.Focus();
			return false;
		    }

			// Compares each main extension with each ready extension, ignoring case. For example,
			// main "csv,dat" with ready "DAT" is rejected.
			if(ReplicatesMainFileRdyFileExt(MainFileExtTxt.Text.Split(','),ReadyFileExtTxt.Text.Split(','))==true)
			{
			MessageBox.Show("The main file and ready file cannot have same extensions.",
				"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			MainFileExtTxt.Focus();
			return false;
		    }
			if(NoOfThreadsTxt.Text.Trim().Equals(string.Empty))
			{
				MessageBox.Show("Please enter the number of threads for the job.",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				NoOfThreadsTxt.Focus();
				return false;
			}
			// Convert.ToInt32 throws on non-numeric or overflowing text, and the catch turns that
			// into an error message. "0" parses but fails the greater-than-zero test.
			try
			{
				if(Convert.ToInt32(NoOfThreadsTxt.Text)<1)
				{
				MessageBox.Show("Please enter number of threads for the job greater than 0.",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				NoOfThreadsTxt.Focus();
				return false;
				}
			}
			catch
			{
				MessageBox.Show("Please enter a valid number of the threads field.",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				NoOfThreadsTxt.Focus();
				return false;
			}

			// Days before is checked only for the two dated folder types. For None the box is
			// disabled and ignored by GetJob.
			if(SrcFolderTypeDrp.Text.ToUpper().Equals("DATED") || SrcFolderTypeDrp.Text.ToString().ToLower().Equals("datedcurrentdayfirst"))
			{
				if(DaysBeforeTxt.Text.Trim().Equals(string.Empty))
				{
					MessageBox.Show("Please enter the number of days to search in the source locations.",
						"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					DaysBeforeTxt.Focus();
					return false;
				}
				try
				{
					Int32.Parse(DaysBeforeTxt.Text);
				}
				catch
				{
					MessageBox.Show("Please enter a valid number in the days before field.",
						"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					DaysBeforeTxt.Focus();
					return false;
				}
				if(Int32.Parse(DaysBeforeTxt.Text)<0)
				{
				    MessageBox.Show("Days before cannot be less than zero.",
						"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					DaysBeforeTxt.Focus();
					return false;
				}
			}
			// Compares the selected items only when both are real locations and neither "new" box
			// is checked. The two dropdowns share the Locations list as their source.
			if(SrcLocationDrp.SelectedIndex!=0 && (!NewSourceLocChkBox.Checked) && DestLocationDrp.SelectedIndex!=0 && (!NewDestLocChkBox.Checked) && SrcLocationDrp.SelectedValue.Equals(DestLocationDrp.SelectedValue))
			{
				MessageBox.Show("Please do not enter the same source and destination location.",
					"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				SrcLocationDrp.Focus();
				return false;
			}
			// JobNameTxt is disabled when an existing job is loaded, so the name clash check runs
			// only for new jobs. It compares the trimmed name ignoring case.
			if(JobNameTxt.Enabled)
			{
				foreach(Object loopJob in Jobs)
				{
					if(((FTJob)loopJob).Name.ToLower().Equals(JobNameTxt.Text.Trim().ToLower()))
					{
					
						MessageBox.Show("The specified job name already exists.  Please specify a unique job name.",
							"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						JobNameTxt.Focus();
						return false;
					}
				}
			}
			// deleteGrp is enabled only for dated folder types, so DaysBeforeTxt has already been
			// validated as a number here. For example, DaysBefore 5 with folder age 3 fails and
			// clears the folder age box.
			if(deleteGrp.Enabled)
			{
				if(deleteFolderChk.Checked)
				{
				  if(FoldersDaysBeforeTxt.Text.Trim().Equals(string.Empty))
				  {
					  MessageBox.Show("Please enter the Folders Days Before .",
										"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					  FoldersDaysBeforeTxt.Focus();
					  return false;
				  }
				  if(System.Convert.ToInt32(DaysBeforeTxt.Text) > System.Convert.ToInt32(FoldersDaysBeforeTxt.Text))
				  {
					  MessageBox.Show(" 'Folders Older Than' should be greater than or equal to 'DaysBefore'",
											"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
					  FoldersDaysBeforeTxt.Text = "";
					  FoldersDaysBeforeTxt.Focus();
					  return false;
					  
				  }
				}
			}

		return true;
		}
		/// <summary>
		/// Each dropdown gets its own BindingContext. Without that, the two controls bound to the
		/// same list would share one currency position, and choosing a source would also move the
		/// destination.
		/// </summary>
		private void InitializeJobForm()
		{
			BindingContext b = new BindingContext();
			SrcLocationDrp.BindingContext = b;
			SrcLocationDrp.DataSource = Locations;

			BindingContext b1 = new BindingContext();
			DestLocationDrp.BindingContext = b1;
			DestLocationDrp.DataSource = Locations;
                                                         
																														
			if(FtJob!=null)
			{
				JobNameTxt.Text = FtJob.Name;
				JobNameTxt.Enabled = false;
			    jobStatus = FtJob.Active;
				MainFileExtTxt.Text = FtJob.MainFileExtension;
			    ReadyFileExtTxt.Text = FtJob.RdyFileExtension;
				NoOfThreadsTxt.Text = FtJob.NoOfThreads.ToString();
				// FindStringExact matches the location's Name against the item text. If nothing
				// matches it returns -1, which leaves the dropdown with no selection.
				SrcLocationDrp.SelectedIndex = SrcLocationDrp.FindStringExact(FtJob.SrcLocation.Name);
				DestLocationDrp.SelectedIndex = DestLocationDrp.FindStringExact(FtJob.DestLocation.Name);
				
				if(FtJob.Archived)
				{
					EnableArchiveChk.CheckState = CheckState.Checked;
				}
				else
				{
					EnableArchiveChk.CheckState = CheckState.Unchecked;
				}

				if(FtJob.OverwriteFile)
				{
					OverwriteFileChk.CheckState = CheckState.Checked;
				}
				else
				{
					OverwriteFileChk.CheckState = CheckState.Unchecked;
				}
					
				// FindString is a prefix search from the top. "Dated" finds index 1 before
				// "DatedCurrentDayFirst" at index 2. Setting the index raises
				// SrcFolderTypeDrp_SelectedIndexChanged, and the branch below then overrides what
				// that handler set.
				SrcFolderTypeDrp.SelectedIndex = SrcFolderTypeDrp.FindString(FtJob.SrcFolderType);		    

				if(string.Compare(FtJob.SrcFolderType,"none",true)==0)
				{
					DaysBeforeTxt.Enabled = false;
					DaysBeforeLbl.Enabled = false;
					DaysBeforeTxt.Text="";
					FolderTransferOrderDrp.SelectedIndex = FolderTransferOrderDrp.FindString(FtJob.FolderTransferOrder);
					FolderTransferOrderDrp.Enabled=false;
					FolderTransferOrderLbl.Enabled = false;
					FileTransferOrderDrp.Enabled = true;
					FileTransferOrderLbl.Enabled = true;
					FileTransferOrderDrp.SelectedIndex=FileTransferOrderDrp.FindString(FtJob.FileTransferOrder);
					deleteFolderChk.Checked = false;
					panel1.Enabled = false;
				}
				else
				{
					DaysBeforeTxt.Enabled = true;
					DaysBeforeLbl.Enabled = true;
					DaysBeforeTxt.Text = FtJob.DaysBefore.ToString();
                   
					// A DaysBefore of at least 1 enables folder ordering. A value of 0 forces
					// folder order to NONE, both on the control and in FtJob.
					if(System.Convert.ToInt32(DaysBeforeTxt.Text)>=1)
					{   
					    FolderTransferOrderDrp.SelectedIndex = FolderTransferOrderDrp.FindString(FtJob.FolderTransferOrder);
						FolderTransferOrderDrp.Enabled = true;
						FolderTransferOrderLbl.Enabled = true;
						// Only one of the two orders may be other than NONE. A real folder order
						// therefore locks the file order at NONE.
						if(String.Compare(FtJob.FolderTransferOrder,"None",true)==0)
						{
							FileTransferOrderDrp.Enabled = true;
							FileTransferOrderLbl.Enabled = true;
							FileTransferOrderDrp.SelectedIndex = FileTransferOrderDrp.FindString(FtJob.FileTransferOrder);
					
						}
						else
						{
							FileTransferOrderDrp.SelectedIndex=FileTransferOrderDrp.FindString("NONE");
							FileTransferOrderDrp.Enabled=false;
							FileTransferOrderLbl.Enabled = false;
					
						}
					
					}
					else
					{
						FolderTransferOrderDrp.SelectedIndex = FolderTransferOrderDrp.FindString("NONE");
						FtJob.FolderTransferOrder = "NONE";
						FolderTransferOrderDrp.Enabled = false;
						FolderTransferOrderLbl.Enabled = false;
						FileTransferOrderDrp.SelectedIndex=FileTransferOrderDrp.FindString(FtJob.FileTransferOrder);
						FileTransferOrderDrp.Enabled = true;
						FileTransferOrderLbl.Enabled = true;
					}
					// Only the exact string "yes" checks the box. Any other value loads as
					// unchecked with the folder age panel disabled.
					deleteFolderStr = FtJob.DeleteFolder;
				
				    if(deleteFolderStr.Equals("yes"))
				    {
						deleteFolderChk.Checked=true;
						panel1.Enabled = true;
						FoldersDaysBeforeTxt.Text = FtJob.FoldersDaysBefore.ToString();
				    }
				   else
				   {
						deleteFolderChk.Checked=false;
						panel1.Enabled = false;
				   }
				}

			}
			else
			{
				// Defaults for a new job: one thread, placeholder locations, folder type None, and
				// both orders at index 0, which is "NONE".
				NoOfThreadsTxt.Text = "1";
			    SrcLocationDrp.SelectedIndex = 0;
				DestLocationDrp.SelectedIndex = 0;
				DaysBeforeTxt.Enabled = false;
				DaysBeforeLbl.Enabled = false;
				DaysBeforeTxt.Text="";
				SrcFolderTypeDrp.SelectedIndex = 0;
				FolderTransferOrderDrp.SelectedIndex = 0;
				FolderTransferOrderDrp.Enabled = false;
				FileTransferOrderDrp.SelectedIndex=0;
				FileTransferOrderDrp.Enabled = true;
				deleteFolderChk.Checked = false;
				panel1.Enabled = false;
				// Ensures GetJob and the location setters have an instance to write into.
				FtJob = new FTJob();
			}
			
			JobNameTxt.Focus();
		}

		private void JobForm_Load(object sender, System.EventArgs e)
		{
		    
		}

		/// <summary>
		/// Checking the box resets the source dropdown to the placeholder and disables it, so
		/// GetSrcLocation returns null. The host is then told the new checked state.
		/// </summary>
		private void NewSourceLocChkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (NewSourceLocChkBox.Checked==true)
			{
				SrcLocationDrp.SelectedIndex = 0;
				SrcLocationDrp.Enabled=false;
			}
			else
			{
				SrcLocationDrp.Enabled=true;
			}
			if(createSrcLocationCheckChangedEventHandler!=null)
			{
				createSrcLocationCheckChangedEventHandler(this,NewSourceLocChkBox.Checked);
			}
			NewSourceLocChkBox.Focus();
		}

		private void NewDestLocChkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if (NewDestLocChkBox.Checked==true)
			{
				DestLocationDrp.SelectedIndex = 0;
				DestLocationDrp.Enabled=false;
			}
			else
			{
				DestLocationDrp.Enabled=true;
			}
			if(createDestLocationCheckChangedEventHandler!=null)
			{
				createDestLocationCheckChangedEventHandler(this,NewDestLocChkBox.Checked);
			}
			NewDestLocChkBox.Focus();
		}

		/// <summary>
		/// Passes only this form to the host, which can read the choice through GetSrcLocation.
		/// </summary>
		private void SrcLocationDrp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(srcLocationChangedEventHandler!=null)
			{
				srcLocationChangedEventHandler(this);
			}
		}

		private void DestLocationDrp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(destLocationChangedEventHandler!=null)
			{
				destLocationChangedEventHandler(this);
			}
		}
		/// <summary>
		/// With no ValueMember set, SelectedValue is the bound item itself. The cast therefore
		/// yields the Location, and the placeholder maps to null.
		/// </summary>
		public Location GetSrcLocation()
		{
			if(SrcLocationDrp.SelectedIndex!=0)
			{
				return (Location)SrcLocationDrp.SelectedValue;
			}
			else
			{
				return null;
			}
		}

		public Location GetDestLocation()
		{
			if(DestLocationDrp.SelectedIndex!=0)
			{
				return (Location)DestLocationDrp.SelectedValue;
			}
			else
			{
				return null;
			}
		}
		/// <summary>
		/// None disables days before, the delete group and folder ordering, and resets folder order
		/// to "NONE". That reset raises its handler, which re-enables file ordering. For a dated
		/// type, an empty or "0" days value is set to "0" and folder ordering stays disabled.
		/// </summary>
		private void SrcFolderTypeDrp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(SrcFolderTypeDrp.SelectedItem.ToString().ToUpper().Equals("NONE"))
			{
				DaysBeforeTxt.Enabled = false;
				DaysBeforeLbl.Enabled = false;
				deleteGrp.Enabled = false;
				FolderTransferOrderDrp.SelectedIndex = 0;
				FolderTransferOrderDrp.Enabled = false;
				FolderTransferOrderLbl.Enabled = false;
			}
			else
			{	
				DaysBeforeTxt.Enabled = true;
				DaysBeforeLbl.Enabled = true;
				deleteGrp.Enabled = true;
				if(DaysBeforeTxt.Text.Equals(string.Empty) || DaysBeforeTxt.Text.Equals("0"))
				{
					DaysBeforeTxt.Text ="0";
					FolderTransferOrderDrp.Enabled = false;
					FolderTransferOrderLbl.Enabled = false;
				}
				else
				{
					FolderTransferOrderDrp.Enabled = true;
					FolderTransferOrderLbl.Enabled = true;
				}
			}
		}
		/// <summary>
		/// Returns true at the first string already seen, with an exact, case-sensitive match. For
		/// example, {"txt","dat","txt"} returns true at the third element, and an empty array
		/// returns false.
		/// </summary>
		private bool ContainsDuplicates(String[] inputArray)
		{
			StringCollection tempColl = new StringCollection();
			foreach(String xstr in inputArray)
			{
				if(tempColl.Contains(xstr))
				{
					tempColl.Clear();
					tempColl = null;
					return true;
				}
				tempColl.Add(xstr);
			}
			return false;
		}
		/// <summary>
		/// Builds a lowercase collection of the ready extensions, then reports true as soon as any
		/// lowercased main extension is found in it.
		/// </summary>
		private bool ReplicatesMainFileRdyFileExt(String[] mainFileExts, String[] rdyFileExts )
		{
			StringCollection tempColl = new StringCollection();
			foreach(String xstr in rdyFileExts)
			{
				tempColl.Add(xstr.ToLower());
			}
			foreach(String xstr1 in mainFileExts)
			{
				if(tempColl.Contains(xstr1.ToLower()))
				{
					tempColl.Clear();
					tempColl = null;
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Leaving the days box re-decides whether folder ordering is allowed.
		/// </summary>
		private void DaysBeforeTxt_Leave(object sender, System.EventArgs e)
		{
		  Enableing_RetrivingFilesOrder(); 
		}

		/// <summary>
		/// Keeps deleteFolderStr in step with the box, and enables the folder age panel only while
		/// the box is checked.
		/// </summary>
		private void deleteFolderChk_CheckedChanged(object sender, System.EventArgs e)
		{
		  if(deleteFolderChk.Checked)
		  {
              deleteFolderStr = "yes"; 
			  panel1.Enabled = true;
			  FoldersDaysBeforeTxt.Focus();
		  }
		  else
		  {
			  deleteFolderStr = "no";
			  panel1.Enabled = false;
		  }
		}

		private void NoOfThreadsTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		  // Lets through only the digits '0' to '9' (codes 48 to 57) and backspace (8). Any other
		  // typed character is swallowed by setting Handled.
		  if((e.KeyChar<48 || e.KeyChar>57)&& e.KeyChar!=8)   
		   {
			 e.Handled = true;
		   }
		}

		private void FoldersDaysBeforeTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		  if((e.KeyChar<48 || e.KeyChar>57)&& e.KeyChar!=8)   
		  {
			e.Handled = true;
		  }
		}

		private void DaysBeforeTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		  if((e.KeyChar<48 || e.KeyChar>57)&& e.KeyChar!=8)   
		  {
			e.Handled = true;
		  }
		}

		/// <summary>
		/// An empty box is rewritten as "0". Values below 1 force folder order back to index 0
		/// ("NONE") and disable it. For example, "3" enables folder ordering.
		/// </summary>
		private void Enableing_RetrivingFilesOrder()
		{
			  if(DaysBeforeTxt.Text!=null && !DaysBeforeTxt.Text.Equals(""))
			  {
				  if(System.Convert.ToInt32(DaysBeforeTxt.Text)<1)
				  {
				      FolderTransferOrderDrp.SelectedIndex = 0;
					  FolderTransferOrderDrp.Enabled = false;
					  FolderTransferOrderLbl.Enabled = false;
				  }
				  else
				  {
					  FolderTransferOrderDrp.Enabled=true;
					  FolderTransferOrderLbl.Enabled = true;
				  }
			  }
			  else
			  {
				 DaysBeforeTxt.Text="0";
				 FolderTransferOrderDrp.SelectedIndex=0;
				 FolderTransferOrderDrp.Enabled=false;
				 FolderTransferOrderLbl.Enabled = false;
			  }
		}

		private void ReadyFileExtTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		  // Accepts ASCII letters, digits and backspace. A typed comma is refused and a 3000 ms
		  // tooltip explains that only one ready extension is allowed.
		  if((e.KeyChar<65 || e.KeyChar>90)&& (e.KeyChar<97 || e.KeyChar>122)&&(e.KeyChar<48 || e.KeyChar>57)&& e.KeyChar!=8)   
		  {
			e.Handled = true;
			if(e.KeyChar == ',')
			{
				extnToolTip.Show("Multiple Ready file extensions not allowed",ReadyFileExtTxt,3000);
			}
		  }
		}

		private void MainFileExtTxt_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
		  // Same filter as the ready box, except that commas are accepted so several main
		  // extensions can be listed.
		  if((e.KeyChar<65 || e.KeyChar>90)&& (e.KeyChar<97 || e.KeyChar>122)&&(e.KeyChar<48 || e.KeyChar>57)&& e.KeyChar!=',' && e.KeyChar!=8)   
		  {
			e.Handled = true;
		  }
		}

		/// <summary>
		/// Any folder order other than NONE resets the file order to index 0 ("NONE") and locks it.
		/// This keeps at most one of the two orders active.
		/// </summary>
		private void FolderTransferOrderDrp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(FolderTransferOrderDrp.SelectedItem.ToString().ToUpper().Equals("NONE"))
			{
				FileTransferOrderDrp.Enabled=true;
				FileTransferOrderLbl.Enabled = true;
			}
			else
			{
				FileTransferOrderDrp.SelectedIndex=0;
				FileTransferOrderDrp.Enabled=false;
				FileTransferOrderLbl.Enabled = false;
			}
		}

		private void FolderTransferOrderDrp_EnabledChanged(object sender, System.EventArgs e)
		{
			// Acts only when the dropdown has just become enabled. When it is disabled, the file
			// order controls are left as they are.
			if(FolderTransferOrderDrp.Enabled && FolderTransferOrderDrp.SelectedItem.ToString().ToUpper()=="NONE")
			{
				FileTransferOrderDrp.Enabled=true;
				FileTransferOrderLbl.Enabled = true;
			}
			else if(FolderTransferOrderDrp.Enabled && FolderTransferOrderDrp.SelectedItem.ToString().ToUpper()!="NONE")
			{
				FileTransferOrderDrp.SelectedIndex=FileTransferOrderDrp.FindString("NONE");
				FileTransferOrderDrp.Enabled=false;
				FileTransferOrderLbl.Enabled = false;
			}
		}

		/// <summary>
		/// Shared by both extension boxes, but the comma hint is shown only for the main extension
		/// box.
		/// </summary>
		private void ExtTxt_Enter(object sender, System.EventArgs e)
		{
			TextBox t = (TextBox)sender;
			if(t.Name.Equals(MainFileExtTxt.Name))
			{
				extnToolTip.Show("Use commas ( , ) to seperate entries.",t);
			}
		}
	}
}
