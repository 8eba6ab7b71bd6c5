/*
 * Drives a multi-page wizard that edits or creates a file-transfer job. It decides which page
 * comes after or before the current one and which buttons each page enables. One shared
 * JobWizardState holds six flags that the pages' check boxes set through events: whether to create
 * a source location, source connection, destination location or destination connection, and
 * whether to test each side. Pages run job, source location, source connection, destination
 * location, destination connection, and a page is shown only when its create flag is set.
 * FinishClicked gathers the pages' values into the job, then validates and tests it.
 */
using System;
using System.Collections;

using com.lorvatra.common.forms;
using com.lorvatra.common.files;
using RentaRelLogger;

namespace com.lorvatra.aft.ui
{
	public class JobWizard : Wizard
	{
		/// <summary>
		/// Job being edited; for a new job this stays null until FinishClicked assigns the one
		/// built by the job page, which GetJob then returns.
		/// </summary>
		private FTJob Job;
		
		/// <summary>
		/// The five pages are created once in the constructor and compared by reference in every
		/// routing method to tell which page the container is on.
		/// </summary>
		private JobForm CurrentJobForm;
		private LocationForm SrcLocationForm;
		private LocationForm DestLocationForm;
		private ConnectionForm SrcConnectionForm;
		private ConnectionForm DestConnectionForm;
		
		/// <summary>
		/// Shared flags read by every next, back and button-state method and written only by the
		/// check-box event handlers below.
		/// </summary>
		private JobWizardState CurrentWizardState;
		
		private WizardContainer wizardContainer;
		
		public JobWizard(FTJob theJob, ArrayList theLocations, ArrayList theConnections, IList theJobs)
		{
			// When editing, each page is seeded from the job's own locations and their
			// connections, so those must be non-null; for a new job every page starts empty.
			if (theJob != null)
			{
				// editing an existing job
				this.Job = theJob;
				
				this.CurrentJobForm = new JobForm(this.Job, theLocations, theJobs);
				
				// A fresh all-false state means that, on open, only the job page is reachable and
				// Finish is offered there until a create box is checked.
				this.CurrentWizardState = (JobWizardState) this.GetInitialState();
				
				this.SrcLocationForm = new LocationForm(this.Job.SrcLocation, theConnections, theLocations);
				this.DestLocationForm = new LocationForm(this.Job.DestLocation, theConnections, theLocations);
				
				this.SrcConnectionForm = new ConnectionForm(this.Job.SrcLocation.Connection, theConnections);
				this.DestConnectionForm = new ConnectionForm(this.Job.DestLocation.Connection, theConnections);
				
			}
			else
			{
				// creating a new job

				this.CurrentJobForm = new JobForm(null, theLocations, theJobs);
				
				this.CurrentWizardState = (JobWizardState) this.GetInitialState();
				
				this.SrcLocationForm = new LocationForm(null, theConnections, theLocations);
				this.DestLocationForm = new LocationForm(null, theConnections, theLocations);
				
				this.SrcConnectionForm = new ConnectionForm(null, theConnections);
				this.DestConnectionForm = new ConnectionForm(null, theConnections);
			}
			
			// add listeners
			this.CurrentJobForm.CreateSrcLocationCheckChanged += new CreateNewEventHandler(CurrentJobForm_CreateSrcLocationCheckChanged);
			this.CurrentJobForm.CreateDestLocationCheckChanged += new CreateNewEventHandler(CurrentJobForm_CreateDestLocationCheckChanged);
			
			// Picking a location on the job page reloads the matching location page, and picking a
			// connection on a location page pushes it into the matching connection page, so later
			// pages and tests see the current choice.
			this.CurrentJobForm.SrcLocationChanged += new JobFormEventHandler(CurrentJobForm_SrcLocationChanged);
			this.CurrentJobForm.DestLocationChanged += new JobFormEventHandler(CurrentJobForm_DestLocationChanged);
			
			this.SrcLocationForm.CreateConnectionCheckChanged += new CreateNewEventHandler(SrcLocationForm_CreateConnectionCheckChanged); 
			this.SrcLocationForm.ConnectionChanged += new LocationFormEventHandler(SrcLocationForm_ConnectionChanged);
			this.DestLocationForm.CreateConnectionCheckChanged += new CreateNewEventHandler(DestLocationForm_CreateConnectionCheckChanged); 
			this.DestLocationForm.ConnectionChanged += new LocationFormEventHandler(DestLocationForm_ConnectionChanged);
			
			// Test boxes only change the state and do not redraw, because no button state depends
			// on the test flags.
			this.SrcLocationForm.TestConnectionChanged += new ConnectionTestEventHandler(SrcLocationForm_TestConnectionChanged);
			this.DestLocationForm.TestConnectionChanged += new ConnectionTestEventHandler(DestLocationForm_TestConnectionChanged);
		}

