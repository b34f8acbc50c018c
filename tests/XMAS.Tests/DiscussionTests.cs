/*
 * Drives the program's discussion forms end to end against the test database. A one-time setup
 * inserts a member, two groups, a DVD resource linked to one of them and a private clip of the
 * member's. Each test then adds its own forums and postings through DatabaseTests, opens forms,
 * clicks buttons and checks both rows and tree text. Private fields and handlers are reached by
 * reflection through Get and Call. PerformClick on a button that opens a modal dialog blocks, so
 * Watch runs a timer that closes and counts message boxes and hands the next modal dialog to
 * onDialog; TearDown stops it and closes every form.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// Discussions (J7) through the program's forms: AddDiscussion, DiscussionSelect, PalDiscussion,
	/// PalDiscussionAddEdit, and the thread tree (TreeNodeCollectionExt over Posting). Each test makes
	/// its own forum in a group of its own, with a member and a DVD clip of the member's.
	/// </summary>
	[TestFixture]
	public class DiscussionTests
	{
		/// <summary>
		/// Static counter that Forum raises before each insert, so forum titles in one run differ:
		/// tag + " forum 1", tag + " forum 2", and so on.
		/// </summary>
		static int serial;
		/// <summary>
		/// Set once from the clock's ticks in Rows and used as the member's user name and as the
		/// prefix of the group and film names, so this run's rows differ from earlier runs; thread
		/// texts end their title part with " - " + tag.
		/// </summary>
		string tag;
		int groupID, otherGroupID, memberID, resourceID, clipID;
		/// <summary>
		/// Stored as the resource's DVDUniqueID; AttachedClipOpensInDvdViewer puts the same string
		/// into XMAS_DVD_DISC while the clip link is clicked.
		/// </summary>
		const string Disc = "DISC-TESTS-0001";
		/// <summary>
		/// A Windows Forms timer, so Tick runs on the UI thread, including inside the message loop
		/// of a modal dialog or message box that PerformClick is waiting on.
		/// </summary>
		Timer watcher;
		/// <summary>
		/// Message boxes closed by Watch since SetUp.
		/// </summary>
		int boxes;
		/// <summary>
		/// One-shot handler for the next modal dialog; Watch clears it before running it.
		/// </summary>
		Action<Form> onDialog;

		/// <summary>
		/// Runs once for the fixture; the rows are not deleted afterwards. The member and the
		/// administrator join groupID, otherGroupID gets no members here, and the film is linked to
		/// groupID only.
		/// </summary>
		[OneTimeSetUp]
		public void Rows()
		{
			tag = "disc" + DateTime.Now.Ticks;
			int admin = User.Verify("admin", "admin").ID;
			memberID = DatabaseTests.Insert("INSERT INTO Users (UserName, Password, FirstName, LastName) VALUES (@p0, 'pw', 'Mem', 'Ber')", tag);
			groupID = DatabaseTests.Insert("INSERT INTO UserGroups (Name, Description) VALUES (@p0, 'd')", tag);
			otherGroupID = DatabaseTests.Insert("INSERT INTO UserGroups (Name, Description) VALUES (@p0, 'd')", tag + "other");
			DatabaseTests.Sql("INSERT INTO UserGroups_Users (UserGroupID, UserID) VALUES (@p0, @p1)", groupID, memberID);
			DatabaseTests.Sql("INSERT INTO UserGroups_Users (UserGroupID, UserID) VALUES (@p0, @p1)", groupID, admin);
			resourceID = DatabaseTests.Insert("INSERT INTO Resources (Type, Title, Comment) VALUES ('dvd', @p0, 'c')", tag + "film");
			DatabaseTests.Sql("INSERT INTO ResourcesDVD (ResourceID, DVDUniqueID) VALUES (@p0, @p1)", resourceID, Disc);
			DatabaseTests.Sql("INSERT INTO UserGroups_Resources (ResourceID, UserGroupID) VALUES (@p0, @p1)", resourceID, groupID);
			// The member's private clip, from '1,00:01:00:00' to '1,00:02:00:00'; tests attach it
			// to postings or drop a Clip object with the same values.
			clipID = DatabaseTests.Insert("INSERT INTO Clips (ResourceID, Title, Comment, PositionStart, PositionEnd, UserID, Perms) VALUES (@p0, 'Scene', 'c', '1,00:01:00:00', '1,00:02:00:00', @p1, 'private')", resourceID, memberID);
		}

		/// <summary>
		/// Each test starts as the member, with no counted boxes and no pending dialog handler.
		/// </summary>
		[SetUp]
		public void Member()
		{
			UserInfo.getInstance().CurrentUser = new User(memberID);
			boxes = 0;
			onDialog = null;
		}

		/// <summary>
		/// Leaves nothing of one test's windows for the next.
		/// </summary>
		[TearDown]
		public void CloseForms()
		{
			if (watcher != null)
				watcher.Dispose();
			watcher = null;
			// Copied first, because closing a form removes it from Application.OpenForms, and
			// enumerating that live collection while it changes would throw.
			foreach (Form f in new ArrayList(Application.OpenForms))
				f.Close();
			// FileUtility keeps these windows in static fields, so they are cleared once the forms
			// are closed.
			FileUtility.Discussion = null;
			FileUtility.Desktop = null;
		}

		[Test]
		public void AdminCreatesForumLinkedToGroup_EmptyNameRefused()
		{
			UserInfo.getInstance().CurrentUser = User.Verify("admin", "admin");
			DiscussionSelect select = new DiscussionSelect();
			select.Show();
			AddDiscussion add = new AddDiscussion();
			add.SelectWindow = select;
			add.Show();
			// With a null handler only message boxes are closed and counted.
			Watch(null);
			object count = DatabaseTests.Sql("SELECT COUNT(*) FROM Discussions");
			// With the name empty, Add shows one message box, writes no row and leaves the dialog
			// open.
			Get<Button>(add, "btnAdd").PerformClick();
			Assert.AreEqual(1, boxes, "the refusal is told");
			Assert.AreEqual(count, DatabaseTests.Sql("SELECT COUNT(*) FROM Discussions"));
			Assert.IsTrue(add.Visible);

			Get<TextBox>(add, "tbxName").Text = tag + " forum";
			Get<TextBox>(add, "tbxComment").Text = "about films";
			ListBox groups = Get<ListBox>(add, "lbxGroups");
			// Selects only the item whose ID is groupID, then btnDVDToIG is clicked with it
			// selected; the query below shows this group ends up linked to the new forum.
			foreach (object g in groups.Items)
				if (((Group)g).ID == groupID)
					groups.SelectedItem = g;
			Get<Button>(add, "btnDVDToIG").PerformClick();
			Get<Button>(add, "btnAdd").PerformClick();
			object id = DatabaseTests.Sql("SELECT DiscussionID FROM Discussions WHERE Title = @p0 AND Comment = 'about films'", tag + " forum");
			Assert.IsNotNull(id);
			Assert.AreEqual(groupID, Convert.ToInt32(DatabaseTests.Sql("SELECT UserGroupID FROM UserGroups_Discussions WHERE DiscussionID = @p0", id)));
			Assert.IsFalse(add.Visible);
			Assert.IsTrue(Listed(select, tag + " forum"), "the select window is refreshed");
		}

		[Test]
		public void EditForumFromSelect_SavesAndCancelReturns()
		{
			int forum = Forum(groupID);
			DiscussionSelect select = new DiscussionSelect();
			select.Show();
			ListView list = Get<ListView>(select, "lvwDiscussions");
			// The item's Tag holds the discussion id; every other item is deselected, so only this
			// forum is edited.
			foreach (ListViewItem item in list.Items)
				item.Selected = (int)item.Tag == forum;
			// btnEdit opens a modal dialog, so its PerformClick returns only after this handler,
			// run from that dialog's own loop, has renamed and saved.
			Watch(delegate(Form f)
			{
				Get<TextBox>(f, "tbxName").Text = tag + " renamed";
				Get<Button>(f, "btnAdd").PerformClick();
			});
			Get<Button>(select, "btnEdit").PerformClick();
			Assert.AreEqual(tag + " renamed", DatabaseTests.Sql("SELECT Title FROM Discussions WHERE DiscussionID = @p0", forum));
			Assert.AreEqual(groupID, Convert.ToInt32(DatabaseTests.Sql("SELECT UserGroupID FROM UserGroups_Discussions WHERE DiscussionID = @p0", forum)));
			Assert.IsTrue(Listed(select, tag + " renamed"));

			// Cancel closes the dialog and gives the select window back, so New opens again.
			int opened = 0;
			// Set again before each New, since Watch clears onDialog after one use; opened
			// reaching 2 shows that the second New still opens a dialog after a cancel.
			onDialog = delegate(Form f) { opened++; Get<Button>(f, "btnCancel").PerformClick(); };
			Get<Button>(select, "btnNew").PerformClick();
			onDialog = delegate(Form f) { opened++; Get<Button>(f, "btnCancel").PerformClick(); };
			Get<Button>(select, "btnNew").PerformClick();
			Assert.AreEqual(2, opened);
			Assert.IsTrue(select.Enabled && select.Visible);
		}

		[Test]
		public void MemberPicksForumOfOwnGroup()
		{
			// mine belongs to the member's group, other to a group the member is not in.
			int mine = Forum(groupID), other = Forum(otherGroupID);
			// An MDI container, so the discussion window is an MDI child when it shows the select
			// dialog.
			Form desktop = new Form();
			desktop.IsMdiContainer = true;
			desktop.Show();
			PalDiscussion pal = new PalDiscussion();
			pal.MdiParent = desktop;
			pal.Show();
			FileUtility.Discussion = pal;
			ArrayList ids = new ArrayList();
			Exception failure = null;
			// Records every listed id, selects mine and opens it. A throw is kept and the dialog
			// closed, so the modal loop ends instead of hanging; failure is checked afterwards.
			Watch(delegate(Form f)
			{
				foreach (ListViewItem item in Get<ListView>(f, "lvwDiscussions").Items)
				{
					ids.Add(item.Tag);
					item.Selected = (int)item.Tag == mine;
				}
				try
				{
					Get<Button>(f, "btnOpen").PerformClick();
				}
				catch (Exception e)
				{
					failure = e;
					f.Close();
				}
			});
			// As File > Discussion does: the select dialog is shown by the MDI child.
			pal.OpenDiscussionSelect();
			Assert.IsNull(failure);
			Assert.Contains(mine, ids);
			Assert.IsFalse(ids.Contains(other), "a forum of a group the user is not in");
			Assert.AreEqual(mine, pal.disID);
			Assert.AreEqual(0, boxes);
		}

		[Test]
		public void NewMessageWithDroppedClip_SavesPostingAndClipCopy()
		{
			int forum = Forum(groupID);
			PalDiscussion pal = Open(forum);
			Get<Button>(pal, "btnNewThread").PerformClick();
			PalDiscussionAddEdit post = null;
			// btnNewThread returns without a watcher, so the posting form is looked up among the
			// open forms afterwards.
			foreach (Form f in Application.OpenForms)
				if (f is PalDiscussionAddEdit)
					post = (PalDiscussionAddEdit)f;
			Get<TextBox>(post, "tbxPostingTitle").Text = "Robot";
			Get<RichTextBox>(post, "richTextBox1").Text = "Look at this.";
			DataObject data = new DataObject();
			data.SetData(typeof(Clip), new Clip(clipID, resourceID, "Scene", "c", "1,00:01:00:00", "1,00:02:00:00", memberID, DateTime.Now));
			// Drag and drop is simulated by calling the private handler with a DataObject keyed by
			// typeof(Clip), dropped at screen point (10, 10).
			Call(post, typeof(PalDiscussionAddEdit), "pnlClips_DragDrop", post, new DragEventArgs(data, 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy));
			Assert.AreEqual(1, Get<Panel>(post, "pnlClips").Controls.Count);
			Get<Button>(post, "btnSave").PerformClick();

			// A posting with ReplyTo NULL, that is, a new thread by the member.
			int posting = Convert.ToInt32(DatabaseTests.Sql("SELECT PostingID FROM Postings WHERE DiscussionID = @p0 AND Title = 'Robot' AND Body = 'Look at this.' AND UserID = @p1 AND ReplyTo IS NULL", forum, memberID));
			object copy = DatabaseTests.Sql("SELECT ClipID FROM Postings_Clips WHERE PostingID = @p0", posting);
			// The attachment is a new clip row, not clipID: public, on the same resource and owned
			// by the discussion user.
			Assert.AreNotEqual(clipID, Convert.ToInt32(copy));
			Assert.AreEqual(FileUtility.GetDiscussionUserID(), Convert.ToInt32(DatabaseTests.Sql("SELECT UserID FROM Clips WHERE ClipID = @p0 AND ResourceID = @p1 AND Perms = 'public'", copy, resourceID)));
			Assert.AreEqual(posting, ((Posting)pal.trvThread.SelectedNode.Tag).ID, "the new posting is shown");
			Assert.AreEqual("Attached Clips : 1", Get<Label>(pal, "label3").Text);
		}

		[Test]
		public void ReplyAndQuickReplyNestUnderTheThread()
		{
			int forum = Forum(groupID);
			// The root is three days old; both replies are saved now, so the last-reply text reads
			// Today.
			int root = Post(forum, null, memberID, "Thread", DateTime.Now.AddDays(-3));
			DatabaseTests.Sql("INSERT INTO Postings_Clips (PostingID, ClipID) VALUES (@p0, @p1)", root, clipID);
			PalDiscussion pal = Open(forum);
			// The reply dialog answers the selected node; the quick reply then answers the first
			// reply, one level down.
			pal.trvThread.SelectedNode = pal.trvThread.Nodes[0];
			Get<Button>(pal, "btnReply").PerformClick();
			Save(pal, "first reply");
			pal.trvThread.SelectedNode = pal.trvThread.Nodes[0].Nodes[0];
			Get<Button>(pal, "btnQuickReply").PerformClick();
			Save(pal, "quick reply");

			TreeNode thread = pal.trvThread.Nodes[0];
			Assert.AreEqual(root, ((Posting)thread.Tag).ID);
			TreeNode reply = thread.Nodes[0];
			Assert.AreEqual("Re: Thread", ((Posting)reply.Tag).Title);
			// Each level adds one "Re: " to the title it answers; "(2 replies)" counts both
			// levels, and "(Clips: 1)" counts the clip attached to the root.
			Assert.AreEqual("Re: Re: Thread", ((Posting)reply.Nodes[0].Tag).Title);
			StringAssert.StartsWith("(Last reply: Today) ", thread.Text);
			StringAssert.Contains("Thread (Clips: 1) - " + tag, thread.Text);
			StringAssert.EndsWith("(2 replies)", thread.Text);
		}

		[Test]
		public void EditOwnPostingOnly_CountsBodyChanges()
		{
			int forum = Forum(groupID);
			// The administrator's posting is older, so the two roots come in a known order.
			int other = Post(forum, null, User.Verify("admin", "admin").ID, "Admin's", DateTime.Now.AddMinutes(-2));
			int mine = Post(forum, null, memberID, "Mine", DateTime.Now.AddMinutes(-1));
			PalDiscussion pal = Open(forum);
			Select(pal, other);
			Assert.IsFalse(Get<Button>(pal, "btnEdit").Enabled, "not one's own posting");
			Select(pal, mine);
			Assert.IsTrue(Get<Button>(pal, "btnEdit").Enabled);
			Get<Button>(pal, "btnEdit").PerformClick();
			Save(pal, "new body");
			Assert.AreEqual("new body", DatabaseTests.Sql("SELECT Body FROM Postings WHERE PostingID = @p0", mine));
			// The first edit changes the body and raises NumberTimesEdited from its start to 1.
			Assert.AreEqual(1, Convert.ToInt32(DatabaseTests.Sql("SELECT NumberTimesEdited FROM Postings WHERE PostingID = @p0", mine)));
			StringAssert.EndsWith("(edited 1 time)", Get<Label>(pal, "lblPostingTitle").Text);

			// A second edit that keeps the body is not counted.
			Select(pal, mine);
			Get<Button>(pal, "btnEdit").PerformClick();
			PalDiscussionAddEdit edit = (PalDiscussionAddEdit)pal.OwnedForms[pal.OwnedForms.Length - 1];
			Get<TextBox>(edit, "tbxPostingTitle").Text = "Mine, retitled";
			Get<Button>(edit, "btnSave").PerformClick();
			Assert.AreEqual(1, Convert.ToInt32(DatabaseTests.Sql("SELECT NumberTimesEdited FROM Postings WHERE PostingID = @p0 AND Title = 'Mine, retitled'", mine)));
		}

		[Test]
		public void SortByDateAndRefresh()
		{
			int forum = Forum(groupID);
			int older = Post(forum, null, memberID, "Older", DateTime.Now.AddDays(-2));
			int newer = Post(forum, null, memberID, "Newer", DateTime.Now.AddDays(-1));
			PalDiscussion pal = Open(forum);
			// With no sort chosen, roots come newest first.
			Assert.AreEqual(new int[] { newer, older }, Roots(pal), "newest first by default");
			Get<MenuItem>(pal, "ascending").PerformClick();
			Assert.AreEqual(new int[] { older, newer }, Roots(pal));
			// Added after ascending order was chosen; Refresh re-reads the forum and keeps that
			// order.
			int added = Post(forum, null, memberID, "Added", DateTime.Now);
			Get<Button>(pal, "btnRefresh").PerformClick();
			Assert.AreEqual(new int[] { older, newer, added }, Roots(pal));
			Get<MenuItem>(pal, "descending").PerformClick();
			Assert.AreEqual(new int[] { added, newer, older }, Roots(pal));
		}

		[Test]
		public void AttachedClipOpensInDvdViewer()
		{
			int forum = Forum(groupID);
			int posting = Post(forum, null, memberID, "With clip", DateTime.Now);
			DatabaseTests.Sql("INSERT INTO Postings_Clips (PostingID, ClipID) VALUES (@p0, @p1)", posting, clipID);
			PalDiscussion pal = Open(forum);
			// Shows the posting's clips as ClipControls in pnlClips; the link of the last one is
			// used.
			pal.viewPosting(posting);
			LinkLabel link = null;
			foreach (Control c in Get<Panel>(pal, "pnlClips").Controls)
				if (c is ClipControl)
					link = Get<LinkLabel>(c, "lnkTitle");
			// The old value is kept and put back in finally, so the setting does not reach other
			// tests.
			string disc = Environment.GetEnvironmentVariable("XMAS_DVD_DISC");
			Environment.SetEnvironmentVariable("XMAS_DVD_DISC", Disc);
			try
			{
				// Calls the protected OnLinkClicked with the first link, as a click on it would.
				Call(link, typeof(LinkLabel), "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
			}
			finally
			{
				Environment.SetEnvironmentVariable("XMAS_DVD_DISC", disc);
			}
			PalDisplayDVD viewer = null;
			foreach (Form f in Application.OpenForms)
				if (f is PalDisplayDVD)
					viewer = (PalDisplayDVD)f;
			Assert.IsNotNull(viewer);
			Assert.AreEqual(resourceID, Get<Resource>(viewer, "LoadedResource").ID);
		}

		[Test]
		public void ExitCancelledByUnsavedEssayKeepsDiscussionOpen()
		{
			StyledDesktop desktop = new StyledDesktop();
			desktop.Show();
			// Opens the discussion window, which FileUtility.Discussion then holds, and an essay
			// form as an MDI child of the desktop.
			FileUtility.ViewDisscussions();
			PalDiscussion pal = FileUtility.Discussion;
			FileUtility.ViewEssay(null);
			EssayForm3 essay = null;
			foreach (Form f in desktop.MdiChildren)
				if (f is EssayForm3)
					essay = (EssayForm3)f;
			((RichTextBox)Get<Control>(essay, "editor").Controls[0]).SelectedText = "unsaved";
			// File > Exit; the essay's question is closed, which cancels.
			Watch(null);
			Call(desktop, typeof(StyledDesktop), "menuButtonItem11_Activate", desktop, EventArgs.Empty);
			// The essay is marked saved again once the exit has been checked, before TearDown
			// closes every form.
			typeof(EssayForm3).GetField("bSaved", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(essay, true);
			Assert.AreEqual(1, boxes);
			Assert.IsFalse(desktop.IsDisposed);
			Assert.IsFalse(pal.IsDisposed, "the discussion window stays");
			Assert.AreSame(pal, FileUtility.Discussion);
		}

		[Test]
		public void ClipDroppedOnEmptyPanelSpace_StaysInPlace()
		{
			PalDiscussion pal = Open(Forum(groupID));
			Get<Button>(pal, "btnNewThread").PerformClick();
			PalDiscussionAddEdit post = null;
			foreach (Form f in Application.OpenForms)
				if (f is PalDiscussionAddEdit)
					post = (PalDiscussionAddEdit)f;
			Panel clips = Get<Panel>(post, "pnlClips");
			Clip clip = new Clip(clipID, resourceID, "Scene", "c", "1,00:01:00:00", "1,00:02:00:00", memberID, DateTime.Now);
			// Near the panel's bottom-right corner, in screen coordinates, where no ClipControl
			// sits.
			Point below = clips.PointToScreen(new Point(clips.Width - 5, clips.Height - 5));
			DataObject data = new DataObject();
			data.SetData(typeof(Clip), clip);
			Call(post, typeof(PalDiscussionAddEdit), "pnlClips_DragDrop", post, new DragEventArgs(data, 0, below.X, below.Y, DragDropEffects.Copy, DragDropEffects.Copy));
			// The same clip again from My Clips, and the clip itself dragged to reorder.
			Watch(null);
			Call(post, typeof(PalDiscussionAddEdit), "pnlClips_DragDrop", post, new DragEventArgs(data, 0, below.X, below.Y, DragDropEffects.Copy, DragDropEffects.Copy));
			Assert.AreEqual(1, boxes, "the duplicate is told");
			// The ClipControl itself, wrapped in a DataObject, is dropped on empty space; the
			// panel still holds one control with the same clip.
			Call(post, typeof(PalDiscussionAddEdit), "pnlClips_DragDrop", post, new DragEventArgs(new DataObject(clips.Controls[0]), 0, below.X, below.Y, DragDropEffects.Copy, DragDropEffects.Copy));
			Assert.AreEqual(1, clips.Controls.Count);
			Assert.AreEqual(clipID, ((ClipControl)clips.Controls[0]).Clip.ID);
		}

		[Test]
		public void ThreadTree_RepliesUnderParents_CountsAndLastReply()
		{
			int forum = Forum(groupID);
			// a is a thread, b answers a, c answers b, and d stands alone; Dated gives the tree
			// the same dates.
			int a = Post(forum, null, memberID, "A thread", DateTime.Now.AddDays(-10));
			int b = Post(forum, a, memberID, "A reply with a long title", DateTime.Now.AddDays(-5));
			int c = Post(forum, b, memberID, "Reply to reply", DateTime.Now.AddDays(-2));
			int d = Post(forum, null, memberID, "Lone", DateTime.Now.AddDays(-1));
			DatabaseTests.Sql("INSERT INTO Postings_Clips (PostingID, ClipID) VALUES (@p0, @p1)", b, clipID);
			TreeNodeCollectionExt tree = new TreeNodeCollectionExt();
			tree.Add(Dated(a, -10), "");
			tree.Add(Dated(d, -1), "");
			// The parent is a new Posting(a), not the node's own object; GetNode below likewise
			// finds b's node from a new Posting(b).
			tree.Add(Dated(b, -5), "", new Posting(a));
			tree.Add(Dated(c, -2), "", new Posting(b));

			Assert.AreEqual(2, tree.BranchCount);
			TreeNode thread = tree.Nodes[0];
			Assert.AreEqual(b, ((Posting)thread.Nodes[0].Tag).ID);
			Assert.AreEqual(c, ((Posting)thread.Nodes[0].Nodes[0].Tag).ID);
			Assert.AreSame(thread.Nodes[0], tree.GetNode(new Posting(b)));
			// The latest reply in a's thread is c, two days old.
			StringAssert.StartsWith("(Last reply: 2 days ago) ", thread.Text);
			StringAssert.EndsWith("A thread - " + tag + " (2 replies)", thread.Text);
			// The 25-character title "A reply with a long title" shows as its first 19 characters
			// followed by " ...".
			StringAssert.Contains(" A reply with a long ... (Clips: 1) - ", thread.Nodes[0].Text);
			// A thread with no replies shows only its short date, its title and the user name.
			Assert.AreEqual(DateTime.Now.AddDays(-1).ToShortDateString() + " Lone - " + tag, tree.Nodes[1].Text);
			Assert.AreEqual(1, tree.GetBranches(1, 10).Length);
		}

		/// <summary>
		/// Every 100 ms, in the message loop of whatever dialog is up: message boxes are closed
		/// (and counted), and the first other modal dialog is handed to onDialog, posted to its
		/// message loop so that this tick is over before the dialog shows a message box.
		/// </summary>
		void Watch(Action<Form> dialog)
		{
			onDialog = dialog;
			watcher = new Timer();
			watcher.Interval = 100;
			watcher.Tick += delegate
			{
				// Copied for the same reason as in TearDown: closing a form changes OpenForms.
				foreach (Form f in new ArrayList(Application.OpenForms))
				{
					if (f.GetType().Name == "MessageBoxForm")
					{
						boxes++;
						f.Close();
					}
					else if (f.Modal && onDialog != null)
					{
						// Captured and cleared before posting, so later ticks don't hand the same
						// dialog over again while the posted call waits in its queue.
						Action<Form> act = onDialog;
						Form dialog = f;
						onDialog = null;
						f.BeginInvoke((MethodInvoker)delegate { act(dialog); });
					}
				}
			};
			watcher.Start();
		}

		/// <summary>
		/// Exact match on the item text.
		/// </summary>
		static bool Listed(DiscussionSelect select, string title)
		{
			foreach (ListViewItem item in Get<ListView>(select, "lvwDiscussions").Items)
				if (item.Text == title)
					return true;
			return false;
		}

		PalDiscussion Open(int forum)
		{
			PalDiscussion pal = new PalDiscussion();
			pal.Show();
			FileUtility.Discussion = pal;
			// A forum of zero or below opens the window without loading any postings.
			if (forum > 0)
				pal.LoadDiscussions(forum);
			return pal;
		}

		/// <summary>
		/// Saves the reply or edit dialog the discussion window just opened, with the given body.
		/// </summary>
		static void Save(PalDiscussion pal, string body)
		{
			// The last owned form is the dialog the window opened most recently.
			PalDiscussionAddEdit dlg = (PalDiscussionAddEdit)pal.OwnedForms[pal.OwnedForms.Length - 1];
			Get<RichTextBox>(dlg, "richTextBox1").Text = body;
			Get<Button>(dlg, "btnSave").PerformClick();
		}

		/// <summary>
		/// Only top-level nodes are searched, so only thread roots can be selected; with no match
		/// the selection stays as it was.
		/// </summary>
		static void Select(PalDiscussion pal, int posting)
		{
			foreach (TreeNode n in pal.trvThread.Nodes)
				if (((Posting)n.Tag).ID == posting)
					pal.trvThread.SelectedNode = n;
		}

		/// <summary>
		/// Root posting ids in their displayed order.
		/// </summary>
		static int[] Roots(PalDiscussion pal)
		{
			int[] ids = new int[pal.trvThread.Nodes.Count];
			for (int i = 0; i < ids.Length; i++)
				ids[i] = ((Posting)pal.trvThread.Nodes[i].Tag).ID;
			return ids;
		}

		/// <summary>
		/// The date is set on the object only, not in the database.
		/// </summary>
		static Posting Dated(int id, int days)
		{
			Posting p = new Posting(id);
			p.Date = DateTime.Now.AddDays(days);
			return p;
		}

		int Forum(int group)
		{
			int id = DatabaseTests.Insert("INSERT INTO Discussions (Title, Comment) VALUES (@p0, 'c')", tag + " forum " + (++serial));
			DatabaseTests.Sql("INSERT INTO UserGroups_Discussions (DiscussionID, UserGroupID) VALUES (@p0, @p1)", id, group);
			return id;
		}

		/// <summary>
		/// A null replyTo is stored as DBNull, which gives a thread root; otherwise the id of the
		/// posting it answers.
		/// </summary>
		static int Post(int forum, object replyTo, int user, string title, DateTime date)
		{
			return DatabaseTests.Insert("INSERT INTO Postings (DiscussionID, ReplyTo, UserID, DateModified, Title, Body, OriginalMessage) VALUES (@p0, @p1, @p2, @p3, @p4, 'body', 'body')",
				forum, replyTo == null ? DBNull.Value : replyTo, user, date, title);
		}

		/// <summary>
		/// Searches public and non-public instance fields; a wrong name makes GetField return null
		/// and the call throw.
		/// </summary>
		static T Get<T>(object o, string field)
		{
			return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
		}

		/// <summary>
		/// The declaring type is passed so a protected member of a base, such as
		/// LinkLabel.OnLinkClicked, is found; only non-public instance methods are searched.
		/// </summary>
		static void Call(object o, Type type, string method, params object[] args)
		{
			type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
		}
	}
}
