/*
 * NUnit base fixture that drives the console end to end. Each test gets a fresh temporary folder
 * holding a copy of the default job configuration; TearDown disposes the console and deletes the
 * folder. Click performs a menu item while a chain of WinForms timers, ticking inside the modal
 * loops the click opens, hands each newly shown dialog to the next queued DialogAnswer. Failures
 * are stored and rethrown once the click returns. The other helpers find controls, menu items and
 * grid rows by name and fill or press them, asserting that each lookup succeeds.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using com.lorvatra.aft.ui;

namespace com.lorvatra.aft.tests
{
	/// <summary>
	/// One scripted reaction to a dialog, such as pressing a button or filling fields; it runs on
	/// the UI thread inside the dialog's modal loop.
	/// </summary>
	public delegate void DialogAnswer(Form dialog);

	/// <summary>
	/// Starts the console on a JobsConfig.xml copied from DefaultJobsConfig.xml into a temporary
	/// folder, clicks its menus and answers the dialogs they open from a timer.
	/// </summary>
	public class ConsoleFixture
	{
		protected string dir;
		protected string configFile;
		protected AFTConsole console;
		protected ArrayList messages;
		/// <summary>
		/// DialogAnswer delegates still to be used, consumed in the order given to Click.
		/// </summary>
		private Queue answers;
		/// <summary>
		/// The first exception raised while answering, kept so it can be rethrown after
		/// PerformClick returns.
		/// </summary>
		private Exception failure;
		private DateTime deadline;
		/// <summary>
		/// Forms already handed out, so the same dialog is never answered twice.
		/// </summary>
		private ArrayList seen;
		/// <summary>
		/// Every timer created during one Click, all disposed once the click returns.
		/// </summary>
		private ArrayList timers;

		[SetUp]
		public void CopyConfiguration()
		{
			// A GUID in the name keeps the folders of separate tests apart.
			dir = Path.Combine(Path.GetTempPath(), "aft-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			configFile = Path.Combine(dir, "JobsConfig.xml");
			// DefaultJobsConfig.xml is taken from the folder of the AFTConsole assembly.
			File.Copy(Path.Combine(InstallFolder(), "DefaultJobsConfig.xml"), configFile);
			messages = new ArrayList();
		}

		// starts the console on the configuration, as AFTConsole.Main does
		protected void Start()
		{
			console = new AFTConsole(new XMLFTJobs(configFile));
			console.Show();
			Application.DoEvents();
		}

		[TearDown]
		public void CloseConsole()
		{
			if(console != null)
			{
				console.Dispose();
			}
			Directory.Delete(dir, true);
		}

		protected static string InstallFolder()
		{
			return Path.GetDirectoryName(typeof(AFTConsole).Assembly.Location);
		}

		protected XMLFTJobs Reload()
		{
			return new XMLFTJobs(configFile);
		}

		protected string Folder(string name)
		{
			return Directory.CreateDirectory(Path.Combine(dir, name)).FullName;
		}

		// clicks the item and answers, in order, each dialog that opens meanwhile
		protected void Click(MenuItem item, params DialogAnswer[] dialogAnswers)
		{
			answers = new Queue(dialogAnswers);
			failure = null;
			deadline = DateTime.Now.AddSeconds(20);
			seen = new ArrayList();
			timers = new ArrayList();
			Watch();
			// PerformClick returns only after every modal dialog the click opened has closed, so
			// the timer started by Watch must already be running to answer them.
			item.PerformClick();
			foreach(Timer timer in timers)
			{
				timer.Dispose();
			}
			if(failure != null)
			{
				throw failure;
			}
			// Answers left in the queue mean fewer dialogs opened than the test expected.
			Assert.AreEqual(0, answers.Count, "dialogs not shown");
		}

		// a failed answer closes its dialog, and Click throws it once the dialogs are gone;
		// dialogs still open after 20 seconds are closed too
		private void Watch()
		{
			Timer timer = new Timer();
			timers.Add(timer);
			timer.Interval = 50;
			timer.Tick += delegate
			{
				if(DateTime.Now > deadline)
				{
					// Only the first failure is kept. Closing every open form but the console lets
					// the blocked PerformClick return.
					failure = failure == null ? new AssertionException("dialogs still open after 20 seconds") : failure;
					foreach(Form open in new ArrayList(Application.OpenForms))
					{
						if(open != console)
						{
							open.Close();
						}
					}
					return;
				}
				Form dialog = NewDialog();
				if(dialog == null)
				{
					return;
				}
				// This timer stops and a fresh one starts before the answer runs. An answer that
				// opens another dialog blocks inside this tick, so the new timer is the one that
				// finds that dialog.
				timer.Stop();
				Watch();
				try
				{
					// Assertion exceptions here are caught below like any other, so they close the
					// dialog rather than escape the timer.
					Assert.AreNotEqual(0, answers.Count, "unexpected dialog " + dialog.Text + " " + MessageText(dialog));
					((DialogAnswer)answers.Dequeue())(dialog);
				}
				catch(Exception e)
				{
					failure = failure == null ? e : failure;
					dialog.Close();
				}
			};
			timer.Start();
		}

		private Form NewDialog()
		{
			foreach(Form form in Application.OpenForms)
			{
				// The first visible form not yet seen is returned and marked seen; the console
				// itself is never returned.
				if(form != console && form.Visible && !seen.Contains(form))
				{
					seen.Add(form);
					if(MessageText(form) != null)
					{
						messages.Add(MessageText(form));
					}
					return form;
				}
			}
			return null;
		}

		private static string MessageText(Form form)
		{
			// Forms without a private instance field of this name give null, so only forms that
			// have it add texts to messages.
			FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			return field == null ? null : (string)field.GetValue(form);
		}

		protected string LastMessage()
		{
			return messages.Count == 0 ? null : (string)messages[messages.Count - 1];
		}

		// answers a message box with the button of that text (OK, Yes, No)
		protected static DialogAnswer Press(string buttonText)
		{
			return delegate(Form dialog)
			{
				foreach(Control control in dialog.Controls)
				{
					// Mnemonic ampersands are removed before comparing, so "&Yes" matches "Yes".
					if(control is Button && control.Text.Replace("&", "") == buttonText)
					{
						((Button)control).PerformClick();
						return;
					}
				}
				Assert.Fail("no button " + buttonText);
			};
		}

		protected MenuItem Menu(string text)
		{
			return FindItem(console.Menu.MenuItems, text);
		}

		// an item of the grid's context menu, with the row of that name selected
		protected MenuItem GridMenu(string gridName, string rowName, string text)
		{
			DataGrid grid = (DataGrid)Get(console, gridName);
			((TabControl)Get(console, "ConfigurationTabs")).SelectedTab = (TabPage)grid.Parent;
			Application.DoEvents();
			IList rows = (IList)grid.DataSource;
			for(int i = 0; i < rows.Count; i++)
			{
				// Every row is compared, so with duplicate names the last match ends up selected;
				// the assertion below fails when none matched.
				if(grid[i, 0].ToString() == rowName)
				{
					grid.CurrentRowIndex = i;
				}
			}
			Assert.AreEqual(rowName, grid[grid.CurrentRowIndex, 0].ToString());
			return FindItem(grid.ContextMenu.MenuItems, text);
		}

		protected string TotalJobs()
		{
			return ((StatusBar)Get(console, "ConfigurationStatus")).Panels[1].Text;
		}

		private static MenuItem FindItem(Menu.MenuItemCollection items, string text)
		{
			foreach(MenuItem item in items)
			{
				// Depth-first search through submenus; it returns null when no item at any level
				// has the text.
				if(item.Text.Replace("&", "") == text)
				{
					return item;
				}
				MenuItem found = FindItem(item.MenuItems, text);
				if(found != null)
				{
					return found;
				}
			}
			return null;
		}

		protected static Control Get(Control root, string name)
		{
			Control[] found = root.Controls.Find(name, true);
			// Controls.Find searches all descendants; exactly one match is required, with the name
			// as the assertion message.
			Assert.AreEqual(1, found.Length, name);
			return found[0];
		}

		protected static void Type(Control root, string name, string text)
		{
			Get(root, name).Text = text;
		}

		protected static void Check(Control root, string name, bool value)
		{
			Control control = Get(root, name);
			// Any control other than a RadioButton is cast to CheckBox, and that cast throws for
			// other types.
			if(control is RadioButton)
			{
				((RadioButton)control).Checked = value;
			}
			else
			{
				((CheckBox)control).Checked = value;
			}
		}

		protected static void Choose(Control root, string name, string item)
		{
			ComboBox box = (ComboBox)Get(root, name);
			// FindStringExact gives -1 for an absent item, which clears the selection before the
			// assertion reports the item.
			box.SelectedIndex = box.FindStringExact(item);
			Assert.AreNotEqual(-1, box.SelectedIndex, item);
		}

		protected static void Push(Control root, string name)
		{
			((Button)Get(root, name)).PerformClick();
		}

		// fills the name of a LOCAL connection on the current page
		protected static void LocalConnection(Control root, string name)
		{
			Type(root, "ConnectionNameTxt", name);
			Check(root, "LocalRadio", true);
		}

		protected static void NewLocation(Control root, string name, string directory, string connection)
		{
			Type(root, "LocationNameTxt", name);
			Type(root, "DirectoryTxt", directory);
			// With null the drop-down keeps whatever it currently shows.
			if(connection != null)
			{
				Choose(root, "LocConnectionDrp", connection);
			}
		}
	}
}
