/*
 * Holds one user group's id, name, description and permission text. The four-argument constructor
 * takes them as given; the id-only constructor loads the other three from the UserGroups table at
 * once, so it needs the dbConn setting and a reachable database. GetUsers reads the group's member
 * ids from UserGroups_Users and builds a User for each.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Diagnostics;

namespace XMAS
{
	/// <summary>
	/// Summary description for UserGroup.
	/// </summary>
	public class UserGroup	{
		private int id;
		private string name;
		private string desc;
		private string perms;

		public UserGroup( int id, 
			string name, 
			string desc,
			string perms)
		{
			this.id = id;
			this.name = name;
			this.desc = desc;
			this.perms = perms; 
		}

		public UserGroup(int id)
		{
			this.id = id;
			loadOtherData();
		}

		/// <summary>
		/// If no row matches, name, description and perms stay null; if several match, the last row
		/// read wins. A NULL column becomes an empty string through ToString. A SqlException is
		/// traced and rethrown, so the id-only constructor fails with it.
		/// </summary>
		private void loadOtherData()
		{
			AppSettingsReader settingsReader = new AppSettingsReader();
			SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn",typeof(string)));
			string sql = "SELECT Name, Description, Perms FROM UserGroups WHERE UserGroupID=@groupid";
			SqlCommand dbCommand = new SqlCommand(sql,db);
			dbCommand.Parameters.Add("@groupid",id);
			try
			{
				Trace.WriteLine("Opening database");
				db.Open();

				SqlDataReader dr = dbCommand.ExecuteReader();
				while (dr.Read())
				{
					name = dr["Name"].ToString();
					desc = dr["Description"].ToString();
					perms = dr["Perms"].ToString();
				}
			}
			catch (SqlException exc)
			{
				Trace.WriteLine(exc,"EXCEPTION");
				Trace.WriteLine("Failed to complete operation, database exception");
				throw exc;
			}

			finally
			{
				if (db != null)
				{
					db.Close();
					Trace.WriteLine("Closed database connection");
				}
			}
		}

		public string Name
		{
			get { return name; }
		}
		public string Description
		{
			get { return desc; }
		}

		public string Perms
		{
			get { return perms; }
		}

		public int ID
		{
			get { return this.id; }
		}

		/// <summary>
		/// Unlike loadOtherData, a SqlException here is only traced, so callers get the members
		/// read before the failure, or an empty array, rather than the query's exception.
		/// </summary>
		public User[] GetUsers()
		{
			ArrayList lst = new ArrayList();
			AppSettingsReader settingsReader = new AppSettingsReader();
			SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn",typeof(string)));
			string sql = "SELECT UserID FROM UserGroups_Users WHERE UserGroupID=@groupid";
			SqlCommand dbCommand = new SqlCommand(sql,db);
			dbCommand.Parameters.Add("@groupid",id);

			try
			{
				Trace.WriteLine("Opening database");
				db.Open();

				SqlDataReader dr = dbCommand.ExecuteReader();
                while (dr.Read())
                {
                    int userID = Convert.ToInt32(dr["UserID"]);
                    User user = new User(userID);
					lst.Add(user);
                }
			}

			catch (SqlException exc)
			{
				Trace.WriteLine(exc,"EXCEPTION");
				Trace.WriteLine("Failed to complete operation, database exception");
			}
			
			finally
			{
				if (db != null)
				{
					db.Close();
					Trace.WriteLine("Closed database connection");
				}
			}
			
			Trace.WriteLine("Leaving getUsers");
			return (User[])lst.ToArray(typeof(User));

		}
	}
}
