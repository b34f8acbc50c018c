using System;
using System.Data.SqlClient;
using System.Configuration;

namespace XMAS
{
	/// <summary>
	/// Summary description for Posting.
	/// </summary>
	public class Posting
	{
		/// <summary>
		/// Default constructor, specify the PostingID
		/// </summary>
		public Posting(int id)	
		{
			intPostingID = id;
		}
		/// <summary>
		/// A value of 0 triggers a reload on every read. A posting whose NumberTimesEdited really
		/// is 0 queries the database each time this property is read.
		/// </summary>
		public int edited
		{
			get{
				if (numEdited == 0)
					GetDataFromDatabase();
				return numEdited;						
			}			
		}
		/// <summary>
		/// Null means not loaded yet. One load fills every field together.
		/// </summary>
		public string Title
		{
			get
			{
				if(strTitle == null)
					GetDataFromDatabase();
				return strTitle;
			}
		}
		public string Body
		{
			get
			{
				if(strBody == null)
					GetDataFromDatabase();
				return strBody;
			}
		}

		public int ID
		{		get{ return intPostingID; }
		}
		/// <summary>
		/// Date is never loaded lazily. It holds its default value until some other property has
		/// caused a load or the setter runs.
		/// </summary>
		public DateTime Date
		{
			get{ return dtDate; }
			set{ dtDate = value; }
		}
		/// <summary>
		/// Zero counts as not loaded, so a stored UserID of 0 reloads on every read.
		/// </summary>
		public int UserID
		{
			get{
				if(intUserID == 0)
					GetDataFromDatabase();
				return intUserID;
			}
		}

		// must be different from PostingID (and unique)
		public int ReplyID
		{
			get{
				/* the -1 is a very special flag indicating
				already being tried pulling from the database
				(and failed) */ 
				if(intReplyID <0) GetDataFromDatabase();
				return intReplyID;
			}
			set{ intReplyID = value; }
		}

		private string strTitle = null;
		private string strBody = null;
		private int intUserID = 0;
		private int intPostingID = 0;
		private DateTime dtDate;
		private int intReplyID = -1;
		private int numEdited = 0;
		/// <summary>
		/// -1 marks the count as unknown. Nothing shown ever assigns this field, so
		/// GetNumAttachedClips always goes to the database.
		/// </summary>
		private int numAttachedClips = -1;

		/// <summary>
		/// Opens its own connection, reads the single row for this PostingID and overwrites all the
		/// cached fields. If no row matches, the fields keep their current values.
		/// </summary>
		private void GetDataFromDatabase()
		{
			//Create a new config reader to read from the app.config file
			AppSettingsReader configurationAppSettings = new AppSettingsReader();

			//Create a SQLConnection using info in the config file
			// Get Connection String
			string strConn = ((string)(configurationAppSettings.GetValue(
				"dbConn", typeof(System.String))));

			SqlConnection tmpConnection = new SqlConnection(strConn);

			//Now create SQL Command, passing connection string
			string strSQL = "SELECT  DateModified, Title, "+
				"Body, UserID, ReplyTo, NumberTimesEdited FROM Postings WHERE "+
				"(PostingID=@postingid)";
			SqlCommand objCommand = new SqlCommand(strSQL, tmpConnection);
			// The id is sent as a parameter and never pasted into the SQL text.
			objCommand.Parameters.Add("@postingid",intPostingID);
			try
			{
				tmpConnection.Open();
				SqlDataReader sprocData = objCommand.ExecuteReader();

				while(sprocData.Read())
				{
					this.numEdited = Convert.ToInt32(sprocData["NumberTimesEdited"]);
					this.strTitle = sprocData["Title"].ToString();
					this.strBody = sprocData["Body"].ToString();
					// This cast throws if DateModified is NULL.
					this.dtDate = (DateTime)sprocData["DateModified"];
					this.intUserID = Convert.ToInt32(sprocData["UserID"]);
					if(sprocData["ReplyTo"].Equals(DBNull.Value))
						this.intReplyID = 0;
					else
						this.intReplyID = Convert.ToInt32(sprocData["ReplyTo"]);
				}

			}
			catch(Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex,"Exception");
				throw ex;
			}
			finally
			{
				//Close the connection
				tmpConnection.Close();
			}
		}

		/// <summary>
		/// Equals is overridden to check Postings based on their IDs not
		/// their (possibly) differing ObjectIDs
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals(System.Object obj)
		{
			if( obj != null && obj.GetType() == typeof(Posting) )
				return ((Posting)obj).ID == this.ID;
			else
				return false;
		}

		/// <summary>
		/// Hashes by ID, to match Equals
		/// </summary>
		public override int GetHashCode()
		{
			return this.ID;
		}

		/// <summary>
		/// Passing true forces a fresh count. Rows are counted by reading every one on the client,
		/// so three linked rows return 3. On failure the exception is traced and thrown again.
		/// </summary>
		public int GetNumAttachedClips(bool fromdb)
		{
			if( numAttachedClips < 0 || fromdb )
			{
				//Create a new config reader to read from the app.config file
				AppSettingsReader configurationAppSettings = new AppSettingsReader();

				//Create a SQLConnection using info in the config file
				// Get Connection String
				string strConn = ((string)(configurationAppSettings.GetValue(
					"dbConn", typeof(System.String))));

				SqlConnection tmpConnection = new SqlConnection(strConn);

				//Now create SQL Command, passing connection string
				string strSQL = "SELECT * FROM Postings_Clips WHERE "+
					"(PostingID=@postingid)";
				SqlCommand objCommand = new SqlCommand(strSQL, tmpConnection);
				objCommand.Parameters.Add("@postingid",intPostingID);
				int count = 0;
				try
				{
					tmpConnection.Open();
					SqlDataReader sprocData = objCommand.ExecuteReader();

					while(sprocData.Read())
						count++;
					sprocData.Close();

				}
				catch(Exception ex)
				{
					System.Diagnostics.Trace.WriteLine(
						"Error getting number of attached clips. "+
						ex.ToString() );
					count = 0;
					throw ex;
				}
				finally
				{
					if(tmpConnection != null)
						tmpConnection.Close();
				}// end try
				return count;
			}
			else
				return numAttachedClips;
		}// end GetNumAttachedClips()
	}
}
