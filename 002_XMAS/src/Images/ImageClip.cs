using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Configuration;

namespace XMAS.Images
{
	/// <summary>
	/// Summary description for ImageClip.
	/// </summary>
	public class ImageClip : Clip
	{
		// summary holder
		private String desc;

		public ImageClip(int id, int resID, String title, String comment, String start, String end, int userID, DateTime modified) : base(id, resID, title, comment, start, end, userID, modified ) 
		{
			// Start holds the ClipImageData row ID, not a time, and must be numeric or
			// Convert.ToInt32 throws.
			desc = LoadClipDescription(Convert.ToInt32(start));
		}

		public ImageClip(Clip clip) : this(clip.ID, clip.ParentResource.ID, clip.Title, clip.Comment, clip.Start, clip.End, clip.UserID, clip.DateModified) 
		{			
		}

		/// <summary>
		/// Gets the Image Description
		/// </summary>
		public String Description { get { return desc; } }


		/// <summary>
		/// Creates an ImageClip by properly prepping the FileUtility Methods
		/// </summary>
		/// <param name="r">Resource</param>
		/// <param name="title">Image Title</param>
		/// <param name="comment">Comment</param>
		/// <param name="desc">Description</param>
		/// <returns></returns>
		public static ImageClip CreateImageClip(Resource r, String title, String comment, String desc)
		{
			// The description is saved first so its row ID exists to be stored as the clip's start
			// value. When either insert fails no clip is made, and null is returned.
			int id = SaveClipDescription(desc);
			if (id == -1)
				return null;
			// The end is always the fixed text "no end".
			Clip clip = FileUtility.CreateAndAddClip(title, comment, id.ToString(), "no end", r);
			if (clip == null)
				return null;

			return new ImageClip(clip);
		}
		
		/// <summary>
		/// Loads an ImageClip's Description from the ImageClip table.
		/// </summary>
		/// <param name="startID">DB ID number of description</param>
		private static String LoadClipDescription(int startID)
		{
			AppSettingsReader ar = new AppSettingsReader();
			SqlConnection conn =new SqlConnection((String)ar.GetValue("dbConn",typeof(String)));
			String sql = "SELECT ClipData FROM ClipImageData WHERE (ID = @id)";
			SqlCommand cmd = new SqlCommand(sql, conn);
			
			cmd.Parameters.Add("@id", startID);

			String imageClipDescription="";
			try
			{
				conn.Open();
				SqlDataReader results = cmd.ExecuteReader();
				// With no matching row the description stays empty. With several rows, the last
				// one read wins.
				while(results.Read())
				{
					imageClipDescription = results["ClipData"].ToString();
				}
			}
			catch (SqlException ex)
			{
				// A database error is only traced, and the description comes back empty.
				Trace.WriteLine(ex.ToString(),"EXCEPTION");
			}
			finally
			{
				conn.Close();
				conn.Dispose();
			}
			return imageClipDescription;
		}

		/// <summary>
		/// Save's the ImageClip's description to the ImageClipTable
		/// </summary>
		/// <param name="desc">Image Description</param>
		/// <returns>The ID of the record</returns>
		private static int SaveClipDescription(String desc)
		{
			AppSettingsReader ar = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((String)ar.GetValue("dbConn",typeof(String)));
			// The insert and the identity read run as one batch on one connection, so @@IDENTITY
			// reports the value generated on this connection.
			String sql = "INSERT INTO ClipImageData (ClipData) VALUES(@data); SELECT @@IDENTITY as 'ident'";			
			SqlCommand cmd = new SqlCommand(sql, conn);
			cmd.Parameters.Add("@data", desc);

			// -1 is returned when the insert fails with a SqlException.
			int id = -1;
			try
			{
				conn.Open();
				id = Convert.ToInt32(cmd.ExecuteScalar());
			}
			catch (SqlException ex)
			{
				Trace.WriteLine(ex.ToString(),"EXCEPTION");
			}
			finally
			{
				conn.Close();
				conn.Dispose();
			}
			return id;
		}
	}
}
