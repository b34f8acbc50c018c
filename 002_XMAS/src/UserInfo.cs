/*
 * Keeps the signed-in User in one shared instance and stores per-user name/value preferences in
 * the UserPreferences table. Every preference method keys its rows by CurrentUser's ID, so
 * CurrentUser must be set before any of them is called. Each call opens its own connection from
 * the dbConn setting and closes it in finally; SqlExceptions are traced, not thrown.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Diagnostics;

namespace XMAS
{
	public class UserInfo
	{
		/// <summary>
		/// Built on first use of the class; with the constructor private, this is the only
		/// instance.
		/// </summary>
		private static readonly UserInfo instance = new UserInfo();
		private User currentUser;

		private UserInfo()
		{

		}

		public static UserInfo getInstance()
		{
			return instance;
		}

        /// <summary>
        /// Static shortcut to the shared instance's CurrentUser; returns null until it is set.
        /// </summary>
        public static User getCurrentUser()
        {
            return instance.CurrentUser;
        }


		public User CurrentUser
		{
			get { return currentUser; }
			set { currentUser = value; }
		}


		/// <summary>
		/// Returns null when no row matches, when the stored value is blank or whitespace, or when
		/// the query fails; otherwise the value as stored, untrimmed. A NULL value column comes
		/// back as DBNull, whose ToString is empty, so it also yields null.
		/// </summary>
		public string GetPreference(string name)
		{
			AppSettingsReader settingsReader = new AppSettingsReader();
			SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn",typeof(string)));
			string sql = "SELECT value FROM UserPreferences WHERE name = @name AND userid = @userid";
			SqlCommand dbCommand = new SqlCommand(sql,db);
			dbCommand.Parameters.Add("@userid",currentUser.ID);
			dbCommand.Parameters.Add("@name",name);

			try
			{
				db.Open();

				object result = dbCommand.ExecuteScalar();

				if (result == null)
					return null;

				string value = result.ToString();
                if (value.Trim() == "")
                    value = null;
                return value;
			}
			catch (SqlException e)
			{
				Trace.WriteLine(e);
			}
			finally
			{
				if (db != null)
					db.Close();
			}

			return null;
		}

		/// <summary>
		/// Picks INSERT when the user has no row of this name and UPDATE otherwise, also when the
		/// stored value is empty. The lookup and the write share one connection, and errors are
		/// only traced: a failed lookup writes nothing.
		/// </summary>
		public void AddPreference(string name, string value)
		{
			AppSettingsReader settingsReader = new AppSettingsReader();
			SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn",typeof(string)));
            string sql = "SELECT COUNT(*) FROM UserPreferences WHERE name = @name AND userid = @userid";
			SqlCommand dbCommand = new SqlCommand(sql,db);
			dbCommand.Parameters.Add("@userid",currentUser.ID);
			dbCommand.Parameters.Add("@name",name);
            // Bound before the lookup so it is ready for whichever write follows; the COUNT query
            // itself does not use it.
            dbCommand.Parameters.Add("@value", value);


			try
			{
				db.Open();
				if (Convert.ToInt32(dbCommand.ExecuteScalar()) == 0)
				{
					sql = "INSERT INTO UserPreferences (name, value, userid) VALUES (@name, @value,@userid)";
				}
				else
				{
					sql = "UPDATE UserPreferences SET value=@value WHERE name = @name AND userid=@userid";
				}
				dbCommand.CommandText = sql;
				dbCommand.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				Trace.WriteLine(e);
			}
			finally
			{
				if (db != null)
					db.Close();
			}
		}

        /// <summary>
        /// Removing a name that has no row changes nothing and raises no error.
        /// </summary>
        public void RemovePreference(string name)
        {
			AppSettingsReader settingsReader = new AppSettingsReader();
			SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn",typeof(string)));
			string sql = "DELETE FROM UserPreferences WHERE (name = @name) AND (userid = @userid)";
			SqlCommand dbCommand = new SqlCommand(sql,db);
			dbCommand.Parameters.Add("@userid",currentUser.ID);
			dbCommand.Parameters.Add("@name",name);

			try
			{
				db.Open();
				dbCommand.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				Trace.WriteLine(e);
			}
			finally
			{
				if (db != null)
					db.Close();
			}
        }
	}
}
