using System;
using System.Collections;
using System.Data.SqlClient;
using System.Configuration;
using System.Net;
using System.Net.Sockets;


namespace XMAS
{
	/// <summary>
	/// Summary description for User.
	/// </summary>
	public class User
	{
		// Privately hold data that doesn't need to be publicly accessible
		// (Well, except the ID; sue me.)
		private string strFirstName = null;
		/// <summary>
		/// A null string means not loaded yet. GetDataFromDatabase fills every field in one query.
		/// </summary>
		private string strMiddleName = null;
		private string strLastName = null;
		private int intUserID = 0;
		private string strUserName = null;
		private string strEmail = null;
		/// <summary>
		/// -1 means not loaded. After loading, any nonzero value reads as true, so 1 gives true and
		/// 0 gives false.
		/// </summary>
		private int intAdmin = -1;
		private int intEditor = -1;
		private ArrayList groupIDs = null;
		private string IPADDRESS=null;
		private int intDeleted = -1;

		// C'tor; pass in the User's ID from the DB  (Don't call this from outside this class.)
		public User(int id) { intUserID = id; }
		/// <summary>
		/// Only the names, username and email are preset here. MiddleName and the flags stay unset,
		/// so reading them still queries user ID 0.
		/// </summary>
		public User()
		{
			strFirstName = "";
			strLastName = "";
			strUserName = "System";
			strEmail = "";
			intUserID = 0;
		}
		/// <summary>
		/// Only ID and username are known. Every other field loads on first access.
		/// </summary>
		public User(int id, string username)
		{
			intUserID = id;
			strUserName = username;
		}

		// READ-ONLY properties
		public int ID		{ get { return intUserID; } }
		public string FirstName
		{
			// Calls GetDataFromDatabase() if need be
			get 
			{
				if (strFirstName == null) GetDataFromDatabase();
				return strFirstName;
			}
		}
		public string MiddleName
		{
			// Calls GetDataFromDatabase() if need be
			get 
			{
				if (strMiddleName == null) GetDataFromDatabase();
				return strMiddleName;
			}
		}
		public string LastName
		{
			// Calls GetDataFromDatabase() if need be
			get 
			{
				if (strLastName == null) GetDataFromDatabase();
				return strLastName;
			}
		}
		// The user's UserGroup IDs (Don't call if you don't need them!)
		public ArrayList Groups
		{
			get 
			{
				// The list is loaded once and cached. Callers get the cached ArrayList itself, so
				// changes they make persist.
				if (groupIDs == null) GetGroupData();
				return groupIDs;
			}
		}

		// The user's UserGroup objects (array)
		public Group[] UserGroups
		{
			get
			{
				ArrayList IDs = Groups;
				// There is one Group per cached ID, in the group-name order from GetGroupData.
				Group[] groups = new Group[IDs.Count];
				int i = 0;
				foreach (int id in IDs) 
					groups[i++] = new Group(id);
				return groups;
			}
		}

        // Return the user's full name: first name, (space), last name
        // (May not be wholly efficient as it is recalculated each time it is accessed)
        public string FullName
        {
            // Calls GetDataFromDatabase() if need be
            get
            {
                if (strFirstName == null) GetDataFromDatabase();
                // Still null means no Users row exists. For example, "Ann" and "Lee" give "Ann
                // Lee".
                if (strFirstName == null) return null;
                return strFirstName + " " + strLastName;
            }	
        }


		// Get user's e-mail address
		public string Email
		{
			get 
			{
				if (strEmail == null) GetDataFromDatabase();
				return strEmail;
			}
		}
		public string Username
		{
			get
			{
				if (strUserName == null) GetDataFromDatabase();
				return strUserName;
			}
		}
		public bool isAdmin
		{
			get
			{
				if (intAdmin == -1) GetDataFromDatabase();
				return Convert.ToBoolean(intAdmin);
			}
		}
		public bool isEditor
		{
			get
			{
				if (intEditor == -1) GetDataFromDatabase();
				return Convert.ToBoolean(intEditor);
			}
		}
		public bool isDeleted
		{
			get
			{
				if (intDeleted == -1) GetDataFromDatabase();
				return Convert.ToBoolean(intDeleted);
			}
		}
		public static User Verify(string uname, string pword)
		{
			SqlConnection cn = null;
			try
			{
				AppSettingsReader appreader = new AppSettingsReader();
				cn = new SqlConnection((string)appreader.GetValue("dbConn", typeof(string)));
				string query = "SELECT UserID, IsDeleted FROM Users WHERE (UserName = @uname) and (Password = @pword)";
				SqlCommand cmd = new SqlCommand(query, cn);
				cmd.Parameters.Add("@uname", uname);
				cmd.Parameters.Add("@pword", pword);

				cn.Open();
				
				SqlDataReader rdr = cmd.ExecuteReader();
				int uID = 0;
				bool isDeleted = false;
				// Only the first matching row is read. With no row, uID stays 0, which yields
				// null.
				if (rdr.Read())
				{
					uID = Convert.ToInt32(rdr["UserID"]);
					isDeleted = Convert.ToBoolean(rdr["IsDeleted"]);
				}

				// A missing or deleted account returns null rather than throwing. Database errors
				// are traced and rethrown.
				if (uID > 0 && !isDeleted)			                               
					return new User(uID);
				else return null;
			}
			catch(Exception exc)
			{
				System.Diagnostics.Trace.WriteLine(exc, "Exception");
				throw exc;
			}
			finally
			{
				if (cn != null)
				{
					cn.Close();
					cn.Dispose();
				}
			}
		}

