using System;
using System.Collections;
using System.Windows.Forms;
using com.lorvatra.common.files;
using com.lorvatra.common.forms;


namespace com.lorvatra.aft.ui
{
	/// <summary>
	///  ConnectionWizard - Implements Connection creation wizard.
	/// </summary>
	public class ConnectionWizard : Wizard
	{

		//Variables for holding Connection object and ConnectionForm
		Connection connection = null;
		ConnectionForm CurrentConnectionForm;
		ConnectionWizardState CurrentWizardState ;
		WizardContainer wizardContainer;

		//Parameterized constructor
		public ConnectionWizard(Connection theConnection,IList theConnections)
		{
			// Both branches build the form, but the connection field stays null when none is
			// passed, until Finish reads it back from the form.
			if(theConnection!=null)
			{
				//Assign the Connection
				connection = theConnection;

				//Initialize the ConnectionForm object with the Connection
				CurrentConnectionForm = new ConnectionForm(theConnection,theConnections);
			}
			else
			{
				//Initialize the ConnectionForm object without a Connection
				CurrentConnectionForm = new ConnectionForm(null,theConnections);
			}
			
			// The cast holds because GetInitialState always returns a ConnectionWizardState, which
			// starts with testing off.
			CurrentWizardState = (ConnectionWizardState)GetInitialState();

		}

		#region Wizard Implementation
		//Get Connection wizard state
		public WizardState GetState()
		{
			return CurrentWizardState;
		}

		//BackClicked from Form...return next form...
		public WizardForm BackClicked(WizardForm wizardForm)
		{
			return null;
		}

		//CancelClicked by user
		public WizardForm CancelClicked(WizardForm wizardForm)
		{
			return null;
		}

		//NextClicked 
		public WizardForm NextClicked(WizardForm wizardForm)
		{
			return null;
		}

		//FinishClicked
		public WizardForm FinishClicked(WizardForm wizardForm)
		{
			if(!wizardForm.ValidateForm())
				throw new ArgumentException();

			//Always test the connection
			try
			{
				// The flag is forced on here, so the test runs on every Finish whatever the state
				// held before.
				CurrentWizardState.TestConnection = true;
				//Test the connection...if requested
				if(CurrentWizardState.TestConnection)
					CurrentConnectionForm.TestConnection();
			}
			catch(Exception ee)
			{
				DialogResult dr;
				// Yes carries on with the untested connection. No raises ArgumentException, the
				// same signal as a failed validation.
				dr = MessageBox.Show("Error : " + ee.Message + "\nDo you wish to continue?","AFT Console Test Connection",MessageBoxButtons.YesNo,MessageBoxIcon.Error);
				if(dr == DialogResult.No)
					throw new ArgumentException();
			}
			finally
			{
				//Try to get modified Connection object from the ConnectionForm
				connection = CurrentConnectionForm.getConnection();
			}

			//Destroy the WizardForm
			return null;
		}

		//Get initial state
		public WizardState GetInitialState()
		{
			return new ConnectionWizardState(false);
		}

		//Initial form
		public WizardForm GetInitialForm()
		{
			//Set the Title of the form
			CurrentConnectionForm.SetTitle("Connection Wizard");

			return CurrentConnectionForm;
		}

		//Form button state
		public bool[] GetButtonStateFor(WizardForm wizardForm)
		{
			// Only the one form belongs to this wizard. Any other form gets null.
			if( wizardForm == CurrentConnectionForm)
				return getButtonStateForConnForm();
			else
				return null;
		}

		//If Connection form then return button states
		private bool[] getButtonStateForConnForm()
		{
			bool backBtnEnabled = false;
			bool nextBtnEnabled = false;
			bool finishBtnEnabled = false;
			bool cancelBtnEnabled = false;

			finishBtnEnabled = true;
			cancelBtnEnabled = true;

			// The order is back, next, finish, cancel. Only Finish and Cancel are on, so the Back
			// and Next handlers are never reached from here.
			bool[] btnState = { backBtnEnabled, nextBtnEnabled , finishBtnEnabled , cancelBtnEnabled};
			return btnState;
		}

		//Sets the WizardContainer in which this is being placed
		public void SetWizardContainer(WizardContainer theWizardContainer)
		{
			this.wizardContainer = theWizardContainer;
		}

		#endregion

		//Returns the modified Connection
		public Connection GetConnection()
		{
			return connection;
		}

	}
}
