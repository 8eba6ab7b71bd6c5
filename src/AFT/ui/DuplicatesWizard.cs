using System;
using System.Collections;
using System.Windows.Forms;
using com.lorvatra.common.forms;
using com.lorvatra.common.files;

namespace com.lorvatra.aft.ui
{
	/// <summary>
	/// Duplicates Creation Wizard
	/// </summary>
	public class DuplicatesWizard : Wizard
	{
		//GUI form related objects
		private DuplicatesForm CurrentDuplicatesForm;
		private LocationForm DuplicatesLocationForm;
		private ConnectionForm DuplicatesConnectionForm;
		private DuplicatesWizardState CurrentWizardState;
		private WizardContainer wizardContainer;

		//Duplicates object related to wizard
		Duplicates Duplicates;

		//Create a wizard with Duplicates object
		public DuplicatesWizard( Duplicates duplicates , ArrayList theLocations, ArrayList theConnections)
		{
			//Store the duplicates
			this.Duplicates = duplicates;

			//Create form objects
			CurrentDuplicatesForm = new DuplicatesForm(duplicates,theLocations);
			// Duplicates and its DuplicatesLocation must both be non-null, or construction fails
			// here or on the next line.
			DuplicatesLocationForm = new LocationForm(duplicates.DuplicatesLocation,theConnections,theLocations);
			DuplicatesConnectionForm = new ConnectionForm(duplicates.DuplicatesLocation.Connection,theConnections);

			//Create an initial State populate to cater to the initial form orientation
			CurrentWizardState = (DuplicatesWizardState)GetInitialState();

			//Register for returned delegates
			CurrentDuplicatesForm.DuplicatesLocationChanged += new DuplicatesFormEventHandler(CurrentDuplicatesForm_LocationChanged);
			CurrentDuplicatesForm.CreateLocationCheckChanged += new CreateNewEventHandler(CurrentDuplicatesForm_CreateLocationCheckChanged);
			DuplicatesLocationForm.ConnectionChanged += new LocationFormEventHandler(DuplicatesLocationForm_ConnectionChanged);
			DuplicatesLocationForm.CreateConnectionCheckChanged +=new CreateNewEventHandler(DuplicatesLocationForm_CreateConnectionCheckChanged);
			DuplicatesLocationForm.TestConnectionChanged += new ConnectionTestEventHandler(DuplicatesLocationForm_TestConnectionChanged);
		}

		#region Wizard Implementation

		public WizardState GetState()
		{
			return CurrentWizardState;
		}

		//Get the Duplicates object...to call this wizard is to request a duplicates object which will be returned
		public Duplicates GetDuplicates()
		{
			return this.Duplicates;
		}

		//Get Initial State in which the wizard begins
		public WizardState GetInitialState()
		{
			// All three options start off, so the first form offers Finish rather than Next.
			return new DuplicatesWizardState(false,false,false);
		}

		//Initial form
		public WizardForm GetInitialForm()
		{
			CurrentDuplicatesForm.SetTitle("Duplicates Wizard");
			DuplicatesLocationForm.SetTitle("Duplicates Wizard");
			DuplicatesConnectionForm.SetTitle("Duplicates Wizard");
			return CurrentDuplicatesForm;
		}

		//NextClick
		public WizardForm NextClicked(WizardForm wizardForm)
		{
			//validate form
			if ( !wizardForm.ValidateForm())
				throw new System.ArgumentException();

			//For Duplicates form
			if( wizardForm == CurrentDuplicatesForm)
			{
				return getNextForDuplicatesForm();
			}
			//For Duplicates location form
			else if (wizardForm == DuplicatesLocationForm)
			{
				//if testing was requested and no new connection is created then test the connection now
				if(CurrentWizardState.TestDuplicatesConnection && !CurrentWizardState.CreateConnection )
				{
					try
					{
						// The test pairs the location with the connection form's connection, not
						// with the location form's own connection.
						DuplicatesLocationForm.TestConnection(DuplicatesLocationForm.GetLocation(),DuplicatesConnectionForm.getConnection());
					}
					catch(Exception e)
					{
						wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + e.Message);
						// The error is shown here. The exception only tells the caller that the
						// step failed.
						throw new System.ArgumentException();
					}
				}
				return getNextForLocationForm();
			}
			else if (wizardForm == DuplicatesConnectionForm)
			{
				return null;
			}
			else
			{
				return null;
			}
		}

		//Return the next for duplicates form...may bring up the duplicatesLocForm
		private WizardForm getNextForDuplicatesForm()
		{
			// Null means there is no further form. Next is disabled in that case anyway, so Finish
			// is the way out.
			if(CurrentWizardState.CreateLocation)
				return DuplicatesLocationForm;
			else
				return null;
		}

		//Return the next for locations form...may bring up the connection form
		private WizardForm getNextForLocationForm()
		{
			if(CurrentWizardState.CreateConnection)
				return DuplicatesConnectionForm;
			else
				return null;
		}
		//BackClicked from form - return previous form...
		public WizardForm BackClicked(WizardForm wizardForm)
		{
			if( wizardForm == CurrentDuplicatesForm)
			{
				return null;
			}
			else if (wizardForm == DuplicatesLocationForm)
			{
				return CurrentDuplicatesForm;
			}
			else if (wizardForm == DuplicatesConnectionForm)
			{
				return DuplicatesLocationForm;
			}
			else
			{
				return null;
			}
		}

