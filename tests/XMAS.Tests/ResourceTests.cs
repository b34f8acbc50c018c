using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// Resource management through the Resource Manager's own methods (private, so reached by
	/// reflection), and text resources through the Text pane, PalDisplayText and FindDialog.
	/// Paths that ask through a MessageBox are left out.
	/// </summary>
	[TestFixture]
	public class ResourceTests
	{
		private static string Unique(string prefix)
		{
			return prefix + " " + Guid.NewGuid().ToString("N").Substring(0, 10);
		}

		private static int NewGroup(params int[] users)
		{
			int id = DatabaseTests.Insert("INSERT INTO UserGroups (Name, Perms) VALUES (@p0, 'public')", Unique("group"));
			foreach (int u in users)
				DatabaseTests.Sql("INSERT INTO UserGroups_Users (UserGroupID, UserID) VALUES (@p0, @p1)", id, u);
			return id;
		}

		private static int NewResource(string type, string title, params int[] groups)
		{
			int id = DatabaseTests.Insert("INSERT INTO Resources (Type, Title) VALUES (@p0, @p1)", type, title);
			foreach (int g in groups)
				DatabaseTests.Sql("INSERT INTO UserGroups_Resources (ResourceID, UserGroupID) VALUES (@p0, @p1)", id, g);
			return id;
		}

		/// <summary>
		/// The group ids linked to a resource, in order, as "3,5".
		/// </summary>
		private static string Links(int resourceID)
		{
			object s = DatabaseTests.Sql("SELECT group_concat(UserGroupID) FROM (SELECT UserGroupID FROM UserGroups_Resources WHERE ResourceID = @p0 ORDER BY UserGroupID)", resourceID);
			return s == DBNull.Value ? "" : s.ToString();
		}

		private static string Ids(ListBox list)
		{
			ArrayList ids = new ArrayList();
			foreach (Group g in list.Items)
				ids.Add(g.ID);
			ids.Sort();
			string s = "";
			foreach (int id in ids)
				s += (s == "" ? "" : ",") + id;
			return s;
		}

		private static object Field(object o, string name)
		{
			return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		private static object Call(object o, string name, params object[] args)
		{
			try
			{
				return o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
			}
			catch (TargetInvocationException e)
			{
				throw e.InnerException;
			}
		}

		private static void Select(ListBox list, params int[] groupIDs)
		{
			list.ClearSelected();
			for (int i = 0; i < list.Items.Count; i++)
				if (Array.IndexOf(groupIDs, ((Group)list.Items[i]).ID) >= 0)
					list.SetSelected(i, true);
		}

		/// <summary>
		/// J8 on the Text tab: Enter in the file box loads the file, two groups selected together
		/// move to the included list, the resource is added with its links, then saved with one
		/// group dropped and another added: the stored links follow the list.
		/// </summary>
		[Test]
		public void ManagerAddsAndChangesATextResourceWithItsGroups()
		{
			int g1 = NewGroup(), g2 = NewGroup(), g3 = NewGroup();
			string file = Path.GetTempFileName();
			File.WriteAllText(file, "The keeper watched the harbour.");
			string title = Unique("Keeper");
			PalResourcesAddEdit dlg = new PalResourcesAddEdit();
			dlg.Show();
			try
			{
				// Clicking the Text tab fills its groups list.
				((TabControl)Field(dlg, "tbcResources")).SelectedIndex = 2;
				Call(dlg, "tbcResources_Click", null, EventArgs.Empty);
				// A title is typed first, so a wrong Enter (adding instead of loading) adds
				// silently rather than asking.
				((TextBox)Field(dlg, "tbxTitle")).Text = title;
				((TextBox)Field(dlg, "tbxAuthor")).Text = "A. Writer";
				((TextBox)Field(dlg, "tbxFileName")).Text = file;
				Call(dlg, "tbxFileName_KeyDown", null, new KeyEventArgs(Keys.Enter));
				Assert.AreEqual("The keeper watched the harbour.", ((RichTextBox)Field(dlg, "richTextBox1")).Text);
				Assert.IsNull(DatabaseTests.Sql("SELECT ResourceID FROM Resources WHERE Title = @p0", title), "Enter only loads the file");

				ListBox groups = (ListBox)Field(dlg, "cmbGroupNamesText");
				ListBox included = (ListBox)Field(dlg, "cmbIncludedGroupsText");
				Select(groups, g1, g2);
				Call(dlg, "btnTextToIG_Click", null, EventArgs.Empty);
				Assert.AreEqual(g1 + "," + g2, Ids(included));
				Assert.IsTrue((bool)Call(dlg, "addTextResource"));

				int id = Convert.ToInt32(DatabaseTests.Sql("SELECT ResourceID FROM Resources WHERE Title = @p0 AND Type = 'text'", title));
				ResourceText rt = new ResourceText(new Resource(id));
				Assert.AreEqual("The keeper watched the harbour.", rt.Text);
				Assert.AreEqual("A. Writer", rt.Author);
				Assert.AreEqual(g1 + "," + g2, Links(id));

				Select(included, g1);
				Call(dlg, "btnTextToG_Click", null, EventArgs.Empty);
				Select(groups, g3);
				Call(dlg, "btnTextToIG_Click", null, EventArgs.Empty);
				Assert.IsTrue((bool)Call(dlg, "EditResourceText", rt, title + " 2", "New text."));
				Assert.AreEqual(g2 + "," + g3, Links(id));
				ResourceText saved = new ResourceText(new Resource(id));
				Assert.AreEqual(title + " 2", saved.Title);
				Assert.AreEqual("New text.", saved.Text);
			}
			finally
			{
				dlg.Close();
				File.Delete(file);
			}
		}

		/// <summary>
		/// J8 on the DVD tab: a DVD renamed with Save Changes, then saved again with another
		/// director, keeps its new title, and the list shows it.
		/// </summary>
		[Test]
		public void ManagerSavesARenamedDVDTwice()
		{
			string title = Unique("Casablanca");
			int id = NewResource("dvd", title);
			DatabaseTests.Sql("INSERT INTO ResourcesDVD (ResourceID, DVDUniqueID, Director) VALUES (@p0, @p1, 'Curtiz')", id, Unique("DISC"));
			PalResourcesAddEdit dlg = new PalResourcesAddEdit();
			dlg.Show();
			try
			{
				ListBox list = (ListBox)Field(dlg, "DVDResources");
				list.SelectedIndex = ((ArrayList)list.Tag).IndexOf(new Resource(id, title));
				((TextBox)Field(dlg, "tbxDVDTitle")).Text = title + " 2";
				UserGroupTests.Answer("Yes");
				Call(dlg, "btnDVDUpdate_Click", null, EventArgs.Empty);
				Assert.AreEqual(title + " 2", list.SelectedItem);
				((TextBox)Field(dlg, "tbxDVDDirector")).Text = "M. Curtiz";
				UserGroupTests.Answer("Yes");
				Call(dlg, "btnDVDUpdate_Click", null, EventArgs.Empty);
				Assert.AreEqual(title + " 2", DatabaseTests.Sql("SELECT Title FROM Resources WHERE ResourceID = @p0", id));
				Assert.AreEqual("M. Curtiz", DatabaseTests.Sql("SELECT Director FROM ResourcesDVD WHERE ResourceID = @p0", id));
			}
			finally
			{
				dlg.Close();
			}
		}

		/// <summary>
		/// A title is refused when blank or when a resource of the same type has it, whatever its
		/// case; one of another type doesn't count.
		/// </summary>
		[Test]
		public void TitleIsRefusedOnlyWhenBlankOrTakenByTheSameType()
		{
			string title = Unique("Harbour");
			NewResource("image", title);
			PalResourcesAddEdit dlg = new PalResourcesAddEdit();
			try
			{
				Assert.IsFalse((bool)Call(dlg, "isTitleValid", title, Resource.ResourceType.Image));
				Assert.IsFalse((bool)Call(dlg, "isTitleValid", title.ToUpper(), Resource.ResourceType.Image));
				Assert.IsTrue((bool)Call(dlg, "isTitleValid", title, Resource.ResourceType.Text));
				Assert.IsTrue((bool)Call(dlg, "isTitleValid", title, Resource.ResourceType.DVD));
				Assert.IsTrue((bool)Call(dlg, "isTitleValid", Unique("Free"), Resource.ResourceType.Image));
				Assert.IsFalse((bool)Call(dlg, "isTitleValid", "  ", Resource.ResourceType.Text));
			}
			finally
			{
				dlg.Dispose();
			}
		}

		/// <summary>
		/// A DVD unique ID or an image URL already stored is refused, and so is a blank one.
		/// </summary>
		[Test]
		public void StoredDVDIDsAndImageURLsAreRefused()
		{
			string disc = Unique("DISC");
			string url = "/tmp/" + Unique("map") + ".png";
			DatabaseTests.Sql("INSERT INTO ResourcesDVD (ResourceID, DVDUniqueID) VALUES (@p0, @p1)", NewResource("dvd", Unique("Film")), disc);
			DatabaseTests.Sql("INSERT INTO ResourcesImage (ResourceID, url) VALUES (@p0, @p1)", NewResource("image", Unique("Map")), url);
			PalResourcesAddEdit dlg = new PalResourcesAddEdit();
			try
			{
				Assert.IsFalse((bool)Call(dlg, "isDVDUniqueIDValid", disc.ToLower()));
				Assert.IsTrue((bool)Call(dlg, "isDVDUniqueIDValid", Unique("DISC")));
				Assert.IsFalse((bool)Call(dlg, "isDVDUniqueIDValid", " "));
				Assert.IsFalse((bool)Call(dlg, "isImageURLValid", url));
				Assert.IsTrue((bool)Call(dlg, "isImageURLValid", url + "x"));
				Assert.IsFalse((bool)Call(dlg, "isImageURLValid", ""));
			}
			finally
			{
				dlg.Dispose();
			}
		}

		/// <summary>
		/// J9: the Text pane of a member lists the texts of its groups once each (one linked
		/// through two of them), not another group's text nor its own groups' images; the viewer
		/// shows the text and Ctrl+F's Find Next selects the word.
		/// </summary>
		[Test]
		public void MembersTextPaneListsItsTextsAndTheViewerFindsAWord()
		{
			int member = DatabaseTests.Insert("INSERT INTO Users (UserName, Password) VALUES (@p0, 'pw')", Unique("member"));
			int mine = NewGroup(member), alsoMine = NewGroup(member), notMine = NewGroup();
			string title = Unique("Keeper");
			int text = NewResource("text", title, mine, alsoMine);
			DatabaseTests.Sql("INSERT INTO ResourcesText (ResourceID, Data) VALUES (@p0, @p1)", text, "One night a storm came to the harbour.");
			NewResource("text", Unique("Other"), notMine);
			NewResource("image", Unique("Map"), mine);
			UserInfo.getInstance().CurrentUser = new User(member);

			TextResourcePanel pane = new TextResourcePanel();
			pane.refreshList(true);
			ListView list = (ListView)Field(pane, "listView1");
			Assert.AreEqual(1, list.Items.Count);
			Assert.AreEqual(title, list.Items[0].Text);
			pane.Dispose();

			PalDisplayText viewer = new PalDisplayText();
			viewer.LoadData(new Resource(text));
			viewer.Show();
			try
			{
				RichTextBox rtb = (RichTextBox)Field(viewer, "rtbText");
				Assert.AreEqual("One night a storm came to the harbour.", rtb.Text);
				Assert.AreEqual(title, viewer.Text);

				// Checked first, so that Find Next below never meets its "End of search" box.
				Assert.AreEqual(rtb.Text.IndexOf("harbour"), viewer.search("HARBOUR", 0, 0, RichTextBoxFinds.None));
				rtb.Select(0, 0);
				Call(viewer, "PalDisplayText_KeyDown", null, new KeyEventArgs(Keys.Control | Keys.F));
				FindDialog find = FindDialog.GetDefaultFindDialog();
				Assert.IsTrue(find.Visible);
				((ComboBox)Field(find, "comboBox1")).Text = "HARBOUR";
				Call(find, "bttnFindNext_Click", null, EventArgs.Empty);
				Assert.AreEqual("harbour", rtb.SelectedText);
				Assert.AreEqual(rtb.Text.IndexOf("harbour"), rtb.SelectionStart);
			}
			finally
			{
				viewer.Close();
			}
		}

		/// <summary>
		/// search gives -1 for a word that isn't there (FindDialog then says so), for one before
		/// the start, and for one that matches only when case or whole words are ignored.
		/// </summary>
		[Test]
		public void SearchHonoursItsStartAndOptions()
		{
			int text = NewResource("text", Unique("Storm"));
			DatabaseTests.Sql("INSERT INTO ResourcesText (ResourceID, Data) VALUES (@p0, @p1)", text, "Storms came; a storm came.");
			PalDisplayText viewer = new PalDisplayText();
			viewer.LoadData(new Resource(text));
			viewer.Show();
			try
			{
				Assert.AreEqual(-1, viewer.search("dragon", 0, 0, RichTextBoxFinds.None));
				Assert.AreEqual(0, viewer.search("storm", 0, 0, RichTextBoxFinds.None));
				Assert.AreEqual(15, viewer.search("storm", 1, 0, RichTextBoxFinds.None));
				Assert.AreEqual(15, viewer.search("storm", 0, 0, RichTextBoxFinds.MatchCase));
				Assert.AreEqual(15, viewer.search("storm", 0, 0, RichTextBoxFinds.WholeWord));
				Assert.AreEqual(-1, viewer.search("storm", 0, 10, RichTextBoxFinds.MatchCase));
				Assert.AreEqual(-1, viewer.search("came", 25, 0, RichTextBoxFinds.None));
			}
			finally
			{
				viewer.Close();
			}
		}
	}
}