		public WizardState GetState()
		{
			return this.CurrentWizardState;
		}
		
		/// <summary>
		/// Returns the page to show after Back, or null when there is none; an unknown page also
		/// yields null.
		/// </summary>
		public WizardForm BackClicked(WizardForm wizardForm)
		{
			if (wizardForm == CurrentJobForm)
			{
				return null;
			}
			else if (wizardForm == SrcLocationForm)
			{
				return this.CurrentJobForm;
			}
			else if (wizardForm == SrcConnectionForm)
			{
				return this.getBackForSrcConnForm();
			}
			else if (wizardForm == DestLocationForm)
			{
				return this.getBackForDestLocationForm();
			}
			else if (wizardForm == DestConnectionForm)
			{
				return this.getBackForDestConnForm();
			}
			else
			{
				return null;
			}
		}
		
		public WizardForm CancelClicked(WizardForm wizardForm)
		{
			return null;
		}
		
		/// <summary>
		/// Validates the current page and throws an ArgumentException with no message when it
		/// fails, then returns the next page, or null when the current one is last; a failing
		/// connection test shows its error through the container and throws the same way.
		/// </summary>
		public WizardForm NextClicked(WizardForm wizardForm)
		{
			if (! wizardForm.ValidateForm())
				throw new ArgumentException();
			
			 
			// Titles are set here because the job name is only known once the job page has been
			// validated; every later page shows it.
			if (wizardForm == this.CurrentJobForm)
			{
				this.SrcLocationForm.SetTitle("Job Wizard - " + this.CurrentJobForm.GetJob().Name + ": Create Source Location");
				this.SrcConnectionForm.SetTitle("Job Wizard - " + this.CurrentJobForm.GetJob().Name + ": Create Source Connection");
				this.DestLocationForm.SetTitle("Job Wizard - " + this.CurrentJobForm.GetJob().Name + ": Create Destination Location");
				this.DestConnectionForm.SetTitle("Job Wizard - " + this.CurrentJobForm.GetJob().Name + ": Create Destination Connection");
				
				return this.getNextForJobForm();
			}
			else if (wizardForm == this.SrcLocationForm)
			{
				// An existing connection is tested right after the location page, using the
				// connection the dropdown pushed into the connection page; when a new connection
				// is being created, the test waits until that page is filled in.
				if (this.CurrentWizardState.TestSourceConnection && (!this.CurrentWizardState.CreateSourceConnection))
				{
                    try
                    {
                        SrcLocationForm.TestConnection(SrcLocationForm.GetLocation(), SrcConnectionForm.getConnection());
                    }
                    catch (Exception ex)
                    {
                        wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + ex.Message);
                        throw new System.ArgumentException();
                    }
				}
				
				return this.getNextForSrcLocationForm();
			}
			else if (wizardForm == this.SrcConnectionForm)
			{
				// Tested whenever the flag is set, since the new connection's details are now
				// entered.
				if (this.CurrentWizardState.TestSourceConnection)
				{
                    try
                    {
                        SrcLocationForm.TestConnection(SrcLocationForm.GetLocation(), SrcConnectionForm.getConnection());
                    }
                    catch (Exception ex)
                    {
                        wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + ex.Message);
                        throw new System.ArgumentException();
                    }
				}

				return this.getNextForSrcConnForm();
			}
			else if (wizardForm == this.DestLocationForm)
			{
				if (this.CurrentWizardState.TestDestConnection && (!this.CurrentWizardState.CreateDestinationConnection))
				{
                    try
                    {
                        DestLocationForm.TestConnection(DestLocationForm.GetLocation(), DestConnectionForm.getConnection());
                    }
                    catch (Exception ex)
                    {
                        wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + ex.Message);
                        throw new System.ArgumentException();
                    }
				}
				
