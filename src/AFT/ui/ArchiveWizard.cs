/*
 * Drives a three-page archive wizard: the archive page, an optional new-location page and an
 * optional new-connection page. Checkbox events from the pages set flags in one
 * ArchiveWizardState. Those flags decide which page Next leads to, which buttons are enabled and
 * whether a connection test runs. Changes on one page are pushed into the next page's fields, and
 * Finish copies the connection into the location and the location into the shared Archive.
 * SetWizardContainer must be called before any checkbox toggle or failed test, because those paths
 * call the container without a null check.
 */
using System;
using System.Collections;
using com.lorvatra.common.forms;

namespace com.lorvatra.aft.ui
{
public class ArchiveWizard: Wizard
{
	private ArchiveForm            CurrentArchiveForm;
	private LocationForm           ArchiveLocationForm;
	private ConnectionForm         ArchiveConnectionForm;
	private ArchiveWizardState     CurrentWizardState;
	private WizardContainer        wizardContainer;
 Archive Archive;

public ArchiveWizard(Archive archive,ArrayList theLocations,ArrayList theConnections)
	{
  this.Archive = archive;
  CurrentArchiveForm  = new ArchiveForm(archive,theLocations);
  // The constructor dereferences archive.ArchiveLocation and its Connection, so both must be
  // non-null.
  ArchiveLocationForm = new LocationForm(archive.ArchiveLocation,theConnections,theLocations);
  ArchiveConnectionForm = new ConnectionForm(archive.ArchiveLocation.Connection,theConnections);
  
  CurrentWizardState =(ArchiveWizardState)GetInitialState(); 
  // Handlers are attached only after all three pages exist, so selection changes raised while
  // ArchiveForm builds its list reach no handler.
  CurrentArchiveForm.ArchiveLocationChanged    += new ArchiveFormEventHandler(CurrentArchiveForm_LocationChanged);
  CurrentArchiveForm.CreateLocationCheckChanged    += new CreateNewEventHandler(CurrentArchiveForm_CreateLocationCheckChanged);
  ArchiveLocationForm.ConnectionChanged    += new LocationFormEventHandler(ArchiveLocationForm_ConnectionChanged);
  ArchiveLocationForm.CreateConnectionCheckChanged  +=  new CreateNewEventHandler(ArchiveLocationForm_CreateConnectionCheckChanged);
  ArchiveLocationForm.TestConnectionChanged  +=  new ConnectionTestEventHandler(ArchiveLocationForm_TestConnectionChanged);
 }

 // Returns current wizard state
	public WizardState GetState()
	{
		return CurrentWizardState;
	}


	// Returns the archive object
	public Archive  GetArchive()
	{
		return this.Archive;
	}

	public WizardState  GetInitialState()
	{
		return new ArchiveWizardState(false,false,false);
	}
	public WizardForm   GetInitialForm()
	{
		CurrentArchiveForm.SetTitle("Archive Wizard");
		ArchiveLocationForm.SetTitle("Archive Wizard");
		ArchiveConnectionForm.SetTitle("Archive Wizard");
		return CurrentArchiveForm;
	}
	/// <summary>
	/// Invalid input is reported by throwing ArgumentException rather than by returning a page. A
	/// null return means there is no further page.
	/// </summary>
	public WizardForm   NextClicked(WizardForm wizardForm)
	{
		if(!wizardForm.ValidateForm()) {
			throw new ArgumentException();
		}
		if(wizardForm == CurrentArchiveForm) {
			return getNextForArchiveForm();
		}
		else if(wizardForm == ArchiveLocationForm) {
			// No test runs here while a new connection is being created, because that connection
			// has not been entered yet. FinishClicked runs the test if the flag is still set.
			if(CurrentWizardState.TestArchiveConnection && ! CurrentWizardState.CreateConnection) {
				try {
					ArchiveLocationForm.TestConnection(ArchiveLocationForm.GetLocation(),ArchiveConnectionForm.getConnection());
				}
				catch(Exception ex) {
					wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + ex.Message);
					throw new ArgumentException();
				}
			}
			return getNextForLocationForm();
		}
		else if(wizardForm == ArchiveConnectionForm) {
			return null;
		}
		return null;
	}

