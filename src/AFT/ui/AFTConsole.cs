/*
 * A Windows Forms console for viewing and editing the transfer configuration held by an FTJobs
 * store: jobs, locations, connections, plus archive, duplicates, timer, timeout and attempt
 * settings. Main allows one running instance through a named mutex, makes sure JobsConfig.xml
 * exists next to the assembly, then runs the form over an XMLFTJobs store built on that file. Each
 * menu handler that changes the store afterwards calls ConfigurationMain_Load, which re-reads the
 * lists, rebinds the three grids, updates the job count and re-registers job change listeners. The
 * Help menu shows its Clear AppLock item only while an AFTApp.start file exists in the install
 * directory.
 */
namespace com.lorvatra.aft.ui
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using com.lorvatra.common.files;
	using com.lorvatra.common.forms;

	/// <summary>
	/// Main form; the three tab pages each hold a DataGrid whose table style maps to "ArrayList",
	/// so the lists returned by the store are bound directly as data sources.
	/// </summary>
	public class AFTConsole : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabPage ConnectionsTab;
		private System.Windows.Forms.TabPage LocationsTab;
		private System.Windows.Forms.TabPage JobsTag;
		private System.Windows.Forms.TabControl ConfigurationTabs;
		private System.Windows.Forms.MainMenu ConfigurationMenu;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.StatusBar ConfigurationStatus;
		private System.Windows.Forms.StatusBarPanel MainStatusPanel;
		private System.Windows.Forms.StatusBarPanel TempPanel;
		private System.Windows.Forms.MenuItem MenuItmCreate;
		private System.Windows.Forms.StatusBarPanel AFTServiceStatus;
		private System.Windows.Forms.MenuItem MenuItmNewJob;
		private System.Windows.Forms.DataGrid ConnectionsGrid;
		private System.Windows.Forms.DataGrid JobsGrid;
		private System.Windows.Forms.MenuItem MenuItmNewLocation;
		private System.Windows.Forms.MenuItem MenuItmNewConnection;
		private System.Windows.Forms.DataGrid LocationsGrid;
		private System.Windows.Forms.MenuItem EditJobMenuItem;
		private System.Windows.Forms.ContextMenu JobGridContextMenu;
		private System.Windows.Forms.ContextMenu LocGridContectMenu;
		private System.Windows.Forms.MenuItem EditLocationMenuItem;
		private System.Windows.Forms.ContextMenu ConnGridContextMenu;
		private System.Windows.Forms.MenuItem EditConnMenuItem;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MenuItem MenuItmEdit;
		private System.Windows.Forms.MenuItem MenuItmEditArchive;
		private System.Windows.Forms.DataGridTableStyle JobsTable;
		private System.Windows.Forms.DataGridTextBoxColumn NameColumn;
		private System.Windows.Forms.DataGridTextBoxColumn SourceLocColumn;
		private System.Windows.Forms.DataGridTextBoxColumn DestLocColumn;
		private System.Windows.Forms.DataGridTextBoxColumn MainFileExtColumn;
		private System.Windows.Forms.DataGridTextBoxColumn EnableArchiveColumn;
		private System.Windows.Forms.DataGridTextBoxColumn ReadyFileExtColumn;
		private System.Windows.Forms.DataGridTableStyle LocationsTable;
		private System.Windows.Forms.DataGridTextBoxColumn LocNameColumn;
		private System.Windows.Forms.DataGridTextBoxColumn DirectoryColumn;
		private System.Windows.Forms.DataGridTextBoxColumn LocConnectionColumn;
		private System.Windows.Forms.DataGridTableStyle ConnectionTable;
		private System.Windows.Forms.DataGridTextBoxColumn ConnNameColumn;
		private System.Windows.Forms.DataGridTextBoxColumn HostColumn;
		private System.Windows.Forms.DataGridTextBoxColumn Typecolumn;
		private System.Windows.Forms.MenuItem MenuItmHelp;
		private System.Windows.Forms.MenuItem MenuItmAbout;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem DeleteJobMenuItm;
		private System.Windows.Forms.MenuItem DeleteLocationMenuItem;
		private System.Windows.Forms.MenuItem DeleteConnMenuItem;
		private System.Windows.Forms.DataGridBoolColumn ActiveJobColumn;
		private System.Windows.Forms.MenuItem EditTimerDelayMenuItm;
		private System.Windows.Forms.StatusBarPanel TotalJobsPanel;
		private System.Windows.Forms.MenuItem EditDuplicatesLocationMenuItem;
		private System.Windows.Forms.MenuItem EditTimeOutMenuItm;

		/// <summary>
		/// Store read and written by every handler; it is assigned once in the constructor and must
		/// not be null before the Load event fires.
		/// </summary>
		private FTJobs jobs = null;

		/// <summary>
		/// Held in a static field so the named mutex stays referenced, and therefore owned, for as
		/// long as the process runs.
		/// </summary>
		static System.Threading.Mutex mutex = null;
		/// <summary>
		/// Install directory computed by Main; the AppLock handlers compute their own local copy
		/// instead of reading this field.
		/// </summary>
		static string installLocation = null;
		private System.Windows.Forms.MenuItem EditNoOfAttemptsMenuItem;
		private System.Windows.Forms.MenuItem MenuItmClrAppLock;

		public AFTConsole(FTJobs theJobs)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Assigning after InitializeComponent is enough, because the Load handler that first
			// reads the store runs only when the form is shown.
			jobs = theJobs;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.EnableVisualStyles();
			bool firstInstance=false;
			// Requests initial ownership of a system-wide named mutex; firstInstance comes back
			// false when another process already created it.
			mutex =new System.Threading.Mutex(true, "AFTConsoleMutex", out firstInstance);
			// A second launch exits here silently without opening a window.
			if(!firstInstance)
				return;

			string dllLocation = typeof(AFTConsole).Assembly.Location;
			// Cuts the path at its last separator to get the directory, e.g.
			// "C:\AFT\AFTConsole.exe" gives "C:\AFT".
			installLocation = dllLocation.Substring(0, dllLocation.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
			string configFile = installLocation+System.IO.Path.DirectorySeparatorChar+"JobsConfig.xml";
            // Starts with the separator so that installLocation + jobsConfigFileName yields the
            // same path as configFile.
            string jobsConfigFileName = System.IO.Path.DirectorySeparatorChar+"JobsConfig.xml" ;
            // Must run before XMLFTJobs is constructed, so the store finds a config file, copied
            // from the default when none exists.
            CheckJobsConfigFile(installLocation, jobsConfigFileName);
			Application.Run(new AFTConsole(new XMLFTJobs(configFile)));
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AFTConsole));
			this.ConfigurationTabs = new System.Windows.Forms.TabControl();
			this.JobsTag = new System.Windows.Forms.TabPage();
			this.JobsGrid = new System.Windows.Forms.DataGrid();
			this.JobGridContextMenu = new System.Windows.Forms.ContextMenu();
			this.EditJobMenuItem = new System.Windows.Forms.MenuItem();
			this.DeleteJobMenuItm = new System.Windows.Forms.MenuItem();
			this.JobsTable = new System.Windows.Forms.DataGridTableStyle();
			this.NameColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.SourceLocColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DestLocColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.MainFileExtColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.ReadyFileExtColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.EnableArchiveColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.ActiveJobColumn = new System.Windows.Forms.DataGridBoolColumn();
			this.LocationsTab = new System.Windows.Forms.TabPage();
			this.LocationsGrid = new System.Windows.Forms.DataGrid();
			this.LocGridContectMenu = new System.Windows.Forms.ContextMenu();
			this.EditLocationMenuItem = new System.Windows.Forms.MenuItem();
			this.DeleteLocationMenuItem = new System.Windows.Forms.MenuItem();
			this.LocationsTable = new System.Windows.Forms.DataGridTableStyle();
			this.LocNameColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.DirectoryColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.LocConnectionColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.ConnectionsTab = new System.Windows.Forms.TabPage();
			this.ConnectionsGrid = new System.Windows.Forms.DataGrid();
			this.ConnGridContextMenu = new System.Windows.Forms.ContextMenu();
			this.EditConnMenuItem = new System.Windows.Forms.MenuItem();
			this.DeleteConnMenuItem = new System.Windows.Forms.MenuItem();
			this.ConnectionTable = new System.Windows.Forms.DataGridTableStyle();
			this.ConnNameColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.Typecolumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.HostColumn = new System.Windows.Forms.DataGridTextBoxColumn();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.ConfigurationMenu = new System.Windows.Forms.MainMenu(this.components);
			this.MenuItmCreate = new System.Windows.Forms.MenuItem();
			this.MenuItmNewJob = new System.Windows.Forms.MenuItem();
			this.MenuItmNewLocation = new System.Windows.Forms.MenuItem();
			this.MenuItmNewConnection = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.MenuItmEdit = new System.Windows.Forms.MenuItem();
			this.MenuItmEditArchive = new System.Windows.Forms.MenuItem();
			this.EditTimerDelayMenuItm = new System.Windows.Forms.MenuItem();
			this.EditDuplicatesLocationMenuItem = new System.Windows.Forms.MenuItem();
			this.EditTimeOutMenuItm = new System.Windows.Forms.MenuItem();
			this.EditNoOfAttemptsMenuItem = new System.Windows.Forms.MenuItem();
			this.MenuItmHelp = new System.Windows.Forms.MenuItem();
			this.MenuItmClrAppLock = new System.Windows.Forms.MenuItem();
			this.MenuItmAbout = new System.Windows.Forms.MenuItem();
			this.ConfigurationStatus = new System.Windows.Forms.StatusBar();
			this.MainStatusPanel = new System.Windows.Forms.StatusBarPanel();
			this.TotalJobsPanel = new System.Windows.Forms.StatusBarPanel();
			this.TempPanel = new System.Windows.Forms.StatusBarPanel();
			this.AFTServiceStatus = new System.Windows.Forms.StatusBarPanel();
			this.ConfigurationTabs.SuspendLayout();
			this.JobsTag.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.JobsGrid)).BeginInit();
			this.LocationsTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.LocationsGrid)).BeginInit();
			this.ConnectionsTab.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ConnectionsGrid)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.MainStatusPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TotalJobsPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.TempPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.AFTServiceStatus)).BeginInit();
			this.SuspendLayout();
			// 
			// ConfigurationTabs
			// 
			this.ConfigurationTabs.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.ConfigurationTabs.Controls.Add(this.JobsTag);
			this.ConfigurationTabs.Controls.Add(this.LocationsTab);
			this.ConfigurationTabs.Controls.Add(this.ConnectionsTab);
			this.ConfigurationTabs.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.ConfigurationTabs.Location = new System.Drawing.Point(0, 0);
			this.ConfigurationTabs.Name = "ConfigurationTabs";
			this.ConfigurationTabs.SelectedIndex = 0;
			this.ConfigurationTabs.Size = new System.Drawing.Size(994, 666);
			this.ConfigurationTabs.TabIndex = 0;
			// 
			// JobsTag
			// 
			this.JobsTag.Controls.Add(this.JobsGrid);
			this.JobsTag.Location = new System.Drawing.Point(4, 22);
			this.JobsTag.Name = "JobsTag";
			this.JobsTag.Size = new System.Drawing.Size(986, 640);
			this.JobsTag.TabIndex = 2;
			this.JobsTag.Text = "Jobs List";
			this.JobsTag.ToolTipText = "Jobs";
			this.JobsTag.Click += new System.EventHandler(this.JobsTag_Click);
			// 
			// JobsGrid
			// 
			this.JobsGrid.CaptionVisible = false;
			this.JobsGrid.ContextMenu = this.JobGridContextMenu;
			this.JobsGrid.DataMember = "";
			this.JobsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.JobsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.JobsGrid.Location = new System.Drawing.Point(0, 0);
			this.JobsGrid.Name = "JobsGrid";
			this.JobsGrid.PreferredColumnWidth = 120;
			this.JobsGrid.Size = new System.Drawing.Size(986, 657);
			this.JobsGrid.TabIndex = 1;
			this.JobsGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																								 this.JobsTable});
			this.JobsGrid.CurrentCellChanged += new System.EventHandler(this.JobsGrid_CurrentCellChanged);
			// 
			// JobGridContextMenu
			// 
			this.JobGridContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.EditJobMenuItem,
																							   this.DeleteJobMenuItm});
			// 
			// EditJobMenuItem
			// 
			this.EditJobMenuItem.Index = 0;
			this.EditJobMenuItem.Text = "Edit Job";
			this.EditJobMenuItem.Click += new System.EventHandler(this.EditJobMenuItem_Click);
			// 
			// DeleteJobMenuItm
			// 
			this.DeleteJobMenuItm.Index = 1;
			this.DeleteJobMenuItm.Text = "Delete Job";
			this.DeleteJobMenuItm.Click += new System.EventHandler(this.DeleteJobMenuItm_Click);
			// 
			// JobsTable
			// 
			this.JobsTable.DataGrid = this.JobsGrid;
			this.JobsTable.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																										this.NameColumn,
																										this.SourceLocColumn,
																										this.DestLocColumn,
																										this.MainFileExtColumn,
																										this.ReadyFileExtColumn,
																										this.EnableArchiveColumn,
																										this.ActiveJobColumn});
			this.JobsTable.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.JobsTable.MappingName = "ArrayList";
			// 
			// NameColumn
			// 
			this.NameColumn.Format = "";
			this.NameColumn.FormatInfo = null;
			this.NameColumn.HeaderText = "Name";
			this.NameColumn.MappingName = "Name";
			this.NameColumn.ReadOnly = true;
			this.NameColumn.Width = 120;
			// 
			// SourceLocColumn
			// 
			this.SourceLocColumn.Format = "";
			this.SourceLocColumn.FormatInfo = null;
			this.SourceLocColumn.HeaderText = "Source Location";
			this.SourceLocColumn.MappingName = "SrcLocation";
			this.SourceLocColumn.ReadOnly = true;
			this.SourceLocColumn.Width = 120;
			// 
			// DestLocColumn
			// 
			this.DestLocColumn.Format = "";
			this.DestLocColumn.FormatInfo = null;
			this.DestLocColumn.HeaderText = "Destination Location";
			this.DestLocColumn.MappingName = "DestLocation";
			this.DestLocColumn.ReadOnly = true;
			this.DestLocColumn.Width = 120;
			// 
			// MainFileExtColumn
			// 
			this.MainFileExtColumn.Format = "";
			this.MainFileExtColumn.FormatInfo = null;
			this.MainFileExtColumn.HeaderText = "Main File Extension";
			this.MainFileExtColumn.MappingName = "MainFileExtension";
			this.MainFileExtColumn.ReadOnly = true;
			this.MainFileExtColumn.Width = 120;
			// 
			// ReadyFileExtColumn
			// 
			this.ReadyFileExtColumn.Format = "";
			this.ReadyFileExtColumn.FormatInfo = null;
			this.ReadyFileExtColumn.HeaderText = "Ready File Extension";
			this.ReadyFileExtColumn.MappingName = "RdyFileExtension";
			this.ReadyFileExtColumn.ReadOnly = true;
			this.ReadyFileExtColumn.Width = 120;
			// 
			// EnableArchiveColumn
			// 
			this.EnableArchiveColumn.Format = "";
			this.EnableArchiveColumn.FormatInfo = null;
			this.EnableArchiveColumn.HeaderText = "Enable Archiving";
			this.EnableArchiveColumn.MappingName = "Archived";
			this.EnableArchiveColumn.ReadOnly = true;
			this.EnableArchiveColumn.Width = 120;
			// 
			// ActiveJobColumn
			// 
			this.ActiveJobColumn.AllowNull = false;
			this.ActiveJobColumn.HeaderText = "Active";
			this.ActiveJobColumn.MappingName = "Active";
			this.ActiveJobColumn.Width = 75;
			// 
			// LocationsTab
			// 
			this.LocationsTab.Controls.Add(this.LocationsGrid);
			this.LocationsTab.Location = new System.Drawing.Point(4, 22);
			this.LocationsTab.Name = "LocationsTab";
			this.LocationsTab.Size = new System.Drawing.Size(986, 657);
			this.LocationsTab.TabIndex = 1;
			this.LocationsTab.Text = "Locations List";
			this.LocationsTab.ToolTipText = "Jobs";
			this.LocationsTab.Click += new System.EventHandler(this.LocationsTab_Click);
			// 
			// LocationsGrid
			// 
			this.LocationsGrid.CaptionVisible = false;
			this.LocationsGrid.ContextMenu = this.LocGridContectMenu;
			this.LocationsGrid.DataMember = "";
			this.LocationsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LocationsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.LocationsGrid.Location = new System.Drawing.Point(0, 0);
			this.LocationsGrid.Name = "LocationsGrid";
			this.LocationsGrid.PreferredColumnWidth = 150;
			this.LocationsGrid.ReadOnly = true;
			this.LocationsGrid.Size = new System.Drawing.Size(986, 657);
			this.LocationsGrid.TabIndex = 1;
			this.LocationsGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																									  this.LocationsTable});
			// 
			// LocGridContectMenu
			// 
			this.LocGridContectMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.EditLocationMenuItem,
																								this.DeleteLocationMenuItem});
			// 
			// EditLocationMenuItem
			// 
			this.EditLocationMenuItem.Index = 0;
			this.EditLocationMenuItem.Text = "Edit Location";
			this.EditLocationMenuItem.Click += new System.EventHandler(this.EditLocationMenuItem_Click);
			// 
			// DeleteLocationMenuItem
			// 
			this.DeleteLocationMenuItem.Index = 1;
			this.DeleteLocationMenuItem.Text = "Delete Location";
			this.DeleteLocationMenuItem.Click += new System.EventHandler(this.DeleteLocationMenuItem_Click);
			// 
			// LocationsTable
			// 
			this.LocationsTable.DataGrid = this.LocationsGrid;
			this.LocationsTable.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																											  this.LocNameColumn,
																											  this.DirectoryColumn,
																											  this.LocConnectionColumn});
			this.LocationsTable.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.LocationsTable.MappingName = "ArrayList";
			this.LocationsTable.ReadOnly = true;
			// 
			// LocNameColumn
			// 
			this.LocNameColumn.Format = "";
			this.LocNameColumn.FormatInfo = null;
			this.LocNameColumn.HeaderText = "Name";
			this.LocNameColumn.MappingName = "Name";
			this.LocNameColumn.ReadOnly = true;
			this.LocNameColumn.Width = 120;
			// 
			// DirectoryColumn
			// 
			this.DirectoryColumn.Format = "";
			this.DirectoryColumn.FormatInfo = null;
			this.DirectoryColumn.HeaderText = "Directory";
			this.DirectoryColumn.MappingName = "Directory";
			this.DirectoryColumn.ReadOnly = true;
			this.DirectoryColumn.Width = 180;
			// 
			// LocConnectionColumn
			// 
			this.LocConnectionColumn.Format = "";
			this.LocConnectionColumn.FormatInfo = null;
			this.LocConnectionColumn.HeaderText = "Connection";
			this.LocConnectionColumn.MappingName = "Connection";
			this.LocConnectionColumn.ReadOnly = true;
			this.LocConnectionColumn.Width = 120;
			// 
			// ConnectionsTab
			// 
			this.ConnectionsTab.Controls.Add(this.ConnectionsGrid);
			this.ConnectionsTab.Location = new System.Drawing.Point(4, 22);
			this.ConnectionsTab.Name = "ConnectionsTab";
			this.ConnectionsTab.Size = new System.Drawing.Size(986, 657);
			this.ConnectionsTab.TabIndex = 0;
			this.ConnectionsTab.Text = "Connections List";
			this.ConnectionsTab.ToolTipText = "Connections";
			this.ConnectionsTab.Click += new System.EventHandler(this.ConnectionsTab_Click);
			// 
			// ConnectionsGrid
			// 
			this.ConnectionsGrid.CaptionText = "Connections List";
			this.ConnectionsGrid.CaptionVisible = false;
			this.ConnectionsGrid.ContextMenu = this.ConnGridContextMenu;
			this.ConnectionsGrid.DataMember = "";
			this.ConnectionsGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ConnectionsGrid.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.ConnectionsGrid.Location = new System.Drawing.Point(0, 0);
			this.ConnectionsGrid.Name = "ConnectionsGrid";
			this.ConnectionsGrid.PreferredColumnWidth = 110;
			this.ConnectionsGrid.Size = new System.Drawing.Size(986, 657);
			this.ConnectionsGrid.TabIndex = 0;
			this.ConnectionsGrid.TableStyles.AddRange(new System.Windows.Forms.DataGridTableStyle[] {
																										this.ConnectionTable});
			// 
			// ConnGridContextMenu
			// 
			this.ConnGridContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																								this.EditConnMenuItem,
																								this.DeleteConnMenuItem});
			// 
			// EditConnMenuItem
			// 
			this.EditConnMenuItem.Index = 0;
			this.EditConnMenuItem.Text = "Edit Connection";
			this.EditConnMenuItem.Click += new System.EventHandler(this.EditConnMenuItem_Click);
			// 
			// DeleteConnMenuItem
			// 
			this.DeleteConnMenuItem.Index = 1;
			this.DeleteConnMenuItem.Text = "Delete Connection";
			this.DeleteConnMenuItem.Click += new System.EventHandler(this.DeleteConnMenuItem_Click);
			// 
			// ConnectionTable
			// 
			this.ConnectionTable.DataGrid = this.ConnectionsGrid;
			this.ConnectionTable.GridColumnStyles.AddRange(new System.Windows.Forms.DataGridColumnStyle[] {
																											  this.ConnNameColumn,
																											  this.Typecolumn,
																											  this.HostColumn});
			this.ConnectionTable.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.ConnectionTable.MappingName = "ArrayList";
			this.ConnectionTable.ReadOnly = true;
			// 
			// ConnNameColumn
			// 
			this.ConnNameColumn.Format = "";
			this.ConnNameColumn.FormatInfo = null;
			this.ConnNameColumn.HeaderText = "Name";
			this.ConnNameColumn.MappingName = "name";
			this.ConnNameColumn.ReadOnly = true;
			this.ConnNameColumn.Width = 120;
			// 
			// Typecolumn
			// 
			this.Typecolumn.Format = "";
			this.Typecolumn.FormatInfo = null;
			this.Typecolumn.HeaderText = "Type";
			this.Typecolumn.MappingName = "type";
			this.Typecolumn.ReadOnly = true;
			this.Typecolumn.Width = 120;
			// 
			// HostColumn
			// 
			this.HostColumn.Format = "";
			this.HostColumn.FormatInfo = null;
			this.HostColumn.HeaderText = "Host";
			this.HostColumn.MappingName = "host";
			this.HostColumn.ReadOnly = true;
			this.HostColumn.Width = 120;
			// 
			// ConfigurationMenu
			// 
			this.ConfigurationMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.MenuItmCreate,
																							  this.MenuItmEdit,
																							  this.MenuItmHelp});
			this.ConfigurationMenu.RightToLeft = System.Windows.Forms.RightToLeft.No;
			// 
			// MenuItmCreate
			// 
			this.MenuItmCreate.Index = 0;
			this.MenuItmCreate.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.MenuItmNewJob,
																						  this.MenuItmNewLocation,
																						  this.MenuItmNewConnection,
																						  this.menuItem2,
																						  this.menuItem1});
			this.MenuItmCreate.Text = "&Create";
			// 
			// MenuItmNewJob
			// 
			this.MenuItmNewJob.Index = 0;
			this.MenuItmNewJob.Shortcut = System.Windows.Forms.Shortcut.CtrlJ;
			this.MenuItmNewJob.Text = "New &Job";
			this.MenuItmNewJob.Click += new System.EventHandler(this.MenuItmNew_Click);
			// 
			// MenuItmNewLocation
			// 
			this.MenuItmNewLocation.Index = 1;
			this.MenuItmNewLocation.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.MenuItmNewLocation.Text = "New &Location";
			this.MenuItmNewLocation.Click += new System.EventHandler(this.MenuItmNewLocation_Click);
			// 
			// MenuItmNewConnection
			// 
			this.MenuItmNewConnection.Index = 2;
			this.MenuItmNewConnection.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.MenuItmNewConnection.Text = "New &Connection";
			this.MenuItmNewConnection.Click += new System.EventHandler(this.MenuItmNewConnection_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 3;
			this.menuItem2.Text = "-";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.Shortcut = System.Windows.Forms.Shortcut.CtrlX;
			this.menuItem1.Text = "E&xit";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// MenuItmEdit
			// 
			this.MenuItmEdit.Index = 1;
			this.MenuItmEdit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.MenuItmEditArchive,
																						this.EditTimerDelayMenuItm,
																						this.EditDuplicatesLocationMenuItem,
																						this.EditTimeOutMenuItm,
																						this.EditNoOfAttemptsMenuItem});
			this.MenuItmEdit.Text = "&Edit";
			// 
			// MenuItmEditArchive
			// 
			this.MenuItmEditArchive.Index = 0;
			this.MenuItmEditArchive.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
			this.MenuItmEditArchive.Text = "Edit &Archive Location";
			this.MenuItmEditArchive.Click += new System.EventHandler(this.MenuItmEditArchive_Click);
			// 
			// EditTimerDelayMenuItm
			// 
			this.EditTimerDelayMenuItm.Index = 1;
			this.EditTimerDelayMenuItm.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this.EditTimerDelayMenuItm.Text = "Edit &Timer Delay";
			this.EditTimerDelayMenuItm.Click += new System.EventHandler(this.EditTimerDelayMenuItm_Click);
			// 
			// EditDuplicatesLocationMenuItem
			// 
			this.EditDuplicatesLocationMenuItem.Index = 2;
			this.EditDuplicatesLocationMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.EditDuplicatesLocationMenuItem.Text = "Edit &Duplicates Location";
			this.EditDuplicatesLocationMenuItem.Click += new System.EventHandler(this.EditDuplicatesLocationMenuItem_Click);
			// 
			// EditTimeOutMenuItm
			// 
			this.EditTimeOutMenuItm.Index = 3;
			this.EditTimeOutMenuItm.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.EditTimeOutMenuItm.Text = "Edit Job Time&out";
			this.EditTimeOutMenuItm.Visible = false;
			this.EditTimeOutMenuItm.Click += new System.EventHandler(this.EditTimeOutMenuItm_Click);
			// 
			// EditNoOfAttemptsMenuItem
			// 
			this.EditNoOfAttemptsMenuItem.Index = 4;
			this.EditNoOfAttemptsMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.EditNoOfAttemptsMenuItem.Text = "Edit &Max No. of Attempts";
			this.EditNoOfAttemptsMenuItem.Click += new System.EventHandler(this.EditNoOfAttemptsMenuItem_Click);
			// 
			// MenuItmHelp
			// 
			this.MenuItmHelp.Index = 2;
			this.MenuItmHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.MenuItmClrAppLock,
																						 this.MenuItmAbout});
			this.MenuItmHelp.Text = "&Help";
			this.MenuItmHelp.Popup += new System.EventHandler(this.MenuItmHelp_Popup);
			// 
			// MenuItmClrAppLock
			// 
			this.MenuItmClrAppLock.Index = 0;
			this.MenuItmClrAppLock.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.MenuItmClrAppLock.Text = "Clear AppLock";
			this.MenuItmClrAppLock.Visible = false;
			this.MenuItmClrAppLock.Click += new System.EventHandler(this.MenuItmClrAppLock_Click);
			// 
			// MenuItmAbout
			// 
			this.MenuItmAbout.Index = 1;
			this.MenuItmAbout.Text = "About";
			this.MenuItmAbout.Click += new System.EventHandler(this.MenuItmAbout_Click);
			// 
			// ConfigurationStatus
			// 
			this.ConfigurationStatus.Location = new System.Drawing.Point(0, 661);
			this.ConfigurationStatus.Name = "ConfigurationStatus";
			this.ConfigurationStatus.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																								   this.MainStatusPanel,
																								   this.TotalJobsPanel,
																								   this.TempPanel,
																								   this.AFTServiceStatus});
			this.ConfigurationStatus.ShowPanels = true;
			this.ConfigurationStatus.Size = new System.Drawing.Size(994, 22);
			this.ConfigurationStatus.SizingGrip = false;
			this.ConfigurationStatus.TabIndex = 4;
			this.ConfigurationStatus.Text = "JobsConfiguration";
			// 
			// MainStatusPanel
			// 
			this.MainStatusPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("MainStatusPanel.Icon")));
			this.MainStatusPanel.Name = "MainStatusPanel";
			this.MainStatusPanel.Text = "Jobs Configuration";
			this.MainStatusPanel.Width = 120;
			// 
			// TotalJobsPanel
			// 
			this.TotalJobsPanel.Name = "TotalJobsPanel";
			this.TotalJobsPanel.Text = "Total Jobs";
			// 
			// TempPanel
			// 
			this.TempPanel.MinWidth = 15;
			this.TempPanel.Name = "TempPanel";
			this.TempPanel.Width = 350;
			// 
			// AFTServiceStatus
			// 
			this.AFTServiceStatus.Name = "AFTServiceStatus";
			this.AFTServiceStatus.Width = 250;
			// 
			// AFTConsole
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(994, 683);
			this.Controls.Add(this.ConfigurationStatus);
			this.Controls.Add(this.ConfigurationTabs);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.Menu = this.ConfigurationMenu;
			this.Name = "AFTConsole";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "AFT Console";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.ConfigurationMain_Load);
			this.ConfigurationTabs.ResumeLayout(false);
			this.JobsTag.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.JobsGrid)).EndInit();
			this.LocationsTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.LocationsGrid)).EndInit();
			this.ConnectionsTab.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ConnectionsGrid)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.MainStatusPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TotalJobsPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.TempPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.AFTServiceStatus)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void ConnectionsTab_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Subscribes this form to each job's FTJobChanged event so that changes to a job's Active
		/// flag are saved immediately; it is called on every reload.
		/// </summary>
		private void registerJobChangedListener(IList jobsList)
		{
			foreach(FTJob job in jobsList)
			{
				job.FTJobChanged += new FTJobChangedEventHandler(job_FTJobChanged);
			}
		}

		/// <summary>
		/// Form Load handler, also called directly with a null EventArgs as the refresh routine
		/// after every change, so it must only read state and rebind.
		/// </summary>
		private void ConfigurationMain_Load(object sender, System.EventArgs e)
		{
			IList jobsList = jobs.GetJobs();
			IList locationsList = jobs.GetLocations();
			IList connectionList = jobs.GetConnections();

			TotalJobsPanel.Text = "Total Jobs: " + jobsList.Count;

			registerJobChangedListener(jobsList);

			JobsGrid.DataSource = jobsList;
			if(jobsList.Count > 0)
			{
				// Ends any edit in the Active cell of the first row with shouldAbort true; guarded
				// by the count so that row 0 exists.
				JobsGrid.EndEdit(ActiveJobColumn, 0, true);
			}

			LocationsGrid.DataSource = locationsList;
			ConnectionsGrid.DataSource = connectionList;

			// Context menus are removed while a list is empty, because their Edit and Delete items
			// look up the record in the current row; they are restored once the list has rows
			// again.
			if(jobsList == null || jobsList.Count ==0)
			{
				JobsGrid.ContextMenu = null;
			}
			else if(JobsGrid.ContextMenu == null)
			{
				JobsGrid.ContextMenu = JobGridContextMenu;
			}

			if(locationsList == null || locationsList.Count ==0)
			{
				LocationsGrid.ContextMenu = null;
			}
			else if(LocationsGrid.ContextMenu == null)
			{
				LocationsGrid.ContextMenu = LocGridContectMenu;
			}

			if(connectionList == null || connectionList.Count == 0)
			{
				ConnectionsGrid.ContextMenu = null;
			}
			else if(ConnectionsGrid.ContextMenu == null)
			{
				ConnectionsGrid.ContextMenu = ConnGridContextMenu;
			}

		}

		/// <summary>
		/// Create &gt; New Job: the wizard gets a null job to start a new one, together with the
		/// current locations, connections and jobs.
		/// </summary>
		private void MenuItmNew_Click(object sender, System.EventArgs e)
		{
			FTJob job = null;
			ArrayList locations = (ArrayList)jobs.GetLocations();
			ArrayList connections = (ArrayList)jobs.GetConnections();

			JobWizard wizard = new JobWizard(job, locations, connections, jobs.GetJobs());
			WizardContainer container = new WizardContainer(wizard);
			if(container.ShowDialog() == DialogResult.OK)
			{
				job = wizard.GetJob();
				JobWizardState state = (JobWizardState)wizard.GetState();
				// Connections are added before locations and locations before the job, so each
				// item a later one refers to is already in the store.
				if(state.CreateSourceConnection)
				{
					jobs.AddConnection(job.SrcLocation.Connection);
				}
				if(state.CreateDestinationConnection)
				{
					jobs.AddConnection(job.DestLocation.Connection);
				}
				if(state.CreateSourceLocation)
				{
					jobs.AddLocation(job.SrcLocation);
				}
				if(state.CreateDestinationLocation)
				{
					jobs.AddLocation(job.DestLocation);
				}
				jobs.AddJob(job);
				// Reloads so the new job shows in the grid and gets a change listener.
				ConfigurationMain_Load(this, null);
			}
		}

		/// <summary>
		/// Create &gt; New Connection: adds the wizard's connection only when the dialog closes
		/// with OK.
		/// </summary>
		private void MenuItmNewConnection_Click(object sender, System.EventArgs e)
		{
			Connection connection = null;
			ConnectionWizard wizard = new ConnectionWizard(connection, jobs.GetConnections());
			WizardContainer container = new WizardContainer(wizard);
			if(container.ShowDialog() == DialogResult.OK)
			{
				jobs.AddConnection(wizard.GetConnection());
				ConfigurationMain_Load(this, null);
			}
		}

		/// <summary>
		/// Create &gt; New Location: when the wizard also defined a new connection, that connection
		/// is added before the location that uses it.
		/// </summary>
		private void MenuItmNewLocation_Click(object sender, System.EventArgs e)
		{
			Location location = null;
			ArrayList connections = (ArrayList)jobs.GetConnections();
			LocationWizard wizard = new LocationWizard(location, connections, jobs.GetLocations());
			WizardContainer container = new WizardContainer(wizard);
			if(container.ShowDialog() == DialogResult.OK)
			{
				location = wizard.GetLocation();
				LocationWizardState state = (LocationWizardState)wizard.GetState();
				if(state.CreateConnection)
				{
					jobs.AddConnection(location.Connection);
				}
				jobs.AddLocation(location);
				ConfigurationMain_Load(this, null);
			}
		}

		/// <summary>
		/// Create &gt; Exit closes the application through Application.Exit.
		/// </summary>
		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void JobsTag_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Edits the location in the selected row, then stores it through SaveLocation instead of
		/// AddLocation.
		/// </summary>
		private void EditLocationMenuItem_Click(object sender, System.EventArgs e)
		{
			// Column 0 of every table style is the Name column, so the cell text is the key used
			// to fetch the record from the store.
			Location location = jobs.GetLocation(LocationsGrid[LocationsGrid.CurrentRowIndex,0].ToString());
			ArrayList connections = (ArrayList)jobs.GetConnections();

			LocationWizard wizard = new LocationWizard(location, connections, jobs.GetLocations());
			WizardContainer container = new WizardContainer(wizard);
			if(container.ShowDialog() == DialogResult.OK)
			{
				location = wizard.GetLocation();
				LocationWizardState state = (LocationWizardState)wizard.GetState();
				if(state.CreateConnection)
				{
					jobs.AddConnection(location.Connection);
				}
				jobs.SaveLocation(location);
				ConfigurationMain_Load(this, null);
			}
		}

		/// <summary>
		/// Edits the connection in the selected row; Cancel leaves the store untouched and skips
		/// the reload.
		/// </summary>
		private void EditConnMenuItem_Click(object sender, System.EventArgs e)
		{
			Connection connection;
			connection = jobs.GetConnection(ConnectionsGrid[ConnectionsGrid.CurrentRowIndex,0].ToString());

			ConnectionWizard wizard = new ConnectionWizard(connection, jobs.GetConnections());
			WizardContainer container = new WizardContainer(wizard);
			if(container.ShowDialog() == DialogResult.OK)
			{
				jobs.SaveConnection(wizard.GetConnection());
				ConfigurationMain_Load(this, null);
			}
		}

		/// <summary>
		/// Same flow as New Job, but starts from the selected job and finishes with SaveJob; any
		/// new connections or locations chosen in the wizard are still added first.
		/// </summary>
		private void EditJobMenuItem_Click(object sender, System.EventArgs e)
		{
			FTJob job = jobs.GetJob(JobsGrid[JobsGrid.CurrentRowIndex,0].ToString());
			ArrayList locations = (ArrayList)jobs.GetLocations();
			ArrayList connections = (ArrayList)jobs.GetConnections();

			JobWizard wizard = new JobWizard(job, locations, connections, jobs.GetJobs());
			WizardContainer container = new WizardContainer(wizard);
			if(container.ShowDialog() == DialogResult.OK)
			{
				job = wizard.GetJob();
				JobWizardState state = (JobWizardState)wizard.GetState();
				if(state.CreateSourceConnection)
				{
					jobs.AddConnection(job.SrcLocation.Connection);
				}
				if(state.CreateDestinationConnection)
				{
					jobs.AddConnection(job.DestLocation.Connection);
				}
				if(state.CreateSourceLocation)
				{
					jobs.AddLocation(job.SrcLocation);
				}
				if(state.CreateDestinationLocation)
				{
					jobs.AddLocation(job.DestLocation);
				}
				jobs.SaveJob(job);
				ConfigurationMain_Load(this, null);
			}
		}

		private void JobsGrid_CurrentCellChanged(object sender, System.EventArgs e)
		{
		}

		private void LocationsTab_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Edit &gt; Archive Location: runs the archive wizard, adds a new connection and then a
		/// new location when the wizard asks for them, and saves the archive.
		/// </summary>
		private void MenuItmEditArchive_Click(object sender, System.EventArgs e)
		{
			Archive archive = jobs.GetArchive();
			ArrayList locations = (ArrayList)jobs.GetLocations();
			ArrayList connections = (ArrayList)jobs.GetConnections();
			ArchiveWizard wizard = new ArchiveWizard(archive, locations, connections);
			WizardContainer container = new WizardContainer(wizard);
			if(container.ShowDialog() == DialogResult.OK)
			{
				archive = wizard.GetArchive();
				ArchiveWizardState state = (ArchiveWizardState)wizard.GetState();
				if(state.CreateConnection)
				{
					jobs.AddConnection(archive.ArchiveLocation.Connection);
				}
				if(state.CreateLocation)
				{
					jobs.AddLocation(archive.ArchiveLocation);
				}
				jobs.SaveArchive(archive);
				ConfigurationMain_Load(this, null);
			}
		}

		/// <summary>
		/// Shows the executing assembly's version number.
		/// </summary>
		private void MenuItmAbout_Click(object sender, System.EventArgs e)
		{
			MessageBox.Show("Version: " + typeof(AFTConsole).Assembly.GetName().Version.ToString(), 
					"Automatic File Transfer Service");
		}

		/// <summary>
		/// Deletes the selected job after a Yes/No confirmation; both answers reload the grids.
		/// </summary>
		private void DeleteJobMenuItm_Click(object sender, System.EventArgs e)
		{
			FTJob job = jobs.GetJob(JobsGrid[JobsGrid.CurrentRowIndex,0].ToString());
			DialogResult result=MessageBox.Show("Are you sure you want to delete the job: "+job.Name,
				"AFT Console", MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				// Clears the row's selection before the job is removed and the grid is rebound.
				JobsGrid.UnSelect(JobsGrid.CurrentRowIndex);
				jobs.DeleteJob(job);
				ConfigurationMain_Load(this, null);
			}
			else
			{
				ConfigurationMain_Load(this, null);
				return;
			}
		}

		/// <summary>
		/// A location can be deleted only when no job uses it and it is not the archive or
		/// duplicates location; each refusal shows a warning and reloads.
		/// </summary>
		private void DeleteLocationMenuItem_Click(object sender, System.EventArgs e)
		{
			Location location = jobs.GetLocation(LocationsGrid[LocationsGrid.CurrentRowIndex,0].ToString());
			
			// A false result means a job still refers to the location, as the warning text states.
			if(!jobs.CheckLocationRedundancy(location))
			{
				MessageBox.Show("Cannot delete the location : "+location.Name+" \n\nThe location is currently being used by a job.",
					"AFT Console", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				ConfigurationMain_Load(this, null);
				return;
			}
			else if(!jobs.CheckArchiveDuplicateLoc(location).Equals("None"))
			{
				MessageBox.Show("Cannot delete the location : "+location.Name+" \n\nThe location is currently being used for "+jobs.CheckArchiveDuplicateLoc(location),
					"AFT Console", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				ConfigurationMain_Load(this, null);
				return;
			}
			
			DialogResult result=MessageBox.Show("Are you sure you want to delete the location: "+location.Name,
				"AFT Console", MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				LocationsGrid.UnSelect(LocationsGrid.CurrentRowIndex);
				jobs.DeleteLocation(location);
				ConfigurationMain_Load(this, null);
			}
			else
			{
				ConfigurationMain_Load(this, null);
				return;
			}
		}

		/// <summary>
		/// Deletes the selected connection only when no location uses it, then asks for
		/// confirmation.
		/// </summary>
		private void DeleteConnMenuItem_Click(object sender, System.EventArgs e)
		{
			Connection connection = jobs.GetConnection(ConnectionsGrid[ConnectionsGrid.CurrentRowIndex,0].ToString());
			
			if(!jobs.CheckConnectionRedundancy(connection))
			{
				MessageBox.Show("Cannot delete the connection : "+connection.Name+" \n\nThe connection is currently being used by a location.",
					"AFT Console", MessageBoxButtons.OK,MessageBoxIcon.Warning);
				ConfigurationMain_Load(this, null);
				return;
			}
			
			DialogResult result=MessageBox.Show("Are you sure you want to delete the connection: "+connection.Name,
				"AFT Console", MessageBoxButtons.YesNo,MessageBoxIcon.Question);
			if(result == DialogResult.Yes)
			{
				ConnectionsGrid.UnSelect(ConnectionsGrid.CurrentRowIndex);
				jobs.DeleteConnection(connection);
				ConfigurationMain_Load(this, null);
			}
			else
			{
				ConfigurationMain_Load(this, null);
				return;
			}
		}

		/// <summary>
		/// Edit &gt; Timer Delay: shows the stored delay in a dialog and saves the value returned
		/// on OK.
		/// </summary>
		private void EditTimerDelayMenuItm_Click(object sender, System.EventArgs e)
		{
			int timerDelay = jobs.GetTimerDelay();

			TimerDelayForm timerDelayForm = new TimerDelayForm(timerDelay);

			if(timerDelayForm.ShowDialog() == DialogResult.OK)
			{
				timerDelay = timerDelayForm.GetTimerDelay();
				jobs.SaveTimerDelay(timerDelay);
				ConfigurationMain_Load(this, null);
			}
			else
			{
				ConfigurationMain_Load(this, null);
				return;
			}
		}

		/// <summary>
		/// Only a change to the "Active" attribute is saved; this is how ticking the Active column,
		/// the one jobs column not marked read-only, is persisted without a wizard.
		/// </summary>
		private void job_FTJobChanged(object sender, FTJobChangedEventArgs e)
		{
			if(e.Attribute.Equals("Active"))
			{
				jobs.SaveJob((FTJob)sender);
			}
		}

		/// <summary>
		/// Edit &gt; Duplicates Location: same flow as the archive editor, adding a new connection
		/// and then a new location when needed before saving.
		/// </summary>
		private void EditDuplicatesLocationMenuItem_Click(object sender, System.EventArgs e)
		{
			Duplicates duplicates = jobs.GetDuplicates();
			ArrayList locations = (ArrayList)jobs.GetLocations();
			ArrayList connections = (ArrayList)jobs.GetConnections();
			DuplicatesWizard wizard = new DuplicatesWizard(duplicates, locations, connections);
			WizardContainer container = new WizardContainer(wizard);
			if(container.ShowDialog() == DialogResult.OK)
			{
				duplicates = wizard.GetDuplicates();
				DuplicatesWizardState state = (DuplicatesWizardState)wizard.GetState();
				if(state.CreateConnection)
				{
					jobs.AddConnection(duplicates.DuplicatesLocation.Connection);
				}
				if(state.CreateLocation)
				{
					jobs.AddLocation(duplicates.DuplicatesLocation);
				}
				jobs.SaveDuplicates(duplicates);
				ConfigurationMain_Load(this, null);
			}
		}

		/// <summary>
		/// Edit &gt; Job Timeout; its menu item is set to invisible in InitializeComponent.
		/// </summary>
		private void EditTimeOutMenuItm_Click(object sender, System.EventArgs e)
		{
			long timeout = jobs.GetTimeOut();

			TimeOutForm timeoutForm = new TimeOutForm(timeout);

			if(timeoutForm.ShowDialog() == DialogResult.OK)
			{
				timeout = timeoutForm.GetTimeOut();
				jobs.SaveTimeOut(timeout);
				ConfigurationMain_Load(this, null);
			}
			else
			{
				ConfigurationMain_Load(this, null);
				return;
			}
		}

		/// <summary>
		/// Edit &gt; Max No. of Attempts: shows the stored count and saves the value returned on
		/// OK.
		/// </summary>
		private void EditNoOfAttemptsMenuItem_Click(object sender, System.EventArgs e)
		{
			int noOfAttempts = jobs.GetNoOfAttempts();

			NoOfAttemptsForm noOfAttemptsForm = new NoOfAttemptsForm(noOfAttempts);

			if(noOfAttemptsForm.ShowDialog() == DialogResult.OK)
			{
				noOfAttempts = noOfAttemptsForm.GetNoOfAttempts();
				jobs.SaveNoOfAttempts(noOfAttempts);
				ConfigurationMain_Load(this, null);
			}
			else
			{
				ConfigurationMain_Load(this, null);
				return;
			}
        }
        /// <summary>
        /// Copies DefaultJobsConfig.xml to the config name when the config file is missing; the
        /// copy does not overwrite, and any failure is only shown in a message box, after which
        /// startup continues.
        /// </summary>
        public static void CheckJobsConfigFile(string installationLocation , string jobsConfigFileName)
        {
            try
            {
                // jobsConfigFileName already begins with a separator, so plain concatenation forms
                // the full path.
                System.IO.FileInfo file = new System.IO.FileInfo(installationLocation + jobsConfigFileName);
                if (!file.Exists)
                {
                    file = new System.IO.FileInfo(installationLocation + System.IO.Path.DirectorySeparatorChar + "DefaultJobsConfig.xml");
                    file.CopyTo(installationLocation + jobsConfigFileName, false);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Exception:" + e);
            }
        }

        /// <summary>
        /// Deletes AFTApp.start from the install directory if present and confirms; nothing is
        /// shown when the file is already gone.
        /// </summary>
        private void MenuItmClrAppLock_Click(object sender, EventArgs e)
        {
			try
			{
				string dllLocation = this.GetType().Assembly.Location;
				string installLocation = dllLocation.Substring(0, dllLocation.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
				string jobLockFilePath = installLocation+System.IO.Path.DirectorySeparatorChar+"AFTApp.start";
				if(System.IO.File.Exists(jobLockFilePath))
				{
					System.IO.File.Delete(jobLockFilePath);
					MessageBox.Show("Cleared AppLock.", "AFT Console", 
						MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				}
			}
			catch(Exception ex)
			{
				// Shows the inner exception when there is one, otherwise the exception itself.
				MessageBox.Show(ex.InnerException != null ? ex.InnerException.ToString() : ex.ToString());
			}
		}

		/// <summary>
		/// Runs each time the Help menu opens, so the Clear AppLock item's visibility matches
		/// whether AFTApp.start exists at that moment.
		/// </summary>
		private void MenuItmHelp_Popup(object sender, EventArgs e)
		{			
			string dllLocation = this.GetType().Assembly.Location;
			string installLocation = dllLocation.Substring(0, dllLocation.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
			string jobLockFilePath = installLocation+System.IO.Path.DirectorySeparatorChar+"AFTApp.start";
			if(System.IO.File.Exists(jobLockFilePath))
			{
				MenuItmClrAppLock.Visible = true;
			}
			else
			{
				MenuItmClrAppLock.Visible = false;
			}
		}
	}
}
