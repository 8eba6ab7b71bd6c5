/*
 * Checks the console's refusals. Each case fills a wizard or dialog with bad input, expects a
 * message box whose text must match exactly, and compares the configuration file's text before and
 * after to prove nothing was written. Refused deletes follow the same before-and-after pattern.
 * The location tests run against real folders, one of them reached through a network-share path.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using com.lorvatra.common.files;
using com.lorvatra.common.files.network;

namespace com.lorvatra.aft.tests
{
	/// <summary>
	/// The rules that the jobs rest on: the pages' refusals, FTJob.Validate, the refused deletes
	/// and the location tests.
	/// </summary>
	[TestFixture]
	public class RulesTest : ConsoleFixture
	{
		/// <summary>
		/// Unlike the job helper in JobsTest, the destination here is the existing
		/// DuplicatesLocation.
		/// </summary>
		private void AddJob(string name)
		{
			XMLFTJobs jobs = Reload();
			Location source = new Location("in", Folder("in"), jobs.GetConnection("LocalConnection"));
			jobs.AddLocation(source);
			FTJob job = new FTJob(name, source, jobs.GetLocation("DuplicatesLocation"), "rdy", "dat", false, true, 1);
			job.SrcFolderType = "None";
			jobs.AddJob(job);
		}

		// Finish on the wizard's page is refused with the message, and the wizard stays open
		private void AssertFinishRefused(MenuItem item, DialogAnswer fill, string message)
		{
			// The file text is captured before the click, so any write during the refused Finish
			// changes the comparison.
			string before = File.ReadAllText(configFile);
			// The wizard must stay open after Finish and is then cancelled. Press("OK") dismisses
			// the refusal message.
			Click(item, delegate(Form wizard)
			{
				fill(wizard);
				Push(wizard, "FinishBtn");
				Assert.AreEqual(DialogResult.None, wizard.DialogResult, "wizard closed");
				Push(wizard, "CancelBtn");
			}, Press("OK"));
			Assert.AreEqual(message, LastMessage());
			Assert.AreEqual(before, File.ReadAllText(configFile));
		}

		/// <summary>
		/// "DAT" against "dat" and "JOB1" against the existing "job1" expect case to be ignored.
		/// "dat,rdy" with "rdy" overlaps across the two lists, and "0" threads fails the
		/// greater-than-zero rule.
		/// </summary>
		[TestCase("", "dat", "rdy", "1", "Please enter job name")]
		[TestCase("job2", "dat", "DAT", "1", "The main file and ready file cannot have same extensions.")]
		[TestCase("job2", "dat,dat", "rdy", "1", "Duplicate main file extensions found.")]
		[TestCase("job2", "dat", "rdy,rdy", "1", "Duplicate ready file extensions found.")]
		[TestCase("job2", "dat,rdy", "rdy", "1", "The main file and ready file cannot have same extensions.")]
		[TestCase("job2", "dat", "rdy", "0", "Please enter number of threads for the job greater than 0.")]
		[TestCase("JOB1", "dat", "rdy", "1", "The specified job name already exists.  Please specify a unique job name.")]
		public void JobPageRefuses(string name, string mainExtension, string readyExtension, string threads, string message)
		{
			AddJob("job1");
			Start();
			AssertFinishRefused(Menu("New Job"), delegate(Form wizard)
			{
				Type(wizard, "JobNameTxt", name);
				Type(wizard, "MainFileExtTxt", mainExtension);
				Type(wizard, "ReadyFileExtTxt", readyExtension);
				Type(wizard, "NoOfThreadsTxt", threads);
				Choose(wizard, "SrcLocationDrp", "ArchiveLocation");
				Choose(wizard, "DestLocationDrp", "DuplicatesLocation");
			}, message);
		}

		/// <summary>
		/// "archivelocation" collides with the default ArchiveLocation regardless of case. A
		/// \\host\dir path is refused on a local connection.
		/// </summary>
		[TestCase("", "LocalConnection", "dir", "Please enter Location name.")]
		[TestCase("loc1", null, "dir", "Please select a connection or check 'New Connection'.")]
		[TestCase("archivelocation", "LocalConnection", "dir", "The specified location name already exists.  Please specify a unique location name.")]
		[TestCase("loc1", "LocalConnection", @"\\host\dir", "Please enter valid directory path.")]
		public void LocationPageRefuses(string name, string connection, string directory, string message)
		{
			Start();
			AssertFinishRefused(Menu("New Location"), delegate(Form wizard)
			{
				NewLocation(wizard, name, directory, connection);
			}, message);
		}

		/// <summary>
		/// "h" is too short, and 300 is out of range for an IPv4 part. A zero port and a
		/// non-numeric port get different messages.
		/// </summary>
		[TestCase("h", "21", "Host should be greater than two characters.")]
		[TestCase("300.1.1.1", "21", "Please enter valid host")]
		[TestCase("host-", "21", "DNS name cannot end with '-'")]
		[TestCase("localhost", "0", "Please enter a valid Server control port.")]
		[TestCase("localhost", "x", "Please enter a valid Server control port number")]
		public void ConnectionPageRefusesHostAndPort(string host, string port, string message)
		{
			Start();
			AssertFinishRefused(Menu("New Connection"), delegate(Form wizard)
			{
				Type(wizard, "ConnectionNameTxt", "ftp1");
				Check(wizard, "FTPRadio", true);
				Type(wizard, "FTPHostTxt", host);
				Type(wizard, "FTPPortTxt", port);
				Type(wizard, "UserNameTxt", "user");
				Type(wizard, "PasswordTxt", "secret");
			}, message);
		}

		[Test]
		public void NewJobRefusesTheSameNewSourceAndDestinationLocation()
		{
			Start();
			AssertFinishRefused(Menu("New Job"), delegate(Form wizard)
			{
				Type(wizard, "JobNameTxt", "job1");
				Type(wizard, "MainFileExtTxt", "dat");
				Type(wizard, "ReadyFileExtTxt", "rdy");
				Check(wizard, "NewSourceLocChkBox", true);
				Check(wizard, "NewDestLocChkBox", true);
				Push(wizard, "NextBtn");
				NewLocation(wizard, "same", Folder("a"), "LocalConnection");
				Push(wizard, "NextBtn");
				NewLocation(wizard, "same", Folder("b"), "LocalConnection");
			}, "Please do not enter the same source and destination location.");
		}

		[Test]
		public void NewJobRefusesOneNewConnectionNameForBothLocations()
		{
			Start();
			AssertFinishRefused(Menu("New Job"), delegate(Form wizard)
			{
				Type(wizard, "JobNameTxt", "job1");
				Type(wizard, "MainFileExtTxt", "dat");
				Type(wizard, "ReadyFileExtTxt", "rdy");
				Check(wizard, "NewSourceLocChkBox", true);
				Check(wizard, "NewDestLocChkBox", true);
				Push(wizard, "NextBtn");
				NewLocation(wizard, "src", Folder("a"), null);
				Check(wizard, "NewConnectionChk", true);
				Push(wizard, "NextBtn");
				LocalConnection(wizard, "conn");
				Push(wizard, "NextBtn");
				NewLocation(wizard, "dest", Folder("b"), null);
				Check(wizard, "NewConnectionChk", true);
				Push(wizard, "NextBtn");
				LocalConnection(wizard, "conn");
			}, "The specified connection name is already being used by source connection. \nSpecify a new connection name for the destination connection.");
		}

		// a refused delete shows its warning and leaves the configuration as it was
		private void AssertDeleteRefused(string grid, string row, string item, string message)
		{
			// Start runs here, so callers must add their data to the configuration before calling.
			Start();
			string before = File.ReadAllText(configFile);
			Click(GridMenu(grid, row, item), Press("OK"));
			Assert.AreEqual(message, LastMessage());
			Assert.AreEqual(before, File.ReadAllText(configFile));
		}

		[Test]
		public void DeleteLocationRefusedWhileAJobUsesIt()
		{
			AddJob("job1");
			AssertDeleteRefused("LocationsGrid", "in", "Delete Location",
				"Cannot delete the location : in \n\nThe location is currently being used by a job.");
		}

		/// <summary>
		/// The default archive and duplicates locations cannot be deleted. For example,
		/// ArchiveLocation gives "Cannot delete the location : ArchiveLocation \n\nThe location is
		/// currently being used for Archive".
		/// </summary>
		[TestCase("ArchiveLocation", "Archive")]
		[TestCase("DuplicatesLocation", "Duplicates")]
		public void DeleteLocationRefusedForArchiveAndDuplicates(string location, string usedFor)
		{
			AssertDeleteRefused("LocationsGrid", location, "Delete Location",
				"Cannot delete the location : " + location + " \n\nThe location is currently being used for " + usedFor);
		}

		[Test]
		public void DeleteConnectionRefusedWhileALocationUsesIt()
		{
			// LocalConnection is in use by a location even with no jobs added.
			AssertDeleteRefused("ConnectionsGrid", "LocalConnection", "Delete Connection",
				"Cannot delete the connection : LocalConnection \n\nThe connection is currently being used by a location.");
		}

		[Test]
		public void LocationTestFailsOnAMissingFolder()
		{
			Start();
			// The refusal message ends with the system's own text for a directory that does not
			// exist.
			string missing = Path.Combine(dir, "missing");
			AssertFinishRefused(Menu("New Location"), delegate(Form wizard)
			{
				NewLocation(wizard, "loc1", missing, "LocalConnection");
				Check(wizard, "TestLocationChk", true);
			}, "Location test failed.  The following error message was received during the test execution:\n" +
				"Could not find a part of the path '" + missing + "'.");
		}

		[Test]
		public void LocationTestPassesOnANetworkShareFolder()
		{
			// \\host\directory: with MONO_IOMAP=all the share path of host "tmp" is /tmp
			string[] parts = Folder("share").Split(Path.DirectorySeparatorChar);
			Connection network = new Connection();
			network.Name = "net1";
			network.Type = ConnectionType.NETWORK;
			network.ConnectionInfo = new NetworkConnectionInfo(parts[1], false);
			Reload().AddConnection(network);
			Start();
			Click(Menu("New Location"), delegate(Form wizard)
			{
				NewLocation(wizard, "loc1", String.Join(@"\", parts, 2, parts.Length - 2), "net1");
				Check(wizard, "TestLocationChk", true);
				Push(wizard, "FinishBtn");
			});
			Assert.AreEqual("net1", Reload().GetLocation("loc1").Connection.Name);
		}

		[TestCase("Edit Job Timeout", "TimeOutTxt", "SaveTimeOutBtn", "Invalid job timeout.Please enter a valid job timeout value.")]
		[TestCase("Edit Max No. of Attempts", "NoOfAttemptsTxt", "SaveNoOfAttemptsBtn", "Invalid number of attempts.Please enter a valid number of attempts.")]
		public void SettingDialogRefusesAnEmptyValue(string item, string textBox, string button, string message)
		{
			Start();
			string before = File.ReadAllText(configFile);
			Click(Menu(item), delegate(Form dialog)
			{
				// An empty value must be refused with the dialog kept open, and Cancel then closes
				// it without saving.
				Type(dialog, textBox, "");
				Push(dialog, button);
				Assert.AreEqual(DialogResult.None, dialog.DialogResult, "dialog closed");
				Push(dialog, "CancelBtn");
			}, Press("OK"));
			Assert.AreEqual(message, LastMessage());
			Assert.AreEqual(before, File.ReadAllText(configFile));
		}
	}
}
