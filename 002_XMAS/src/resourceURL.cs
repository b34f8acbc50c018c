/*
 * Wrappers that load URL and video details for a resource from their own tables by ResourceID,
 * using the dbConn setting. ResourceURL is itself a Resource, built by passing the wrapped
 * resource's ID to the base constructor. It keeps the wrapped object alongside its own title,
 * comment and URL. ResourceVideo only holds a reference to the wrapped resource. Both read in the
 * constructor, let database errors reach the caller, and close the connection in a finally block.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Configuration;

namespace XMAS
{
    public class ResourceURL : Resource
    {
        private Resource resParentResource;
        private string   strTitle;               // Object's title
        private string   strComment;             // Resource comment
        private string   strUrl;                    // Resource URL        

    
        public string URL               
        {
            get { return strUrl; }
        }
        public Resource ParentResource    
        {
            get { return resParentResource; }
        }
        public string Title
        {
            get { return strTitle; }
        }
        public string Comment  
        {
            get { return strComment; }
        }
                

        /// <summary>
        /// The base constructor runs with resource.ID before the type check below, so a null
        /// resource fails there and a wrong type is rejected only after the base part is built.
        /// </summary>
        public ResourceURL(Resource resource) 
            :base (resource.ID)
        {
            if(resource.Type != Resource.ResourceType.URL)
                throw new Exception("This Resource is not a URL Resource.");

            resParentResource = resource;

            AppSettingsReader appConf = new System.Configuration.AppSettingsReader();
            SqlConnection conn = new SqlConnection((string)appConf.GetValue("dbConn",typeof(string)));
            // Title and comment come from this table, not from the wrapped resource.
            string strSQL = "SELECT Title, Comment, URL FROM ResourcesURL WHERE (ResourceID = @rid)";
            SqlCommand cmd = new SqlCommand(strSQL,conn);
            cmd.Parameters.Add("@rid", resource.ID);

            try
            {
                conn.Open();            
                SqlDataReader dr = cmd.ExecuteReader();
                // The last matching row wins; with no row the three strings stay null.
                while(dr.Read())
                {
                    strTitle    = dr["Title"].ToString();
                    strComment  = dr["Comment"].ToString();
                    strUrl      = dr["URL"].ToString();                
                }           
            }
            finally
            {
                // Releases the connection on success and failure alike; exceptions still
                // propagate.
                conn.Close();
                conn.Dispose();
            }
        }

    }//ResourceURL
    
    public class ResourceVideo
    {
        private Resource resParentResource;                   
        private string strDirector;
        private string strCast;
        private string strTitle;
        private string strLocation;

        public string Location
        {
            set { }
            get { return strLocation; }
        }
        /// <summary>
        /// Setters discard values; Title is read from the video table rather than the wrapped
        /// resource.
        /// </summary>
        public string Title  
        {
            set { }
            get { return strTitle; }
        }
        public string Director
        {
            set { }
            get { return strDirector; }
        }
        public string Cast
        {
            set { }
            get { return strCast; }
        }

        [Browsable(false)]
        public Resource ParentResource
        {
            get { return resParentResource; }
        }



        public ResourceVideo(Resource resource)
        {
            // Declared outside the try so finally can reach it; it is still null if the type check
            // throws first, which is why finally tests it.
            SqlConnection conn = null;
            try
            {
                if(resource.Type != Resource.ResourceType.Video)
                    throw new Exception("This Resource is not a Video Resource.");

                resParentResource = resource;

                AppSettingsReader appConf = new System.Configuration.AppSettingsReader();
                conn = new SqlConnection((string)appConf.GetValue("dbConn",typeof(string)));
                string strSQL = "SELECT Title, Director, Cast, Location FROM ResourcesVideo WHERE (ResourceID = @rid)";
                SqlCommand cmd = new SqlCommand(strSQL,conn);
                cmd.Parameters.Add("@rid", resource.ID);

                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                // The last matching row wins; with no row the fields stay null.
                while(dr.Read())
                {
                    strTitle     = dr["Title"].ToString();
                    strDirector  = dr["Director"].ToString();
                    strCast      = dr["Cast"].ToString();
                    strLocation  = dr["Location"].ToString();
                }
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

    }//ResourceVideo    
}
