/*
 * Acts as the application's shared hub for viewer windows, file icons and essay and clip database
 * work, all reached through static members that forward to one private instance. That instance's
 * designer code builds two icon lists and a set of prepared SqlCommands. All of those commands
 * share one SqlConnection whose connection string comes from the "dbConn" app setting. Most
 * database methods fill a shared command's parameters in place, open the connection, run the
 * command and close it in finally, so two such calls must not overlap. Viewer methods parent their
 * forms to Desktop, and clip and essay creation also update the panels and the cache lists, so
 * callers must assign those properties first.
 */
using System;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.ComponentModel;
using System.Configuration;
using System.Collections;
using System.Diagnostics;
using XMAS.IO;

namespace XMAS
{
	/// <summary>
	/// Creates references to the image list and 
	/// holds references to essays and clips
	///
	///	Also manages creating of embedding of a single instance of a control
	///
	/// </summary>
	public class FileUtility : System.ComponentModel.Component
	{
		#region "Add Image Lists here"
		/// <summary>
		/// 16x16 icons loaded from the resource stream; they are indexed by FileImageIndexes
		/// ordinals, so the stream's image order must follow that enum.
		/// </summary>
		private System.Windows.Forms.ImageList images16;
		#endregion
		/// <summary>
		/// 32x32 counterpart of images16; the same enum ordinals index it, so both streams must
		/// hold their images in the same order.
		/// </summary>
		private System.Windows.Forms.ImageList images32;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// The one connection that every designer-built command is bound to; its connection string
		/// is set only by the public constructor.
		/// </summary>
		private System.Data.SqlClient.SqlConnection sqlConnection1;
		private System.Data.SqlClient.SqlCommand essayCmd;
		private System.Data.SqlClient.SqlCommand clipCmd;
		/// <summary>
		/// Kept so that image, DVD and text viewers are reused; each is recreated when it is null
		/// or has been disposed after closing.
		/// </summary>
		private PalDisplayDVD dvdViewer;
		private PalDisplayImage imageViewer;
		private PalDisplayText textViewer;
		private PalDiscussion disc;

		/// <summary>
		/// Prepared commands whose parameter values are overwritten on each call, so a call that
		/// reads them must finish before another call sets them again.
		/// </summary>
		private System.Data.SqlClient.SqlCommand insertClip;
		private System.Data.SqlClient.SqlCommand updateClip;
		private System.Data.SqlClient.SqlCommand deleteClip;
		private System.Data.SqlClient.SqlCommand insertEssay;
		private System.Data.SqlClient.SqlCommand updateEssay;
		private System.Data.SqlClient.SqlCommand deleteEssay;
		private System.Data.SqlClient.SqlCommand pubEssayCmd;
		/// <summary>
		/// Created by the static initializer, so the first use of any static member runs the public
		/// constructor and reads "dbConn"; an exception thrown there surfaces as a type
		/// initialization failure.
		/// </summary>
		private static FileUtility instance = new FileUtility( );
		private PalSearch search;
		private StyledDesktop desktop;
		private EssayPanel essayPanel;
		private ClipPanel clipPanel;
		private PublicEssayPanel publicEssayPanel;

		/// <summary>
		/// Designer constructor; unlike the public one, it leaves the connection string unset.
		/// </summary>
		private FileUtility( IContainer container )
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add( this );
			InitializeComponent( );
		}

		public FileUtility( )
		{	
			// Must run before the connection string is assigned, because InitializeComponent is
			// what creates sqlConnection1.
			InitializeComponent( );
			System.Configuration.AppSettingsReader appSettingReader =new AppSettingsReader( );
			string connString = ( string )appSettingReader.GetValue( "dbConn", typeof( System.String ) );
			this.sqlConnection1.ConnectionString = connString;
		}

		private System.Windows.Forms.PropertyGrid grid;

		/// <summary>
		/// Like the other static properties here, this reads and writes a field of the single
		/// instance, so a value set anywhere is seen everywhere.
		/// </summary>
		public static PublicEssayPanel PublicEssayPanel
		{
			get
			{
				return instance.publicEssayPanel;
			}
			set
			{
				instance.publicEssayPanel = value;
			}
		}

		/// <summary>
		/// MDI parent for every viewer, discussion, search and essay window opened by this class.
		/// </summary>
		public static StyledDesktop Desktop
		{
			get
			{
				return instance.desktop;
			}
			set
			{
				instance.desktop = value;
			}
		}

		public static EssayPanel EssayPanel
		{
			get
			{
				return instance.essayPanel;
			}
			set
			{
				instance.essayPanel = value;
			}
		}

		public static ClipPanel ClipPanel
		{
			get
			{
				return instance.clipPanel;
			}
			set
			{
				instance.clipPanel = value;
			}
		}

		/// <summary>
		/// Compares trimmed, lower-cased titles against the current user's cached essays, so " My
		/// Essay " matches "my essay"; name must not be null because it is trimmed.
		/// </summary>
		public static bool EssayExists( string name )
		{
			ArrayList list = EssayCache.GetEssays( UserInfo.getCurrentUser( ), false ); 

			foreach( Essay e in list )
			{
				if( e.Title.Trim( ).ToLower( ).Equals( name.Trim( ).ToLower( ) ) )
					return true;
			}

			return false;

		}

		/// <summary>
		/// Same trimmed, case-insensitive title test as EssayExists, run over the current user's
		/// cached clips.
		/// </summary>
		public static bool ClipExists( string name )
		{
			ArrayList list = ClipCache.GetClips( UserInfo.getCurrentUser( ), false ); 

			foreach( Clip c in list )
			{
				if( c.Title.Trim( ).ToLower( ).Equals( name.Trim( ).ToLower( ) ) )
					return true;
			}

			return false;

		}

