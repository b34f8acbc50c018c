/*
 * Drives the essay editor, My Essays and Public Essays through the program's main window, and
 * checks clip links, titles and write access. Each test makes its own users, essays and resources
 * with unique names through DatabaseTests. Open then shows a StyledDesktop as that user, View
 * opens essays in it, and the test acts on the editor's RichTextBox, menus and private handlers
 * reached by reflection. Dialogs are answered by Forms timers that tick inside their modal loops
 * or by UserGroupTests.Answer, and Pump runs the message loop between steps. After every test
 * CloseDesktop shuts viewers, essay windows and the main window without a save question.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// Essays: the editor (EssayForm3 on the HTML editor stand-in) opened from the main window,
	/// My Essays and Public Essays, and the rules they rest on: clip links and who may write.
	/// </summary>
	[TestFixture]
	public class EssayTests
	{
		/// <summary>
		/// The main window of the running test; set by Open, then closed and cleared by
		/// CloseDesktop.
		/// </summary>
		StyledDesktop desktop;

		[TearDown]
		public void CloseDesktop()
		{
			// Backwards because each Close removes the form from OpenForms.
			for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
				if (Application.OpenForms[i] is PalDisplayDVD)
					Application.OpenForms[i].Close();
			if (desktop != null)
			{
				// Unsaved edits would ask a question on closing.
				foreach (Form f in desktop.MdiChildren)
				{
					if (f is EssayForm3)
					{
						f.GetType().GetField("bSaved", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, true);
						f.Close();
					}
				}
				desktop.Close();
			}
			desktop = null;
			// Clears FileUtility's reference to the closed window; the pump lets the close
			// messages be handled before the next test starts.
			FileUtility.Desktop = null;
			Pump(50);
		}

		static void Pump(int ms)
		{
			DateTime until = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < until)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
		}

		static string Unique(string prefix)
		{
			// Ten hex digits of a new GUID keep names unique between tests and runs.
			return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
		}

		/// <summary>
		/// Depth-first search by Name; returns the first match in child order, or null.
		/// </summary>
		static Control Find(Control parent, string name)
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
		/// Reads a private instance field, looked up on o's runtime type, by reflection.
		/// </summary>
		static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// The main window, as the user logs in.
		/// </summary>
		void Open(User user)
		{
			UserInfo.getInstance().CurrentUser = user;
			desktop = new StyledDesktop();
			desktop.Show();
			Pump(100);
		}

		/// <summary>
		/// Opens the essay (null: a new one) as the program does, and waits for it to load.
		/// </summary>
		EssayForm3 View(Essay essay)
		{
			FileUtility.ViewEssay(essay);
			Pump(200);
			// A new essay has no CurrentEssay yet, so the window whose essay is null is returned;
			// otherwise Equals picks the window showing that essay. Null when none has loaded
			// within the 200 ms.
			foreach (Form f in desktop.MdiChildren)
				if (f is EssayForm3 && (essay == null ? ((EssayForm3)f).CurrentEssay == null : essay.Equals(((EssayForm3)f).CurrentEssay)))
					return (EssayForm3)f;
			return null;
		}

		static RichTextBox Box(EssayForm3 form)
		{
			// The editor's text box is taken to be the first child control of the control named
			// "editor".
			return (RichTextBox)Find(form, "editor").Controls[0];
		}

		static string Source(EssayForm3 form)
		{
			return ((onlyconnect.HtmlEditor)Find(form, "editor")).GetDocumentSource();
		}

		static void TypeText(EssayForm3 form, string text)
		{
			RichTextBox box = Box(form);
			// The caret moves to the end and SelectedText replaces the empty selection, so text is
			// appended as keyboard input is and the box's change handling runs.
			box.Select(box.TextLength, 0);
			box.SelectedText = text;
			Pump(50);
		}

		/// <summary>
		/// Answers the next title dialog with the title, or cancels it when the title is null.
		/// </summary>
		static Timer AnswerTitle(string title)
		{
			Timer t = new Timer();
			t.Interval = 100;
			// Every 100 ms the tick looks for an EssayDialog and stops the timer first, so the
			// dialog is answered once; a null title empties titleBox and presses cancel.
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f is EssayDialog)
					{
						t.Stop();
						Find(f, "titleBox").Text = title;
						((Button)Find(f, title == null ? "cancelButton" : "okButton")).PerformClick();
						return;
					}
				}
			};
			t.Start();
			return t;
		}

		/// <summary>
		/// Saves a new essay, answering the title dialog with the title.
		/// </summary>
		static void SaveAs(EssayForm3 form, string title)
		{
			Timer t = AnswerTitle(title);
			// SaveEssay returns only after the dialog closes, and the timer answers it from inside
			// the modal loop; Stop also covers a save that showed no dialog.
			form.SaveEssay();
			t.Stop();
			Pump(100);
		}

		static Essay Stored(User user, string title)
		{
			// Exact, case-sensitive title match over FileUtility.GetEssays; null when absent.
			foreach (Essay e in FileUtility.GetEssays(user))
				if (e.Title == title)
					return e;
			return null;
		}

		static string Text(Essay essay)
		{
			return Convert.ToString(DatabaseTests.Sql("SELECT Text FROM Essays WHERE EssayID = @p0", essay.EssayID));
		}

		static Essay NewEssay(User user, string text, string perms)
		{
			string title = Unique("Essay ");
			// Inserts the row directly, then reads it back through FileUtility so the test holds
			// the Essay as the program loads it.
			DatabaseTests.Insert("INSERT INTO Essays (UserID, Title, Perms, Text) VALUES (@p0, @p1, @p2, @p3)", user.ID, title, perms, text);
			return Stored(user, title);
		}

		[Test]
		public void NewEssayIsTypedFormattedAndSavedUnderATitle()
		{
			User user = DatabaseTests.NewUser(false);
			Open(user);
			EssayForm3 form = View(null);
			Assert.AreEqual(EssayFormState.editMode, form.State);
			StringAssert.StartsWith("Untitled", form.Text);

			TypeText(form, "Hello world");
			// In "Hello world", Select(6, 5) covers "world": it starts at index 6 after "Hello "
			// and spans 5 letters. It is selected again before the font change so both formats
			// land on the same word.
			Box(form).Select(6, 5);
			form.Bold();
			Box(form).Select(6, 5);
			Font font = new Font("Arial", 24);
			form.SelectionFont = font;
			Pump(50);
			string title = Unique("My essay ");
			SaveAs(form, title);

			Essay essay = Stored(user, title);
			Assert.IsNotNull(essay, "the essay is stored under its title");
			Assert.AreEqual(title, form.Text);
			// The font span sits inside the bold tag and wraps "world" only.
			Assert.AreEqual("<html><body>Hello <b><span style=\"font-family:" + font.Name + ";font-size:24pt\">world</span></b></body></html>", Text(essay));
			ListView list = (ListView)Find(FileUtility.EssayPanel, "essayList");
			bool listed = false;
			foreach (ListViewItem item in list.Items)
				listed |= item.Text == title;
			Assert.IsTrue(listed, "My Essays lists it");
		}

		[Test]
		public void ReopenedEssayShowsTheStoredTextAndFormatting()
		{
			User user = DatabaseTests.NewUser(false);
			string html = "<html><body>Plain <b>bold</b> <a href='http://example.com/'>link</a></body></html>";
			Essay essay = NewEssay(user, html, "private");
			Open(user);
			EssayForm3 form = View(essay);

			Assert.AreEqual(html, Source(form));
			Assert.AreEqual("Plain bold link", Box(form).Text);
			// In "Plain bold link", index 7 is the "o" of "bold" (P is 0, the space 5, b 6), so
			// one selected letter tests the bold run.
			Box(form).Select(7, 1);
			Assert.IsTrue(Box(form).SelectionFont.Bold, "bold text shows bold");
			Assert.AreEqual(essay.Title, form.Text, "nothing changed yet");
		}

		[Test]
		public void TypingMarksTheEssayUnsavedAndSavingStoresIt()
		{
			User user = DatabaseTests.NewUser(false);
			Essay essay = NewEssay(user, "<html><body>One</body></html>", "private");
			Open(user);
			EssayForm3 form = View(essay);

			TypeText(form, " two");
			Assert.AreEqual(essay.Title + "*", form.Text, "closing would ask to save");
			form.SaveEssay();
			Assert.AreEqual(essay.Title, form.Text);
			Assert.AreEqual("<html><body>One two</body></html>", Text(essay));
		}

		[Test]
		public void EditsTakenThroughViewModeAreAskedForOnClosing()
		{
			User user = DatabaseTests.NewUser(false);
			Essay essay = NewEssay(user, "<html><body>One</body></html>", "private");
			Open(user);
			EssayForm3 form = View(essay);

			TypeText(form, " two");
			// Going to view mode and back must keep both the typed text and the unsaved mark.
			form.State = EssayFormState.viewMode;
			Pump(100);
			Assert.AreEqual(essay.Title + "*", form.Text, "closing would ask to save");
			form.State = EssayFormState.editMode;
			Pump(100);
			Box(form).Select(1, 0);
			Pump(50);
			// Arranges a "Yes" to the save question before Close shows it.
			UserGroupTests.Answer("Yes");
			form.Close();
			Pump(100);
			Assert.AreEqual("<html><body>One two</body></html>", Text(essay));
		}

		[Test]
		public void AFailedSaveLeavesTheEssayUnsaved()
		{
			User user = DatabaseTests.NewUser(false);
			string html = "<html><body>One</body></html>";
			Essay essay = NewEssay(user, html, "private");
			Open(user);
			EssayForm3 form = View(essay);
			string trigger = Unique("refuse_");
			// A trigger that aborts any update of this essay's row, so SaveEssay fails inside the
			// database.
			DatabaseTests.Sql("CREATE TRIGGER " + trigger + " BEFORE UPDATE ON Essays WHEN OLD.EssayID = " + essay.EssayID + " BEGIN SELECT RAISE(ABORT, 'refused'); END");
			try
			{
				TypeText(form, " two");
				form.SaveEssay();
				Box(form).Select(1, 0);
				Pump(50);
			}
			finally
			{
				// Dropped before the asserts, so the trigger never outlives the test.
				DatabaseTests.Sql("DROP TRIGGER " + trigger);
			}
			Assert.AreEqual(html, Text(essay));
			Assert.AreEqual(essay.Title + "*", form.Text, "closing would ask to save");
		}

		[Test]
		public void CancellingTheTitleOfANewEssayOnClosingKeepsItOpen()
		{
			Open(DatabaseTests.NewUser(false));
			EssayForm3 form = View(null);
			TypeText(form, "Draft");
			// Yes to the save question, then cancel of the title dialog; the form must stay open
			// with its text.
			UserGroupTests.Answer("Yes");
			Timer t = AnswerTitle(null);
			form.Close();
			t.Stop();
			Pump(100);
			CollectionAssert.Contains(desktop.MdiChildren, form, "the draft is still open");
			Assert.AreEqual("Draft", Box(form).Text);
		}

		[Test]
		public void AnUntouchedNewEssayIsSavedUnderATitleForViewMode()
		{
			User user = DatabaseTests.NewUser(false);
			Open(user);
			EssayForm3 form = View(null);
			string title = Unique("Viewed ");
			// The answer is armed before the state change, because view mode on an untouched new
			// essay asks for a title.
			Timer t = AnswerTitle(title);
			form.State = EssayFormState.viewMode;
			t.Stop();
			Pump(100);
			Assert.AreEqual(EssayFormState.viewMode, form.State);
			Assert.IsNotNull(Stored(user, title), "the essay is stored under its title");
		}

		[Test]
		public void AnotherEssaySetInViewModeShowsItsOwnText()
		{
			User user = DatabaseTests.NewUser(false);
			Essay first = NewEssay(user, "<html><body>First</body></html>", "private");
			Essay second = NewEssay(user, "<html><body>Second</body></html>", "private");
			Open(user);
			EssayForm3 form = View(first);
			form.State = EssayFormState.viewMode;
			Pump(100);
			// Setting CurrentEssay while in view mode must load the second essay's stored text,
			// and that essay object must keep its own text.
			form.CurrentEssay = second;
			Pump(100);
			Assert.AreEqual("<html><body>Second</body></html>", Source(form));
			Assert.AreEqual("<html><body>Second</body></html>", second.Text);
		}

		[Test]
		public void DroppedClipBecomesALinkThatOpensTheClipInViewMode()
		{
			User user = DatabaseTests.NewUser(false);
			string disc = Unique("DISC-");
			int rid = DatabaseTests.Insert("INSERT INTO Resources (Type, Title) VALUES ('dvd', @p0)", Unique("Film "));
			DatabaseTests.Sql("INSERT INTO ResourcesDVD (ResourceID, DVDUniqueID) VALUES (@p0, @p1)", rid, disc);
			// The disc registered for rid, so the viewer opened from the link finds the matching
			// disc; cleared in finally.
			Environment.SetEnvironmentVariable("XMAS_DVD_DISC", disc);
			try
			{
				Essay essay = NewEssay(user, "<html><body>See </body></html>", "private");
				Open(user);
				EssayForm3 form = View(essay);
				// The "/" in the comment must come out as "|" in the link, because "/" separates
				// the link's parts: resource id, start, end, title and comment.
				Clip clip = new Clip(0, rid, "Meeting", "first / last", "1,00:00:01:00", "1,00:00:03:15", user.ID, DateTime.Now);
				// Caret at index 4, right after "See ".
				Box(form).Select(4, 0);
				form.InsertClip(clip);
				ListBox clips = (ListBox)Find(form, "clipListBox");
				Assert.AreEqual(1, clips.Items.Count, "the clip is listed beside the essay");
				StringAssert.Contains("href='DVD://" + rid + "/1,00:00:01:00/1,00:00:03:15/Meeting/first | last/'", Source(form));

				form.State = EssayFormState.viewMode;
				Pump(200);
				RichTextBox box = Box(form);
				// Finds where "Meeting" is drawn and sends a left-button release 2 pixels inside
				// it through the protected OnMouseUp, as a click on the link in view mode would.
				int k = box.Text.IndexOf("Meeting");
				Point p = box.GetPositionFromCharIndex(k);
				MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
				up.Invoke(box, new object[] {new MouseEventArgs(MouseButtons.Left, 1, p.X + 2, p.Y + 2, 0)});
				Pump(300);

				PalDisplayDVD viewer = null;
				foreach (Form f in desktop.MdiChildren)
					if (f is PalDisplayDVD) viewer = (PalDisplayDVD)f;
				Assert.IsNotNull(viewer, "the DVD viewer opens the clip");
				form.State = EssayFormState.editMode;
				form.SaveEssay();
			}
			finally
			{
				Environment.SetEnvironmentVariable("XMAS_DVD_DISC", null);
			}
		}

		[Test]
		public void DeletingTwoClipsFromTheListRemovesTheirLinks()
		{
			User user = DatabaseTests.NewUser(false);
			int rid = DatabaseTests.Insert("INSERT INTO Resources (Type, Title) VALUES ('dvd', @p0)", Unique("Film "));
			Essay essay = NewEssay(user, "<html><body>Clips </body></html>", "private");
			Open(user);
			EssayForm3 form = View(essay);
			// Three clips with the same times, inserted in the order One, Two, Three.
			foreach (string title in new string[] {"One", "Two", "Three"})
				form.InsertClip(new Clip(0, rid, title, "", "1,00:00:01:00", "1,00:00:02:00", user.ID, DateTime.Now));
			ListBox clips = (ListBox)Find(form, "clipListBox");
			MenuItem delete = (MenuItem)Field(form, "deleteClipMenuItem");
			// After the first delete the list holds One and Three, so index 1 picks Three the
			// second time; only One's link should remain.
			clips.SelectedIndex = 1;
			delete.PerformClick();
			clips.SelectedIndex = 1;
			delete.PerformClick();

			StringAssert.Contains("/One/", Source(form));
			StringAssert.DoesNotContain("/Two/", Source(form));
			StringAssert.DoesNotContain("/Three/", Source(form));
		}

		[Test]
		public void RenameAndMakePublicInMyEssaysKeepTheText()
		{
			User user = DatabaseTests.NewUser(false);
			string html = "<html><body>Kept</body></html>";
			Essay essay = NewEssay(user, html, "private");
			Open(user);
			EssayPanel panel = FileUtility.EssayPanel;
			panel.loadEssays(true);
			ListView list = (ListView)Find(panel, "essayList");
			// The pane is not shown; a list with no window has no selection.
			Assert.AreNotEqual(IntPtr.Zero, list.Handle);
			// Reading Handle above creates the list's window, which setting Selected below relies
			// on.
			int index = -1;
			for (int i = 0; i < list.Items.Count; i++)
				if (list.Items[i].Text == essay.Title) index = i;
			list.Items[index].Selected = true;

			string renamed = Unique("Renamed ");
			// Calls the private label-edit handler directly, as the list does after an in-place
			// rename, with the item index and the new title.
			typeof(EssayPanel).GetMethod("essayList_AfterLabelEdit", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(panel, new object[] {list, new LabelEditEventArgs(index, renamed)});
			((MenuItem)Field(panel, "menuItem1")).PerformClick();

			// Both the rename and the menu command must reach the row while Text stays as
			// inserted.
			Assert.AreEqual(renamed, DatabaseTests.Sql("SELECT Title FROM Essays WHERE EssayID = @p0", essay.EssayID));
			Assert.AreEqual("public", Convert.ToString(DatabaseTests.Sql("SELECT Perms FROM Essays WHERE EssayID = @p0", essay.EssayID)).ToLower());
			Assert.AreEqual(html, Text(essay));
		}

		[Test]
		public void PublicEssayOpensReadOnlyForAnotherMemberAndIsNotSaved()
		{
			User owner = DatabaseTests.NewUser(false), reader = DatabaseTests.NewUser(false);
			// A public group holding both users, so the reader sees the owner's public essays.
			int group = DatabaseTests.Insert("INSERT INTO UserGroups (Name, Perms) VALUES (@p0, 'public')", Unique("Class "));
			DatabaseTests.Sql("INSERT INTO UserGroups_Users (UserGroupID, UserID) VALUES (@p0, @p1)", group, owner.ID);
			DatabaseTests.Sql("INSERT INTO UserGroups_Users (UserGroupID, UserID) VALUES (@p0, @p1)", group, reader.ID);
			string html = "<html><body>Shared</body></html>";
			Essay essay = NewEssay(owner, html, "Public");
			NewEssay(owner, "<html><body>Mine</body></html>", "private");
			Open(reader);

			// The pane is not shown, so it is read as its Refresh List does.
			FileUtility.PublicEssayPanel.refreshList(true);
			TreeView tree = (TreeView)Find(FileUtility.PublicEssayPanel, "treeView1");
			Essay shown = null;
			// The tree has three levels: group, user, essay. The else runs for each essay node
			// that is not the public one, and none of those may be the owner's, so the private
			// essay must not be listed.
			foreach (TreeNode g in tree.Nodes)
				foreach (TreeNode u in g.Nodes)
					foreach (TreeNode e in u.Nodes)
						if (((Essay)e.Tag).Title == essay.Title) shown = (Essay)e.Tag;
					else Assert.AreNotEqual(owner.ID, ((Essay)e.Tag).Owner.ID, "a private essay is not listed");
			Assert.IsNotNull(shown, "the public essay is listed under its owner");

			EssayForm3 form = View(shown);
			Assert.AreEqual(EssayFormState.restrictedMode, form.State);
			Assert.IsTrue(Box(form).ReadOnly);
			((onlyconnect.HtmlEditor)Find(form, "editor")).LoadDocument("<html><body>Changed</body></html>");
			form.SaveEssay();
			Assert.AreEqual(html, Text(essay), "a reader cannot save it");
		}

		[Test]
		public void EditModeComesBackForAViewModeEssayAfterARestrictedOne()
		{
			User owner = DatabaseTests.NewUser(false), reader = DatabaseTests.NewUser(false);
			Essay other = NewEssay(owner, "<html><body>Theirs</body></html>", "public");
			Essay own = NewEssay(reader, "<html><body>Mine</body></html>", "private");
			Open(reader);
			EssayForm3 form = View(own);
			form.State = EssayFormState.viewMode;
			// The other user's essay opens restricted and comes to the front.
			View(other).Activate();
			Pump(100);
			// Called after each activation to recompute designItem's state for the essay in front.
			desktop.updateVisualHints();
			TD.SandBar.ButtonItem designItem = (TD.SandBar.ButtonItem)Field(desktop, "designItem");
			Assert.IsFalse(designItem.Enabled, "a restricted essay cannot be edited");

			form.Activate();
			Pump(100);
			Assert.AreSame(form, desktop.ActiveMdiChild);
			desktop.updateVisualHints();
			Assert.IsTrue(designItem.Enabled, "the user can go back to edit mode");
		}

		[Test]
		public void AnEssayWindowIsFoundByItsTitleOnly()
		{
			// Before any essay window exists, an unknown title finds nothing.
			Assert.IsNull(EssayManager.getEssayWithName(Unique("None ")));
			User user = DatabaseTests.NewUser(false);
			Essay essay = NewEssay(user, "<html><body>One</body></html>", "private");
			Open(user);
			EssayForm3 form = View(essay);
			Assert.AreSame(form, EssayManager.getEssayWithName(essay.Title));
			Assert.IsNull(EssayManager.getEssayWithName(Unique("Other ")));
		}

		/// <summary>
		/// A click inside a window, as Mono's MDI window manager gets it (WM_PARENTNOTIFY of a left
		/// button press), then the idle time of the message loop.
		/// </summary>
		static void Click(Form form)
		{
			// Sends the message described in the summary through Form.WndProc by reflection;
			// RaiseIdle then runs the Application.Idle handlers as the loop does once its queue is
			// empty.
			typeof(Form).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(form, new object[] {Message.Create(form.Handle, 0x210, (IntPtr)0x201, IntPtr.Zero)});
			Pump(100);
			Application.RaiseIdle(EventArgs.Empty);
		}

		[Test]
		public void EssayToolbarIsEnabledExactlyWhileAnEssayIsClickedToTheFront()
		{
			User user = DatabaseTests.NewUser(false);
			Essay essay = NewEssay(user, "<html><body>Mine</body></html>", "private");
			int text = DatabaseTests.Insert("INSERT INTO Resources (Type, Title) VALUES ('text', @p0)", Unique("Poem "));
			DatabaseTests.Sql("INSERT INTO ResourcesText (ResourceID, Data) VALUES (@p0, 'Roses are red.')", text);
			Open(user);
			EssayForm3 form = View(essay);
			FileUtility.ViewResource(new Resource(text));
			Pump(200);
			// The text viewer opened last is the active child, and the essay toolbar must be
			// disabled while it is in front.
			Form viewer = desktop.ActiveMdiChild;
			Control toolBar = (Control)Field(desktop, "essayToolBar");
			Assert.IsInstanceOf(typeof(PalDisplayText), viewer);
			Assert.IsFalse(toolBar.Enabled);

			Click(form);
			Assert.AreSame(form, desktop.ActiveMdiChild);
			Assert.IsTrue(toolBar.Enabled, "the essay is in front");
			Click(viewer);
			Assert.AreSame(viewer, desktop.ActiveMdiChild);
			Assert.IsFalse(toolBar.Enabled, "the text viewer is in front");
			viewer.Close();
			Pump(100);
			// Once the viewer closes the essay is active again, and the idle handlers run here
			// must enable the toolbar.
			Application.RaiseIdle(EventArgs.Empty);
			Assert.AreSame(form, desktop.ActiveMdiChild);
			Assert.IsTrue(toolBar.Enabled, "the essay is in front again");
		}

		/// <summary>
		/// Control and a letter typed in the essay's text box: the key, with Control in the
		/// message's key code (Mono adds the modifiers held to it; none are held here), then the
		/// control character it makes.
		/// </summary>
		static void Ctrl(RichTextBox box, Keys letter)
		{
			MethodInfo wndProc = typeof(RichTextBox).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
			wndProc.Invoke(box, new object[] {Message.Create(box.Handle, 0x100, (IntPtr)(int)(Keys.Control | letter), IntPtr.Zero)});
			// For M, letter - Keys.A + 1 is 77 - 65 + 1 = 13, the character Control+M makes; for S
			// it is 83 - 65 + 1 = 19.
			wndProc.Invoke(box, new object[] {Message.Create(box.Handle, 0x102, (IntPtr)(letter - Keys.A + 1), IntPtr.Zero)});
			Pump(200);
		}

		[Test]
		public void CtrlMSwitchesModesAndLeavesTheTextAsItWas()
		{
			User user = DatabaseTests.NewUser(false);
			string html = "<html><body>One two</body></html>";
			Essay essay = NewEssay(user, html, "private");
			Open(user);
			EssayForm3 form = View(essay);

			Box(form).Select(3, 0);
			Ctrl(Box(form), Keys.M);
			Assert.AreEqual(EssayFormState.viewMode, form.State);
			Ctrl(Box(form), Keys.M);
			Assert.AreEqual(EssayFormState.editMode, form.State);
			form.SaveEssay();
			// Two switches with no typing must leave the stored HTML exactly as inserted.
			Assert.AreEqual(html, Text(essay));
		}

		[Test]
		public void CtrlSSavesAndLeavesTheEssaySaved()
		{
			User user = DatabaseTests.NewUser(false);
			Essay essay = NewEssay(user, "<html><body>One</body></html>", "private");
			Open(user);
			EssayForm3 form = View(essay);

			TypeText(form, " two");
			Ctrl(Box(form), Keys.S);
			Assert.AreEqual("<html><body>One two</body></html>", Text(essay));
			Assert.AreEqual(essay.Title, form.Text, "closing would not ask to save");
		}

		[Test]
		public void ClipLinkRoundTripsThroughItsEssayRepresentation()
		{
			UserInfo.getInstance().CurrentUser = User.Verify("admin", "admin");
			// The new ResourceID is 32768 above the current largest one, so with non-negative ids
			// it exceeds 32767 and the round trip is tested at that size.
			int rid = DatabaseTests.Insert("INSERT INTO Resources (ResourceID, Type, Title) VALUES ((SELECT MAX(ResourceID) FROM Resources) + 32768, 'dvd', @p0)", Unique("Film "));
			// Title and comment hold "/" and a line break, and both must come back intact.
			Clip clip = new Clip(0, rid, "Scene 1/2", "one/two\r\nthree", "1,00:00:01:00", "1,00:00:02:00", 1, DateTime.Now);
			string href = Href(clip);

			Assert.IsTrue(Clip.isClip(href));
			Clip back = Clip.FromEssayRepresentation(href, null);
			Assert.AreEqual(rid, back.ParentResource.ID, "an id above 32767");
			Assert.AreEqual("1,00:00:01:00", back.Start);
			Assert.AreEqual("1,00:00:02:00", back.End);
			Assert.AreEqual("Scene 1/2", back.Title);
			Assert.AreEqual("one/two\r\nthree", back.Comment);
			Assert.AreEqual("Named", Clip.FromEssayRepresentation(href, "Named").Title, "the anchor name wins");

			int page = DatabaseTests.Insert("INSERT INTO Resources (Type, Title) VALUES ('url', @p0)", Unique("Page "));
			// A 'url' resource gives a link with start "top" and an empty end.
			Clip web = Clip.FromEssayRepresentation(Href(new Clip(0, page, "Home", "seen", "top", "", 1, DateTime.Now)), null);
			Assert.AreEqual(new string[] { "top", "", "Home", "seen" }, new string[] { web.Start, web.End, web.Title, web.Comment }, "a webpage link has no end");
		}

		static string Href(Clip clip)
		{
			// Takes the single-quoted href value out of EssayRepresentation and HTML-decodes it,
			// giving the link text that isClip and FromEssayRepresentation receive.
			return System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(clip.EssayRepresentation, "href='([^']*)'").Groups[1].Value);
		}

		[Test]
		public void OnlyResourceSchemesAreClipLinks()
		{
			Assert.IsTrue(Clip.isClip("dvd://3/a/b/t/c/"));
			Assert.IsTrue(Clip.isClip("Image://3/a/b/t/c/"));
			Assert.IsTrue(Clip.isClip("webpage://12/start/title/"));
			Assert.IsFalse(Clip.isClip("webpage://x/start"));
			Assert.IsFalse(Clip.isClip("http://example.com/"));
			Assert.IsFalse(Clip.isClip("mailto:someone@example.com"));
		}

		[Test]
		public void OnlyTheOwnerMayWriteAnEssay()
		{
			User owner = DatabaseTests.NewUser(false), other = DatabaseTests.NewUser(true);
			// A public essay owned by owner; other is created with NewUser(true).
			Essay essay = new Essay(1, owner.ID, "t", DateTime.Now, DateTime.Now, Perms.Public, false);
			Assert.IsTrue(essay.IsReadAndWriteAccessible(owner));
			Assert.IsFalse(essay.IsReadAndWriteAccessible(other), "not even an administrator");
			Assert.IsFalse(essay.IsReadAndWriteAccessible(null));
		}

		[Test]
		public void EssayTitlesAreTakenWhateverTheirCase()
		{
			User user = DatabaseTests.NewUser(false);
			Essay essay = NewEssay(user, "", "private");
			UserInfo.getInstance().CurrentUser = user;
			// The user's essays are loaded into the cache first, so EssayExists checks them right
			// after.
			EssayCache.GetEssays(user, true);
			Assert.IsTrue(FileUtility.EssayExists(essay.Title.ToUpper()));
			Assert.IsFalse(FileUtility.EssayExists(Unique("Free ")));
		}
	}
}
