/*
 * Drives a two-page location wizard for a WizardContainer: a LocationForm page and, when the user
 * asks to create a new connection, a ConnectionForm page. The constructor wires three LocationForm
 * events. They keep a LocationWizardState's CreateConnection and TestConnection flags current, and
 * keep the connection page holding the connection chosen on the first page. Those flags decide
 * whether Next leads to the connection page, which buttons are enabled, and when a connection test
 * runs. SetWizardContainer must be called before any event fires or a test fails, since both use
 * the container.
 */
using System;
using System.Collections;
using com.lorvatra.common.forms;

namespace com.lorvatra.aft.ui
{
public class LocationWizard: Wizard
{
	private LocationForm           CurrentLocationForm;
	private ConnectionForm         LocationConnectionForm;
	private LocationWizardState    CurrentWizardState;
	private WizardContainer        wizardContainer;
 Location Location;

public LocationWizard(Location location,ArrayList theConnections,IList theLocations)
	{
  this.Location = location;
  CurrentLocationForm = new LocationForm(location,theConnections,theLocations);
  // A null location, that is a new one, starts the connection page with no connection.
  LocationConnectionForm = new ConnectionForm(location == null ? null : location.Connection,theConnections);

  CurrentWizardState =(LocationWizardState)GetInitialState();
  CurrentLocationForm.ConnectionChanged    += new LocationFormEventHandler(CurrentLocationForm_ConnectionChanged);
  CurrentLocationForm.CreateConnectionCheckChanged  +=  new CreateNewEventHandler(CurrentLocationForm_CreateConnectionCheckChanged);
  CurrentLocationForm.TestConnectionChanged  +=  new ConnectionTestEventHandler(CurrentLocationForm_TestConnectionChanged);
 }

 // Returns current wizard state
	public WizardState GetState()
	{
		return CurrentWizardState;
	}

	// Returns the location object
	public Location  GetLocation()
	{
		return this.Location;
	}

	public WizardState  GetInitialState()
	{
		return new LocationWizardState(false,false);
	}
	public WizardForm   GetInitialForm()
	{
		CurrentLocationForm.SetTitle("Location Wizard");
		LocationConnectionForm.SetTitle("Location Wizard");
		return CurrentLocationForm;
	}
	public WizardForm   NextClicked(WizardForm wizardForm)
	{
		if(!wizardForm.ValidateForm()) {
			throw new ArgumentException();
		}
		if(wizardForm == CurrentLocationForm) {
			// On Next the test runs only when no new connection is being created, since otherwise
			// the connection is still to be entered on the next page; Finish tests in both cases.
			if(CurrentWizardState.TestConnection && ! CurrentWizardState.CreateConnection) {
				TestLocation();
			}
			if(CurrentWizardState.CreateConnection)  {
				return LocationConnectionForm;
			}
		}
		return null;
	}

	private void TestLocation() {
		try {
			CurrentLocationForm.TestConnection(CurrentLocationForm.GetLocation(),LocationConnectionForm.getConnection());
		}
		catch(Exception ex) {
			wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + ex.Message);
			// After the message, the ArgumentException makes the wizard stay on the current page
			// instead of moving on or finishing.
			throw new ArgumentException();
		}
	}

	public WizardForm   BackClicked(WizardForm wizardForm)
	{
		if(wizardForm == LocationConnectionForm) {
			return CurrentLocationForm;
		}
		return null;
	}

	public WizardForm   FinishClicked(WizardForm wizardForm)
	{
		if(!wizardForm.ValidateForm()) {
			throw new ArgumentException();
		}
		if(CurrentWizardState.TestConnection) {
			TestLocation();
		}
  // The connection page's connection is copied into the location form before the location is read.
  // The result then carries either the newly entered connection or the one chosen on the first
  // page, which ConnectionChanged mirrored into the connection page.
  CurrentLocationForm.SetConnection(LocationConnectionForm.getConnection());
  this.Location = CurrentLocationForm.GetLocation();
		return null;
	}

	public WizardForm   CancelClicked(WizardForm wizardForm)
	{
		return null;
	}

	public bool [] GetButtonStateFor(WizardForm wizardForm)
	{
		if(wizardForm == CurrentLocationForm) {
			return getButtonStateForLocationForm();
		}
		else if(wizardForm == LocationConnectionForm) {
			return getButtonStateForConnForm();
		}
		return null;
	}

	private bool [] getButtonStateForLocationForm() {
		bool [] ret = new bool[4];
		ret[0] = false;
		// Next and Finish exclude each other on this page: with CreateConnection set the result is
		// back false, next true, finish false, cancel true; without it only Finish and Cancel are
		// enabled.
		ret[1] = CurrentWizardState.CreateConnection;
		ret[2] = !CurrentWizardState.CreateConnection ;
		ret[3] = true;
		return ret;
	}

	private bool [] getButtonStateForConnForm() {
		bool [] ret = new bool[4];
		ret[0] = true;
		ret[1] = false;
		ret[2] = true;
		ret[3] = true;
		return ret;
	}

	public void  SetWizardContainer(WizardContainer theWizardContainer)
	{
		wizardContainer = theWizardContainer;
	}

	private void   CurrentLocationForm_CreateConnectionCheckChanged(Object sender,bool isChecked) {
		CurrentWizardState.CreateConnection = isChecked;
		if(isChecked) {
			// Checking the box empties the connection page so a new connection starts blank; the
			// redraw comes after the flag is set because getButtonStateForLocationForm reads it.
			LocationConnectionForm.SetConnection(null);
		}
		wizardContainer.RedrawForm();
	}

	private void   CurrentLocationForm_ConnectionChanged(Object sender)
	{
		LocationConnectionForm.SetConnection((CurrentLocationForm.GetConnection()));
	}

	private void CurrentLocationForm_TestConnectionChanged(Object sender, bool isChecked) {
		CurrentWizardState.TestConnection = isChecked ;
	}
}
}