		//FinishClicked
		public WizardForm FinishClicked(WizardForm wizardForm)
		{
			//validate form
			if ( !wizardForm.ValidateForm())
				throw new System.ArgumentException();

			//if test connection option was checked then test
			if(CurrentWizardState.TestDuplicatesConnection)
			{
				try
				{
					// This also runs when no new connection was created, so that case is tested
					// both on Next and again on Finish.
					DuplicatesLocationForm.TestConnection(DuplicatesLocationForm.GetLocation(),DuplicatesConnectionForm.getConnection());
				}
				catch(Exception e)
				{
					wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + e.Message);
					throw new System.ArgumentException();
				}
			}

			//Before returning set in the modified end state info
			DuplicatesLocationForm.SetConnection(DuplicatesConnectionForm.getConnection());
			CurrentDuplicatesForm.SetDuplicatesLocation(DuplicatesLocationForm.GetLocation());
			// This is the only place Duplicates is replaced. Cancel leaves the object passed to
			// the constructor.
			Duplicates = CurrentDuplicatesForm.GetDuplicates();

			//Destroy the current WizardForm by returning null
			return null;
		}

		//CancelClicked
		public WizardForm CancelClicked(WizardForm wizardForm)
		{
			return null;
		}

		//Get the form button state
		public bool[] GetButtonStateFor(WizardForm wizardForm)
		{

			//If Duplicates form then return button states
			if( wizardForm == CurrentDuplicatesForm)
				return getButtonStateForDuplicatesForm();
			//If Duplicates location form then return button states
			else if ( wizardForm == DuplicatesLocationForm )
				return getButtonStateForLocationForm();
			//If Duplicates connections form then return button states
			else if ( wizardForm == DuplicatesConnectionForm )
				return getButtonStateForConnForm();
			else
				return null;
		}

		//if duplicates form then return button states
		private bool[] getButtonStateForDuplicatesForm()
		{
			bool backBtnEnabled = false;
			bool nextBtnEnabled = false;
			bool finishBtnEnabled = false;
			bool cancelBtnEnabled = false;

			// Next and Finish are always opposite, so exactly one way forward is offered.
			nextBtnEnabled = CurrentWizardState.CreateLocation;
			finishBtnEnabled = !CurrentWizardState.CreateLocation;
			cancelBtnEnabled = true;

			bool[] btnState = { backBtnEnabled, nextBtnEnabled , finishBtnEnabled , cancelBtnEnabled};
			return btnState;
		}

		//if Location form then return button states
		private bool[] getButtonStateForLocationForm()
		{
			bool backBtnEnabled = false;
			bool nextBtnEnabled = false;
			bool finishBtnEnabled = false;
			bool cancelBtnEnabled = false;

			// Back goes to the duplicates form, as BackClicked maps it.
			backBtnEnabled = true;
			nextBtnEnabled = CurrentWizardState.CreateConnection;
			finishBtnEnabled = !CurrentWizardState.CreateConnection;
			cancelBtnEnabled = true;

			bool[] btnState = { backBtnEnabled, nextBtnEnabled , finishBtnEnabled , cancelBtnEnabled};
			return btnState;
		}

		//If Connection form then return button states
		private bool[] getButtonStateForConnForm()
		{
			bool backBtnEnabled = false;
			bool nextBtnEnabled = false;
			bool finishBtnEnabled = false;
			bool cancelBtnEnabled = false;

			backBtnEnabled = true;
			nextBtnEnabled = false;
			finishBtnEnabled = true;
			cancelBtnEnabled = true;

			bool[] btnState = { backBtnEnabled, nextBtnEnabled , finishBtnEnabled , cancelBtnEnabled};
			return btnState;
		}

		public void SetWizardContainer(WizardContainer theWizardContainer)
		{
			this.wizardContainer = theWizardContainer;
		}
		#endregion

		//This method will get called if the signal from the form that alerts when the create NEW location check box
		//is altered is thrown
		private void CurrentDuplicatesForm_CreateLocationCheckChanged(object sender,bool isChecked)
		{
			// A new location starts from a cleared location form. Unchecking leaves the form as it
			// is until the location changes again.
			CurrentWizardState.CreateLocation = isChecked;
			//if New location checkbox is checked then alert Location form and redraw it
			if(isChecked)
				DuplicatesLocationForm.SetLocation(null);
			//repaint the form
			wizardContainer.RedrawForm();
		}

		//This method will get called if the signal from the form that alerts when the create NEW connection check box
		//is altered is thrown
		private void DuplicatesLocationForm_CreateConnectionCheckChanged(object sender, bool isChecked)
		{
			// A new connection starts from a cleared connection form. Unchecking leaves that form
			// unchanged.
			CurrentWizardState.CreateConnection = isChecked;
			//if New connection checkbox is checked then alert Connection form and redraw it
			if(isChecked)
				DuplicatesConnectionForm.SetConnection(null);
			//repaint the form
			wizardContainer.RedrawForm();
		}

		//Location changed event from the duplicates form
		private void CurrentDuplicatesForm_LocationChanged(object sender)
		{
			//Do nothing much...we call the locations form select so that if any of the attributes of the 
			//location changes such as server name it is reflected
			DuplicatesLocationForm.SetLocation(CurrentDuplicatesForm.GetLocation());
		}

		//Connection changed event from locations form
		private void DuplicatesLocationForm_ConnectionChanged(object sender)
		{
			// This keeps the connection form in step with the connection chosen on the location
			// form.
			DuplicatesConnectionForm.SetConnection(DuplicatesLocationForm.GetConnection());
		}

		//Test connection option changed event from Location Form
		private void DuplicatesLocationForm_TestConnectionChanged(object sender, bool isChecked)
		{
			// Only the flag is stored. The test itself runs on Next or Finish.
			CurrentWizardState.TestDuplicatesConnection = isChecked;
		}
	}
}
