/*
 * Saves clips, resources, directories, essays and users to a SQL Server database through one
 * shared connection and a set of prebuilt parameterized commands, one for each table operation.
 * Each insert, update or delete takes an optional transaction. With null, the method opens the
 * connection, begins its own transaction, commits on success, rolls back and rethrows on an
 * exception in its body, and then closes. With a caller's transaction, it only enlists its command
 * and leaves commit, rollback and closing to the caller. Clip, directory and essay inserts and
 * updates first insert any unsaved user, resource, directory or parent under the same transaction,
 * so the whole group commits or rolls back together. The command objects and their parameter
 * values are fields reused across calls, so each value stays until a later call overwrites it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using XMAS.display;

namespace XMAS.model
{
	/// <summary>
	/// Stores clips, resources, directories, essays and users in the database.
	/// </summary>
	public class PersistentManager: System.ComponentModel.Component
	{
		/// <summary>
		/// Single connection shared by every command; its connection string is read from the
		/// "dbConn" app setting. A transaction passed into any method must have been begun on this
		/// connection while it is open, because every command is bound to it.
		/// </summary>
		private System.Data.SqlClient.SqlConnection sqlConnection1;
        private System.Data.SqlClient.SqlCommand insertClipCmd;
        private System.Data.SqlClient.SqlCommand insertDirectoryCmd;
        /// <summary>
        /// Inserts a ResourceModel row with one column for each field of every resource kind.
        /// Callers must set all twelve parameters on every call, using DBNull for columns that
        /// don't apply, because an unset parameter keeps the value from the previous call.
        /// </summary>
        private System.Data.SqlClient.SqlCommand insertResourceCmd;
        /// <summary>
        /// Inserts a UserModel row and returns its identity; email is declared with size 200 and
        /// the other text fields with size 50.
        /// </summary>
        private System.Data.SqlClient.SqlCommand insertUserCmd;
        /// <summary>
        /// Inserts an EssayModel row linked to a user and a directory and returns its identity; the
        /// essay text goes as NText.
        /// </summary>
        private System.Data.SqlClient.SqlCommand insertEssayCmd;
        /// <summary>
        /// Inserts a GroupModel row with two Bit flags and returns its identity.
        /// </summary>
        private System.Data.SqlClient.SqlCommand insertGroupCmd;
        /// <summary>
        /// Adds a row to Group_User_Mapping linking a user to a group; unlike the other inserts, it
        /// returns no identity.
        /// </summary>
        private System.Data.SqlClient.SqlCommand insertGroupUserCmd;
        private System.Data.SqlClient.SqlCommand updateClipCmd;
        private System.Data.SqlClient.SqlCommand deleteClipCmd;
        private System.Data.SqlClient.SqlCommand updateResourceCmd;
        private System.Data.SqlClient.SqlCommand deleteResourceCmd;
        private System.Data.SqlClient.SqlCommand updateDirectoryCmd;
        /// <summary>
        /// Deletes one DirectoryModel row; child rows are removed by the recursive delete method,
        /// not by this statement.
        /// </summary>
        private System.Data.SqlClient.SqlCommand deleteDirectoryCmd;
        private System.Data.SqlClient.SqlCommand deleteEssayCmd;
        private System.Data.SqlClient.SqlCommand deleteUserCmd;
        private System.Data.SqlClient.SqlCommand deleteGroupCmd;
        private System.Data.SqlClient.SqlCommand updateEssayCmd;
        private System.Data.SqlClient.SqlCommand updateUserCmd;
		
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        /// <summary>
        /// Registers the component with the given container, which then manages its disposal, and
        /// builds the connection and all commands through InitializeComponent.
        /// </summary>
        public PersistentManager(System.ComponentModel.IContainer container)
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add(this);
			InitializeComponent();
		}

		/// <summary>
		/// Builds the connection and commands without a container; the static shared instance below
		/// is created this way.
		/// </summary>
		public PersistentManager()
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			InitializeComponent();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Configuration.AppSettingsReader appSettings = new System.Configuration.AppSettingsReader();
			this.sqlConnection1 = new System.Data.SqlClient.SqlConnection();
			this.insertClipCmd = new System.Data.SqlClient.SqlCommand();
			this.insertDirectoryCmd = new System.Data.SqlClient.SqlCommand();
			this.insertResourceCmd = new System.Data.SqlClient.SqlCommand();
			this.insertUserCmd = new System.Data.SqlClient.SqlCommand();
			this.insertEssayCmd = new System.Data.SqlClient.SqlCommand();
			this.insertGroupCmd = new System.Data.SqlClient.SqlCommand();
			this.insertGroupUserCmd = new System.Data.SqlClient.SqlCommand();
			this.updateClipCmd = new System.Data.SqlClient.SqlCommand();
			this.deleteClipCmd = new System.Data.SqlClient.SqlCommand();
			this.updateResourceCmd = new System.Data.SqlClient.SqlCommand();
			this.deleteResourceCmd = new System.Data.SqlClient.SqlCommand();
			this.updateDirectoryCmd = new System.Data.SqlClient.SqlCommand();
			this.deleteDirectoryCmd = new System.Data.SqlClient.SqlCommand();
			this.deleteEssayCmd = new System.Data.SqlClient.SqlCommand();
			this.deleteUserCmd = new System.Data.SqlClient.SqlCommand();
			this.deleteGroupCmd = new System.Data.SqlClient.SqlCommand();
			this.updateEssayCmd = new System.Data.SqlClient.SqlCommand();
			this.updateUserCmd = new System.Data.SqlClient.SqlCommand();

			// 
			// sqlConnection1
			// 
			this.sqlConnection1.ConnectionString = ((System.String)(appSettings.GetValue("dbConn", typeof(System.String))));
			// 
			// insertClipCmd
			// 
			this.insertClipCmd.CommandText = "INSERT INTO dbo.ClipModel (name, start, [end], userId, resourceId, directoryId, c" +
				"lipType, data, comment) VALUES (@nm, @start, @end, @ui, @rsrc, @dir, @type, @dat" +
				"a, @com) SELECT @@IDENTITY as \'id\'";
			this.insertClipCmd.Connection = this.sqlConnection1;
			this.insertClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nm", System.Data.SqlDbType.VarChar));
			this.insertClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@start", System.Data.SqlDbType.VarChar));
			this.insertClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@end", System.Data.SqlDbType.VarChar));
			this.insertClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@ui", System.Data.SqlDbType.Int));
			this.insertClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@rsrc", System.Data.SqlDbType.Int));
			this.insertClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@dir", System.Data.SqlDbType.Int));
			this.insertClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@type", System.Data.SqlDbType.Int));
			this.insertClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@data", System.Data.SqlDbType.NText));
			this.insertClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@com", System.Data.SqlDbType.NText));
			// 
			// insertDirectoryCmd
			// 
			this.insertDirectoryCmd.CommandText = "INSERT INTO DirectoryModel (name, userId, parentId) VALUES (@nm, @user, @paren" +
				"t) SELECT @@IDENTITY as \'id\'";
			this.insertDirectoryCmd.Connection = this.sqlConnection1;
			this.insertDirectoryCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nm", System.Data.SqlDbType.VarChar));
			this.insertDirectoryCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@user", System.Data.SqlDbType.Int));
			this.insertDirectoryCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@parent", System.Data.SqlDbType.Int));
			// 
			// insertResourceCmd
			// 
			this.insertResourceCmd.CommandText = "INSERT INTO ResourceModel (name, comment, resourceType, cast, director, dvdUniq" +
				"ueId, year, url, author, publisher, text, editor) VALUES " +
				"(@name, @comment, @type,@cast,@director, @uniqueId, @year, @url, @au" +
				"thor, @publisher, @text, @editor) SELECT @@IDENTITY as \'id\'";
			this.insertResourceCmd.Connection = this.sqlConnection1;
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@name", System.Data.SqlDbType.VarChar));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@type", System.Data.SqlDbType.VarChar));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@uniqueId", System.Data.SqlDbType.BigInt));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@year", System.Data.SqlDbType.VarChar));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@url", System.Data.SqlDbType.VarChar));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@author", System.Data.SqlDbType.VarChar));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@publisher", System.Data.SqlDbType.VarChar));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@editor", System.Data.SqlDbType.VarChar));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@comment", System.Data.SqlDbType.NText));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cast", System.Data.SqlDbType.NText));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@director", System.Data.SqlDbType.NText));
			this.insertResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@text", System.Data.SqlDbType.NText));
			// 
			// insertUserCmd
			// 
			this.insertUserCmd.CommandText = "INSERT INTO dbo.UserModel (email, lastName, firstName, password, userName) VALU" +
				"ES (@email, @lastname, @firstname, @password, @username) SELECT @@IDENTITY as \'i" +
				"d\'";
			this.insertUserCmd.Connection = this.sqlConnection1;
			this.insertUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@email", System.Data.SqlDbType.VarChar, 200, "email"));
			this.insertUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@lastname", System.Data.SqlDbType.VarChar, 50, "lastName"));
			this.insertUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@firstname", System.Data.SqlDbType.VarChar, 50, "firstName"));
			this.insertUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@password", System.Data.SqlDbType.VarChar, 50, "password"));
			this.insertUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@username", System.Data.SqlDbType.VarChar, 50, "userName"));
			// 
			// insertEssayCmd
			// 
			this.insertEssayCmd.CommandText = "INSERT INTO dbo.EssayModel (userId, name, directoryId, text) VALUES (@user, @na" +
				"me, @dir, @text) SELECT @@IDENTITY as \'id\'";
			this.insertEssayCmd.Connection = this.sqlConnection1;
			this.insertEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@user", System.Data.SqlDbType.Int, 4, "userId"));
			this.insertEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@name", System.Data.SqlDbType.VarChar, 250, "name"));
			this.insertEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@dir", System.Data.SqlDbType.Int, 4, "directoryId"));
			this.insertEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@text", System.Data.SqlDbType.NText, 16, "text"));
			// 
			// insertGroupCmd
			// 
			this.insertGroupCmd.CommandText = "INSERT INTO dbo.GroupModel (name, admin, editor) VALUES (@name, @admin, @editor" +
				") SELECT @@IDENTITY as \'id\'";
			this.insertGroupCmd.Connection = this.sqlConnection1;
			this.insertGroupCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@name", System.Data.SqlDbType.VarChar, 250, "name"));
			this.insertGroupCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@admin", System.Data.SqlDbType.Bit, 1, "admin"));
			this.insertGroupCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@editor", System.Data.SqlDbType.Bit, 1, "editor"));
			// 
			// insertGroupUserCmd
			// 
			this.insertGroupUserCmd.CommandText = "INSERT INTO dbo.Group_User_Mapping (userid, groupId) VALUES (@user, @group)";
			this.insertGroupUserCmd.Connection = this.sqlConnection1;
			this.insertGroupUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@user", System.Data.SqlDbType.Int, 4, "userid"));
			this.insertGroupUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@group", System.Data.SqlDbType.Int, 4, "groupId"));
			// 
			// updateClipCmd
			// 
			this.updateClipCmd.CommandText = @"UPDATE dbo.ClipModel SET name = @nm, start = @start, [end] = @end, userId = @userId, resourceId = @resourceId, directoryId = @directoryId, clipType = @clipType, comment = @comment, data=@data WHERE clipId = @clipId";
			this.updateClipCmd.Connection = this.sqlConnection1;
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@nm", System.Data.SqlDbType.VarChar, 250, "name"));
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@start", System.Data.SqlDbType.VarChar, 250, "start"));
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@end", System.Data.SqlDbType.VarChar, 250, "end"));
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userId", System.Data.SqlDbType.Int, 4, "userId"));
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@resourceId", System.Data.SqlDbType.Int, 4, "resourceId"));
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@directoryId", System.Data.SqlDbType.Int, 4, "directoryId"));
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@clipType", System.Data.SqlDbType.Int, 4, "clipType"));
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@clipId", System.Data.SqlDbType.Int, 4, "clipId"));
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@comment", System.Data.SqlDbType.NText, 16, "comment"));
			this.updateClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@data", System.Data.SqlDbType.NText, 16, "data"));
			// 
			// deleteClipCmd
			// 
			this.deleteClipCmd.CommandText = "DELETE FROM dbo.ClipModel WHERE clipId = @clipId";
			this.deleteClipCmd.Connection = this.sqlConnection1;
			this.deleteClipCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@clipId", System.Data.SqlDbType.Int, 4, "clipId"));
			// 
			// updateResourceCmd
			// 
			this.updateResourceCmd.CommandText = "UPDATE dbo.ResourceModel SET name = @name, resourceType = @type, dvdUniqueId = @" +
				"uniqueID, year = @year, url = @url, author = @author, publisher = @publisher, te" +
				"xt =@text, editor = @editor, comment=@comment, director=@director, cast=@cast  W" +
				"HERE (resourceId = @id)";
			this.updateResourceCmd.Connection = this.sqlConnection1;
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@name", System.Data.SqlDbType.VarChar, 250, "name"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@type", System.Data.SqlDbType.Int, 4, "resourceType"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@uniqueID", System.Data.SqlDbType.BigInt, 8, "dvdUniqueId"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@year", System.Data.SqlDbType.VarChar, 50, "year"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@url", System.Data.SqlDbType.VarChar, 400, "url"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@author", System.Data.SqlDbType.VarChar, 250, "author"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@publisher", System.Data.SqlDbType.VarChar, 250, "publisher"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@editor", System.Data.SqlDbType.VarChar, 250, "editor"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "resourceId", System.Data.DataRowVersion.Original, null));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@comment", System.Data.SqlDbType.NText, 16, "comment"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@text", System.Data.SqlDbType.NText, 16, "text"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@cast", System.Data.SqlDbType.NText, 16, "cast"));
			this.updateResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@director", System.Data.SqlDbType.NText, 16, "director"));
			// 
			// deleteResourceCmd
			// 
			this.deleteResourceCmd.CommandText = "DELETE FROM dbo.ResourceModel WHERE (resourceId = @id)";
			this.deleteResourceCmd.Connection = this.sqlConnection1;
			this.deleteResourceCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "resourceId", System.Data.DataRowVersion.Original, null));
			// 
			// updateDirectoryCmd
			// 
			this.updateDirectoryCmd.CommandText = "UPDATE dbo.DirectoryModel SET [public] = @public, parentId = @parent, userId = @" +
				"user, name = @name WHERE (directoryId = @id)";
			this.updateDirectoryCmd.Connection = this.sqlConnection1;
			this.updateDirectoryCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@public", System.Data.SqlDbType.Bit, 1, "public"));
			this.updateDirectoryCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@parent", System.Data.SqlDbType.Int, 4, "parentId"));
			this.updateDirectoryCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@user", System.Data.SqlDbType.Int, 4, "userId"));
			this.updateDirectoryCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@name", System.Data.SqlDbType.VarChar, 50, "name"));
			this.updateDirectoryCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "directoryId", System.Data.DataRowVersion.Original, null));
			// 
			// deleteDirectoryCmd
			// 
			this.deleteDirectoryCmd.CommandText = "DELETE FROM dbo.DirectoryModel WHERE (directoryId = @id)";
			this.deleteDirectoryCmd.Connection = this.sqlConnection1;
			this.deleteDirectoryCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@id", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "directoryId", System.Data.DataRowVersion.Original, null));
			// 
			// deleteEssayCmd
			// 
			this.deleteEssayCmd.CommandText = "DELETE FROM dbo.EssayModel WHERE (essayId = @essayId)";
			this.deleteEssayCmd.Connection = this.sqlConnection1;
			this.deleteEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@essayId", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "essayId", System.Data.DataRowVersion.Original, null));
			// 
			// deleteUserCmd
			// 
			this.deleteUserCmd.CommandText = "DELETE FROM dbo.UserModel WHERE (userId = @userId)";
			this.deleteUserCmd.Connection = this.sqlConnection1;
			this.deleteUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userId", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "userId", System.Data.DataRowVersion.Original, null));
			// 
			// deleteGroupCmd
			// 
			this.deleteGroupCmd.CommandText = "DELETE FROM dbo.GroupModel WHERE (groupId = @groupId)";
			this.deleteGroupCmd.Connection = this.sqlConnection1;
			this.deleteGroupCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@groupId", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "groupId", System.Data.DataRowVersion.Original, null));
			// 
			// updateEssayCmd
			// 
			this.updateEssayCmd.CommandText = "UPDATE dbo.EssayModel SET name = @name, text=@text, directoryId = @dir, userId = @user WHERE (essayId = @essay)";
			this.updateEssayCmd.Connection = this.sqlConnection1;
			this.updateEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@name", System.Data.SqlDbType.VarChar, 250, "name"));
			this.updateEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@dir", System.Data.SqlDbType.Int, 4, "directoryId"));
			this.updateEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@user", System.Data.SqlDbType.Int, 4, "userId"));
			this.updateEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@essay", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "essayId", System.Data.DataRowVersion.Original, null));
			this.updateEssayCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@text", System.Data.SqlDbType.NText, 16, "text"));
			// 
			// updateUserCmd
			// 
			this.updateUserCmd.CommandText = "UPDATE dbo.UserModel SET email = @email, lastName = @lastName, firstName = @firs" +
				"tName, password = @password, userName = @userName WHERE (userId = @userId)";
			this.updateUserCmd.Connection = this.sqlConnection1;
			this.updateUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@email", System.Data.SqlDbType.VarChar, 200, "email"));
			this.updateUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@lastName", System.Data.SqlDbType.VarChar, 50, "lastName"));
			this.updateUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@firstName", System.Data.SqlDbType.VarChar, 50, "firstName"));
			this.updateUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@password", System.Data.SqlDbType.VarChar, 50, "password"));
			this.updateUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userName", System.Data.SqlDbType.VarChar, 50, "userName"));
			this.updateUserCmd.Parameters.Add(new System.Data.SqlClient.SqlParameter("@userId", System.Data.SqlDbType.Int, 4, System.Data.ParameterDirection.Input, false, ((System.Byte)(0)), ((System.Byte)(0)), "userId", System.Data.DataRowVersion.Original, null));
		}
		#endregion
	 
        /// <summary>
        /// Saves a new clip and stores the identity the database assigns in clip.Id. The clip must
        /// have a user, a resource and a directory; any of them not yet saved is inserted first, so
        /// the clip row can reference its key.
        /// </summary>
        public void insert(Clip clip, SqlTransaction trans)
        {
            Console.WriteLine("insert clip, with args clip {0}, and trans {1}", clip, trans);
            // A null transaction means this call owns the work: it opens the connection, commits,
            // rolls back and closes by itself. Otherwise the caller must later commit or roll
            // back.
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                insertClipCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            // Assigned after both branches, so the command enlists in either the caller's
            // transaction or the one just begun here.
            insertClipCmd.Transaction = trans;
            insertClipCmd.Parameters["@nm"].Value = clip.Name;
            insertClipCmd.Parameters["@start"].Value = clip.Start;
            insertClipCmd.Parameters["@end"].Value = clip.End;
            // Recorded before any nested insert, so the catch block can restore the user's flag
            // after a rollback removes a row inserted here.
            bool userInDb = clip.User != null && clip.User.isInDb;
            try
            {
                // A missing user throws inside the try, so an owned transaction is rolled back and
                // nothing is written.
                if (clip.User != null)
                {
                    // Inserting the user under the same transaction gives it an Id to put into
                    // @ui; if a later step fails, that user row is rolled back with the clip.
                    if (!clip.User.isInDb)
                        insert(clip.User, trans);
                    insertClipCmd.Parameters["@ui"].Value = clip.User.Id;
                }
                else throw new Exception("clip added with no user");
                // An unsaved resource is inserted through the resource insert method, which fills
                // its own command, so insertClipCmd's parameters are untouched.
                if (clip.Resource != null)
                {
                    if (!clip.Resource.isInDb)
                        insert(clip.Resource, trans);
                    insertClipCmd.Parameters["@rsrc"].Value = clip.Resource.Id;
                }
                else throw new Exception("clip added with no resource");                

                // An unsaved directory insert may in turn insert its own user and parent
                // directories, all inside the same transaction.
                if (clip.Directory != null)
                {
                    if (!clip.Directory.isInDb)
                        insert(clip.Directory, trans);
                    insertClipCmd.Parameters["@dir"].Value = clip.Directory.Id;
                }
                else throw new Exception("clip added without a directory");                


                insertClipCmd.Parameters["@com"].Value = clip.Comment;
                insertClipCmd.Parameters["@type"].Value = (int)clip.type;

                // Only image clips carry data. The cast relies on every clip whose type is Image
                // being an ImageClip object.
                switch (clip.type)
                {
                    case Clip.Type.Image:
                        {
                            ImageClip c = clip as ImageClip;
                            insertClipCmd.Parameters["@data"].Value = c.Data;
                            break;
                        }
                    default:
                        // Resetting @data to DBNull keeps image data left over from an earlier
                        // call from being stored on a clip of another type.
                        insertClipCmd.Parameters["@data"].Value = DBNull.Value;
                        break;
                }

                // ExecuteScalar returns the id column produced by SELECT @@IDENTITY, which
                // Convert.ToInt32 turns into an int; for example, a returned 42 becomes clip.Id
                // 42.
                int insert_id = Convert.ToInt32(insertClipCmd.ExecuteScalar());
                clip.Id = insert_id;
                clip.isInDb = true;

                // With a caller's transaction, nothing is committed here; the row, including any
                // dependencies inserted above, stays pending until the caller commits.
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Rolls back only a transaction this call began; a caller's transaction is left
                // for the caller to roll back.
                if (insertTransaction) trans.Rollback();
                // The rollback also undoes a user inserted above.
                if (insertTransaction && clip.User != null) clip.User.isInDb = userInDb;
                // Rethrows so the caller sees the failure after the rollback and flag restore.
                throw ex;
            }
            finally
            {
                // Close errors are swallowed so they cannot replace the exception being rethrown,
                // or fail a call that already committed.
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves a new resource and records its identity in resource.Id. Every branch of the switch
        /// sets all nine type-specific parameters, filling the ones that don't apply with DBNull.
        /// </summary>
        public void insert(Resource resource, SqlTransaction trans)
        {
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                insertResourceCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            insertResourceCmd.Transaction = trans;      
            insertResourceCmd.Parameters["@name"].Value = resource.Name;
            insertResourceCmd.Parameters["@comment"].Value = resource.Comment;
            insertResourceCmd.Parameters["@type"].Value = (int)resource.type;
            // Name, comment and type are set before the switch because every resource kind uses
            // them.
            try
            {
                // Because the command is shared, skipping any parameter here would reuse the
                // previous call's value. For example, after a DVD insert, @uniqueId still holds
                // that DVD's id until the next branch sets it to DBNull.
                switch (resource.type)
                {
                    // Image resources store only a URL; the cast assumes an Image type resource is
                    // an ImageResource.
                    case Resource.Type.Image:
                        {
                            ImageResource r = resource as ImageResource;
                            insertResourceCmd.Parameters["@url"].Value = r.Url;                      
                            insertResourceCmd.Parameters["@director"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@cast"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@year"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@text"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@author"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@editor"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@publisher"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@uniqueId"].Value = DBNull.Value;
                            break;
                        }
                    // DVD resources store director, cast, year and the DVD unique id as a BigInt.
                    case Resource.Type.DVD:
                        {
                            DVDResource r = resource as DVDResource;
                            insertResourceCmd.Parameters["@director"].Value = r.Director;
                            insertResourceCmd.Parameters["@cast"].Value = r.Cast;
                            insertResourceCmd.Parameters["@uniqueId"].Value = r.UniqueId;
                            insertResourceCmd.Parameters["@year"].Value = r.Year;
                            insertResourceCmd.Parameters["@text"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@author"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@editor"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@publisher"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@url"].Value = DBNull.Value;
                            break;
                        }

                    // Text resources store the text body and its author, editor, publisher and
                    // year.
                    case Resource.Type.Text:
                        {
                            TextResource r = resource as TextResource;
                            insertResourceCmd.Parameters["@text"].Value = r.Text;
                            insertResourceCmd.Parameters["@author"].Value = r.Author;
                            insertResourceCmd.Parameters["@editor"].Value = r.Editor;
                            insertResourceCmd.Parameters["@publisher"].Value = r.Publisher;
                            insertResourceCmd.Parameters["@year"].Value = r.Year;
                            insertResourceCmd.Parameters["@director"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@cast"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@uniqueId"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@url"].Value = DBNull.Value;
                            break;
                        }

                    // Video resources store director, cast, year and a URL, but no DVD id.
                    case Resource.Type.Video:
                        {
                            VideoResource r = resource as VideoResource;
                            insertResourceCmd.Parameters["@director"].Value = r.Director;
                            insertResourceCmd.Parameters["@cast"].Value = r.Cast;
                            insertResourceCmd.Parameters["@url"].Value = r.Url;
                            insertResourceCmd.Parameters["@year"].Value = r.Year;
                            insertResourceCmd.Parameters["@text"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@author"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@editor"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@publisher"].Value = DBNull.Value;
                            insertResourceCmd.Parameters["@uniqueId"].Value = DBNull.Value;
                            break;
                        }

                    // Any other resource type saves only name, comment and type, with every
                    // type-specific column null.
                    default:
                        insertResourceCmd.Parameters["@text"].Value = DBNull.Value;
                        insertResourceCmd.Parameters["@author"].Value = DBNull.Value;
                        insertResourceCmd.Parameters["@editor"].Value = DBNull.Value;
                        insertResourceCmd.Parameters["@publisher"].Value = DBNull.Value;
                        insertResourceCmd.Parameters["@year"].Value = DBNull.Value;
                        insertResourceCmd.Parameters["@director"].Value = DBNull.Value;
                        insertResourceCmd.Parameters["@cast"].Value = DBNull.Value;
                        insertResourceCmd.Parameters["@uniqueId"].Value = DBNull.Value;
                        insertResourceCmd.Parameters["@url"].Value = DBNull.Value;
                        break;
                }

                // The identity from SELECT @@IDENTITY becomes resource.Id, and only then is the
                // object marked as saved.
                int insert_id = Convert.ToInt32(insertResourceCmd.ExecuteScalar());
                resource.Id = insert_id;
                resource.isInDb = true;
                // Commits only when this call began the transaction.
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Rolls back only its own transaction; the exception is then rethrown to the
                // caller.
                if (insertTransaction)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                // Close failures are ignored so they cannot hide the original exception.
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves a new directory with its owner and optional parent, inserting an unsaved owner or
        /// an unsaved chain of parents first under one transaction.
        /// </summary>
        public void insert(Directory dir, SqlTransaction trans)
        {
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                insertDirectoryCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            insertDirectoryCmd.Transaction = trans;
            insertDirectoryCmd.Parameters["@nm"].Value = dir.Name;
            try
            {
                // The owner is required; a null user raises an exception inside the try, so an
                // owned transaction is rolled back.
                if (dir.User != null)
                {
                    if (!dir.User.isInDb)
                        insert(dir.User, trans);
                    insertDirectoryCmd.Parameters["@user"].Value = dir.User.Id;
                }
                else throw new Exception("dir inserted with user");
                // Unsaved parents are inserted recursively before the child, so a chain is written
                // root first. For example, inserting new C, whose parent is new B, whose parent is
                // new A, writes A, then B, then C.
                if (dir.Parent != null)
                {
                    if (!dir.Parent.isInDb)
                        insert(dir.Parent, trans);
                    insertDirectoryCmd.Parameters["@parent"].Value = dir.Parent.Id;
                }
                else insertDirectoryCmd.Parameters["@parent"].Value = DBNull.Value;
                // The recursive parent insert reuses insertDirectoryCmd and overwrites @nm and
                // @user with the parent's values, so both are set again for this directory before
                // the command runs.
                insertDirectoryCmd.Parameters["@nm"].Value = dir.Name;
                insertDirectoryCmd.Parameters["@user"].Value = dir.User.Id;
                // @parent needs no reset, because it was assigned after the recursive call
                // returned.
                int insert_id = Convert.ToInt32(insertDirectoryCmd.ExecuteScalar());
                dir.isInDb = true;
                dir.Id = insert_id;
                // Commits only an owned transaction; in recursive calls, the caller's transaction
                // is passed in, so only the outermost call commits.
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back the outer transaction also undoes any owner or parent rows inserted
                // during this call.
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Updates an existing directory row chosen by dir.Id. An unsaved owner or parent is
        /// inserted first through the insert commands, which leaves updateDirectoryCmd's parameters
        /// unchanged.
        /// </summary>
        public void update(Directory dir, SqlTransaction trans)
        {
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                updateDirectoryCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            updateDirectoryCmd.Transaction = trans;
            updateDirectoryCmd.Parameters["@name"].Value = dir.Name;
            // The row is chosen by the object's Id; the affected-row count from ExecuteNonQuery is
            // not read, so an Id that matches no row updates nothing and raises no error.
            updateDirectoryCmd.Parameters["@id"].Value = dir.Id;
            updateDirectoryCmd.Parameters["@public"].Value = dir.Public;
            try
            {
                // The owner is required; a null user throws inside the try and triggers rollback
                // of an owned transaction.
                if (dir.User != null)
                {
                    if (!dir.User.isInDb)
                        insert(dir.User, trans);
                    updateDirectoryCmd.Parameters["@user"].Value = dir.User.Id;
                }
                else throw new Exception("dir inserted with user");
                // A null parent is stored as DBNull, making the directory a top-level one.
                if (dir.Parent != null)
                {
                    if (!dir.Parent.isInDb)
                        insert(dir.Parent, trans);
                    updateDirectoryCmd.Parameters["@parent"].Value = dir.Parent.Id;
                }
                else updateDirectoryCmd.Parameters["@parent"].Value = DBNull.Value;
                updateDirectoryCmd.ExecuteNonQuery();
                dir.isInDb = true;
                // Commits only when this call began the transaction.
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Overwrites the stored fields of an existing user chosen by user.Id, then marks the
        /// object as saved.
        /// </summary>
        public void update(User user, SqlTransaction trans)
        {
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                updateUserCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            updateUserCmd.Transaction = trans;
            updateUserCmd.Parameters["@email"].Value = user.Email;
            updateUserCmd.Parameters["@firstName"].Value = user.FirstName;
            updateUserCmd.Parameters["@lastName"].Value = user.LastName;
            updateUserCmd.Parameters["@userId"].Value = user.Id;
            updateUserCmd.Parameters["@password"].Value = user.Password;
            updateUserCmd.Parameters["@userName"].Value = user.UserName;
            try
            {
                // The affected-row count is not read, so an Id with no matching row changes
                // nothing.
                updateUserCmd.ExecuteNonQuery();
                user.isInDb = true;
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back only a transaction this call began, then rethrows.
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves a new essay, first inserting its directory and user if they are unsaved, all under
        /// one transaction.
        /// </summary>
        public void insert(Essay essay, SqlTransaction trans)
        {
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                insertEssayCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            insertEssayCmd.Transaction = trans;
            insertEssayCmd.Parameters["@text"].Value = essay.Text;
            insertEssayCmd.Parameters["@name"].Value = essay.Name;
            try
            {
                // The directory is inserted before the user. The directory insert may itself
                // insert the directory's owner, which can be the same object as essay.User; in
                // that case it is already marked saved by the next check.
                if (!essay.Directory.isInDb)
                    insert(essay.Directory, trans);
                insertEssayCmd.Parameters["@dir"].Value = essay.Directory.Id;
                if (!essay.User.isInDb)
                    insert(essay.User, trans);
                insertEssayCmd.Parameters["@user"].Value = essay.User.Id;
                // The new identity becomes essay.Id once the row is written.
                int insert_id = Convert.ToInt32(insertEssayCmd.ExecuteScalar());
                essay.isInDb = true;
                essay.Id = insert_id;
                // Commits only when this call began the transaction; otherwise, the essay and any
                // dependencies stay pending for the caller.
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back only an owned transaction, which also removes any directory or user
                // inserted above.
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction) this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Saves a new user and stores the assigned identity in user.Id. Clip, directory and essay
        /// methods call this with their own transaction when they meet an unsaved user.
        /// </summary>
        public void insert(User user, SqlTransaction trans)
        {
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                insertUserCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            insertUserCmd.Transaction = trans;
            insertUserCmd.Parameters["@username"].Value = user.UserName;
            insertUserCmd.Parameters["@firstname"].Value = user.FirstName;
            insertUserCmd.Parameters["@lastname"].Value = user.LastName;
            insertUserCmd.Parameters["@email"].Value = user.Email;
            insertUserCmd.Parameters["@password"].Value = user.Password;
            try
            {
                // The id column from SELECT @@IDENTITY is converted to int and becomes the user's
                // key.
                int insert_id = Convert.ToInt32(insertUserCmd.ExecuteScalar());
                user.isInDb = true;
                user.Id = insert_id;

                // Commits only an owned transaction; nested calls leave the commit to the outer
                // method.
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back only an owned transaction, then rethrows.
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction) this.sqlConnection1.Close();
                }
                catch { }
            }

        }

        /// <summary>
        /// Rewrites every column of the existing clip row chosen by clip.Id. Unsaved user, resource
        /// or directory objects are inserted first under the same transaction, so the new keys can
        /// be stored.
        /// </summary>
        public void update(Clip clip, SqlTransaction trans)
        {
            Console.WriteLine("updating clip, with args clip {0}, and trans {1}", clip, trans);
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                updateClipCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            updateClipCmd.Transaction = trans;
            updateClipCmd.Parameters["@clipId"].Value = clip.Id;
            updateClipCmd.Parameters["@nm"].Value = clip.Name;
            updateClipCmd.Parameters["@start"].Value = clip.Start;
            updateClipCmd.Parameters["@end"].Value = clip.End;
            try
            {
                // A null user throws inside the try, so an owned transaction is rolled back before
                // anything is written.
                if (clip.User != null)
                {
                    if (!clip.User.isInDb)
                        insert(clip.User, trans);
                    updateClipCmd.Parameters["@userId"].Value = clip.User.Id;
                }
                else throw new Exception("clip added with no user");
                if (clip.Resource != null)
                {
                    if (!clip.Resource.isInDb)
                        insert(clip.Resource, trans);
                    updateClipCmd.Parameters["@resourceId"].Value = clip.Resource.Id;
                }
                else throw new Exception("clip added with no resource");

                if (clip.Directory != null)
                {
                    if (!clip.Directory.isInDb)
                        insert(clip.Directory, trans);
                    updateClipCmd.Parameters["@directoryId"].Value = clip.Directory.Id;
                }
                else throw new Exception("clip added without a directory");


                updateClipCmd.Parameters["@comment"].Value = clip.Comment;
                updateClipCmd.Parameters["@clipType"].Value = (int)clip.type;

                // Only image clips keep data; every other type writes DBNull, which clears data
                // stored earlier for that row.
                switch (clip.type)
                {
                    case Clip.Type.Image:
                        {
                            ImageClip c = clip as ImageClip;
                            updateClipCmd.Parameters["@data"].Value = c.Data;
                            break;
                        }
                    default:
                        updateClipCmd.Parameters["@data"].Value = DBNull.Value;
                        break;
                }

                // clip.isInDb is left unchanged here; only the dependencies inserted above are
                // marked as saved.
                updateClipCmd.ExecuteNonQuery();
                // Commits only when this call began the transaction.
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Rewrites the name, text, directory and owner of the essay row chosen by essay.Id, first
        /// inserting an unsaved user or directory.
        /// </summary>
        public void update(Essay essay, SqlTransaction trans)
        {
            Console.WriteLine("updating essay, with args essay {0}, and trans {1}", essay, trans);
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                updateEssayCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            updateEssayCmd.Transaction = trans;
            updateEssayCmd.Parameters["@essay"].Value = essay.Id;
            updateEssayCmd.Parameters["@name"].Value = essay.Name;
            try
            {
                // Both the user and the directory are required; a missing one throws inside the
                // try and rolls back an owned transaction.
                if (essay.User != null)
                {
                    if (!essay.User.isInDb)
                        insert(essay.User, trans);
                    updateEssayCmd.Parameters["@user"].Value = essay.User.Id;
                }
                else throw new Exception("essay added with no user");

                if (essay.Directory != null)
                {
                    if (!essay.Directory.isInDb)
                        insert(essay.Directory, trans);
                    updateEssayCmd.Parameters["@dir"].Value = essay.Directory.Id;
                }
                else throw new Exception("essay added without a directory");


                updateEssayCmd.Parameters["@text"].Value = essay.Text;

                // The affected-row count is not read, so an Id with no row updates nothing.
                updateEssayCmd.ExecuteNonQuery();
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Rewrites every column of the resource row chosen by resource.Id. The switch mirrors the
        /// insert method: each branch sets all nine type-specific parameters, so stale values from
        /// the shared command are never written.
        /// </summary>
        public void update(Resource resource, SqlTransaction trans)
        {
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                insertResourceCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            // The update command joins either the caller's transaction or the one just begun.
            updateResourceCmd.Transaction = trans;
            updateResourceCmd.Parameters["@name"].Value = resource.Name;
            updateResourceCmd.Parameters["@comment"].Value = resource.Comment;
            updateResourceCmd.Parameters["@type"].Value = (int)resource.type;
            updateResourceCmd.Parameters["@id"].Value = resource.Id;
            try
            {
                // Switching a resource to another type nulls the columns of its former kind, since
                // every branch writes DBNull for the fields it doesn't use.
                switch (resource.type)
                {
                    case Resource.Type.Image:
                        {
                            ImageResource r = resource as ImageResource;
                            updateResourceCmd.Parameters["@url"].Value = r.Url;
                            updateResourceCmd.Parameters["@director"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@cast"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@year"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@text"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@author"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@editor"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@publisher"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@uniqueId"].Value = DBNull.Value;
                            break;
                        }
                    case Resource.Type.DVD:
                        {
                            DVDResource r = resource as DVDResource;
                            updateResourceCmd.Parameters["@director"].Value = r.Director;
                            updateResourceCmd.Parameters["@cast"].Value = r.Cast;
                            updateResourceCmd.Parameters["@uniqueId"].Value = r.UniqueId;
                            updateResourceCmd.Parameters["@year"].Value = r.Year;
                            updateResourceCmd.Parameters["@text"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@author"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@editor"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@publisher"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@url"].Value = DBNull.Value;
                            break;
                        }

                    case Resource.Type.Text:
                        {
                            TextResource r = resource as TextResource;
                            updateResourceCmd.Parameters["@text"].Value = r.Text;
                            updateResourceCmd.Parameters["@author"].Value = r.Author;
                            updateResourceCmd.Parameters["@editor"].Value = r.Editor;
                            updateResourceCmd.Parameters["@publisher"].Value = r.Publisher;
                            updateResourceCmd.Parameters["@year"].Value = r.Year;
                            updateResourceCmd.Parameters["@director"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@cast"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@uniqueId"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@url"].Value = DBNull.Value;
                            break;
                        }

                    case Resource.Type.Video:
                        {
                            VideoResource r = resource as VideoResource;
                            updateResourceCmd.Parameters["@director"].Value = r.Director;
                            updateResourceCmd.Parameters["@cast"].Value = r.Cast;
                            updateResourceCmd.Parameters["@url"].Value = r.Url;
                            updateResourceCmd.Parameters["@year"].Value = r.Year;
                            updateResourceCmd.Parameters["@text"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@author"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@editor"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@publisher"].Value = DBNull.Value;
                            updateResourceCmd.Parameters["@uniqueId"].Value = DBNull.Value;
                            break;
                        }

                    default:
                        updateResourceCmd.Parameters["@text"].Value = DBNull.Value;
                        updateResourceCmd.Parameters["@author"].Value = DBNull.Value;
                        updateResourceCmd.Parameters["@editor"].Value = DBNull.Value;
                        updateResourceCmd.Parameters["@publisher"].Value = DBNull.Value;
                        updateResourceCmd.Parameters["@year"].Value = DBNull.Value;
                        updateResourceCmd.Parameters["@director"].Value = DBNull.Value;
                        updateResourceCmd.Parameters["@cast"].Value = DBNull.Value;
                        updateResourceCmd.Parameters["@uniqueId"].Value = DBNull.Value;
                        updateResourceCmd.Parameters["@url"].Value = DBNull.Value;
                        break;
                }
                // resource.isInDb is set after the statement runs, whether or not a row matched
                // the Id.
                updateResourceCmd.ExecuteNonQuery();
                resource.isInDb = true;
                // Commits only an owned transaction.
                if (insertTransaction) trans.Commit();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (insertTransaction)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Deletes the clip row chosen by clip.Id and marks the object as unsaved.
        /// </summary>
        public void delete(Clip clip, SqlTransaction trans)
        {
            Console.WriteLine("deleting clip, with args clip {0}, and trans {1}", clip, trans);
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                deleteClipCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            deleteClipCmd.Transaction = trans;
            deleteClipCmd.Parameters["@clipId"].Value = clip.Id;
            try
            {
                deleteClipCmd.ExecuteNonQuery();
                if (insertTransaction) trans.Commit();
                // With an owned transaction, the flag is cleared only after a successful commit.
                // With a caller's transaction, it is cleared as soon as the DELETE runs, before
                // the caller commits.
                clip.isInDb = false;
            }
            catch (Exception ex)
            {
                // Logs, rolls back an owned transaction and rethrows; the clip keeps its isInDb
                // value.
                Console.WriteLine(ex);
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Deletes a directory and, depth first, every directory below it in one transaction. For
        /// example, if A has children B and C, and B has child D, deleting A runs D, B, C, then A.
        /// </summary>
        public void delete(Directory dir, SqlTransaction trans)
        {
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                deleteDirectoryCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            deleteDirectoryCmd.Transaction = trans;
            deleteDirectoryCmd.Parameters["@id"].Value = dir.Id;
            try
            {
                // Each recursive call receives a non-null transaction, so the children neither
                // commit nor close the connection; only the outermost call does.
                foreach (Directory d in dir.ChildDirectories)
                    delete(d, trans);
                
                // The recursive calls reuse deleteDirectoryCmd and leave @id holding the last
                // child's Id, so it is set back to this directory's Id before this directory's own
                // delete.
                deleteDirectoryCmd.Parameters["@id"].Value = dir.Id;
                deleteDirectoryCmd.ExecuteNonQuery();
                // A failure at any depth reaches the outermost owned transaction, which rolls back
                // every delete in the tree.
                if (insertTransaction) trans.Commit();
                // Only the directory this call deletes is flagged; each child's flag is cleared by
                // its own recursive call.
                dir.isInDb = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Deletes the essay row chosen by essay.Id and marks the object as unsaved once the delete
        /// has run, and has been committed if this call owns the transaction.
        /// </summary>
        public void delete(Essay essay, SqlTransaction trans)
        {
            Console.WriteLine("deleting essay, with args essay {0}, and trans {1}", essay, trans);
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                deleteEssayCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            deleteEssayCmd.Transaction = trans;
            deleteEssayCmd.Parameters["@essayId"].Value = essay.Id;
            try
            {
                deleteEssayCmd.ExecuteNonQuery();
                if (insertTransaction) trans.Commit();
                essay.isInDb = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                // Rolls back only an owned transaction, then rethrows; the essay keeps its isInDb
                // value.
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Deletes the user row chosen by user.Id. Rows in other tables that refer to the user are
        /// not touched here.
        /// </summary>
        public void delete(User user, SqlTransaction trans)
        {
            Console.WriteLine("deleting user, with args user {0}, and trans {1}", user, trans);
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                deleteUserCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            deleteUserCmd.Transaction = trans;
            deleteUserCmd.Parameters["@userId"].Value = user.Id;
            try
            {
                deleteUserCmd.ExecuteNonQuery();
                if (insertTransaction) trans.Commit();
                // Cleared after the commit for an owned transaction, or right after the DELETE for
                // a caller's one.
                user.isInDb = false;
            }
            catch (Exception ex)
            {
                if (insertTransaction) trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// Deletes the resource row chosen by resource.Id and marks the object as unsaved.
        /// </summary>
        public void delete(Resource resource, SqlTransaction trans)
        {
            bool insertTransaction = trans == null;
            if (!insertTransaction)
                deleteResourceCmd.Transaction = trans;
            else
            {
                this.sqlConnection1.Open();
                trans = this.sqlConnection1.BeginTransaction();
            }
            deleteResourceCmd.Transaction = trans;
            deleteResourceCmd.Parameters["@id"].Value = resource.Id;
            try
            {
                deleteResourceCmd.ExecuteNonQuery();
                if (insertTransaction) trans.Commit();
                // Not reached if the delete or commit throws, so a failed delete leaves
                // resource.isInDb set.
                resource.isInDb = false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                if (insertTransaction)
                    trans.Rollback();
                throw ex;
            }
            finally
            {
                try
                {
                    if (insertTransaction)
                        this.sqlConnection1.Close();
                }
                catch { }
            }
        }

        /// <summary>
        /// One shared instance, created when the class is first used. Every caller using it shares
        /// the single connection and the command parameter state described above.
        /// </summary>
        internal static PersistentManager manager = new PersistentManager();
    }
}
