using System;
using System.Windows.Forms;
using com.lorvatra.common.forms;
using com.lorvatra.common.files;

namespace com.lorvatra.aft.ui
{
	/// <summary>
	/// GUI form for gathering input for the duplicates on a connection
	/// </summary>
	public class DuplicatesForm : System.Windows.Forms.UserControl, WizardForm
	{
		//Define events
		public event CreateNewEventHandler CreateLocationCheckChanged;
		public event DuplicatesFormEventHandler DuplicatesLocationChanged;
		private System.Windows.Forms.ComboBox DuplicatesLocationDrp;
		private System.Windows.Forms.Label DuplicatesLocationLbl;
		private System.Windows.Forms.CheckBox NewDuplicatesLocChkBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		Duplicates RootDuplicatesLocation;
		System.Collections.ArrayList Locations;
		private string title;

		public DuplicatesForm(Duplicates theDuplicates,System.Collections.ArrayList theLocations)
		{
			InitializeComponent();
			RootDuplicatesLocation = theDuplicates;
			Locations = new System.Collections.ArrayList();
			// Index 0 is this placeholder string, not a Location. GetLocation and ValidateForm
			// treat index 0 as nothing selected, so it must stay first.
			Locations.Add("<---Select--->");
			Locations.AddRange(theLocations);	
			// Must follow the assignment above because it reads
			// RootDuplicatesLocation.DuplicatesLocation.Name, so the Duplicates passed in needs a
			// location. A name not in the list leaves nothing selected.
			InitializeDuplicatesForm();
		}

		public void SetTitle(string theTitle)
		{
			this.title = theTitle;
		}

		public string GetTitle()
		{
			return title;

		}

		//Set the duplicates location on the Duplicates object
		public void SetDuplicatesLocation(Location duplicatesLocation)
		{
			// Writes into the same Duplicates instance that GetDuplicates returns.
			RootDuplicatesLocation.DuplicatesLocation = duplicatesLocation;
		}

		public Location GetLocation()
		{
			// Returning null for the placeholder keeps the cast from running on a string.
			if(DuplicatesLocationDrp.SelectedIndex != 0)
				return (Location) DuplicatesLocationDrp.SelectedValue;
			else
				return null;
		}

		public Duplicates GetDuplicates()
		{
			return RootDuplicatesLocation;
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.DuplicatesLocationDrp = new System.Windows.Forms.ComboBox();
			this.DuplicatesLocationLbl = new System.Windows.Forms.Label();
			this.NewDuplicatesLocChkBox = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// DuplicatesLocationDrp
			// 
			this.DuplicatesLocationDrp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.DuplicatesLocationDrp.Location = new System.Drawing.Point(16, 32);
			this.DuplicatesLocationDrp.Name = "DuplicatesLocationDrp";
			this.DuplicatesLocationDrp.Size = new System.Drawing.Size(128, 21);
			this.DuplicatesLocationDrp.TabIndex = 12;
			this.DuplicatesLocationDrp.SelectedIndexChanged += new System.EventHandler(this.DuplicatesLocationDrp_SelectedIndexChanged);
			// 
			// DuplicatesLocationLbl
			// 
			this.DuplicatesLocationLbl.Location = new System.Drawing.Point(16, 16);
			this.DuplicatesLocationLbl.Name = "DuplicatesLocationLbl";
			this.DuplicatesLocationLbl.Size = new System.Drawing.Size(120, 16);
			this.DuplicatesLocationLbl.TabIndex = 11;
			this.DuplicatesLocationLbl.Text = "&Duplicates Location";
			// 
			// NewDuplicatesLocChkBox
			// 
			this.NewDuplicatesLocChkBox.Location = new System.Drawing.Point(16, 56);
			this.NewDuplicatesLocChkBox.Name = "NewDuplicatesLocChkBox";
			this.NewDuplicatesLocChkBox.Size = new System.Drawing.Size(168, 16);
			this.NewDuplicatesLocChkBox.TabIndex = 13;
			this.NewDuplicatesLocChkBox.Text = "New D&uplicates Location";
			this.NewDuplicatesLocChkBox.CheckedChanged += new System.EventHandler(this.NewDuplicatesLocChkBox_CheckedChanged);
			// 
			// DuplicatesForm
			// 
			this.Controls.Add(this.DuplicatesLocationDrp);
			this.Controls.Add(this.DuplicatesLocationLbl);
			this.Controls.Add(this.NewDuplicatesLocChkBox);
			this.Name = "DuplicatesForm";
			this.Size = new System.Drawing.Size(216, 96);
			this.Load += new System.EventHandler(this.DuplicatesForm_Load);
			this.ResumeLayout(false);

		}
		#endregion



		//Intialize the duplicates form
		private void InitializeDuplicatesForm()
		{
			//Attach the DuplicatesLocationDrp values to the Locations list
			DuplicatesLocationDrp.DataSource = Locations;

			//Select appropriate values
			DuplicatesLocationDrp.SelectedIndex = DuplicatesLocationDrp.FindStringExact(RootDuplicatesLocation.DuplicatesLocation.Name);
		}

		private void DuplicatesForm_Load(object sender, System.EventArgs e)
		{
		}


		#region Implement WizardForm
		//If form validation fails then return false
		public bool ValidateForm()
		{
			//Validate that a Location is selected
			if(DuplicatesLocationDrp.SelectedIndex == 0 && !NewDuplicatesLocChkBox.Checked )
			{
				MessageBox.Show("Please select Duplicates location or check 'New Duplicates Location'","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				DuplicatesLocationDrp.Focus();
				return false;
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Checking disables the dropdown but leaves its selection, so GetLocation can still return
		/// a Location.
		/// </summary>
		private void NewDuplicatesLocChkBox_CheckedChanged(object sender, System.EventArgs e)
		{
			//if it is checked then disable DuplicatesLocationDrp
			if(NewDuplicatesLocChkBox.Checked)
			{
				DuplicatesLocationDrp.Enabled = false;
			}
			else
			{
				DuplicatesLocationDrp.Enabled = true;
			}

			//Post the event that NewDuplicatesLoc Check box is changed
			if(CreateLocationCheckChanged != null)
				CreateLocationCheckChanged(this,NewDuplicatesLocChkBox.Checked);
		}

		/// <summary>
		/// Index changes made in the constructor happen before anyone can subscribe, so the null
		/// check keeps them silent.
		/// </summary>
		private void DuplicatesLocationDrp_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			//Post the event marking that Duplicates location has changed...pass the form object
			if( DuplicatesLocationChanged != null)
				DuplicatesLocationChanged(this);
		}
	}
}
