/*
 * Wraps a resource with text-specific details read once from the ResourcesText table at
 * construction. loadInformation selects every column for the resource's ID and copies author,
 * editor, year, publisher, modification date and body text into fields that the properties return.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;
using System.Diagnostics;

namespace XMAS
{
	/// <summary>
	/// Summary description for ResourceText.
	/// </summary>
	public class ResourceText
	{
		#region member
		private Resource innerResource; 
		#endregion member;
		#region property
		public string Title { get { return innerResource.Title; } set {} }
		[System.ComponentModel.Browsable(false)]
		public Resource InnerResource{ get { return innerResource; } }

		//manifested value
		private DateTime dateMod;
		private string author;	    
		private string editor;
		private string year;
		private string publisher;
		private string text;
		#endregion property;

		public ResourceText(Resource res)
		{
			// Unlike the DVD and image wrappers, no type check is made on res.
			innerResource = res;
			loadInformation();
		}	

		private void loadInformation()
		{
			#region database operation
			AppSettingsReader appConf = new System.Configuration.AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)appConf.GetValue("dbConn",typeof(string)));
			string strSQL = "SELECT * FROM ResourcesText WHERE (ResourceID = @rid)";
			SqlCommand cmd = new SqlCommand(strSQL,conn);
			cmd.Parameters.Add("@rid", innerResource.ID);

			try
			{
				conn.Open();
				SqlDataReader dr = cmd.ExecuteReader();
				// The last row wins; with no row the strings stay null and dateMod keeps
				// DateTime.MinValue.
				while(dr.Read())
				{
					author = dr["Author"].ToString();
					editor = dr["Editor"].ToString();
					year = dr["Year"].ToString();
					publisher = dr["Publisher"].ToString();
					dateMod = Convert.ToDateTime(dr["DateModified"]);
					text = dr["Data"].ToString();
				}
			}
			catch(SqlException e)
			{
				// SQL errors are traced and swallowed, leaving whatever fields were read so far.
				System.Diagnostics.Trace.WriteLine(e, "EXCEPTION");
			}
			finally
			{
				// Close runs whether or not the query failed.
				if ( conn != null )
					conn.Close();
			}

			#endregion
		}
		#region manifested values property
		/// <summary>
		/// These setters discard assigned values; the properties only show what loadInformation
		/// read.
		/// </summary>
		public string Author { get { return author; } set {} }
		public string Editor { get { return editor; } set { } }
		public string Year { get { return year; } set { } }
		public string Publisher { get { return publisher; } set { } }
		public DateTime DateModified {get { return dateMod; } set { } }
		public string Text { get { return text; } set { } }
		#endregion;
	}
}