		/// <summary>
		/// This embeds exactly one instance of the Viewer.
		/// Only one Viewer is ever created
		/// </summary>
		/// <param name="resource"></param>
		public static void ViewResource( Resource resource )
		{
			// Image, DVD and text resources reuse one viewer each; URL and video get a new form on
			// every call, and a type that matches no branch shows nothing.
			if( resource.Type == Resource.ResourceType.Image )
			{
				if( ( instance.imageViewer == null )||( instance.imageViewer.IsDisposed ) )
					instance.imageViewer = new PalDisplayImage( );
				// Loads the new resource into a viewer that may already be showing an earlier one.
				instance.imageViewer.LoadData( resource );

				instance.imageViewer.MdiParent = FileUtility.Desktop;
				instance.imageViewer.Show( );
			}
			else if( resource.Type == Resource.ResourceType.DVD )
			{
				if( ( instance.dvdViewer == null )||( instance.dvdViewer.IsDisposed ) )
					instance.dvdViewer = new PalDisplayDVD( );
				instance.dvdViewer.LoadData( resource );

				instance.dvdViewer.MdiParent = FileUtility.Desktop;
				instance.dvdViewer.Show( );
			}
			else if( resource.Type == Resource.ResourceType.Text )
			{
				if( ( instance.textViewer == null )||( instance.textViewer.IsDisposed ) )
					instance.textViewer = new PalDisplayText( );
				instance.textViewer.LoadData( resource );
				
				instance.textViewer.MdiParent = FileUtility.Desktop;
				instance.textViewer.Show( );
			}
			else if( resource.Type == Resource.ResourceType.URL )
			{
				PalDisplayURL urlViewer = new PalDisplayURL( );
				urlViewer.LoadData( resource );
				urlViewer.MdiParent = FileUtility.Desktop;
				urlViewer.Show( );
			}
			else if( resource.Type == Resource.ResourceType.Video )
			{
				PalDisplayVideo videoViewer = new PalDisplayVideo( );
				videoViewer.LoadData( resource );
				videoViewer.MdiParent = FileUtility.Desktop;
				videoViewer.Show( );
			}
		}

		/// <summary>
		/// Same dispatch as ViewResource, but keyed on the clip's parent resource type; the reused
		/// viewers are also brought to the front so an already-open window comes forward.
		/// </summary>
		public static void ViewClip( Clip clip )
		{
			if( clip.ParentResource.Type == Resource.ResourceType.Image )
			{
				if( ( instance.imageViewer == null )||( instance.imageViewer.IsDisposed ) )
					instance.imageViewer = new PalDisplayImage( );
				instance.imageViewer.LoadData( clip );
				instance.imageViewer.MdiParent = FileUtility.Desktop;
				instance.imageViewer.Show( );
				instance.imageViewer.BringToFront( );
			}
			else if( clip.ParentResource.Type == Resource.ResourceType.DVD )
			{
				if( ( instance.dvdViewer == null )||( instance.dvdViewer.IsDisposed ) )
					instance.dvdViewer = new PalDisplayDVD( );

				instance.dvdViewer.LoadData( clip );
				instance.dvdViewer.MdiParent = FileUtility.Desktop;
				instance.dvdViewer.Show( );
				instance.dvdViewer.BringToFront( );
			}
			else if( clip.ParentResource.Type == Resource.ResourceType.Text )
			{
				if( ( instance.textViewer == null )||( instance.textViewer.IsDisposed ) )
					instance.textViewer = new PalDisplayText( );
				instance.textViewer.LoadData( clip );
				instance.textViewer.MdiParent = FileUtility.Desktop;
				instance.textViewer.Show( );
				instance.textViewer.BringToFront( );
			}
			else if( clip.ParentResource.Type == Resource.ResourceType.URL )
			{
				PalDisplayURL urlViewer = new PalDisplayURL( );
				urlViewer.LoadData( clip );
				urlViewer.MdiParent = FileUtility.Desktop;
				urlViewer.Show( );
			}
			else if( clip.ParentResource.Type == Resource.ResourceType.Video )
			{
				PalDisplayVideo videoViewer = new PalDisplayVideo( );
				videoViewer.LoadData( clip );
				videoViewer.MdiParent = FileUtility.Desktop;
				videoViewer.Show( );
			}
		}

		//embeded window for discussion
		public static void ViewDisscussions( )
		{
			// Keeps a single discussion window, replacing it only once the previous one has been
			// closed and disposed.
			if( ( instance.disc == null )||( instance.disc.IsDisposed ) )
				instance.disc = new PalDiscussion( );

			instance.disc.MdiParent = Desktop;
			instance.disc.Show( );
			instance.disc.BringToFront( );
		}

		/// <summary>
		/// Setting this replaces the window that ViewDisscussions reuses.
		/// </summary>
		public static PalDiscussion Discussion
		{
			get
			{
				return instance.disc;
			}
			set
			{
				instance.disc = value;
			}
		}

		public static PalSearch Search
		{
			get
			{
				return instance.search;
			}
			set
			{
				instance.search = value;
			}
		}

		/// <summary>
		/// Same reuse-or-recreate pattern as ViewDisscussions, applied to the search form.
		/// </summary>
		public static void ViewSearch( )
		{
			if( ( instance.search == null )||( instance.search.IsDisposed ) )
				instance.search = new PalSearch( );

			instance.search.MdiParent = Desktop;
			instance.search.Show( );
			instance.search.BringToFront( );
		}

		/// <summary>
		/// Returns an empty list when no user is logged in; otherwise it builds one Resource per
		/// ResourceID row of GetResourcesData for the user and type.
		/// </summary>
		public static ArrayList GetResources( Resource.ResourceType type )
		{
			ArrayList theList = new ArrayList( );
			if( UserInfo.getCurrentUser( ) == null )
				return theList;

			// Opens its own connection from the same setting instead of sqlConnection1, so it does
			// not share that connection's open state.
			string connection = System.Configuration.ConfigurationSettings.AppSettings[ "dbConn" ];
			SqlConnection conn = new SqlConnection( connection );

			string sqlString = "SELECT ResourceID FROM GetResourcesData(@userid, @type)";

			SqlCommand cmd = new SqlCommand( sqlString, conn );
			cmd.Parameters.Add( "@userid", UserInfo.getCurrentUser( ).ID );

			// Maps the enum to the lowercase type text the query expects, for example DVD to
			// "dvd"; a type not listed adds no @type parameter.
			switch ( type )
			{
				case Resource.ResourceType.Image:
					cmd.Parameters.Add( "@type", "image" );
					break;
				case Resource.ResourceType.DVD:
					cmd.Parameters.Add( "@type", "dvd" );
					break;
				case Resource.ResourceType.Text:
					cmd.Parameters.Add( "@type", "text" );
					break;
				case Resource.ResourceType.URL:
					cmd.Parameters.Add( "@type", "url" );
					break;
				case Resource.ResourceType.Video:
					cmd.Parameters.Add( "@type", "video" );
					break;
			}

			SqlDataReader reader;
			try
			{
				conn.Open();
				
				reader = cmd.ExecuteReader();

				while( reader.Read( ) )
				{
					int resourceID = Convert.ToInt32( reader[ "ResourceID" ] );
					Resource resource = new Resource( resourceID );
					theList.Add( resource );
				}
			}
			catch( SqlException exception )
			{
				// On a SqlException the method returns whatever resources were read before the
				// failure.
				Trace.WriteLine( exception, "EXCEPTION" );
			}
			finally
			{
				if( conn != null )
					conn.Close( );
			}

			return theList;
		}

