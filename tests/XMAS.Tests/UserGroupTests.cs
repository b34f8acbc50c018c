using System;
using System.Windows.Forms;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// Admin > User Management (UserAccounts, AddEditUser, UpdateUser) and Admin > Group Management
	/// (GroupManagementWindow, AddEditGroup), driven through their own buttons; plus the rules they
	/// rest on: User.Verify refuses deleted users, and group membership decides which resources a
	/// user sees.
	/// </summary>
	[TestFixture]
	public class UserGroupTests
	{
		static string NewName()
		{
			return "ug" + Guid.NewGuid().ToString("N").Substring(0, 12);
		}

		static int NewUser(string name)
		{
			DatabaseTests.Sql("INSERT INTO Users (UserName, Password, FirstName, LastName) VALUES (@p0, 'pw', 'F', 'L')", name);
			return Convert.ToInt32(DatabaseTests.Sql("SELECT UserID FROM Users WHERE UserName = @p0", name));
		}

		static int NewGroup(string name)
		{
			DatabaseTests.Sql("INSERT INTO UserGroups (Name, Description) VALUES (@p0, 'd')", name);
			return Convert.ToInt32(DatabaseTests.Sql("SELECT UserGroupID FROM UserGroups WHERE Name = @p0", name));
		}

		static int NewResource(string type)
		{
			string title = NewName();
			DatabaseTests.Sql("INSERT INTO Resources (Type, Title) VALUES (@p0, @p1)", type, title);
			return Convert.ToInt32(DatabaseTests.Sql("SELECT ResourceID FROM Resources WHERE Title = @p0", title));
		}

		static void Link(string table, string column, int id, int groupId)
		{
			DatabaseTests.Sql("INSERT INTO " + table + " (" + column + ", UserGroupID) VALUES (@p0, @p1)", id, groupId);
		}

		static Control Find(Control parent, string name)
		{
			return parent.Controls.Find(name, true)[0];
		}

		static void Click(Control parent, string button)
		{
			((Button)Find(parent, button)).PerformClick();
		}

		static ListViewItem Row(Form f, string list, string text)
		{
			foreach (ListViewItem item in ((ListView)Find(f, list)).Items)
				if (item.Text == text)
					return item;
			return null;
		}

		/// <summary>
		/// Selects the item with this id (a User or a Resource) in the named list box, then clicks
		/// the button that moves it, with its tab page shown as a user would have it.
		/// </summary>
		static void Move(AddEditGroup dlg, string tabPage, string list, int id, string button)
		{
			((TabControl)Find(dlg, "tabControl1")).SelectedTab = (TabPage)Find(dlg, tabPage);
			ListBox lbx = (ListBox)Find(dlg, list);
			lbx.ClearSelected();
			for (int i = 0; i < lbx.Items.Count; i++)
				if ((lbx.Items[i] is User ? ((User)lbx.Items[i]).ID : ((Resource)lbx.Items[i]).ID) == id)
					lbx.SetSelected(i, true);
			Assert.AreEqual(1, lbx.SelectedItems.Count, list + " lists " + id);
			Click(dlg, button);
		}

		/// <summary>
		/// Answers the next message box with the named button, so no box is left waiting.
		/// </summary>
		internal static void Answer(string button)
		{
			Timer t = new Timer();
			t.Interval = 100;
			t.Tick += delegate
			{
				foreach (Form f in Application.OpenForms)
				{
					if (f.GetType().Name.IndexOf("MessageBox") < 0)
						continue;
					t.Stop();
					foreach (Control c in f.Controls)
						if (c is Button && c.Text.Replace("&", "") == button)
						{
							((Button)c).PerformClick();
							return;
						}
					f.Close();
					return;
				}
			};
			t.Start();
		}

		[TearDown]
		public void LogOut()
		{
			UserInfo.getInstance().CurrentUser = null;
		}

		/// <summary>
		/// J11 add: AddEditUser's OK writes the Users row, its group links and its UserHomePages
		/// row; the user can log in, and the User Account Manager lists it with its group.
		/// </summary>
		[Test]
		public void AddUserSavesItsRowGroupsAndHomePageAndTheListShowsIt()
		{
			string group = NewName(), name = NewName();
			int groupId = NewGroup(group);
			AddEditUser dlg = new AddEditUser();
			dlg.Show();
			Find(dlg, "tbxUserName").Text = name;
			Find(dlg, "tbxPassword").Text = "secret";
			Find(dlg, "tbxFirstName").Text = "Ann";
			Find(dlg, "tbxLastName").Text = "Lee";
			CheckedListBox groups = (CheckedListBox)Find(dlg, "clbGroups");
			for (int i = 0; i < groups.Items.Count; i++)
				groups.SetItemChecked(i, ((Group)groups.Items[i]).ID == groupId);
			Click(dlg, "btnOK");
			Assert.AreEqual(DialogResult.OK, dlg.DialogResult);
			dlg.Close();

			User u = User.Verify(name, "secret");
			Assert.IsNotNull(u);
			Assert.AreEqual(1, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM UserGroups_Users WHERE UserID = @p0 AND UserGroupID = @p1", u.ID, groupId)));
			Assert.AreEqual(1, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM UserHomePages WHERE UserID = @p0", u.ID)));

			UserAccounts list = new UserAccounts();
			list.Show();
			ListViewItem row = Row(list, "listView1", name);
			Assert.IsNotNull(row);
			Assert.AreEqual(new string[] {name, "Ann", "Lee", group, "User", "ACTIVE"},
				new string[] {row.SubItems[0].Text, row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[3].Text, row.SubItems[4].Text, row.SubItems[5].Text});
			list.Close();
		}

		/// <summary>
		/// J11 edit: UpdateUser shows the user's fields and groups, and OK saves the new name,
		/// role and groups; an empty password box keeps the password.
		/// </summary>
		[Test]
		public void EditUserSavesNameRoleAndGroupsAndKeepsThePassword()
		{
			string name = NewName();
			int userId = NewUser(name);
			int oldGroup = NewGroup(NewName()), newGroup = NewGroup(NewName());
			Link("UserGroups_Users", "UserID", userId, oldGroup);

			UpdateUser dlg = new UpdateUser();
			dlg.User = new User(userId);
			dlg.Show();
			Assert.AreEqual(name, Find(dlg, "tbxUserName").Text);
			CheckedListBox groups = (CheckedListBox)Find(dlg, "clbGroups");
			Assert.AreEqual(1, groups.CheckedItems.Count);
			Assert.AreEqual(oldGroup, ((Group)groups.CheckedItems[0]).ID);
			Find(dlg, "tbxFirstName").Text = "Bea";
			Find(dlg, "tbxLastName").Text = "Ray";
			((CheckBox)Find(dlg, "chbAdmin")).Checked = true;
			for (int i = 0; i < groups.Items.Count; i++)
				groups.SetItemChecked(i, ((Group)groups.Items[i]).ID == newGroup);
			Click(dlg, "btnOK");
			Assert.AreEqual(DialogResult.OK, dlg.DialogResult);
			dlg.Close();

			User u = User.Verify(name, "pw");
			Assert.IsNotNull(u);
			Assert.AreEqual("Bea Ray", u.FullName);
			Assert.IsTrue(u.isAdmin);
			Assert.AreEqual(new int[] {newGroup}, u.Groups.ToArray(typeof(int)));
		}

		/// <summary>
		/// J11 delete: the Delete button marks the user DELETED in the list, drops its group
		/// links, and the user can no longer log in.
		/// </summary>
		[Test]
		public void DeleteUserShowsDeletedAndTheUserCanNoLongerLogIn()
		{
			string name = NewName();
			int userId = NewUser(name);
			Link("UserGroups_Users", "UserID", userId, NewGroup(NewName()));
			UserAccounts list = new UserAccounts();
			list.Show();
			Row(list, "listView1", name).Selected = true;
			Click(list, "btnDelete");

			Assert.AreEqual("DELETED", Row(list, "listView1", name).SubItems[5].Text);
			list.Close();
			Assert.AreEqual(0, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM UserGroups_Users WHERE UserID = @p0", userId)));
			Assert.IsNull(User.Verify(name, "pw"));
		}

		/// <summary>
		/// The login rule: the right name and password give the user (the name in any case, as
		/// SQL Server compared it); a wrong password or a deleted user gives null.
		/// </summary>
		[Test]
		public void VerifyAcceptsOnlyTheRightPasswordOfAUserNotDeleted()
		{
			string name = NewName();
			int userId = NewUser(name);
			Assert.AreEqual(userId, User.Verify(name.ToUpper(), "pw").ID);
			Assert.IsNull(User.Verify(name, "wrong"));
			DatabaseTests.Sql("UPDATE Users SET IsDeleted = 1 WHERE UserID = @p0", userId);
			Assert.IsNull(User.Verify(name, "pw"));
		}

		/// <summary>
		/// J12 add: a group saved from AddEditGroup, with a member and a DVD, an image and a text,
		/// writes its rows, shows in the Group Manager's list, and its member sees the three.
		/// </summary>
		[Test]
		public void AddGroupSavesMembersAndResourcesAndTheListShowsIt()
		{
			string member = NewName(), group = NewName();
			int userId = NewUser(member);
			int dvd = NewResource("dvd"), image = NewResource("image"), text = NewResource("text");
			GroupManagementWindow manager = new GroupManagementWindow();
			manager.Show();
			AddEditGroup dlg = new AddEditGroup();
			dlg.Show(manager);
			Find(dlg, "tbxName").Text = group;
			Find(dlg, "tbxComment").Text = "about";
			Move(dlg, "userTabPage", "lbxAvailUsers", userId, "btnIncludeUsers");
			Move(dlg, "resourceTabPage", "lbxAvailRes", dvd, "btnIncludeRes");
			Move(dlg, "tabPage1", "lbxAvailableImages", image, "btnIncludeImage");
			Move(dlg, "tabPage2", "lbxAvailableTexts", text, "btnIncludeText");
			Click(dlg, "btnAdd");
			Assert.IsFalse(dlg.Visible);

			int groupId = Convert.ToInt32(DatabaseTests.Sql("SELECT UserGroupID FROM UserGroups WHERE Name = @p0 AND Description = 'about'", group));
			Assert.AreEqual(userId, Convert.ToInt32(DatabaseTests.Sql("SELECT UserID FROM UserGroups_Users WHERE UserGroupID = @p0", groupId)));
			Assert.AreEqual(3, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM UserGroups_Resources WHERE UserGroupID = @p0 AND ResourceID IN (@p1, @p2, @p3)",
				groupId, dvd, image, text)));
			Assert.IsNotNull(Row(manager, "groupListView", group));
			manager.Close();

			UserInfo.getInstance().CurrentUser = User.Verify(member, "pw");
			Assert.AreEqual(dvd, ((Resource)FileUtility.GetResources(Resource.ResourceType.DVD)[0]).ID);
			Assert.AreEqual(image, ((Resource)FileUtility.GetResources(Resource.ResourceType.Image)[0]).ID);
			Assert.AreEqual(text, ((Resource)FileUtility.GetResources(Resource.ResourceType.Text)[0]).ID);
		}

		/// <summary>
		/// J12 edit: AddEditGroup(id) lists the group's members and resources as included, and
		/// Save writes the new name and the changed members and resources.
		/// </summary>
		[Test]
		public void EditGroupShowsItsMembersAndSavesTheChanges()
		{
			int oldUser = NewUser(NewName()), newUser = NewUser(NewName());
			int oldText = NewResource("text"), newDvd = NewResource("dvd");
			int groupId = NewGroup(NewName());
			Link("UserGroups_Users", "UserID", oldUser, groupId);
			Link("UserGroups_Resources", "ResourceID", oldText, groupId);
			GroupManagementWindow manager = new GroupManagementWindow();
			manager.Show();
			AddEditGroup dlg = new AddEditGroup(groupId);
			dlg.Show(manager);
			Assert.AreEqual(1, ((ListBox)Find(dlg, "lbxIncludedUsers")).Items.Count);
			Assert.AreEqual(1, ((ListBox)Find(dlg, "lbxIncludedTexts")).Items.Count);
			string name = NewName();
			Find(dlg, "tbxName").Text = name;
			Move(dlg, "userTabPage", "lbxIncludedUsers", oldUser, "btnExcludeUsers");
			Move(dlg, "userTabPage", "lbxAvailUsers", newUser, "btnIncludeUsers");
			Move(dlg, "tabPage2", "lbxIncludedTexts", oldText, "btnExcludeText");
			Move(dlg, "resourceTabPage", "lbxAvailRes", newDvd, "btnIncludeRes");
			Click(dlg, "btnAdd");
			manager.Close();

			Assert.AreEqual(name, new Group(groupId).Name);
			Assert.AreEqual(newUser, Convert.ToInt32(DatabaseTests.Sql("SELECT UserID FROM UserGroups_Users WHERE UserGroupID = @p0", groupId)));
			Assert.AreEqual(1, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM UserGroups_Users WHERE UserGroupID = @p0", groupId)));
			Assert.AreEqual(newDvd, Convert.ToInt32(DatabaseTests.Sql("SELECT ResourceID FROM UserGroups_Resources WHERE UserGroupID = @p0", groupId)));
			Assert.AreEqual(1, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM UserGroups_Resources WHERE UserGroupID = @p0", groupId)));
		}

		/// <summary>
		/// J12 delete: Delete asks first; No keeps the group, Yes removes it and its links.
		/// </summary>
		[Test]
		public void DeleteGroupAsksFirstAndYesRemovesItWithItsLinks()
		{
			string group = NewName();
			int groupId = NewGroup(group);
			Link("UserGroups_Users", "UserID", NewUser(NewName()), groupId);
			Link("UserGroups_Resources", "ResourceID", NewResource("dvd"), groupId);
			GroupManagementWindow manager = new GroupManagementWindow();
			manager.Show();

			Row(manager, "groupListView", group).Selected = true;
			Answer("No");
			Click(manager, "btnDelete");
			Assert.IsNotNull(Row(manager, "groupListView", group));

			Row(manager, "groupListView", group).Selected = true;
			Answer("Yes");
			Click(manager, "btnDelete");
			Assert.IsNull(Row(manager, "groupListView", group));
			manager.Close();
			Assert.AreEqual(0, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM UserGroups WHERE UserGroupID = @p0", groupId)));
			Assert.AreEqual(0, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM UserGroups_Users WHERE UserGroupID = @p0", groupId)));
			Assert.AreEqual(0, Convert.ToInt32(DatabaseTests.Sql("SELECT COUNT(*) FROM UserGroups_Resources WHERE UserGroupID = @p0", groupId)));
		}

		/// <summary>
		/// The group dialog shown modally, as the Group Manager shows it, returns to its caller
		/// both when Cancel is pressed and when the group can't be read (it shows the error and
		/// closes), rather than ShowDialog throwing because the form disposed itself.
		/// </summary>
		[Test]
		public void GroupDialogReturnsToItsCallerOnCancelAndOnAReadError()
		{
			int groupId = NewGroup(NewName());
			GroupManagementWindow manager = new GroupManagementWindow();
			manager.Show();
			AddEditGroup dlg = new AddEditGroup(groupId);
			dlg.Shown += delegate { Click(dlg, "btnCancel"); };
			Assert.AreEqual(DialogResult.Cancel, dlg.ShowDialog(manager));

			// a link to a resource that no longer exists: LoadInfo can't read the group
			Link("UserGroups_Resources", "ResourceID", Convert.ToInt32(DatabaseTests.Sql("SELECT MAX(ResourceID) FROM Resources")) + 1000, groupId);
			Answer("OK");
			Assert.AreEqual(DialogResult.Cancel, new AddEditGroup(groupId).ShowDialog(manager));
			DatabaseTests.Sql("DELETE FROM UserGroups_Resources WHERE UserGroupID = @p0", groupId);
			manager.Close();
		}

		/// <summary>
		/// The rule behind the resource panes: a user sees the resources of its own groups, of
		/// every type asked, and none of a group it is not in.
		/// </summary>
		[Test]
		public void GroupMembershipDecidesWhichResourcesAUserSees()
		{
			string member = NewName(), other = NewName();
			int memberId = NewUser(member);
			NewUser(other);
			int mine = NewGroup(NewName()), theirs = NewGroup(NewName());
			Link("UserGroups_Users", "UserID", memberId, mine);
			int myText = NewResource("text"), theirText = NewResource("text"), myImage = NewResource("image");
			Link("UserGroups_Resources", "ResourceID", myText, mine);
			Link("UserGroups_Resources", "ResourceID", myImage, mine);
			Link("UserGroups_Resources", "ResourceID", theirText, theirs);

			UserInfo.getInstance().CurrentUser = User.Verify(member, "pw");
			Assert.AreEqual(new object[] {new Resource(myText)}, FileUtility.GetResources(Resource.ResourceType.Text).ToArray());
			Assert.AreEqual(new object[] {new Resource(myImage)}, FileUtility.GetResources(Resource.ResourceType.Image).ToArray());
			Assert.AreEqual(0, FileUtility.GetResources(Resource.ResourceType.DVD).Count);

			UserInfo.getInstance().CurrentUser = User.Verify(other, "pw");
			Assert.AreEqual(0, FileUtility.GetResources(Resource.ResourceType.Text).Count);
		}
	}
}
