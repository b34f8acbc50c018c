/*
 * Wraps a generic Resource with the extra fields of particular resource kinds, and adds a small
 * display item. ResourceDVD and ResourceImage first check the wrapped resource's Type. They then
 * read the dbConn connection string from the application settings and query their own table by
 * ResourceID. Title is always read through from the wrapped resource. ResourceDVD reads in its
 * constructor and lets database errors reach the caller, while ResourceImage traces SQL errors and
 * downloads its picture only on the first access to Image. ResourceItem pairs display text with
 * two integers for list controls.
 */
using System; 
using System.Data; 
using System.Data.SqlClient;
using System.Drawing; 
using System.ComponentModel; 
using System.Configuration;
using System.Diagnostics;
using System.Windows.Forms;

namespace XMAS
{    
    /// <summary>
    /// Must be built from a resource whose Type is DVD; the constructor fills the fields once and
    /// the properties only read them.
    /// </summary>
    public class ResourceDVD
    {
        private Resource resParentResource;                 
        private string   strDVDUniqueID;              
        private string   strDirector;
        private string   strCast;
        private string   strLanguage;

        public string Director
        {
            // Assignments have no effect; Director returns the value read in the constructor.
            set { }
            get { return strDirector; }
        }
        public string Cast
        {
            set { }
            get { return strCast; }
        }
        public string Language
        {
            get { return strLanguage; }
        }
        
        [Browsable(false)]
        public Resource ParentResource
        {
            get { return resParentResource; }
        }                                 
        [Browsable(false)]
        public string DVDUniqueID       
        {
            get { return strDVDUniqueID; }
        }                                  

        public string Title
        {
            set { }
            // Read from the wrapped resource on each access, so it follows that resource's title
            // rather than a stored copy.
            get { return resParentResource.Title; }
        }

        public ResourceDVD(Resource resource)
        {
            // Checked before anything is stored or queried, so a wrong type opens no connection.
            if(resource.Type != Resource.ResourceType.DVD)
                throw new Exception("This Resource is not a DVD Resource.");

            resParentResource = resource;      

            AppSettingsReader appConf = new System.Configuration.AppSettingsReader();
            SqlConnection conn = new SqlConnection((string)appConf.GetValue("dbConn",typeof(string)));
            string strSQL = "SELECT DVDUniqueID, Cast, Director, Language FROM ResourcesDVD WHERE (ResourceID = @rid)";   
            SqlCommand cmd = new SqlCommand(strSQL,conn);
            // The ID is passed as a parameter, not spliced into the SQL text.
            cmd.Parameters.Add("@rid", resource.ID);

            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // If several rows match, each overwrites the previous one and the last row wins;
                // with no row the four strings stay null.
                while(dr.Read())
                {
                    strDVDUniqueID = dr["DVDUniqueID"].ToString();
                    strDirector    = dr["Director"].ToString();                
                    strCast        = dr["Cast"].ToString();
                    strLanguage    = dr["Language"].ToString();
                }             
            }
            finally
            {
                // Runs after success and after any exception from Open or the reader, so the
                // connection is released while the error still reaches the caller.
                conn.Close();
                conn.Dispose();                                    
            }
        }
    }// ResourceDVD

    public class ResourceImage
    {
        private Resource resource;
        private string url;
        private System.Drawing.Image im;

        public ResourceImage(Resource resource)
        {
            // A null resource is rejected before Type is read.
            if ( resource == null)
                throw new System.NullReferenceException("resource is null");
            if(resource.Type != Resource.ResourceType.Image)
            {
                InvalidResourceException e = new InvalidResourceException();
                throw e;
            }
            
            this.resource = resource;
            // The URL is fetched here, but the picture itself waits for the first read of Image.
            LoadData();
        }

        [Browsable(false)]
        public Image Image
        {
            get 
            { 
                // A failed download leaves im null, so each later read tries again.
                if(im == null)
                    LoadImage();
                return im; 
            }
        }
        [Browsable(false)]
        public Resource InnerResource
        { get { return resource; } }

        public string URL
        {
            set { }
            get { return url; }
        }
        public string Title
        {
            set { }
            get { return resource.Title; }
        }

        private void LoadData()
        {
            AppSettingsReader appConf = new System.Configuration.AppSettingsReader();
            SqlConnection conn = new SqlConnection((string)appConf.GetValue("dbConn",typeof(string)));
            string strSQL = "SELECT url FROM ResourcesImage WHERE (ResourceID = @rid)";   

            SqlCommand cmd = new SqlCommand(strSQL,conn);
            cmd.Parameters.Add("@rid", resource.ID);

            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // The last matching row wins; with no row url stays null.
                while(dr.Read())
                    url = dr["url"].ToString();
            }
            catch(SqlException e)
            {
                // SQL errors are written to the trace and swallowed, so construction still
                // succeeds with url unset.
                Trace.WriteLine(e.ToString(),"EXCEPTION");
            }
            finally
            {
                conn.Close();
                conn.Dispose();
            }
        }

        private  void LoadImage()
        {
            try
            {
                System.Net.WebClient wc = new System.Net.WebClient();
                // Opens url with WebClient and decodes the stream into an image; any failure, such
                // as an unset url, is traced and leaves im null.
                im = System.Drawing.Image.FromStream( wc.OpenRead(url) );              
            }
            catch(Exception e)
            {
                System.Diagnostics.Trace.WriteLine(e, "EXCEPTION");
            }
        }

    }// ResourceImage

   
public class ResourceItem
   {
      public string Text;
      public int Value;
      public int ID;

      public ResourceItem(string strText, int intValue, int id)
      {
         Text = strText;
         Value = intValue;
         ID = id;
      }

      /// <summary>
      /// List and combo boxes show an item through ToString, so only Text is displayed, while Value
      /// and ID are carried along for code that reads the selection.
      /// </summary>
      public override string ToString()
      {
         return Text;
      }                  
   }
}