		/// <summary>
		/// The essay argument only selects this overload; every essay gets the same icon.
		/// </summary>
		public static Image GetImage16( Essay essay )
		{
			return instance.images16.Images[ ( int )FileImageIndexes.essay ];
		}

		/// <summary>
		/// Picks the icon by the clip's parent resource type; the result is null when the type
		/// matches no branch.
		/// </summary>
		public static Image GetImage16( Clip clip )
		{
			Image img = null;

			if( clip.ParentResource.Type == Resource.ResourceType.DVD )
				img = instance.images16.Images[ ( int )FileImageIndexes.dvd ];
			else if( clip.ParentResource.Type == Resource.ResourceType.Image )
				img = instance.images16.Images[ ( int )FileImageIndexes.images ];
			else if( clip.ParentResource.Type == Resource.ResourceType.Text )
				img = instance.images16.Images[ ( int )FileImageIndexes.text ];
			else if( clip.ParentResource.Type == Resource.ResourceType.URL )
				img = instance.images16.Images[ ( int )FileImageIndexes.url ];
			else if( clip.ParentResource.Type == Resource.ResourceType.Video )
				img = instance.images16.Images[ ( int )FileImageIndexes.video ];

			return img;
		}

		/// <summary>
		/// Reads from the shared instance's list, so the result is the same whichever FileUtility
		/// object it is called on.
		/// </summary>
		public Image GetImage16( Resource res )
		{
			Image img = null;

			if( res.Type == Resource.ResourceType.DVD )
				img = instance.images16.Images[ ( int )FileImageIndexes.dvd ];
			else if( res.Type == Resource.ResourceType.Image )
				img = instance.images16.Images[ ( int )FileImageIndexes.images ];
			else if( res.Type == Resource.ResourceType.Text )
				img = instance.images16.Images[ ( int )FileImageIndexes.text ];
			else if( res.Type == Resource.ResourceType.URL )
				img = instance.images16.Images[ ( int )FileImageIndexes.url ];
			else if( res.Type == Resource.ResourceType.Video )
				img = instance.images16.Images[ ( int )FileImageIndexes.video ];

			return img;
		}

		public Image GetImage32( Essay essay )
		{
			return instance.images32.Images[ ( int )FileImageIndexes.essay ];
		}

		/// <summary>
		/// Same type-to-icon choice as GetImage16(Clip), but taken from the 32x32 list.
		/// </summary>
		public Image GetImage32( Clip clip )
		{
			Image img = null;

			if( clip.ParentResource.Type == Resource.ResourceType.DVD )
				img = instance.images32.Images[ ( int )FileImageIndexes.dvd ];
			else if( clip.ParentResource.Type == Resource.ResourceType.Image )
				img = instance.images32.Images[ ( int )FileImageIndexes.images ];
			else if( clip.ParentResource.Type == Resource.ResourceType.Text )
				img = instance.images32.Images[ ( int )FileImageIndexes.text ];
			else if( clip.ParentResource.Type == Resource.ResourceType.URL )
				img = instance.images32.Images[ ( int )FileImageIndexes.url ];
			else if( clip.ParentResource.Type == Resource.ResourceType.Video )
				img = instance.images32.Images[ ( int )FileImageIndexes.video ];

			return img;
		}

		/// <summary>
		/// Returns the list itself, so indices from GetImageIndex select the matching icons from
		/// it.
		/// </summary>
		public static ImageList GetImageList16( )
		{
			return instance.images16;
		}

		public static ImageList GetImageList32( )
		{
			return instance.images32;
		}

		public static int GetImageIndex( Essay essay )
		{
			return ( int )FileImageIndexes.essay;
		}

		/// <summary>
		/// Fixed index past the enum's last member (dirOpen = 7), so the image streams need at
		/// least nine images for it and ten for GetUpADirectoryImageIndex.
		/// </summary>
		public static int GetHomeImageIndex( )
		{
			return 8;
		}

		public static int GetUpADirectoryImageIndex( )
		{
			return 9;
		}


		/// <summary>
		/// Returns the enum ordinal for the parent resource type, or -1 when no branch matches.
		/// </summary>
		public static int GetImageIndex( Clip clip )
		{
			int index = -1;

			if( clip.ParentResource.Type == Resource.ResourceType.DVD )
				index = ( int )FileImageIndexes.dvd;
			else if( clip.ParentResource.Type == Resource.ResourceType.Image )
				index = ( int )FileImageIndexes.images;
			else if( clip.ParentResource.Type == Resource.ResourceType.Text )
				index = ( int )FileImageIndexes.text;
			else if( clip.ParentResource.Type == Resource.ResourceType.URL )
				index = ( int )FileImageIndexes.url;
			else if( clip.ParentResource.Type == Resource.ResourceType.Video )
				index = ( int )FileImageIndexes.video;

			return index;
		}

		public static int GetImageIndex( Resource res )
		{
			int index = -1;

			if( res.Type == Resource.ResourceType.DVD )
				index = ( int )FileImageIndexes.dvd;
			else if( res.Type == Resource.ResourceType.Image )
				index = ( int )FileImageIndexes.images;
			else if( res.Type == Resource.ResourceType.Text )
				index = ( int )FileImageIndexes.text;
			else if( res.Type == Resource.ResourceType.URL )
				index = ( int )FileImageIndexes.url;
			else if( res.Type == Resource.ResourceType.Video )
				index = ( int )FileImageIndexes.video;

			return index;
		}

