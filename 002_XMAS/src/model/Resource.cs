/*
 * Plain data model for resources that can persist themselves through a shared manager. Resource
 * holds the id, name, comment, an in-database flag and an internal kind tag. Each subclass sets
 * that tag in its constructor and adds its own read/write fields. persist inserts through
 * PersistentManager only while isInDb is false, and does not set the flag itself.
 */
using System;
using System.Data.SqlClient;
using pdb = XMAS.PersistentDBTools;
using XMAS;

namespace XMAS.model
{
    public class Resource : IPersistent
    {        
        #region attributes

        private int id;
        private string comment;
        private string name;
        /// <summary>
        /// Starts false, so a new object is inserted on its first persist call.
        /// </summary>
        private bool bInDb = false;
        /// <summary>
        /// Defaults to Resource; subclass constructors overwrite it, which works because field
        /// initializers run before constructor bodies.
        /// </summary>
        internal Type type = Type.Resource;

        #endregion
        #region properties

        public int Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        public string Comment
        {
            get
            {
                return comment;
            }
            set
            {
                comment = value;
            }
        }
      
        #endregion
        #region IPersistent Members
        public void persist()
        {
            // Prevents a repeat insert only if isInDb has been set to true after the first one;
            // while the flag stays false, each call inserts again.
            if (!isInDb)
                PersistentManager.manager.insert(this, null);
        }

        public bool isInDb
        {
            set
            {
                bInDb = value;
            }

            get
            {
                return bInDb;
            }
        }
        #endregion

        /// <summary>
        /// Members are numbered from 0: Resource 0, DVD 1, Image 2, Text 3, Video 4.
        /// </summary>
        internal enum Type
            { 
                Resource=0, 
                DVD,
                Image,
                Text,
                Video
            }

    
    }

    #region resource types
    /// <summary>
    /// Holds DVD details as plain read/write fields.
    /// </summary>
    public class DVDResource : Resource {

        #region private 
        private string cast;
        private string director;
        private long uniqueId;
        private string year;
        #endregion
        
        #region constructors
        public DVDResource()
        {
            // Only the tag is set; the other fields start null or zero until assigned.
            type = Type.DVD;
        }

        #endregion;
        #region properties
        public string Year { set { year = value; } get { return year; } }
        public string Cast { set { cast = value; } get { return cast; } }
        public string Director { set { director = value; } get { return director; } }
        public long UniqueId { set { uniqueId = value; } get { return uniqueId; } }
       #endregion; 
    }
    #endregion;

    public class ImageResource : Resource
    {   
        #region private 
        private string url;
        #endregion

        #region constructors
        public ImageResource()
        {
            // Marks the object as an image; Url stays null until assigned.
            type = Type.Image;
        }
        #endregion;

        #region properties
         public string Url{ set { url = value; } get { return url; } }
        #endregion
    }

    public class TextResource : Resource
    {   
        #region private 
        private string author;
        private string editor;
        private string publisher;
        private string year;
        private string text;
        #endregion
        #region constructors
        public TextResource()
        {
            // Marks the object as text; all added fields stay null until assigned.
            type = Type.Text;
        }

        #endregion;

        #region properties
        public string Author { set { author = value; } get { return author; } }
        public string Editor { set { editor = value; } get { return editor; } }
        public string Publisher { set { publisher = value; } get { return publisher; } }
        public string Year { set { year = value; } get { return year; } }
        public string Text { set { text = value; } get { return text; } }
        #endregion;

    }

    public class VideoResource : Resource
    {
        #region private 
        private string cast;
        private string director;
        private string url;
        private string year;

        #endregion;
        #region constructors
        public VideoResource()
        {
            // Marks the object as video; all added fields stay null until assigned.
            type = Type.Video;
        }
        #endregion; 

        #region properties
        public string Year { set { year = value; } get { return year; } }
        public string Cast { set { cast = value; } get { return cast; } }
        public string Director { set { director = value; } get { return director; } }
        public string Url { set { url = value; } get { return url; } }
        #endregion;
    }

    
}
