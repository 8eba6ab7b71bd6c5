/*
 * Runs each console job through the menus and grid context menus a user would use, answering
 * wizards and message boxes with delegates. Each test then checks the saved configuration through
 * Reload(), and sometimes the console's grids. Setup helpers write locations and jobs into the
 * configuration before Start, so the console opens with them. Several edit tests reopen the page
 * to check that the saved choice is shown again. Some tests raise non-public WinForms handlers
 * through reflection instead of a real click.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using com.lorvatra.aft.ui;
using com.lorvatra.common.files;
using com.lorvatra.common.files.network;

namespace com.lorvatra.aft.tests
{
	/// <summary>
	/// One test for each job of the console, started from its menu as a user starts it.
	/// </summary>
	[TestFixture]
	public class JobsTest : ConsoleFixture
	{
		/// <summary>
		/// The directory is Folder(name) and the connection is looked up by name. The location is
		/// returned so that AddJob can pass it to the job.
		/// </summary>
		private Location AddLocation(XMLFTJobs jobs, string name, string connection)
		{
			Location location = new Location(name, Folder(name), jobs.GetConnection(connection));
			jobs.AddLocation(location);
			return location;
		}

		/// <summary>
		/// Writes a job from "in" to "out", both on LocalConnection, with ready extension "rdy" and
		/// main extension "dat", directly into the configuration before Start.
		/// </summary>
		private void AddJob(string name)
		{
			XMLFTJobs jobs = Reload();
			FTJob job = new FTJob(name, AddLocation(jobs, "in", "LocalConnection"), AddLocation(jobs, "out", "LocalConnection"),
				"rdy", "dat", false, true, 1);
			job.SrcFolderType = "None";
			job.FileTransferOrder = "NONE";
			job.FolderTransferOrder = "NONE";
			jobs.AddJob(job);
		}

		[Test]
		public void StartCreatesTheConfigurationAndShowsIt()
		{
			// Removes the configuration and copies the installed default next to it.
			// CheckJobsConfigFile must then create it, and the console must show no jobs, two
			// locations and LocalConnection as the first connection.
			File.Delete(configFile);
			File.Copy(Path.Combine(InstallFolder(), "DefaultJobsConfig.xml"), Path.Combine(dir, "DefaultJobsConfig.xml"));
			AFTConsole.CheckJobsConfigFile(dir, Path.DirectorySeparatorChar + "JobsConfig.xml");
			Start();
			Assert.AreEqual("Total Jobs: 0", TotalJobs());
			Assert.AreEqual(0, ((IList)((DataGrid)Get(console, "JobsGrid")).DataSource).Count);
			Assert.AreEqual(2, ((IList)((DataGrid)Get(console, "LocationsGrid")).DataSource).Count);
			Assert.AreEqual("LocalConnection", ((DataGrid)Get(console, "ConnectionsGrid"))[0, 0].ToString());
		}

		[Test]
		public void NewFtpConnectionIsSavedAfterAFailedTestWhenTheUserContinues()
		{
			// Port 0 yields a free port, and stopping the listener leaves nothing listening there,
			// so the connection test on Finish fails. Press("Yes") continues past the failure, so
			// the connection is still saved.
			System.Net.Sockets.TcpListener listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
			listener.Start();
			int closedPort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			Start();
			Click(Menu("New Connection"), delegate(Form wizard)
			{
				Type(wizard, "ConnectionNameTxt", "ftp1");
				Check(wizard, "FTPRadio", true);
				Type(wizard, "FTPHostTxt", "localhost");
				Type(wizard, "FTPPortTxt", closedPort.ToString());
				Type(wizard, "UserNameTxt", "user");
				Type(wizard, "PasswordTxt", "secret");
				Push(wizard, "FinishBtn");
			}, Press("Yes"));
			StringAssert.EndsWith("Do you wish to continue?", LastMessage());
			Connection connection = Reload().GetConnection("ftp1");
			Assert.AreEqual(ConnectionType.FTP, connection.Type);
			Assert.AreEqual("localhost", connection.Host);
			// Row 0 holds LocalConnection, so the new connection is row 1, and column 2 shows its
			// host, as the check against "localhost" expects.
			Assert.AreEqual("localhost", ((DataGrid)Get(console, "ConnectionsGrid"))[1, 2].ToString());
		}

		[Test]
		public void NewLocationWithANewConnection()
		{
			Start();
			string folder = Folder("new");
			Click(Menu("New Location"), delegate(Form wizard)
			{
				// No connection is chosen, because NewConnectionChk adds a connection page after
				// Next.
				NewLocation(wizard, "loc1", folder, null);
				Check(wizard, "NewConnectionChk", true);
				Push(wizard, "NextBtn");
				LocalConnection(wizard, "conn1");
				Push(wizard, "FinishBtn");
			});
			Location location = Reload().GetLocation("loc1");
			Assert.AreEqual(folder, location.Directory);
			Assert.AreEqual("conn1", location.Connection.Name);
			Assert.AreEqual(ConnectionType.LOCAL, Reload().GetConnection("conn1").Type);
		}

		[Test]
		public void NewJobWithANewSourceLocationAndConnection()
		{
			Start();
			string folder = Folder("src");
			// The source location and its connection are created on the wizard's later pages,
			// while the destination is the existing DuplicatesLocation.
			Click(Menu("New Job"), delegate(Form wizard)
			{
				Type(wizard, "JobNameTxt", "job1");
				Type(wizard, "MainFileExtTxt", "dat");
				Type(wizard, "ReadyFileExtTxt", "rdy");
				Choose(wizard, "DestLocationDrp", "DuplicatesLocation");
				Check(wizard, "NewSourceLocChkBox", true);
				Push(wizard, "NextBtn");
				NewLocation(wizard, "src1", folder, null);
				Check(wizard, "NewConnectionChk", true);
				Push(wizard, "NextBtn");
				LocalConnection(wizard, "srcconn");
				Push(wizard, "FinishBtn");
			});
			FTJob job = Reload().GetJob("job1");
			Assert.AreEqual("src1", job.SrcLocation.Name);
			Assert.AreEqual(folder, job.SrcLocation.Directory);
			Assert.AreEqual("srcconn", job.SrcLocation.Connection.Name);
			Assert.AreEqual("DuplicatesLocation", job.DestLocation.Name);
			Assert.AreEqual("dat", job.MainFileExtension);
			Assert.AreEqual("Total Jobs: 1", TotalJobs());
		}

		[Test]
		public void EditJob()
		{
			// "inbox" is added beside "in", so the check below needs the exact source name and
			// cannot pass on a prefix.
			AddLocation(Reload(), "inbox", "LocalConnection");
			AddJob("job1");
			Start();
			Click(GridMenu("JobsGrid", "job1", "Edit Job"), delegate(Form wizard)
			{
				Assert.AreEqual("in", Get(wizard, "SrcLocationDrp").Text);
				Type(wizard, "MainFileExtTxt", "txt,csv");
				Check(wizard, "EnableArchiveChk", true);
				Push(wizard, "FinishBtn");
			});
			FTJob job = Reload().GetJob("job1");
			Assert.AreEqual("txt,csv", job.MainFileExtension);
			Assert.IsTrue(job.Archived);
			Assert.AreEqual("in", job.SrcLocation.Name);
		}

		[Test]
		public void DeleteJob()
		{
			AddJob("job1");
			Start();
			Click(GridMenu("JobsGrid", "job1", "Delete Job"), Press("Yes"));
			Assert.IsNull(Reload().GetJob("job1"));
			Assert.AreEqual("Total Jobs: 0", TotalJobs());
		}

		[Test]
		public void EditLocation()
		{
			XMLFTJobs jobs = Reload();
			AddLocation(jobs, "loc1", "LocalConnection");
			// "net10" is added before "net1", so choosing "net1" must match the whole name. The
			// same pairing is used below with archive20 and archive2, and with loc10 and loc1.
			foreach(string name in new string[] {"net10", "net1"})
			{
				Connection network = new Connection();
				network.Name = name;
				network.Type = ConnectionType.NETWORK;
				network.ConnectionInfo = new NetworkConnectionInfo("host1", false);
				jobs.AddConnection(network);
			}
			Start();
			Click(GridMenu("LocationsGrid", "loc1", "Edit Location"), delegate(Form wizard)
			{
				Type(wizard, "DirectoryTxt", "share/dir");
				Choose(wizard, "LocConnectionDrp", "net1");
				Push(wizard, "FinishBtn");
			});
			Location location = Reload().GetLocation("loc1");
			Assert.AreEqual("share/dir", location.Directory);
			Assert.AreEqual("net1", location.Connection.Name);
			// opened again, the page shows the saved connection
			Click(GridMenu("LocationsGrid", "loc1", "Edit Location"), delegate(Form wizard)
			{
				Assert.AreEqual("net1", Get(wizard, "LocConnectionDrp").Text);
				Push(wizard, "CancelBtn");
			});
		}

		[Test]
		public void DeleteLocation()
		{
			AddLocation(Reload(), "loc1", "LocalConnection");
			Start();
			Click(GridMenu("LocationsGrid", "loc1", "Delete Location"), Press("Yes"));
			Assert.IsNull(Reload().GetLocation("loc1"));
		}

		[Test]
		public void EditConnection()
		{
			Start();
			Click(Menu("New Connection"), delegate(Form wizard)
			{
				Type(wizard, "ConnectionNameTxt", "net1");
				Check(wizard, "NetworkRadio", true);
				Type(wizard, "NetworkHostTxt", "host1");
				Push(wizard, "FinishBtn");
			});
			Click(GridMenu("ConnectionsGrid", "net1", "Edit Connection"), delegate(Form wizard)
			{
				Type(wizard, "NetworkHostTxt", "host2");
				Push(wizard, "FinishBtn");
			});
			Assert.AreEqual("host2", Reload().GetConnection("net1").Host);
			Assert.AreEqual("host2", ((DataGrid)Get(console, "ConnectionsGrid"))[1, 2].ToString());
		}

		[Test]
		public void DeleteConnection()
		{
			Start();
			Click(Menu("New Connection"), delegate(Form wizard)
			{
				LocalConnection(wizard, "conn1");
				Push(wizard, "FinishBtn");
			});
			Click(GridMenu("ConnectionsGrid", "conn1", "Delete Connection"), Press("Yes"));
			Assert.IsNull(Reload().GetConnection("conn1"));
		}

		[Test]
		public void EditArchiveLocationToANewLocation()
		{
			AddLocation(Reload(), "archive20", "LocalConnection");
			Start();
			string folder = Folder("archive2");
			Click(Menu("Edit Archive Location"), delegate(Form wizard)
			{
				Check(wizard, "NewArhiveLocChkBox", true);
				Push(wizard, "NextBtn");
				NewLocation(wizard, "archive2", folder, "LocalConnection");
				Push(wizard, "FinishBtn");
			});
			Location archive = Reload().GetArchive().ArchiveLocation;
			Assert.AreEqual("archive2", archive.Name);
			Assert.AreEqual(folder, Reload().GetLocation("archive2").Directory);
			// opened again, the page shows the saved location
			Click(Menu("Edit Archive Location"), delegate(Form wizard)
			{
				Assert.AreEqual("archive2", Get(wizard, "ArchiveLocationDrp").Text);
				Push(wizard, "CancelBtn");
			});
		}

		[Test]
		public void EditDuplicatesLocation()
		{
			AddLocation(Reload(), "loc10", "LocalConnection");
			AddLocation(Reload(), "loc1", "LocalConnection");
			Start();
			Click(Menu("Edit Duplicates Location"), delegate(Form wizard)
			{
				Choose(wizard, "DuplicatesLocationDrp", "loc1");
				Push(wizard, "FinishBtn");
			});
			Assert.AreEqual("loc1", Reload().GetDuplicates().DuplicatesLocation.Name);
			// opened again, the page shows the saved location
			Click(Menu("Edit Duplicates Location"), delegate(Form wizard)
			{
				Assert.AreEqual("loc1", Get(wizard, "DuplicatesLocationDrp").Text);
				Push(wizard, "CancelBtn");
			});
		}

		[Test]
		public void SetTimerDelay()
		{
			Start();
			Click(Menu("Edit Timer Delay"), delegate(Form dialog)
			{
				Assert.AreEqual("60000", Get(dialog, "TimerDelayTxt").Text);
				Type(dialog, "TimerDelayTxt", "5000");
				Push(dialog, "SaveTimerDelayBtn");
			});
			Assert.AreEqual(5000, Reload().GetTimerDelay());
		}

		[Test]
		public void SetJobTimeout()
		{
			Start();
			Click(Menu("Edit Job Timeout"), delegate(Form dialog)
			{
				Assert.AreEqual("3600000", Get(dialog, "TimeOutTxt").Text);
				Type(dialog, "TimeOutTxt", "7200000");
				Push(dialog, "SaveTimeOutBtn");
			});
			Assert.AreEqual(7200000L, Reload().GetTimeOut());
		}

		[Test]
		public void SetMaxNoOfAttempts()
		{
			Start();
			Click(Menu("Edit Max No. of Attempts"), delegate(Form dialog)
			{
				Assert.AreEqual("3", Get(dialog, "NoOfAttemptsTxt").Text);
				Type(dialog, "NoOfAttemptsTxt", "5");
				Push(dialog, "SaveNoOfAttemptsBtn");
			});
			Assert.AreEqual(5, Reload().GetNoOfAttempts());
		}

		[Test]
		public void SwitchAJobInactiveInTheGrid()
		{
			AddJob("job1");
			Start();
			DataGrid grid = (DataGrid)Get(console, "JobsGrid");
			// Setting column 6 of the first row flips the job's active flag, which must reach the
			// saved job without any dialog.
			grid[0, 6] = false;
			Assert.IsFalse(Reload().GetJob("job1").Active);
		}

		[Test]
		public void TestALocalLocation()
		{
			Start();
			string folder = Folder("tested");
			Click(Menu("New Location"), delegate(Form wizard)
			{
				NewLocation(wizard, "loc1", folder, "LocalConnection");
				Check(wizard, "TestLocationChk", true);
				Push(wizard, "FinishBtn");
			});
			Assert.AreEqual(folder, Reload().GetLocation("loc1").Directory);
		}

		[Test]
		public void CertificateManagerLinkStartsTheCertificateManager()
		{
			Start();
			// the link waits for the Certificate Manager to end; it is ended once found
			Process manager = null;
			// The link blocks until the Certificate Manager ends. This thread polls up to 50
			// times, 100 ms apart (about 5 s), reading each process's /proc/<id>/cmdline, and
			// kills the manager once found. An IOException from a process that has gone or cannot
			// be read skips that process.
			System.Threading.Thread closer = new System.Threading.Thread(delegate()
			{
				for(int i = 0; i < 50 && manager == null; i++)
				{
					System.Threading.Thread.Sleep(100);
					foreach(Process process in Process.GetProcesses())
					{
						try
						{
							if(File.ReadAllText("/proc/" + process.Id + "/cmdline").Contains("CertificateManager.exe"))
							{
								manager = process;
							}
						}
						catch(IOException)
						{
						}
					}
				}
				if(manager != null)
				{
					manager.Kill();
				}
			});
			Click(Menu("New Connection"), delegate(Form wizard)
			{
				Check(wizard, "FTPRadio", true);
				Check(wizard, "SecureRadio", true);
				LinkLabel link = (LinkLabel)Get(wizard, "lnkLblCertMgr");
				// Started just before the handler is raised, so polling begins while the link
				// waits.
				closer.Start();
				typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
					.Invoke(link, new object[] {new LinkLabelLinkClickedEventArgs(link.Links[0])});
				// A non-null manager after the call shows that the call stayed blocked until the
				// manager was found and killed.
				Assert.IsNotNull(manager, "the link returned before the Certificate Manager ended");
				Push(wizard, "CancelBtn");
			});
			// Waits for the poller, so it never outlives the test.
			closer.Join();
		}

		[Test]
		public void ClearAppLock()
		{
			string appLock = Path.Combine(InstallFolder(), "AFTApp.start");
			// An empty AFTApp.start file in the install folder stands for a held app lock.
			File.WriteAllText(appLock, "");
			Start();
			MenuItem help = Menu("Help");
			// Raising OnPopup makes the Help menu update its items as it does when opened, which
			// is what should make Clear AppLock visible.
			typeof(MenuItem).GetMethod("OnPopup", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(help, new object[] {EventArgs.Empty});
			Assert.IsTrue(Menu("Clear AppLock").Visible);
			Click(Menu("Clear AppLock"), Press("OK"));
			Assert.AreEqual("Cleared AppLock.", LastMessage());
			Assert.IsFalse(File.Exists(appLock));
		}

		[Test]
		public void AboutShowsTheVersion()
		{
			Start();
			Click(Menu("About"), Press("OK"));
			Assert.AreEqual("Version: 6.0.1.0", LastMessage());
		}

		[Test]
		public void ExitClosesTheConsole()
		{
			Start();
			Menu("Exit").PerformClick();
			// Processes pending window messages, so the close takes effect before Visible is
			// checked.
			Application.DoEvents();
			Assert.IsFalse(console.Visible);
		}
	}
}
