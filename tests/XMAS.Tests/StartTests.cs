using System;
using System.Windows.Forms;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// Log-in and the main window: LoginForm with the real User.Verify, and StyledDesktop's menus
	/// and toolbars clicked as a user clicks them.
	/// </summary>
	[TestFixture]
	public class StartTests
	{
		private static StyledDesktop Open(User user)
		{
			UserInfo.getInstance().CurrentUser = user;
			StyledDesktop desktop = new StyledDesktop();
			desktop.Show();
			Application.DoEvents();
			return desktop;
		}

		private static Control Find(Control parent, string name)
		{
			foreach (Control c in parent.Controls)
			{
				if (c.Name == name)
					return c;
				Control found = Find(c, name);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>
		/// A top-level menu of the menu bar, or an entry of one, by its text.
		/// </summary>
		private static ToolStripMenuItem Menu(StyledDesktop desktop, string menu, string entry)
		{
			ToolStrip menuBar = (ToolStrip)Find(desktop, "menuBar1");
			foreach (ToolStripItem m in menuBar.Items)
			{
				if (m.Text != menu)
					continue;
				if (entry == null)
					return (ToolStripMenuItem)m;
				foreach (ToolStripItem e in ((ToolStripMenuItem)m).DropDownItems)
					if (e.Text == entry)
						return (ToolStripMenuItem)e;
			}
			return null;
		}

		[Test]
		public void LoginOkSetsTheCurrentUser()
		{
			// A failed login would leave a message box open, so the user must be known first.
			Assert.IsNotNull(User.Verify("admin", "admin"));
			UserInfo.getInstance().CurrentUser = null;

			LoginForm login = new LoginForm();
			login.Show();
			try
			{
				login.Controls["tbxUserName"].Text = "admin";
				login.Controls["tbxPassword"].Text = "admin";
				login.AcceptButton.PerformClick();

				Assert.AreEqual(DialogResult.OK, login.DialogResult);
				Assert.AreEqual("admin", UserInfo.getCurrentUser().Username);
			}
			finally
			{
				login.Close();
			}
		}

		[Test]
		public void AdminMenuShowsForAnAdministratorOnly()
		{
			StyledDesktop desktop = Open(User.Verify("admin", "admin"));
			Assert.IsTrue(Menu(desktop, "&Admin", null).Available);
			desktop.Close();

			desktop = Open(DatabaseTests.NewUser(false));
			Assert.IsFalse(Menu(desktop, "&Admin", null).Available);
			Assert.IsTrue(Menu(desktop, "&File", null).Available);
			desktop.Close();

			// a user with no row, such as the System user (ID 0), is no administrator either
			desktop = Open(new User());
			Assert.IsFalse(Menu(desktop, "&Admin", null).Available);
			desktop.Close();
		}

		[Test]
		public void WindowSideBarHidesAndShowsTheSideBar()
		{
			StyledDesktop desktop = Open(User.Verify("admin", "admin"));
			Control sideBar = Find(desktop, "navigationBar1").Parent;
			ToolStripMenuItem item = Menu(desktop, "&Window", "SideBar");
			Assert.IsTrue(sideBar.Visible);

			item.PerformClick();
			Assert.IsFalse(sideBar.Visible);
			Assert.IsFalse(item.Checked);

			item.PerformClick();
			Assert.IsTrue(sideBar.Visible);
			Assert.IsTrue(item.Checked);
			desktop.Close();
		}

		/// <summary>
		/// toolBar1's buttons have no handler of their own: New Essay works through its BuddyMenu.
		/// </summary>
		[Test]
		public void ToolbarButtonRunsItsMenuEntry()
		{
			StyledDesktop desktop = Open(User.Verify("admin", "admin"));
			ToolStrip toolBar = (ToolStrip)Find(desktop, "toolBar1");
			foreach (ToolStripItem button in toolBar.Items)
				if (button.ToolTipText == "New Essay")
					button.PerformClick();

			Assert.AreEqual(1, desktop.MdiChildren.Length);
			Assert.IsInstanceOf(typeof(EssayForm3), desktop.MdiChildren[0]);
			desktop.MdiChildren[0].Close();
			desktop.Close();
		}

		[Test]
		public void ExitSavesTheLayoutAndTheNextLoginAppliesIt()
		{
			User user = DatabaseTests.NewUser(false);
			StyledDesktop desktop = Open(user);
			Control toolBar = Find(desktop, "toolBar1");
			TD.SandBar.ToolBar essayToolBar = (TD.SandBar.ToolBar)Find(desktop, "essayToolBar");
			Assert.Less(toolBar.Top, essayToolBar.Top);

			essayToolBar.DockLine = 0;
			Menu(desktop, "&File", "Exit").PerformClick();
			Assert.IsTrue(desktop.IsDisposed || !desktop.Visible);
			Assert.IsNotNull(UserInfo.getInstance().GetPreference("layout"));

			desktop = Open(user);
			Assert.Greater(Find(desktop, "toolBar1").Top, Find(desktop, "essayToolBar").Top);
			desktop.Close();
		}

		/// <summary>
		/// J13: with New Essay and Discussions ticked on the Startup page, the next login opens a
		/// new essay and the discussion window (its forum picker, modal, is cancelled); unticked,
		/// neither. A preference stored empty is overwritten, not joined by a second row.
		/// </summary>
		[Test]
		public void StartupPreferencesOpenTheirWindowsAtLogin()
		{
			User user = DatabaseTests.NewUser(false);
			UserInfo.getInstance().CurrentUser = user;
			DatabaseTests.Sql("INSERT INTO UserPreferences (userid, name, value) VALUES (@p0, 'newessay', '')", user.ID);
			UserInfo.getInstance().AddPreference("newessay", "True");
			UserInfo.getInstance().AddPreference("discussion", "True");
			Timer cancel = new Timer();
			cancel.Interval = 100;
			cancel.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
					if (f is DiscussionSelect)
					{
						cancel.Stop();
						f.Close();
						return;
					}
			};
			cancel.Start();
			StyledDesktop desktop = Open(user);
			Assert.AreEqual(2, desktop.MdiChildren.Length);
			Assert.IsInstanceOf(typeof(EssayForm3), desktop.MdiChildren[0]);
			Assert.IsInstanceOf(typeof(PalDiscussion), desktop.MdiChildren[1]);
			desktop.MdiChildren[0].Close();
			desktop.Close();

			UserInfo.getInstance().AddPreference("newessay", "False");
			UserInfo.getInstance().AddPreference("discussion", "False");
			desktop = Open(user);
			Assert.AreEqual(0, desktop.MdiChildren.Length);
			desktop.Close();
		}

		/// <summary>
		/// The submitted-work tree, built as a form would: its context menu's Remove takes the
		/// selected clip off the tree.
		/// </summary>
		[Test]
		public void SubmittedWorkMenuRemovesTheSelectedClip()
		{
			int resource = DatabaseTests.Insert("INSERT INTO Resources (Type, Title) VALUES ('dvd', 'submitted')");
			SubmittedWork work = new SubmittedWork();
			TreeView tree = (TreeView)Find(work, "submittedTree");
			TreeNode node = tree.Nodes.Add("Scene");
			node.Tag = new Clip(0, resource, "Scene", "", "1,00:00:01:00", "1,00:00:02:00", 1, DateTime.Now);
			tree.SelectedNode = node;

			tree.ContextMenu.MenuItems[0].PerformClick();
			Assert.AreEqual(0, tree.Nodes.Count);
			work.Dispose();
		}

		/// <summary>
		/// LabelAutoSize, built as a form would: a word of 20 letters takes 20 lines (19 cut with
		/// a hyphen) when the control is narrowed to one character per line, or below.
		/// </summary>
		[Test]
		public void LabelAutoSizeBreaksALongWordAtAnyWidth()
		{
			LabelAutoSize label = new LabelAutoSize();
			label.Text = "Supercalifragilistic";
			foreach (int width in new int[] {5, 12, 0})
			{
				label.Width = width;
				Assert.AreEqual(Convert.ToInt32(20 * 12.2) + 4, label.Height, "width " + width);
			}
			label.Dispose();
		}

		/// <summary>
		/// Help > Contact hands the address to the system's opener; with no browser set, the
		/// opener fails on its own and the program goes on.
		/// </summary>
		[Test]
		public void HelpContactDoesNotThrow()
		{
			StyledDesktop desktop = Open(User.Verify("admin", "admin"));
			Assert.DoesNotThrow(delegate { Menu(desktop, "&Help", "Contact Us...").PerformClick(); });
			desktop.Close();
		}
	}
}