		//This function is to store the user's IP address into DB.
		//This is for how many users will be online in a chat group. 
		public static void getIPAddress(int userid)
		{
			string host="";
			host = System.Net.Dns.GetHostName();
			IPHostEntry ip= Dns.GetHostByName(host);	  
			// The row is written only when this machine's host name resolves to exactly one
			// address. With zero or several addresses, nothing is stored.
			if(ip.AddressList.Length==1)
			{
				IPAddress add = ip.AddressList.GetValue(0) as IPAddress;

				AppSettingsReader appreader = new AppSettingsReader();
				SqlConnection cn = new SqlConnection((string)appreader.GetValue("dbConn", typeof(string)));
				string query = "INSERT INTO UsersOnline (UserID, IPAddress) "
					+ "VALUES (@userid, @ipaddress) "
					+ " SELECT @@IDENTITY AS 'Identity'";
				SqlCommand cmd = new SqlCommand(query, cn);
				cmd.Parameters.Add("@userid", userid);
				cmd.Parameters.Add("@ipaddress", add.ToString());
				try{
					cn.Open();
					SqlDataReader rdr = cmd.ExecuteReader();
				}
				catch{
					cn.Close();
					cn.Dispose();
					return;
				}
				cn.Close();
				cn.Dispose();				   
			}
		}

		private void GetDataFromDatabase()
		{
			AppSettingsReader appreader = new AppSettingsReader();
			SqlConnection cn = new SqlConnection((string)appreader.GetValue("dbConn", typeof(string)));
			string query = "SELECT * FROM Users WHERE (UserID = @uid)";
			SqlCommand cmd = new SqlCommand(query, cn);
			cmd.Parameters.Add("@uid", intUserID);

			try
			{
				cn.Open();
				SqlDataReader rdr = cmd.ExecuteReader();
				// With no row, the string fields stay null, so each string getter queries again on
				// every access.
				if (rdr.Read())
				{
					strFirstName = rdr["FirstName"].ToString();
					strMiddleName = rdr["MiddleName"].ToString();
					strLastName = rdr["LastName"].ToString();
					strUserName = rdr["UserName"].ToString();
					strEmail = rdr["Email"].ToString();
					intAdmin = Convert.ToInt32(rdr["isAdmin"]);
					intEditor = Convert.ToInt32(rdr["isEditor"]);
					intDeleted = Convert.ToInt32(rdr["IsDeleted"]);
				}
				else
				{
					// No row (such as the System user, ID 0): no rights, not deleted.
					intAdmin = 0;
					intEditor = 0;
					intDeleted = 0;
				}
			}
			catch(Exception exc)
			{
				System.Diagnostics.Trace.WriteLine(exc, "Exception");
				throw exc;
			}
			finally
			{
				cn.Close();
			}
		}

		private void GetGroupData()
		{
			AppSettingsReader appreader = new AppSettingsReader();
			SqlConnection cn = new SqlConnection((string)appreader.GetValue("dbConn", typeof(string)));
			string query = "SELECT UserGroups.UserGroupID, Name FROM UserGroups INNER JOIN UserGroups_Users ON UserGroups.UserGroupID=UserGroups_Users.UserGroupID WHERE (UserGroups_Users.UserID = @uid) ORDER BY Name ASC";
			SqlCommand cmd = new SqlCommand(query, cn);
			cmd.Parameters.Add("@uid", intUserID);

			try
			{
				cn.Open();
				SqlDataReader rdr = cmd.ExecuteReader();
				groupIDs = new ArrayList();
				while (rdr.Read())
				{
					groupIDs.Add(Convert.ToInt32(rdr["UserGroupID"]));
				}
			}
			catch(Exception exc)
			{
				System.Diagnostics.Trace.WriteLine(exc, "Exception");
				throw exc;
			}
			finally
			{
				cn.Close();
			}
		}

		public override bool Equals(object obj)
		{
			if (obj is User)
			{
				User u = obj as User;
				// Reading Username may trigger a database load. Equal users always share an ID,
				// which keeps GetHashCode consistent with Equals.
				return u.ID == ID && u.Username == Username;
			}
			else return false;
		}

		public override int GetHashCode()
		{
			return ID;
		}

		public override string ToString()
		{
			// This can query the database and returns null when no row exists.
			return Username;
		}
	}
}