	private WizardForm getNextForArchiveForm() {
		if(CurrentWizardState.CreateLocation) return ArchiveLocationForm;
		return null;
	}

	private WizardForm getNextForLocationForm() {
		if(CurrentWizardState.CreateConnection)  {
			return ArchiveConnectionForm;
		}
		return null;
	}

	public WizardForm   BackClicked(WizardForm wizardForm)
	{
		if(wizardForm == CurrentArchiveForm) {
			return null;
		}
		else if(wizardForm == ArchiveLocationForm) {
			return CurrentArchiveForm;
		}
		else if(wizardForm == ArchiveConnectionForm) {
			return ArchiveLocationForm;
		}
		return null;
	}

	public WizardForm   FinishClicked(WizardForm wizardForm)
	{
		if(!wizardForm.ValidateForm()) {
			throw new ArgumentException();
		}
		if(CurrentWizardState.TestArchiveConnection) {
			try {
				ArchiveLocationForm.TestConnection(ArchiveLocationForm.GetLocation(),ArchiveConnectionForm.getConnection());
			}
			catch(Exception ex) {
				wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + ex.Message);
				throw new ArgumentException();
			}
		}
  // The connection page's value is applied to the location page first. Only then is the location
  // page's location read and stored in the Archive.
  ArchiveLocationForm.SetConnection(ArchiveConnectionForm.getConnection());
  CurrentArchiveForm.SetArchiveLocation(ArchiveLocationForm.GetLocation());
  this.Archive = CurrentArchiveForm.GetArchive();
		return null;
	}

	public WizardForm   CancelClicked(WizardForm wizardForm)
	{
		return null;
	}

	/// <summary>
	/// Returns four flags per page. Index 0 is true exactly where BackClicked returns a page, index
	/// 1 matches whether Next leads to a further page, index 2 is its inverse, and index 3 is
	/// always true. With the initial all-false state the archive page gets false, false, true,
	/// true.
	/// </summary>
	public bool [] GetButtonStateFor(WizardForm wizardForm)
	{
		if(wizardForm == CurrentArchiveForm) {
			return getButtonStateForArchiveForm();
		}
		else if(wizardForm == ArchiveLocationForm) {
			return getButtonStateForLocationForm();
		}
		else if(wizardForm == ArchiveConnectionForm) {
			return getButtonStateForConnForm();
		}
		return null;
	}

	private bool [] getButtonStateForArchiveForm() {
		bool [] ret = new bool[4];
		ret[0] = false;
		ret[1] = CurrentWizardState.CreateLocation ;
		ret[2] = !CurrentWizardState.CreateLocation ;
		ret[3] = true;
		return ret;
	}

	private bool [] getButtonStateForLocationForm() {
		bool [] ret = new bool[4];
		ret[0] = true;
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

	private void   CurrentArchiveForm_CreateLocationCheckChanged(Object sender,bool isChecked) {
		CurrentWizardState.CreateLocation = isChecked;
		// Ticking create clears the location page so it starts empty. RedrawForm lets the
		// container re-read the button states, which depend on the flag just set.
		if(isChecked) {
			ArchiveLocationForm.SetLocation(null);
		}
		wizardContainer.RedrawForm();
	}

	private void   ArchiveLocationForm_CreateConnectionCheckChanged(Object sender,bool isChecked) {
		CurrentWizardState.CreateConnection = isChecked;
		if(isChecked) {
			ArchiveConnectionForm.SetConnection(null);
		}
		wizardContainer.RedrawForm();
	}

	private void   CurrentArchiveForm_LocationChanged(Object sender)
	{
		// A drop-down left on the placeholder passes null, which clears the location page.
		ArchiveLocationForm.SetLocation(CurrentArchiveForm.GetLocation());
	}

	private void   ArchiveLocationForm_ConnectionChanged(Object sender)
	{
		ArchiveConnectionForm.SetConnection((ArchiveLocationForm.GetConnection()));
	}

	private void ArchiveLocationForm_TestConnectionChanged(Object sender, bool isChecked) {
		CurrentWizardState.TestArchiveConnection = isChecked ;
	}
}
}
