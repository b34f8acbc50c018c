using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// File > Options (AppPreferences with its Startup and URL viewer pages), and the URL and video
	/// viewers that FileUtility opens for URL and video resources and clips.
	/// </summary>
	[TestFixture]
	public class PreferencesViewerTests
	{
		int userId;

		/// <summary>
		/// A Resources row with a title of its own; returns its id.
		/// </summary>
		static int NewResource(string type)
		{
			string title = "prefs" + Guid.NewGuid().ToString("N");
			DatabaseTests.Sql("INSERT INTO Resources (Type, Title) VALUES (@p0, @p1)", type, title);
			return Convert.ToInt32(DatabaseTests.Sql("SELECT ResourceID FROM Resources WHERE Title = @p0", title));
		}

		static Control Find(Control parent, string name)
		{
			return parent.Controls.Find(name, true)[0];
		}

		/// <summary>
		/// A user of its own, with the UserHomePages row a new user gets, logged in.
		/// </summary>
		[SetUp]
		public void LogIn()
		{
			string name = "prefs" + Guid.NewGuid().ToString("N");
			DatabaseTests.Sql("INSERT INTO Users (UserName, Password) VALUES (@p0, 'pw')", name);
			userId = Convert.ToInt32(DatabaseTests.Sql("SELECT UserID FROM Users WHERE UserName = @p0", name));
			DatabaseTests.Sql("INSERT INTO UserHomePages (UserID, HomePage) VALUES (@p0, NULL)", userId);
			UserInfo.getInstance().CurrentUser = User.Verify(name, "pw");
		}

		[TearDown]
		public void LogOut()
		{
			UserInfo.getInstance().CurrentUser = null;
		}

		static AppPreferences Open()
		{
			AppPreferences dlg = new AppPreferences();
			dlg.Show();
			return dlg;
		}

		static void Press(AppPreferences dlg, string button)
		{
			((Button)Find(dlg, button)).PerformClick();
			dlg.Close();
		}

		/// <summary>
		/// J13: ticked startup windows and the home page are written on OK and shown again next
		/// time; a second OK updates the rows rather than adding more.
		/// </summary>
		[Test]
		public void OkWritesTheStartupWindowsAndHomePageAndTheDialogShowsThemAgain()
		{
			AppPreferences dlg = Open();
			((CheckBox)Find(dlg, "chbMyStuff")).Checked = true;
			((CheckBox)Find(dlg, "chbNewEssay")).Checked = true;
			Find(dlg, "tbxHomePage").Text = "http://home.example/prefs";
			Press(dlg, "btnOK");
			Assert.AreEqual(DialogResult.OK, dlg.DialogResult);

			Assert.AreEqual("True", UserInfo.getInstance().GetPreference("mystuff"));
			Assert.AreEqual("False", UserInfo.getInstance().GetPreference("discussion"));
			Assert.AreEqual("False", UserInfo.getInstance().GetPreference("resource"));
			Assert.AreEqual("True", UserInfo.getInstance().GetPreference("newessay"));
			Assert.AreEqual("http://home.example/prefs",
				DatabaseTests.Sql("SELECT HomePage FROM UserHomePages WHERE UserID = @p0", userId));

			dlg = Open();
			Assert.IsTrue(((CheckBox)Find(dlg, "chbMyStuff")).Checked);
			Assert.IsFalse(((CheckBox)Find(dlg, "chbDiscussions")).Checked);
			Assert.IsFalse(((CheckBox)Find(dlg, "chbResources")).Checked);
			Assert.IsTrue(((CheckBox)Find(dlg, "chbNewEssay")).Checked);
			Assert.AreEqual("http://home.example/prefs", Find(dlg, "tbxHomePage").Text);
			((CheckBox)Find(dlg, "chbMyStuff")).Checked = false;
			Press(dlg, "btnOK");

			Assert.AreEqual("False", UserInfo.getInstance().GetPreference("mystuff"));
			Assert.AreEqual(4L, DatabaseTests.Sql("SELECT COUNT(*) FROM UserPreferences WHERE userid = @p0", userId));
		}

		/// <summary>
		/// J13: Cancel writes nothing.
		/// </summary>
		[Test]
		public void CancelWritesNothing()
		{
			AppPreferences dlg = Open();
			((CheckBox)Find(dlg, "chbDiscussions")).Checked = true;
			Find(dlg, "tbxHomePage").Text = "http://cancelled.example";
			Press(dlg, "btnCancel");

			Assert.AreEqual(DialogResult.Cancel, dlg.DialogResult);
			Assert.AreEqual(0L, DatabaseTests.Sql("SELECT COUNT(*) FROM UserPreferences WHERE userid = @p0", userId));
			Assert.AreEqual(DBNull.Value, DatabaseTests.Sql("SELECT HomePage FROM UserHomePages WHERE UserID = @p0", userId));
		}

		/// <summary>
		/// Pumps messages until the viewer's page text no longer says it is loading.
		/// </summary>
		static string PageText(Form viewer)
		{
			Control page = Find(viewer, "tbxPage");
			DateTime until = DateTime.Now.AddSeconds(10);
			while (page.Text.StartsWith("Loading") && DateTime.Now < until)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			return page.Text;
		}

		/// <summary>
		/// J14: a URL resource opens with its title, its address and the text found there; with
		/// nothing loaded the viewer goes to the user's home page; an address that can't be read
		/// says so in place of the page.
		/// </summary>
		[Test]
		public void UrlViewerShowsTheResourceAddressAndPageOrTheHomePage()
		{
			string file = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".html");
			File.WriteAllText(file, "<p>prefs page</p>");
			string url = new Uri(file).AbsoluteUri;
			int rid = NewResource("url");
			DatabaseTests.Sql("INSERT INTO ResourcesURL (ResourceID, Title, Comment, URL) VALUES (@p0, 'Prefs URL page', '', @p1)", rid, url);

			PalDisplayURL viewer = new PalDisplayURL();
			viewer.LoadData(new Resource(rid));
			viewer.Show();
			Assert.AreEqual("Prefs URL page", viewer.Text);
			Assert.AreEqual(url, Find(viewer, "tbxAddress").Text);
			Assert.AreEqual("<p>prefs page</p>", PageText(viewer));
			viewer.Close();

			DatabaseTests.Sql("UPDATE UserHomePages SET HomePage = @p0 WHERE UserID = @p1", url + ".missing", userId);
			viewer = new PalDisplayURL();
			viewer.Show();
			Assert.AreEqual(url + ".missing", Find(viewer, "tbxAddress").Text);
			StringAssert.StartsWith("Could not open", PageText(viewer));
			viewer.Close();
			File.Delete(file);
		}

		/// <summary>
		/// J14: a video resource shows its details; a video clip, as the clip list loads it, adds
		/// its title and its start and end as hours:minutes:seconds.
		/// </summary>
		[Test]
		public void VideoViewerShowsTheDetailsAndTheClipTimes()
		{
			int rid = NewResource("video");
			DatabaseTests.Sql("INSERT INTO ResourcesVideo (ResourceID, Title, Director, Cast, Location) VALUES (@p0, 'Prefs Film', 'A Director', 'B Actor', '/media/prefs.avi')", rid);
			DatabaseTests.Sql("INSERT INTO Clips (ResourceID, Title, Comment, PositionStart, PositionEnd, UserID, Perms) VALUES (@p0, 'Prefs scene', '', '65.5', '3725.25', @p1, 'private')", rid, userId);

			PalDisplayVideo viewer = new PalDisplayVideo();
			viewer.LoadData(new Resource(rid));
			Assert.AreEqual("Prefs Film", Find(viewer, "txtTitle").Text);
			Assert.AreEqual("A Director", Find(viewer, "txtDirector").Text);
			Assert.AreEqual("B Actor", Find(viewer, "txtCast").Text);
			Assert.AreEqual("/media/prefs.avi", Find(viewer, "txtLocation").Text);

			Clip clip = null;
			foreach (Clip c in FileUtility.GetClips(UserInfo.getCurrentUser()))
				if (c.Title == "Prefs scene")
					clip = c;
			viewer.LoadData(clip);
			Assert.AreEqual("Prefs scene", viewer.Text);
			Assert.AreEqual("Prefs Film", Find(viewer, "txtTitle").Text);
			Assert.AreEqual("00:01:05.50", Find(viewer, "txtStart").Text);
			Assert.AreEqual("01:02:05.25", Find(viewer, "txtEnd").Text);
			viewer.Dispose();
		}
	}
}
