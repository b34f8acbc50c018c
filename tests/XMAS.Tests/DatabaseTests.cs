using System;
using System.Collections;
using System.Configuration;
using System.Diagnostics;
using System.Reflection;
using NUnit.Framework;

namespace XMAS.Tests
{
	/// <summary>
	/// The database through the program's own code: the log-in lookup, an INSERT batch that
	/// answers with the new row's id, the resources a user's groups may use, and a SQL error that
	/// the program catches.
	/// </summary>
	[TestFixture]
	public class DatabaseTests
	{
		/// <summary>
		/// Runs one statement on the test database through the program's SQL client and returns
		/// its scalar; values bind to @p0, @p1, ... The client is reached by reflection, since
		/// System.Data holds types of the same names.
		/// </summary>
		internal static object Sql(string sql, params object[] values)
		{
			Assembly xmas = typeof(User).Assembly;
			object cn = Activator.CreateInstance(xmas.GetType("System.Data.SqlClient.SqlConnection"), ConfigurationManager.AppSettings["dbConn"]);
			object cmd = Activator.CreateInstance(xmas.GetType("System.Data.SqlClient.SqlCommand"), sql, cn);
			object parameters = cmd.GetType().GetProperty("Parameters").GetValue(cmd, null);
			MethodInfo add = parameters.GetType().GetMethod("Add", new Type[] {typeof(string), typeof(object)});
			for (int i = 0; i < values.Length; i++)
				add.Invoke(parameters, new object[] {"@p" + i, values[i]});
			cn.GetType().GetMethod("Open").Invoke(cn, null);
			try
			{
				return cmd.GetType().GetMethod("ExecuteScalar").Invoke(cmd, null);
			}
			finally
			{
				cn.GetType().GetMethod("Close").Invoke(cn, null);
			}
		}

		internal static int Insert(string sql, params object[] values)
		{
			return Convert.ToInt32(Sql(sql + " SELECT @@IDENTITY AS 'Identity'", values));
		}

		/// <summary>
		/// A user with a name of its own and password "pw".
		/// </summary>
		internal static User NewUser(bool admin)
		{
			string name = "u" + Guid.NewGuid().ToString("N").Substring(0, 10);
			return new User(Insert("INSERT INTO Users (UserName, Password, isAdmin) VALUES (@p0, 'pw', @p1)", name, admin));
		}

		private static int NewGroup(params User[] members)
		{
			int id = Insert("INSERT INTO UserGroups (Name, Perms) VALUES (@p0, 'public')", "g" + Guid.NewGuid().ToString("N"));
			foreach (User u in members)
				Sql("INSERT INTO UserGroups_Users (UserGroupID, UserID) VALUES (@p0, @p1)", id, u.ID);
			return id;
		}

		private static int NewResource(string type, params int[] groups)
		{
			int id = Insert("INSERT INTO Resources (Type, Title) VALUES (@p0, @p1)", type, "r" + Guid.NewGuid().ToString("N"));
			foreach (int g in groups)
				Sql("INSERT INTO UserGroups_Resources (ResourceID, UserGroupID) VALUES (@p0, @p1)", id, g);
			return id;
		}

		private static int[] Ids(ArrayList resources)
		{
			int[] ids = new int[resources.Count];
			for (int i = 0; i < ids.Length; i++)
				ids[i] = ((Resource)resources[i]).ID;
			Array.Sort(ids);
			return ids;
		}

		[Test]
		public void VerifyFindsTheAdministratorAndRefusesOthers()
		{
			User admin = User.Verify("admin", "admin");
			Assert.IsNotNull(admin);
			Assert.AreEqual("admin", admin.Username);
			Assert.IsTrue(admin.isAdmin);

			Assert.IsNull(User.Verify("admin", "wrong"));

			User gone = NewUser(false);
			Sql("UPDATE Users SET IsDeleted = 1 WHERE UserID = @p0", gone.ID);
			Assert.IsNull(User.Verify(gone.Username, "pw"), "a deleted user can't log in");
		}

		[Test]
		public void InsertBatchAnswersWithTheNewRowsId()
		{
			Resource dvd = new Resource(NewResource("dvd"));

			int first = FileUtility.AddDiscussionClip("posted clip 1", "", "00:00:01:00", "00:00:02:00", dvd);
			int second = FileUtility.AddDiscussionClip("posted clip 2", "", "00:00:03:00", "00:00:04:00", dvd);

			Assert.Greater(second, first);
			Assert.AreEqual("posted clip 2", Sql("SELECT Title FROM Clips WHERE ClipID = @p0", second));
			Assert.AreEqual(FileUtility.GetDiscussionUserID(), Sql("SELECT UserID FROM Clips WHERE ClipID = @p0", second));
		}

		[Test]
		public void GetResourcesListsTheResourcesOfTheUsersGroupsOnly()
		{
			User user = NewUser(false);
			User other = NewUser(false);
			int mine = NewGroup(user, other);
			int alsoMine = NewGroup(user);
			int notMine = NewGroup(other);
			int text1 = NewResource("text", mine);
			int text2 = NewResource("text", mine, alsoMine);
			NewResource("text", notMine);
			NewResource("text");
			int image = NewResource("image", alsoMine);

			UserInfo.getInstance().CurrentUser = user;

			Assert.AreEqual(new int[] {text1, text2}, Ids(FileUtility.GetResources(Resource.ResourceType.Text)));
			Assert.AreEqual(new int[] {image}, Ids(ResourceCache.GetResources(Resource.ResourceType.Image, true)));
			Assert.IsEmpty(FileUtility.GetResources(Resource.ResourceType.DVD));
		}

		/// <summary>
		/// GetResources binds no @type for ResourceType.None, so its query fails; the program's
		/// catch traces the SqlException and hands back an empty list.
		/// </summary>
		[Test]
		public void SqlErrorReachesTheProgramsCatch()
		{
			UserInfo.getInstance().CurrentUser = User.Verify("admin", "admin");
			TraceRecorder trace = new TraceRecorder();
			Trace.Listeners.Add(trace);
			try
			{
				Assert.IsEmpty(FileUtility.GetResources(Resource.ResourceType.None));
			}
			finally
			{
				Trace.Listeners.Remove(trace);
			}
			StringAssert.Contains("SqlException", trace.Text);
		}

		private class TraceRecorder : TraceListener
		{
			public string Text = "";

			public override void Write(string message)
			{
				Text += message;
			}

			public override void WriteLine(string message)
			{
				Text += message + "\n";
			}
		}
	}
}
