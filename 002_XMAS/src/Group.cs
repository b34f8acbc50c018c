/*
 * Represents a user group whose details are loaded lazily from a SQL database, keyed by the group
 * ID. Name and description are filled by one query on first access, and the group's users and
 * resources are each read once and then cached in arrays. Every query takes its connection string
 * from the "dbConn" app setting and closes the connection in a finally block.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;

namespace XMAS {
	public class Group {
		private string strName = null;
		public int ID { get { return intGroupID; }}
		/// <summary>
		/// A null name means the details have not been loaded, so this getter queries the database;
		/// if no row matches, the name stays null and each later access queries again.
		/// </summary>
		public string Name { get { if (strName == null) GetDataFromDatabase(); return strName; } }
		private int intGroupID = 0;
		private string strDescription = null;
		public string Description { get {if (strDescription == null) GetDataFromDatabase(); return strDescription;} }
		
		private User[] users = null;
		private Resource[] resources = null;

		public Group(int id) {intGroupID = id;}
		public Group(int id, string name, string desc) {
			intGroupID = id;
			strName = name;
			strDescription = desc;
		}

		/// <summary>
		/// Empty strings rather than nulls mean Name and Description on a blank group never reach
		/// the database.
		/// </summary>
		public Group() {
			strName = "";
			strDescription = "";
			this.intGroupID = 0;
		}

		private void GetDataFromDatabase() {
			AppSettingsReader r = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)r.GetValue("dbConn", typeof(string)));
			string sql = "SELECT * FROM UserGroups WHERE (UserGroupID = @gid)";
			SqlCommand cmd = new SqlCommand(sql, conn);
			cmd.Parameters.Add("@gid", intGroupID);
			try {
				conn.Open();
				SqlDataReader dr = cmd.ExecuteReader();
				// only a single row should be returned
				if (dr.Read()) {
					strName = dr["Name"].ToString();
					strDescription = dr["Description"].ToString();
				}
			} catch (Exception e) {
				Trace.WriteLine(e, "Exception");
				throw e;
			} finally {
				conn.Close();
			}
		}

		/// <summary>
		/// Comparing Name can trigger a database load on either group, so comparing groups built
		/// with only an ID costs up to two queries.
		/// </summary>
		public override bool Equals(object obj) {
			if (obj is Group) {
				Group g = obj as Group;
				return (g.ID == this.ID && g.Name == this.Name);
			} else
				return (false);
			
		}
		/// <summary>
		/// Hashing on ID alone stays consistent with Equals, because equal groups always share an
		/// ID.
		/// </summary>
		public override int GetHashCode() {
			return ID;
		}

		public User[] GetUsers() {
			// The array is stored only after a successful read, so a failed query leaves it null
			// and the next call retries; an empty result is cached as a zero-length array.
			if (users != null)
				return users;
			
			ArrayList u = new ArrayList();
			AppSettingsReader r = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)r.GetValue("dbConn", typeof(string)));
			string sql = "SELECT Users.UserID, Users.LastName FROM Users INNER JOIN UserGroups_Users ON Users.UserID=UserGroups_Users.UserID WHERE UserGroups_Users.UserGroupID=@groupid ORDER BY LastName ASC";
			SqlCommand cmd = new SqlCommand(sql, conn);
			cmd.Parameters.Add("@groupid", intGroupID);
			try {
				conn.Open();
				SqlDataReader dr = cmd.ExecuteReader();
				while (dr.Read()) {
					int id = Convert.ToInt32(dr["UserID"]);
					User user = new User(id);

					// if username is requested, the data is retrieved only if the ID was assigned
					string un = user.Username;
					u.Add(user);
				}
			} catch (SqlException e) {
				Trace.WriteLine(e, "EXCEPTION");
				throw e;
			} finally {
				if (conn != null)
					conn.Close();
			}
			// user array
			users = (User[])u.ToArray(typeof(User));
			return (users);
		} // end GetUsers()

		public Resource[] GetResources() {
			if (resources != null)
				return resources;
			
			ArrayList r = new ArrayList();
			AppSettingsReader ar = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)ar.GetValue("dbConn", typeof(string)));
			string sql = "SELECT ResourceID FROM UserGroups_Resources WHERE UserGroupID=@groupid";
			SqlCommand cmd = new SqlCommand(sql, conn);
			cmd.Parameters.Add("@groupid", intGroupID);
			try {
				conn.Open();
				SqlDataReader dr = cmd.ExecuteReader();
				while (dr.Read()) {
					int id = Convert.ToInt32(dr["ResourceID"]);
					Console.WriteLine("getting resource: " + id);
					Resource resource = new Resource(id);
					r.Add(resource);
				}
			}
			catch (SqlException e) {
				Trace.WriteLine(e, "EXCEPTION");
				throw e;
			}
			finally {
				if (conn != null)
					conn.Close();
			}
			// resource array
			resources = (Resource[])r.ToArray(typeof(Resource));
			return (resources);
		} // end GetResources()

		public override string ToString() => Name;
	}
}
