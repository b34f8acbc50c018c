/*
 * Exercises DVD clip saving, the My Clips tree, clip playback, disc ejection and time-code parsing
 * through the program's own classes. Rows are written directly through the DatabaseTests helpers.
 * A one-time setup creates one user and one DVD resource with a random disc id and puts that id in
 * the XMAS_DVD_DISC environment variable; before each test that user is logged in. UI tests host
 * controls in throwaway forms, click buttons found by their text, and run the message loop with
 * Pump between steps. Forms are closed, and a changed disc id is restored, in finally blocks so a
 * failed assertion leaves nothing behind.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AxMSWEBDVDLib;
using MSWEBDVDLib;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// The DVD viewer, DVD clips and My Clips (J3, J4) through the program's own classes, with the
	/// stand-in drive holding the test resource's disc.
	/// </summary>
	[TestFixture]
	public class DvdClipTests
	{
		/// <summary>
		/// Set once in MakeUserAndDisc and shared by every test: the user, the DVD resource and the
		/// disc id registered for it.
		/// </summary>
		User user;
		Resource dvd;
		string disc;

		/// <summary>
		/// Appends the first 12 of the 32 hex digits of a new GUID, so "dvd" gives a 15-character
		/// name; titles from different runs practically never collide.
		/// </summary>
		static string Unique(string prefix)
		{
			return prefix + Guid.NewGuid().ToString("N").Substring(0, 12);
		}

		[OneTimeSetUp]
		public void MakeUserAndDisc()
		{
			user = new User(DatabaseTests.Insert("INSERT INTO Users (UserName, Password) VALUES (@p0, 'pw')", Unique("dvd")));
			disc = Unique("DISC-");
			// The Resources row and its ResourcesDVD row share rid, and DVDUniqueID holds the
			// random disc id, so this disc maps back to this resource.
			int rid = DatabaseTests.Insert("INSERT INTO Resources (Type, Title) VALUES ('dvd', @p0)", Unique("Film "));
			DatabaseTests.Sql("INSERT INTO ResourcesDVD (ResourceID, DVDUniqueID, Director) VALUES (@p0, @p1, 'Someone')", rid, disc);
			dvd = new Resource(rid);
			// Stays set for the whole fixture; one eject test swaps it and puts it back, and
			// NoDisc clears it after the last test.
			Environment.SetEnvironmentVariable("XMAS_DVD_DISC", disc);
		}

		[SetUp]
		public void LogIn()
		{
			// Before each test the user is made current, its clips are fetched with true, and
			// FileUtility.Desktop is cleared so no main window from another test is set.
			UserInfo.getInstance().CurrentUser = user;
			ClipCache.GetClips(user, true);
			FileUtility.Desktop = null;
		}

		[OneTimeTearDown]
		public void NoDisc()
		{
			Environment.SetEnvironmentVariable("XMAS_DVD_DISC", null);
		}

		/// <summary>
		/// Runs the message loop for about ms milliseconds in 20 ms slices, so queued paint, layout
		/// and timer messages are handled while the test waits; a plain Sleep would leave them
		/// queued.
		/// </summary>
		static void Pump(int ms)
		{
			DateTime until = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < until)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		/// <summary>
		/// Depth-first search that returns the first control, in child order, that is an instance
		/// of type (subclasses included); null when none matches.
		/// </summary>
		static Control Find(Control parent, Type type)
		{
			foreach (Control c in parent.Controls)
			{
				if (type.IsInstanceOfType(c))
					return c;
				Control found = Find(c, type);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// The same search for a Button whose Text matches exactly; the comparison is
		/// case-sensitive, so "eject" does not match "Eject".
		/// </summary>
		static Button FindButton(Control parent, string text)
		{
			foreach (Control c in parent.Controls)
			{
				if (c is Button && c.Text == text)
					return (Button)c;
				Button found = FindButton(c, text);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// Searches the whole node tree, each parent before its children, for an exact Text match;
		/// null when no node has it.
		/// </summary>
		static TreeNode FindNode(TreeNodeCollection nodes, string text)
		{
			foreach (TreeNode n in nodes)
			{
				if (n.Text == text)
					return n;
				TreeNode found = FindNode(n.Nodes, text);
				if (found != null)
					return found;
			}
			return null;
		}

		static void CloseViewers()
		{
			// Walks OpenForms from the end because closing a form removes it from the collection;
			// walking forward would skip the form after each one closed.
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				if (Application.OpenForms[i] is PalDisplayDVD)
					Application.OpenForms[i].Close();
		}

		static Form Host(Control c)
		{
			// Docks the control to fill a new form, shows it and pumps 100 ms so handles and child
			// controls exist before the test uses them; the caller closes the returned form.
			Form f = new Form();
			c.Dock = DockStyle.Fill;
			f.Controls.Add(c);
			f.Show();
			Pump(100);
			return f;
		}

		[Test]
		public void SaveAsStoresTheClipListsItInMyClipsAndOpensIt()
		{
			ClipPanel panel = new ClipPanel();
			Form host = Host(panel);
			// Pointing FileUtility.ClipPanel at the hosted panel is what lets the saved clip show
			// up in this panel's tree, which the test checks.
			FileUtility.ClipPanel = panel;
			string title = Unique("Scene ");
			SaveClipForm form = new SaveClipForm();
			form.Resource = dvd;
			// Positions are title, comma, then hours:minutes:seconds:frames; here title 1, from 1
			// s to 3 s and 15 frames.
			form.Start = "1,00:00:01:00";
			form.End = "1,00:00:03:15";
			form.Title = title;
			form.Comment = "first meeting";
			try
			{
				form.Show();
				FindButton(form, "Save").PerformClick();

				// Checks every stored field at once: the row must match title, comment, both
				// positions, resource and user.
				Assert.AreEqual(1, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM Clips WHERE Title = @p0 AND Comment = 'first meeting' AND PositionStart = '1,00:00:01:00' AND PositionEnd = '1,00:00:03:15' AND ResourceID = @p1 AND UserID = @p2", title, dvd.ID, user.ID)));
				Assert.IsNotNull(FindNode(((TreeView)Find(panel, typeof(TreeView))).Nodes, title), "My Clips lists the new clip");
				PalDisplayDVD viewer = null;
				foreach (Form f in Application.OpenForms)
					if (f is PalDisplayDVD) viewer = (PalDisplayDVD)f;
				Assert.IsNotNull(viewer, "the saved clip opens in the viewer");
				Assert.AreEqual("DVD Viewer : " + dvd.Title, viewer.Text);
			}
			finally
			{
				CloseViewers();
				form.Close();
				host.Close();
			}
		}

		[Test]
		public void SaveAsAfterAFailedInsertOpensNothing()
		{
			ClipPanel panel = new ClipPanel();
			Form host = Host(panel);
			FileUtility.ClipPanel = panel;
			// No space in this prefix: the title also becomes part of a trigger name and a SQL
			// string literal below, and hex digits keep both valid.
			string title = Unique("Refused");
			// A SQLite trigger that aborts any insert of a clip with exactly this title, so only
			// this test's save fails.
			DatabaseTests.Sql("CREATE TRIGGER refuse_" + title + " BEFORE INSERT ON Clips WHEN NEW.Title = '" + title + "' BEGIN SELECT RAISE(ABORT, 'refused'); END");
			SaveClipForm form = new SaveClipForm();
			form.Resource = dvd;
			form.Start = "1,00:00:01:00";
			form.End = "1,00:00:02:00";
			form.Title = title;
			try
			{
				form.Show();
				FindButton(form, "Save").PerformClick();

				Assert.AreEqual(0, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM Clips WHERE Title = @p0", title)));
				foreach (Form f in Application.OpenForms)
					Assert.IsFalse(f is PalDisplayDVD, "no viewer opens for a clip that was not stored");
			}
			finally
			{
				// Dropped even when an assertion fails, so later inserts into Clips are not
				// refused.
				DatabaseTests.Sql("DROP TRIGGER refuse_" + title);
				CloseViewers();
				form.Close();
				host.Close();
			}
		}

		[Test]
		public void MyClipsRenamesRefusesAUsedTitleAndDeletes()
		{
			string first = Unique("One ");
			string second = Unique("Two ");
			ClipPanel panel = new ClipPanel();
			Form host = Host(panel);
			FileUtility.ClipPanel = panel;
			try
			{
				FileUtility.CreateAndAddClip(first, "", "1,00:00:01:00", "1,00:00:02:00", dvd);
				FileUtility.CreateAndAddClip(second, "", "1,00:00:03:00", "1,00:00:04:00", dvd);
				// refreshList(true) rebuilds the tree so both new clips get nodes whose Tag holds
				// the Clip.
				panel.refreshList(true);
				TreeView tree = (TreeView)Find(panel, typeof(TreeView));
				TreeNode node = FindNode(tree.Nodes, first);
				Clip clip = (Clip)node.Tag;

				// The other clip's title in upper case; the assert below requires the stored title
				// to stay unchanged, so the used-title check ignores case.
				Rename(tree, node, second.ToUpper());
				Assert.AreEqual(first, Convert.ToString(DatabaseTests.Sql("SELECT Title FROM Clips WHERE ClipID = @p0", clip.ID)), "a title in use is refused");

				string renamed = Unique("Renamed ");
				Rename(tree, node, renamed);
				Assert.AreEqual(renamed, Convert.ToString(DatabaseTests.Sql("SELECT Title FROM Clips WHERE ClipID = @p0", clip.ID)));

				// Removing must reach the database, the tree and the clip cache, which the three
				// asserts check in turn.
				FileUtility.removeClip(clip);
				Assert.AreEqual(0, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM Clips WHERE ClipID = @p0", clip.ID)));
				Assert.IsNull(FindNode(tree.Nodes, renamed));
				Assert.IsFalse(ClipCache.GetClips(user, false).Contains(clip));
			}
			finally
			{
				host.Close();
			}
		}

		/// <summary>
		/// Edits a node's label as a user does: the tree's edit box, then Enter.
		/// </summary>
		static void Rename(TreeView tree, TreeNode node, string label)
		{
			tree.SelectedNode = node;
			// BeginEdit opens the label editor, and the pump lets its TextBox be created inside
			// the tree before Find looks for it.
			node.BeginEdit();
			Pump(50);
			TextBox box = (TextBox)Find(tree, typeof(TextBox));
			box.Text = label;
			// EndEdit(false) commits the typed text instead of cancelling it; the pump lets the
			// tree's label-edit handling run.
			node.EndEdit(false);
			Pump(50);
		}

		[Test]
		public void PlayClipStopsAtTheClipEndAndSaysSo()
		{
			// A one-second clip in title 1, from 00:00:01:00 to 00:00:02:00, built in memory with
			// id 0 and no database row.
			Clip clip = new Clip(0, dvd.ID, "Short", "", "1,00:00:01:00", "1,00:00:02:00", user.ID, DateTime.Now);
			PalDisplayDVD viewer = new PalDisplayDVD();
			try
			{
				viewer.LoadData(clip);
				viewer.Show();
				AxMSWebDVD player = (AxMSWebDVD)Find(viewer, typeof(AxMSWebDVD));
				// Polls for up to 8 seconds for the player to pause by itself; the loop ends as
				// soon as it pauses, and the assert below fails if it never does.
				DateTime until = DateTime.Now.AddSeconds(8);
				while (player.PlayState != DVDFilterState.dvdState_Paused && DateTime.Now < until)
					Pump(20);

				Assert.AreEqual(DVDFilterState.dvdState_Paused, player.PlayState);
				TimeCode at = new TimeCode(player.CurrentTime);
				// With the end at 00:00:02:00, zero hours and minutes plus second 2 means playback
				// stopped within one second past the end.
				Assert.AreEqual(0, at.Hours + at.Minutes);
				Assert.AreEqual(2, at.Seconds, "paused just after the end, not before and not much later");
				// The extra 1.5 s proves the message is still up well after the pause, not only at
				// the moment playback stopped.
				Pump(1500);
				Assert.AreEqual("Clip Playback Completed.", Find(viewer, typeof(LabelFlashMessage)).Text, "the message stays for its DisplayTime");
			}
			finally
			{
				viewer.Close();
			}
		}

		[Test]
		public void EjectTwiceLoadsTheRegisteredDiscAgainAndPlaysIt()
		{
			PalDisplayDVD viewer = new PalDisplayDVD();
			try
			{
				viewer.LoadData(dvd);
				viewer.Show();
				AxMSWebDVD player = (AxMSWebDVD)Find(viewer, typeof(AxMSWebDVD));
				Button eject = FindButton(viewer, "eject");
				// The first click opens the tray: the caption falls back to "DVD Display" and
				// reading the disc id throws COMException.
				eject.PerformClick();
				Assert.AreEqual("DVD Display", viewer.Text);
				Assert.Throws<COMException>(delegate { string id = player.DVDUniqueID; }, "no disc while the tray is open");

				// The second click loads the disc again; its id matches the registered resource,
				// so the viewer takes that title and plays.
				eject.PerformClick();
				Assert.AreEqual("DVD Viewer : " + dvd.Title, viewer.Text);
				Assert.AreEqual(DVDFilterState.dvdState_Running, player.PlayState);
			}
			finally
			{
				viewer.Close();
			}
		}

		[Test]
		public void EjectTwiceWithAnUnregisteredDiscSaysSoAndEjectsIt()
		{
			// An id no resource has; the finally block sets the shared disc id back.
			Environment.SetEnvironmentVariable("XMAS_DVD_DISC", Unique("NONE-"));
			PalDisplayDVD viewer = new PalDisplayDVD();
			string caption = null;
			// A Forms timer ticks on the UI thread, so it fires inside the message box's modal
			// loop and closes it; without it the second PerformClick would wait for a user. The
			// box is matched by type name, and its caption is kept for the assert.
			Timer answer = new Timer();
			answer.Interval = 100;
			answer.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f.GetType().Name == "MessageBoxForm")
					{
						caption = f.Text;
						f.Close();
						return;
					}
			};
			try
			{
				viewer.Show();
				// Started before the clicks so it is already ticking when the message box appears.
				answer.Start();
				Button eject = FindButton(viewer, "eject");
				eject.PerformClick();
				eject.PerformClick();

				Assert.AreEqual("Not a registered DVD", caption);
				Assert.Throws<COMException>(delegate { string id = ((AxMSWebDVD)Find(viewer, typeof(AxMSWebDVD))).DVDUniqueID; }, "the disc is ejected");
			}
			finally
			{
				answer.Stop();
				Environment.SetEnvironmentVariable("XMAS_DVD_DISC", disc);
				viewer.Close();
			}
		}

		[Test]
		public void TimeStampsParseAndOrderWithinATitle()
		{
			// "2,01:41:13:15" splits at the comma into title 2 and time code 1 h 41 min 13 s 15
			// frames; ToString writes each part back with two digits, so "1,0:0:5:2" becomes
			// "1,00:00:05:02".
			TimeStamp stamp = new TimeStamp("2,01:41:13:15");
			Assert.AreEqual(2, stamp.Title);
			Assert.AreEqual(new int[] { 1, 41, 13, 15 }, new int[] { stamp.TimeCode.Hours, stamp.TimeCode.Minutes, stamp.TimeCode.Seconds, stamp.TimeCode.Frames });
			Assert.AreEqual("2,01:41:13:15", stamp.ToString());
			Assert.AreEqual("1,00:00:05:02", new TimeStamp("1,0:0:5:2").ToString());

			// isLessThan orders by hours, minutes, seconds, then frames; the last case shows an
			// earlier time in another title does not count as less.
			Assert.IsTrue(new TimeStamp("1,00:00:05:02").isLessThan(new TimeStamp("1,00:00:05:10")), "frames");
			Assert.IsTrue(new TimeStamp("1,00:00:59:29").isLessThan(new TimeStamp("1,00:01:00:00")), "minutes over seconds");
			Assert.IsFalse(new TimeStamp("1,00:00:05:10").isLessThan(new TimeStamp("1,00:00:05:02")));
			Assert.IsFalse(new TimeStamp("1,00:00:05:10").isLessThan(new TimeStamp("1,00:00:05:10")), "equal is not less");
			Assert.IsFalse(new TimeStamp("1,00:00:01:00").isLessThan(new TimeStamp("2,00:00:05:00")), "other title");
		}

		[Test]
		public void HourMinSecConvertGoesBothWays()
		{
			// 3725.5 s is 1 h (3600) + 2 min (120) + 5.5 s, written as "01:02:05.50" with two
			// decimals; ConvertToSeconds reverses it to within 0.001.
			Assert.AreEqual("01:02:05.50", HourMinSecConvert.ConvertToHMS(3725.5));
			Assert.AreEqual("00:00:09.05", HourMinSecConvert.ConvertToHMS(9.05));
			Assert.AreEqual("00:00:00.29", HourMinSecConvert.ConvertToHMS(0.29), "0.29 * 100 is just below 29");
			Assert.AreEqual("00:01:00.00", HourMinSecConvert.ConvertToHMS(59.999), "rounding up carries into the seconds");
			Assert.AreEqual(3725.5, HourMinSecConvert.ConvertToSeconds("01:02:05.50"), 0.001);
		}
	}
}