		/// <summary>
		/// Builds labeled display lines whose set depends on the parent resource type: DVD gives
		/// 10, video and text give 8, image and URL give 7. A null clip or an unmatched type gives
		/// null. Each call builds a User from clip.UserID to get the creator's full name.
		/// </summary>
		public static string[ ] GetDescription( Clip clip )
		{
			string[ ] description = null;

			if( clip == null )
				return description;

			if( clip.ParentResource.Type == Resource.ResourceType.DVD )
			{
				// Wraps the parent resource so that its director and cast can be shown.
				ResourceDVD dvd = new ResourceDVD( clip.ParentResource );
				description = new string[ 10 ];

				description[ 0 ] = "Title: " + clip.Title;
				description[ 1 ] = "Resource: " + dvd.ParentResource.Title;
				description[ 2 ] = "Start: " + clip.Start;
				description[ 3 ] = "End: " + clip.End;
				description[ 4 ] = "Comments: " + clip.Comment;
				description[ 5 ] = "Created By: " + new User( clip.UserID ).FullName;
				description[ 6 ] = "Last Modified: " + clip.DateModified.ToString( );
				description[ 7 ] = "Director: " + dvd.Director;
				description[ 8 ] = "Cast : " + dvd.Cast;
				description[ 9 ] = "Type: dvd";
				return description;
			}
		
			if( clip.ParentResource.Type == Resource.ResourceType.Video )
			{
				description = new string[ 8 ];

				description[ 0 ] = "Title: " + clip.Title;
				description[ 1 ] = "Resource: " + clip.ParentResource.Title;
				description[ 2 ] = "Start: " + clip.Start;
				description[ 3 ] = "End: " + clip.End;
				description[ 4 ] = "Comments: " + clip.Comment;
				description[ 5 ] = "Created By: " + new User( clip.UserID ).FullName;
				description[ 6 ] = "Last Modified: " + clip.DateModified.ToString( );
				description[ 7 ] = "Type: video";
				return description;
			}

			if( clip.ParentResource.Type == Resource.ResourceType.Text )
			{
				description = new string[ 8 ];

				description[ 0 ] = "Title: " + clip.Title;
				description[ 1 ] = "Resource: " + clip.ParentResource.Title;
				description[ 2 ] = "Start: " + clip.Start;
				description[ 3 ] = "End: " + clip.End;
				description[ 4 ] = "Comments: " + clip.Comment;
				description[ 5 ] = "Created By: " + new User( clip.UserID ).FullName;
				description[ 6 ] = "Last Modified: " + clip.DateModified.ToString( );
				description[ 7 ] = "Type: text";

				return description;
			}

			if( clip.ParentResource.Type == Resource.ResourceType.Image )
			{
				// Image clips show the image's URL instead of start and end positions.
				ResourceImage image = new ResourceImage( clip.ParentResource );
				description = new string[ 7 ];

				description[ 0 ] = "Title: " + clip.Title;
				description[ 1 ] = "Resource: " + clip.ParentResource.Title;
				description[ 2 ] = "url: " + image.URL;
				description[ 3 ] = "Comments: " + clip.Comment;
				description[ 4 ] = "Created By: " + new User( clip.UserID ).FullName;
				description[ 5 ] = "Last Modified: " + clip.DateModified.ToString( );
				description[ 6 ] = "Type: image";

				return description;
			}

			if( clip.ParentResource.Type == Resource.ResourceType.URL )
			{
				description = new string[ 7 ];

				description[ 0 ] = "Title: " + clip.Title;
				description[ 1 ] = "Resource: " + clip.ParentResource.Title;
				// For URL clips, the Start field is shown as the website.
				description[ 2 ] = "Website: " + clip.Start;
				description[ 3 ] = "Comments: " + clip.Comment;
				description[ 4 ] = "Created By: " + new User( clip.UserID ).FullName;
				description[ 5 ] = "Last Modified: " + clip.DateModified.ToString( );
				description[ 6 ] = "Type: url";

				return description;
			}

			return description;
		}

		/// <summary>
		/// Returns four lines, with both dates in long date format; a null essay gives null.
		/// </summary>
		public static string[ ] GetDescription( Essay essay )
		{
			string[ ] description = null;

			if( essay == null )
				return description;

			description= new string[ 4 ];

			description[ 0 ] = "Title: " + essay.Title; 
			description[ 1 ] = "Owner: " + essay.Owner.FullName;
			description[ 2 ] = "Created on: " + essay.DateCreated.ToLongDateString( );
			description[ 3 ] = "Last Modified: " + essay.DateModified.ToLongDateString( );

			return description;
		
		}