				return this.getNextForDestLocationForm();
			}
			else if (wizardForm == this.DestConnectionForm)
			{
				return this.getNextForDestConnForm();
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Example: with only CreateDestinationLocation set, the job page skips both source pages
		/// and goes straight to the destination location page.
		/// </summary>
		private WizardForm getNextForJobForm()
		{
			if (this.CurrentWizardState.CreateSourceLocation)
			{
				return this.SrcLocationForm;
			}
			else if (this.CurrentWizardState.CreateDestinationLocation)
			{
				return this.DestLocationForm;
			}
			else
			{
				return null;
			}
		}
		
		private WizardForm getNextForSrcLocationForm()
		{
			if (this.CurrentWizardState.CreateSourceConnection)
			{
				return this.SrcConnectionForm;
			}
			else if (this.CurrentWizardState.CreateDestinationLocation)
			{
				return this.DestLocationForm;
			}
			else
			{
				return null;
			}
		}
		
		private WizardForm getNextForSrcConnForm()
		{
			if (this.CurrentWizardState.CreateDestinationLocation)
			{
				return this.DestLocationForm;
			}
			else
			{
				return null;
			}
		}
		
		private WizardForm getNextForDestLocationForm()
		{
			if (this.CurrentWizardState.CreateDestinationConnection)
			{
				return this.DestConnectionForm;
			}
			else
			{
				return null;
			}
		}
			
		private WizardForm getNextForDestConnForm()
		{
			return null;
		}
		
		private WizardForm getBackForCurrentJobForm()
		{
			return null;
		}
		
		private WizardForm getBackForSrcLocationForm()
		{
			return this.CurrentJobForm;
		}
		
		private WizardForm getBackForSrcConnForm()
		{
			if (this.CurrentWizardState.CreateSourceConnection)
			{
				return this.SrcLocationForm;
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Walks back over the pages that were actually shown: the source connection page if both
		/// source parts were created, the source location page if only it was, otherwise the job
		/// page when the destination location is created, else null.
		/// </summary>
		private WizardForm getBackForDestLocationForm()
		{
			if ((this.CurrentWizardState.CreateSourceConnection) && (this.CurrentWizardState.CreateSourceLocation))
			{
				return this.SrcConnectionForm;
			}
			else if (this.CurrentWizardState.CreateSourceLocation)
			{
				return this.SrcLocationForm;
			}
			else if (this.CurrentWizardState.CreateDestinationLocation)
			{
				return this.CurrentJobForm;
			}
			else
			{
				return null;
			}
		}
		
		/// <summary>
		/// Example: with CreateDestinationConnection set, Back from this page returns the
		/// destination location page; the later branches are reached only when that flag is clear.
		/// </summary>
		private WizardForm getBackForDestConnForm()
		{
			if (this.CurrentWizardState.CreateDestinationConnection)
			{
				return this.DestLocationForm;
			}
			else if (this.CurrentWizardState.CreateSourceConnection)
			{
				return this.SrcConnectionForm;
			}
			else if (this.CurrentWizardState.CreateSourceLocation)
			{
				return this.SrcLocationForm;
			}
			else
			{
				return null;
			}
		}
			
		/// <summary>
		/// Order matters: each connection page's connection is copied into its location before that
		/// location is copied into the job, so the job built by the job page carries the final
		/// connections. Any exception from Job.Validate has its message shown and becomes an
		/// ArgumentException.
		/// </summary>
		public WizardForm FinishClicked(WizardForm wizardForm)
		{
			if (! wizardForm.ValidateForm())
				throw new ArgumentException();
			
			this.SrcLocationForm.SetConnection(this.SrcConnectionForm.getConnection());
			this.CurrentJobForm.SetSourceLocation(this.SrcLocationForm.GetLocation());
			this.DestLocationForm.SetConnection(this.DestConnectionForm.getConnection());
			this.CurrentJobForm.SetDestinationLocation(this.DestLocationForm.GetLocation());
			this.Job = this.CurrentJobForm.GetJob();
			
			try
			{
				this.Job.Validate(this.CurrentWizardState);
			}
			catch(Exception e)
			{
				wizardContainer.ShowErrorMessage(e.Message);
				throw new ArgumentException();
			}
			
			// Both sides are tested again on Finish whenever their test flag is set, even if a
			// test already passed on an earlier page.
			if (this.CurrentWizardState.TestSourceConnection)
			{
                try
                {
                    SrcLocationForm.TestConnection(SrcLocationForm.GetLocation(), SrcConnectionForm.getConnection());
                }
                catch (Exception ex)
                {
                    wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + ex.Message);
                    throw new System.ArgumentException();
                }
			}

			if (this.CurrentWizardState.TestDestConnection)
			{
				try
				{
					DestLocationForm.TestConnection(DestLocationForm.GetLocation(), DestConnectionForm.getConnection());
				}
				catch (Exception ex)
				{
					wizardContainer.ShowErrorMessage("Location test failed.  The following error message was received during the test execution:\n" + ex.Message);
					throw new System.ArgumentException();
				}
			}

			return null;
		}
		
		/// <summary>
		/// Called by the constructor; each call returns a new state with all six flags false.
		/// </summary>
		public WizardState GetInitialState()
		{
			return new JobWizardState(false, false, false, false, false, false);
		}
		
		/// <summary>
		/// The job page is always first and gets a plain title, because the job name is not known
		/// yet.
		/// </summary>
		public WizardForm GetInitialForm()
		{
			this.CurrentJobForm.SetTitle("Job Wizard");
			
			return this.CurrentJobForm;
		}
		
		/// <summary>
		/// Returns four flags in the order back, next, finish, cancel, or null for a page this
		/// wizard does not own.
		/// </summary>
		public bool[] GetButtonStateFor(WizardForm wizardForm)
		{
			if (wizardForm == CurrentJobForm)
			{
				return this.getButtonStateForJobForm();
			}
			else if (wizardForm == SrcLocationForm)
			{
				return this.getButtonStateForSrcLocationForm();
			}
			else if (wizardForm == SrcConnectionForm)
			{
				return this.getButtonStateForSrcConnForm();
			}
			else if (wizardForm == DestLocationForm)
			{
				return this.getButtonStateForDestLocationForm();
			}
			else if (wizardForm == DestConnectionForm)
			{
				return this.getButtonStateForDestConnForm();
			}
			else
			{
				return null;
			}
		}
		
		private bool[] getButtonStateForJobForm()
		{
			// 0 -- backBtn
			// 1 -- nextBtn
			// 2 -- FinishBtn
			// 3 -- CancelBtn
			
			bool[] directions = new bool[]{false, false, false, false};
			directions[0] = false;
			
			// Next and Finish are always opposite: Next is enabled exactly when the matching
			// getNextFor method would return a page, otherwise Finish takes its place.
			if (this.CurrentWizardState.CreateSourceLocation || this.CurrentWizardState.CreateDestinationLocation) 
			{
				directions[1] = true;
			}
			else
			{
				directions[1] = false;
			}
				
			if (this.CurrentWizardState.CreateSourceLocation || this.CurrentWizardState.CreateDestinationLocation)
			{
				directions[2] = false;
			}
			else
			{
				directions[2] = true;
			}
			
			directions[3] = true;
			
			return directions;
		}
		
		private bool[] getButtonStateForSrcLocationForm()
		{
			// 0 -- backBtn
			// 1 -- nextBtn
			// 2 -- FinishBtn
			// 3 -- CancelBtn
			
			bool[] directions = new bool[]{false, false, false, false};
			
			directions[0] = true;
			
			if (this.CurrentWizardState.CreateSourceConnection || this.CurrentWizardState.CreateDestinationLocation) 
			{
				directions[1] = true;
			}
			else
			{
				directions[1] = false;
			}
				
				
			if (this.CurrentWizardState.CreateSourceConnection || this.CurrentWizardState.CreateDestinationLocation)
			{
				directions[2] = false;
			}
			else
			{
				directions[2] = true;
			}
			
			directions[3] = true;
			
			return directions;
		}
		
		private bool[] getButtonStateForSrcConnForm()
		{
			// 0 -- backBtn
			// 1 -- nextBtn
			// 2 -- FinishBtn
			// 3 -- CancelBtn
			
			bool[] directions = new bool[]{false, false, false, false};
			directions[0] = true;
			
			if (this.CurrentWizardState.CreateDestinationLocation) 
			{
				directions[1] = true;
			}
			else
			{
				directions[1] = false;
			}
				
			if (this.CurrentWizardState.CreateDestinationLocation)
			{
				directions[2] = false;
			}
			else
			{
				directions[2] = true;
			}
			
			directions[3] = true;
			
			return directions;
		}
		
		private bool[] getButtonStateForDestLocationForm()
		{
			// 0 -- backBtn
			// 1 -- nextBtn
			// 2 -- FinishBtn
			// 3 -- CancelBtn
			
			bool[] directions = new bool[]{false, false, false, false};
			directions[0] = true;
			
			if (this.CurrentWizardState.CreateDestinationConnection) 
			{
				directions[1] = true;
			}
			else
			{
				directions[1] = false;
			}
				
			if (this.CurrentWizardState.CreateDestinationConnection)
			{
				directions[2] = false;
			}
			else
			{
				directions[2] = true;
			}
			
			directions[3] = true;
			
			return directions;
		}
		
		private bool[] getButtonStateForDestConnForm()
		{
			// 0 -- backBtn
			// 1 -- nextBtn
			// 2 -- FinishBtn
			// 3 -- CancelBtn
			
			bool[] directions = new bool[]{false, false, false, false};
			// The destination connection page is always last, so Next is off and Finish is on.
			directions[0] = true;
			directions[1] = false;
			directions[2] = true;
			directions[3] = true;
			
			
			return directions;
		}
						
		public void SetWizardContainer(WizardContainer theWizardContainer)
		{
			wizardContainer = theWizardContainer;
		}
		
		/// <summary>
		/// Each create box sets one flag and then redraws through the container, whose buttons come
		/// from GetButtonStateFor and so from these flags; the container must already be set.
		/// </summary>
		private void CurrentJobForm_CreateSrcLocationCheckChanged(object sender, bool isChecked)
		{
			this.CurrentWizardState.CreateSourceLocation = isChecked;
			wizardContainer.RedrawForm();
		}
		
		private void CurrentJobForm_CreateDestLocationCheckChanged(object sender, bool isChecked)
		{
			this.CurrentWizardState.CreateDestinationLocation = isChecked;
			wizardContainer.RedrawForm();
		}
		
		private void SrcLocationForm_CreateConnectionCheckChanged(object sender, bool isChecked)
		{
			this.CurrentWizardState.CreateSourceConnection = isChecked;
			wizardContainer.RedrawForm();
		}
		
		private void DestLocationForm_CreateConnectionCheckChanged(object sender, bool isChecked)
		{
			this.CurrentWizardState.CreateDestinationConnection = isChecked;
			wizardContainer.RedrawForm();
		}
		
		public FTJob GetJob()
		{
			return this.Job;
		}

		/// <summary>
		/// Reloads the source location page with the location chosen on the job page, replacing
		/// whatever was typed there.
		/// </summary>
		private void CurrentJobForm_SrcLocationChanged(object sender)
		{
			this.SrcLocationForm.SetLocation(this.CurrentJobForm.GetSrcLocation());
		}

		private void CurrentJobForm_DestLocationChanged(object sender)
		{
			this.DestLocationForm.SetLocation(this.CurrentJobForm.GetDestLocation());
		}

		/// <summary>
		/// Keeps the source connection page in step with the source location dropdown; the
		/// placeholder entry passes null.
		/// </summary>
		private void SrcLocationForm_ConnectionChanged(object sender)
		{
			this.SrcConnectionForm.SetConnection(this.SrcLocationForm.GetConnection());
		}

		private void DestLocationForm_ConnectionChanged(object sender)
		{
			this.DestConnectionForm.SetConnection(this.DestLocationForm.GetConnection());
		}

		private void SrcLocationForm_TestConnectionChanged(object sender, bool isChecked)
		{
			this.CurrentWizardState.TestSourceConnection = isChecked;
		}

		private void DestLocationForm_TestConnectionChanged(object sender, bool isChecked)
		{
			this.CurrentWizardState.TestDestConnection = isChecked;
		}
	}
}