		public static string[ ] GetDescription( IFile file )
		{
			if( file == null )
				return null;

			// The "as" casts give null when the object is not really of that class, and the
			// matching overload then returns null; any other descriptor type also gives null.
			switch( file.FileDescriptor.Type )
			{
				case FileType.Clip:
					return FileUtility.GetDescription( file as Clip );
				case FileType.Essay:
					return FileUtility.GetDescription( file as Essay );
			}

			return null;
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FileUtility));
			this.images16 = new System.Windows.Forms.ImageList(this.components);
			this.images32 = new System.Windows.Forms.ImageList(this.components);
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.essayCmd = new System.Data.SqlClient.SqlCommand();
			this.clipCmd = new System.Data.SqlClient.SqlCommand();
			this.insertClip = new System.Data.SqlClient.SqlCommand();
			this.updateClip = new System.Data.SqlClient.SqlCommand();
			this.deleteClip = new System.Data.SqlClient.SqlCommand();
			this.insertEssay = new System.Data.SqlClient.SqlCommand();
			this.updateEssay = new System.Data.SqlClient.SqlCommand();
			this.deleteEssay = new System.Data.SqlClient.SqlCommand();
			this.pubEssayCmd = new System.Data.SqlClient.SqlCommand();
			// 
			// images16
			// 
			this.images16.ImageSize = new System.Drawing.Size(16, 16);
			this.images16.ImageStream = ( ( System.Windows.Forms.ImageListStreamer )( resources.GetObject( "images16.ImageStream" ) ) );
			this.images16.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// images32
			// 
			this.images32.ImageSize = new System.Drawing.Size(32, 32);
			this.images32.ImageStream = ( ( System.Windows.Forms.ImageListStreamer )( resources.GetObject( "images32.ImageStream" ) ) );
			this.images32.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// sqlConnection1
			// 
			this.sqlConnection1.InfoMessage += new System.Data.SqlClient.SqlInfoMessageEventHandler(this.sqlConnection1_InfoMessage);
			// 
			// essayCmd
			// 
			this.essayCmd.CommandText = "SELECT EssayID, Title, DateCreated, DateModified, EssayDirectoryID, Perms, Submit" +
				"ted FROM dbo.Essays WHERE (UserID = @userID)";
			this.essayCmd.Connection = this.sqlConnection1;
			this.essayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userID", System.Data.SqlDbType.Int, 4, "UserID"));
			// 
			// clipCmd
			// 
			this.clipCmd.CommandText = "SELECT Clips.Perms, Clips.DirectoryID, Clips.UserID, Clips.DateModified, Clips.Title, Clips.Comment, Clips.ResourceID, " +
				"Clips.PositionStart, Clips.PositionEnd, Clips.ClipID, Resources.Type, Resources.Title " +
				"FROM dbo.Clips INNER JOIN Resources ON Clips.ResourceID = Resources.ResourceID " +
				"WHERE (Clips.UserID = @userID) ORDER BY Resources.Type, Resources.Title, Clips.ClipID";
			this.clipCmd.Connection = this.sqlConnection1;
			this.clipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userID", System.Data.SqlDbType.Int, 4, "UserID"));
			// 
			// insertClip
			// 
			this.insertClip.CommandText = "INSERT INTO dbo.Clips (PositionEnd, PositionStart, ResourceID, Comment, Title, DateModified, UserID, Perms) " +
				"VALUES (@end, @start, @rid, @comment, @title, @dateMod, @userID, @perms) " +
				"SELECT @@IDENTITY as 'id'";
			this.insertClip.Connection = this.sqlConnection1;
			this.insertClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@end", System.Data.SqlDbType.VarChar, 20, "PositionEnd"));
			this.insertClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@start", System.Data.SqlDbType.VarChar, 200, "PositionStart"));
			this.insertClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@rid", System.Data.SqlDbType.Int, 4, "ResourceID"));
			this.insertClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@comment", System.Data.SqlDbType.VarChar, 7000, "Comment"));
			this.insertClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@title", System.Data.SqlDbType.VarChar, 200, "Title"));
			this.insertClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@dateMod", System.Data.SqlDbType.DateTime, 8, "DateModified"));
			this.insertClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userID", System.Data.SqlDbType.Int, 4, "UserID"));
			this.insertClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@perms", System.Data.SqlDbType.VarChar));
			// 
			// updateClip
			// 
			this.updateClip.CommandText = "UPDATE dbo.Clips SET UserID = @userid, DateModified = @dateMod, Title = @title, Comment = @comment, " +
				"ResourceID = @rid, PositionStart = @start, PositionEnd = @end " +
				"WHERE (ClipID = @clipid)";
			this.updateClip.Connection = this.sqlConnection1;
			this.updateClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userid", System.Data.SqlDbType.Int, 4, "UserID"));
			this.updateClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@dateMod", System.Data.SqlDbType.DateTime, 8, "DateModified"));
			this.updateClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@title", System.Data.SqlDbType.VarChar, 200, "Title"));
			this.updateClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@comment", System.Data.SqlDbType.VarChar, 7000, "Comment"));
			this.updateClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@rid", System.Data.SqlDbType.Int, 4, "ResourceID"));
			this.updateClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@start", System.Data.SqlDbType.VarChar, 200, "PositionStart"));
			this.updateClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@end", System.Data.SqlDbType.VarChar, 20, "PositionEnd"));
			this.updateClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@clipid", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "ClipID", System.Data.DataRowVersion.Original, null));
			// 
			// deleteClip
			// 
			this.deleteClip.CommandText = "DELETE FROM dbo.Clips WHERE (ClipID = @clipID)";
			this.deleteClip.Connection = this.sqlConnection1;
			this.deleteClip.Parameters.Add(new System.Data.SqlClient.SqlParameter("@clipID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "ClipID", System.Data.DataRowVersion.Original, null));
			// 
			// insertEssay
			// 
			this.insertEssay.CommandText = "INSERT INTO dbo.Essays (UserID, DateCreated, DateModified, Title, Perms, Text ) " +
				"VALUES (@userid, @dateCreated, @dateModified, @title, @perms, @text) " +
				"SELECT @@IDENTITY as 'id'";
			this.insertEssay.Connection = this.sqlConnection1;
			this.insertEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userid", System.Data.SqlDbType.Int, 4, "UserID"));
			this.insertEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@dateCreated", System.Data.SqlDbType.DateTime, 8, "DateCreated"));
			this.insertEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@dateModified", System.Data.SqlDbType.DateTime, 8, "DateModified"));
			this.insertEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@title", System.Data.SqlDbType.VarChar, 50, "Title"));
			this.insertEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@perms", System.Data.SqlDbType.VarChar, 10, "Perms"));
			this.insertEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@text", System.Data.SqlDbType.Text));
			// 
			// updateEssay
			// 
			this.updateEssay.CommandText = "UPDATE dbo.Essays SET UserID = @userid, Perms = @perms, Title = @title, DateModif" +
				"ied = @dateMod, Text = @text, Submitted=@submitted, Comments=@comments WHERE (Essa" +
				"yID = @essayID)";
			this.updateEssay.Connection = this.sqlConnection1;
			this.updateEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userid", System.Data.SqlDbType.Int, 4, "UserID"));
			this.updateEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@perms", System.Data.SqlDbType.VarChar, 10, "Perms"));
			this.updateEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@title", System.Data.SqlDbType.VarChar, 50, "Title"));
			this.updateEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@dateMod", System.Data.SqlDbType.DateTime, 8, "DateModified"));
			this.updateEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@text", System.Data.SqlDbType.NVarChar, 1073741823, "Text"));
			this.updateEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@essayID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "EssayID", System.Data.DataRowVersion.Original, null));
			this.updateEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@comments", System.Data.SqlDbType.VarChar, 7000, "Comments"));
			this.updateEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@submitted", System.Data.SqlDbType.Bit, 1, "Submitted"));
			// 
			// deleteEssay
			// 
			this.deleteEssay.CommandText = "DELETE FROM dbo.Essays WHERE (EssayID = @essayID)";
			this.deleteEssay.Connection = this.sqlConnection1;
			this.deleteEssay.Parameters.Add(new System.Data.SqlClient.SqlParameter("@essayID", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, 0, 0, "EssayID", System.Data.DataRowVersion.Original, null));
			// 
			// pubEssayCmd
			// 
			this.pubEssayCmd.CommandText = "SELECT EssayID, Title, DateCreated, DateModified, EssayDirectoryID, Perms, Submitt" +
				"ed FROM dbo.Essays WHERE (UserID = @userID) AND (Perms = \'public\') ORDER BY Title";
			this.pubEssayCmd.Connection = this.sqlConnection1;
			this.pubEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userID", System.Data.SqlDbType.Int, 4, "UserID"));
		}
		#endregion

		/// <summary>
		/// Ordinals 0 to 7 index both image lists, so reordering or inserting members changes every
		/// icon lookup.
		/// </summary>
		private enum FileImageIndexes 
		{
			dvd,
			images,
			text,
			url,
			video,
			essay,
			dir,
			dirOpen
		};

		/// <summary>
		/// Reads the user's essays through the shared essayCmd. On a SqlException it returns an
		/// empty list. An exception from parsing Perms or from a conversion is not caught there,
		/// but finally still closes the connection.
		/// </summary>
		public static ArrayList GetEssays( User user )
		{
			SqlCommand cmd = instance.essayCmd;
			cmd.Parameters[ "@userID" ].Value = user.ID;

			try
			{
				instance.sqlConnection1.Open( );

				SqlDataReader reader = cmd.ExecuteReader( );
				ArrayList essayList = new ArrayList( );
			
				while( reader.Read( ) )
				{
					DateTime dateCreated = Convert.ToDateTime( reader[ "DateCreated" ] );

					string title = Convert.ToString( reader[ "Title" ] );
					int essayID = Convert.ToInt32( reader[ "EssayID" ] );

					DateTime dateModified = Convert.ToDateTime( reader[ "DateModified" ] );

					// Trims the stored text and parses it ignoring case, so "private   " becomes
					// Perms.Private; text that names no member makes Enum.Parse throw.
					string p = Convert.ToString( reader[ "Perms" ] ).Trim( );
					Perms perms = ( Perms )Enum.Parse( typeof( Perms ), p, true );

					bool submitted = Convert.ToBoolean( reader[ "Submitted" ] );

					Essay essay = new Essay( essayID, user.ID, title, dateCreated, dateModified, perms, submitted );

					essayList.Add( essay );
				}

				return essayList;


			}
			catch( SqlException exception )
			{
				Trace.Write(exception);
				return new ArrayList( );
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}
		}

		/// <summary>
		/// Same row mapping as GetEssays, but pubEssayCmd keeps only rows whose Perms is 'public'
		/// and sorts them by title.
		/// </summary>
		public static ArrayList GetPublicEssays( User user )
		{
			SqlCommand cmd = instance.pubEssayCmd;
			cmd.Parameters[ "@userID" ].Value = user.ID;

			try
			{
				instance.sqlConnection1.Open( );

				SqlDataReader reader = cmd.ExecuteReader( );
				ArrayList essayList = new ArrayList( );
			
				while( reader.Read( ) )
				{
					DateTime dateCreated = Convert.ToDateTime( reader[ "DateCreated" ] );

					string title = Convert.ToString( reader[ "Title" ] );
					int essayID = Convert.ToInt32( reader[ "EssayID" ] );

					DateTime dateModified = Convert.ToDateTime( reader[ "DateModified" ] );

					string p = Convert.ToString( reader[ "Perms" ] ).Trim( );
					Perms perms = ( Perms )Enum.Parse( typeof( Perms ), p, true );

					bool submitted = Convert.ToBoolean( reader[ "Submitted" ] );

					Essay essay = new Essay( essayID, user.ID, title, dateCreated, dateModified, perms, submitted );

					essayList.Add( essay );
				}

				return essayList;


			}
			catch( SqlException exception )
			{
				Trace.Write(exception);
				return new ArrayList( );
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}
		}

		/// <summary>
		/// Runs clipCmd, which joins Resources and orders rows by resource type, resource title and
		/// clip ID. Every Clip gets user.ID rather than a column value. A SqlException falls
		/// through to the empty list after finally.
		/// </summary>
		public static ArrayList GetClips( User user )
		{
			SqlCommand cmd = instance.clipCmd;
			cmd.Parameters[ "@userID" ].Value = user.ID;

			try
			{
				instance.sqlConnection1.Open( );

				SqlDataReader reader = cmd.ExecuteReader( );
				ArrayList clipList = new ArrayList( );
			
				while( reader.Read( ) )
				{
					string title = System.Convert.ToString( reader[ "title" ] );

					string comment = System.Convert.ToString( reader[ "comment" ] );

					int resourceID = System.Convert.ToInt32( reader[ "resourceID" ] );

					string start = System.Convert.ToString( reader[ "PositionStart" ] );
					string end = System.Convert.ToString( reader[ "PositionEnd" ] );

					int clipID = System.Convert.ToInt32( reader[ "clipID" ] );

					DateTime date = System.Convert.ToDateTime( reader[ "DateModified" ] );
					Clip clip = new Clip( clipID, resourceID,
						title, comment,
						start, end,
						user.ID, date);
					clipList.Add( clip );
				}

				return clipList;
			}
			catch( SqlException exception )
			{
				Trace.Write(exception);
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}
			return new ArrayList( );
		}

		//Dummy database method
		private void sqlConnection1_InfoMessage(object sender, System.Data.SqlClient.SqlInfoMessageEventArgs e)
		{

		}

		/// <summary>
		/// A null editor from EssayManager signals that the open-window limit was hit; the user
		/// then gets a warning owned by Desktop, and nothing opens.
		/// </summary>
		public static void ViewEssay(Essay essay)
		{
			EssayForm3 formEssay = EssayManager.DEFAULT.createEssayEditor( essay);

			if( formEssay == null )
			{
				MessageBox.Show( FileUtility.Desktop, 
								"Too many essay windows are opened already !!!",
								"This is for your own good",
								MessageBoxButtons.OK,
								MessageBoxIcon.Warning);
				return;
			}

			formEssay.MdiParent = FileUtility.Desktop;
			formEssay.Show( );

		}

		public static Clip CreateAndAddClip(string title, string comment, string start, string end,
			Resource res)
		{
			User user = UserInfo.getCurrentUser( );

			instance.insertClip.Parameters[ "@title" ].Value = title;
			instance.insertClip.Parameters[ "@comment" ].Value = comment;
			instance.insertClip.Parameters[ "@end" ].Value = end;
			instance.insertClip.Parameters[ "@start" ].Value = start;
			instance.insertClip.Parameters[ "@rid" ].Value = res.ID;
			instance.insertClip.Parameters[ "@userID" ].Value = user.ID;
			instance.insertClip.Parameters[ "@dateMod" ].Value = System.DateTime.Now;
			instance.insertClip.Parameters[ "@perms" ].Value = "public";

			try
			{
				instance.sqlConnection1.Open( );

				int cid = System.Convert.ToInt32( instance.insertClip.ExecuteScalar( ) );
	
				// Takes a second DateTime.Now, so the in-memory date can differ slightly from the
				// stored @dateMod.
				Clip newClip = new Clip( cid, res.ID, title, comment, start, end, user.ID, System.DateTime.Now );
				ClipPanel.addClip( newClip );
				ClipCache.GetClips( UserInfo.getCurrentUser( ), false ).Add( newClip );

				return newClip;
			}
			catch(SqlException e)
			{
				Trace.WriteLine( e );
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}
			return null;
		}

		/// <summary>
		/// Looks up the UserID of the fixed "DiscussionUser" name. When no row matches,
		/// ExecuteScalar gives null, which Convert.ToInt32 turns into 0. A SqlException is logged
		/// and then rethrown.
		/// </summary>
		public static int GetDiscussionUserID( )
		{
			int id = -1;
			string query = "SELECT UserID FROM Users WHERE UserName = @username";
			SqlCommand cmd = new SqlCommand( query, instance.sqlConnection1 );

			cmd.Parameters.Add( "@username", "DiscussionUser" );

			try
			{
				instance.sqlConnection1.Open( );
			
				id = Convert.ToInt32( cmd.ExecuteScalar( ) );
				
			}
			catch( SqlException exception )
			{
				Trace.WriteLine( exception );
				throw exception;
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}

			return id;
		}

		/// <summary>
		/// Returns the matching ResourceID, -2 when no row matches, or -1 on any exception,
		/// including a cast failure when the value is not a boxed int.
		/// </summary>
		public static int GetResourceIDFromDVDUniqueID( string uniqueID )
		{
			string query = "SELECT ResourceID FROM ResourcesDVD WHERE DVDUniqueID = @uid";
			SqlCommand cmd = new SqlCommand( query, instance.sqlConnection1 );
			cmd.Parameters.Add( "@uid", uniqueID );
			int returnValue = -1;

			try
			{
				instance.sqlConnection1.Open( );
				object retValue = cmd.ExecuteScalar( );

				if( retValue == null )
					returnValue = -2;
				else
					returnValue = (int)retValue;
			}
			catch(Exception e)
			{
				Trace.WriteLine( e, "EXCEPTION IN GetResourceFromDVDUniqueID()" );
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}
			return returnValue;
		}

		/// <summary>
		/// Inserts a public clip owned by the discussion user and returns its new ID. No panel or
		/// cache is touched, and a SqlException propagates to the caller.
		/// </summary>
		public static int AddDiscussionClip(string title, string comment, string start, string end,
			Resource res)
		{
			int returnValue = -1;
			// Fetched before this method opens the connection, because GetDiscussionUserID opens
			// and closes the same shared connection itself.
			int userID = GetDiscussionUserID( );

			instance.insertClip.Parameters[ "@title" ].Value = title;
			instance.insertClip.Parameters[ "@comment" ].Value = comment;
			instance.insertClip.Parameters[ "@end" ].Value = end;
			instance.insertClip.Parameters[ "@start" ].Value = start;
			instance.insertClip.Parameters[ "@rid" ].Value = res.ID;
			instance.insertClip.Parameters[ "@userID" ].Value = userID;
			instance.insertClip.Parameters[ "@dateMod" ].Value = System.DateTime.Now;
			instance.insertClip.Parameters[ "@perms" ].Value = "public";

			try
			{
				instance.sqlConnection1.Open( );

				returnValue = System.Convert.ToInt32( instance.insertClip.ExecuteScalar( ) );
			}
			catch(SqlException e)
			{
				Trace.WriteLine( e );
				throw e;
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}

			return returnValue;
		}

		/// <summary>
		/// Add a new essay with the given text to the database, and add it to the EssayStore.
		/// </summary>
		public static Essay CreateEssay(string title, string text)
		{
			// Inserts the essay as private with both dates set to now. It reads the new ID back
			// via @@IDENTITY, registers the essay in EssayPanel and the essay cache list, and
			// returns null on a SqlException.
			User user = UserInfo.getCurrentUser( );

			instance.insertEssay.Parameters[ "@text" ].Value = text;
			instance.insertEssay.Parameters[ "@title" ].Value = title;
			instance.insertEssay.Parameters[ "@perms" ].Value = "private";
			instance.insertEssay.Parameters[ "@userid" ].Value = user.ID;
			instance.insertEssay.Parameters[ "@dateModified" ].Value = System.DateTime.Now;
			instance.insertEssay.Parameters[ "@dateCreated" ].Value = System.DateTime.Now;

			try
			{
				instance.sqlConnection1.Open( );
															  
				int id = System.Convert.ToInt32( instance.insertEssay.ExecuteScalar( ) );

				Essay essay = new Essay( id, user.ID, title, System.DateTime.Now, 
					System.DateTime.Now, Perms.Private, false );
				EssayPanel.addEssay( essay );
				EssayCache.GetEssays( UserInfo.getCurrentUser( ), false ).Add( essay );

				return essay;

			}
			catch(SqlException e)
			{
				Trace.WriteLine( e );
			}
			finally
			{
				instance.sqlConnection1.Close( ); 
			}
			return null;
		}
	
		/// <summary>
		/// Removes the clip from the cache list and from ClipPanel only after the DELETE succeeds;
		/// on a SqlException both stay unchanged.
		/// </summary>
		public static void removeClip( Clip clip)
		{
			instance.deleteClip.Parameters[ "@clipID" ].Value = clip.ID;

			try
			{
				instance.sqlConnection1.Open( );

				instance.deleteClip.ExecuteNonQuery( );
				ClipCache.GetClips( UserInfo.getCurrentUser( ), false ).Remove( clip );
				ClipPanel.removeClip( clip );
			}
			catch(SqlException e)
			{
				Trace.WriteLine( e );
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}
		}

		/// <summary>
		/// Deletes the row and removes the essay from the cache list, but it does not update
		/// EssayPanel.
		/// </summary>
		public static void removeEssay(Essay essay)
		{
			instance.deleteEssay.Parameters[ "@essayID" ].Value = essay.EssayID;

			try
			{
				instance.sqlConnection1.Open( );

				instance.deleteEssay.ExecuteNonQuery( );
				EssayCache.GetEssays( UserInfo.getCurrentUser( ), false ).Remove( essay );
			}
			catch(SqlException e)
			{
				Trace.WriteLine( e );
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}

		}

		/// <summary>
		/// Stamps the modification time with now; it returns false only on a SqlException, and true
		/// even when no row had the clip's ID.
		/// </summary>
		public static bool saveClip(Clip clip)
		{
			instance.updateClip.Parameters[ "@userid" ].Value = clip.UserID;
			instance.updateClip.Parameters[ "@dateMod" ].Value = System.DateTime.Now;
			instance.updateClip.Parameters[ "@title" ].Value = clip.Title;
			instance.updateClip.Parameters[ "@comment" ].Value = clip.Comment;
			instance.updateClip.Parameters[ "@rid" ].Value = clip.ParentResource.ID;
			instance.updateClip.Parameters[ "@start" ].Value = clip.Start;
			instance.updateClip.Parameters[ "@end" ].Value = clip.End;
			instance.updateClip.Parameters[ "@clipid" ].Value = clip.ID;

			bool isSucess = true;
			try
			{
				instance.sqlConnection1.Open( );

				instance.updateClip.ExecuteNonQuery( );
			}
			catch(SqlException e)
			{
				Trace.WriteLine( e );
				isSucess = false;
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}

			return isSucess;
		}

		/// <summary>
		/// Writes the clip row and its ClipImageData row in one transaction, using a separate
		/// command built from updateClip's SQL so the shared command's parameters stay untouched.
		/// Any exception rolls back, shows an error box and returns false.
		/// </summary>
		public static bool saveImageClip( Clip imgClip, string imgDesc )
		{
			SqlTransaction transaction = null;
			string CommandText = instance.updateClip.CommandText;
			SqlCommand cmd = new SqlCommand( CommandText, instance.sqlConnection1 );

			cmd.Parameters.Add( "@userid", imgClip.UserID );
			cmd.Parameters.Add( "@dateMod", DateTime.Now );
			cmd.Parameters.Add( "@title", imgClip.Title );
			cmd.Parameters.Add( "@comment", imgClip.Comment );
			cmd.Parameters.Add( "@rid", imgClip.ParentResource.ID );
			cmd.Parameters.Add( "@start", imgClip.Start );
			cmd.Parameters.Add( "@end", imgClip.End );
			cmd.Parameters.Add( "@clipid", imgClip.ID );

			bool isSucess = true;
			try
			{
				instance.sqlConnection1.Open( );

				// The transaction must begin after Open and be assigned to the command before it
				// executes on this connection.
				transaction = instance.sqlConnection1.BeginTransaction( );
				cmd.Transaction = transaction;
				cmd.ExecuteNonQuery( );

				CommandText = "UPDATE ClipImageData SET ClipData = @clipdata "
					+ "WHERE ID = @id";
				cmd.CommandText = CommandText;

				// Clears the first statement's parameters, because the same command object now
				// runs the second UPDATE.
				cmd.Parameters.Clear( );
				cmd.Parameters.Add( "@clipdata", imgDesc );
				// The clip's Start value serves as the ClipImageData row ID.
				cmd.Parameters.Add( "@id", imgClip.Start );
				cmd.ExecuteNonQuery( );
		
				transaction.Commit( );
			}
			catch( Exception exception )
			{
				Trace.WriteLine( exception, "EXCEPTION IN FileUtility.saveImageClip()" );

				// Null when the failure came before BeginTransaction, for example in Open.
				if( transaction != null )
					transaction.Rollback( );

				System.Windows.Forms.MessageBox.Show( "Error writing Image Clip to database, Clip not saved.",
			  "Error Saving Image Clip", MessageBoxButtons.OK, MessageBoxIcon.Error );
				isSucess = false;
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}

			return isSucess;
		}

		/// <summary>
		/// Writes every editable field, including text, submitted flag and comments, and keeps the
		/// essay's own DateModified instead of stamping the current time as saveClip does.
		/// </summary>
		public static bool saveEssay(Essay essay)
		{
			// This returns silently when the current user lacks read and write access, and nothing
			// is written. It is false only on a SqlException.
			if( !essay.IsReadAndWriteAccessible( UserInfo.getCurrentUser( ) ) )
				return true;

			instance.updateEssay.Parameters[ "@text" ].Value = essay.Text;
			Console.WriteLine( essay.Text );
			instance.updateEssay.Parameters[ "@title" ].Value = essay.Title;
			instance.updateEssay.Parameters[ "@perms" ].Value = essay.Perms;
			instance.updateEssay.Parameters[ "@userID" ].Value = essay.Owner.ID;
			instance.updateEssay.Parameters[ "@dateMod" ].Value = essay.DateModified;
			instance.updateEssay.Parameters[ "@essayID" ].Value = essay.EssayID;
			instance.updateEssay.Parameters[ "@submitted" ].Value = essay.Submitted;
			instance.updateEssay.Parameters[ "@comments" ].Value = essay.Comments;

			bool isSucess = true;
			try
			{
				instance.sqlConnection1.Open( );
				instance.updateEssay.ExecuteNonQuery( );
			}
			catch(SqlException e)
			{
				Trace.WriteLine( e );
				isSucess = false;
			}
			finally
			{
				instance.sqlConnection1.Close( );
			}

			return isSucess;
		}
	}
}
