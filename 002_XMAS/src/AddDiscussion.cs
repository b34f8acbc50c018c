/*
 * Shows a Windows Forms dialog that adds a new discussion or edits an existing one, saving its
 * title, description and linked user groups to the SQL database named by the "dbConn" app setting.
 * The constructor used sets the mode: editDiscussionId stays -1 for add, and any other value sends
 * both loading and saving down the edit path. On load the left list is filled from UserGroups, and
 * in edit mode the discussion's text and linked groups are read in as well. The arrow buttons move
 * selected Group objects between the two lists. Save writes the discussion row and its link rows
 * in one transaction, refreshes the optional DiscussionSelect window and closes the dialog.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient; 
using System.Diagnostics;
using System.Configuration;
using System.Windows.Forms;

namespace XMAS
{
	public class AddDiscussion : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblDisName;
		private System.Windows.Forms.TextBox tbxName;
		private System.Windows.Forms.TextBox tbxComment;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ListBox lbxGroups;
		private System.Windows.Forms.ListBox lbxIncludedGroups;
		private System.Windows.Forms.Label lblGroups;
		private System.Windows.Forms.Label lblIncludedGroups;
		private System.Windows.Forms.Button btnDVDToIG;
		private System.Windows.Forms.Button btnDVDToG;
        private System.Windows.Forms.Button btnCancel;
        /// <summary>
        /// -1 means add mode; any other value is the DiscussionID being edited, and only the int
        /// constructor sets it.
        /// </summary>
        private int editDiscussionId = -1;
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Optional; when set, a successful save calls its DiscussionSelect_Load so it shows the
        /// new or changed discussion.
        /// </summary>
        private DiscussionSelect selectWindow = null;

		public AddDiscussion()
		{
			InitializeComponent();
		}

        /// <summary>
        /// Chains to the default constructor first, so the controls exist before the caption is
        /// changed.
        /// </summary>
        public AddDiscussion(int editID) : this()
        {
            editDiscussionId = editID;
            this.Text = "Edit Forum";
        }

        public DiscussionSelect SelectWindow
        {
            set { selectWindow = value; }
            get { return selectWindow; }
        }

        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddDiscussion));
            this.lblDisName = new System.Windows.Forms.Label();
            this.tbxName = new System.Windows.Forms.TextBox();
            this.tbxComment = new System.Windows.Forms.TextBox();
            this.lblComment = new System.Windows.Forms.Label();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lbxGroups = new System.Windows.Forms.ListBox();
            this.lbxIncludedGroups = new System.Windows.Forms.ListBox();
            this.lblGroups = new System.Windows.Forms.Label();
            this.lblIncludedGroups = new System.Windows.Forms.Label();
            this.btnDVDToIG = new System.Windows.Forms.Button();
            this.btnDVDToG = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblDisName
            // 
            this.lblDisName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDisName.Location = new System.Drawing.Point(8, 0);
            this.lblDisName.Name = "lblDisName";
            this.lblDisName.Size = new System.Drawing.Size(40, 23);
            this.lblDisName.TabIndex = 1;
            this.lblDisName.Text = "Name:";
            this.lblDisName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbxName
            // 
            this.tbxName.Location = new System.Drawing.Point(8, 24);
            this.tbxName.Name = "tbxName";
            this.tbxName.Size = new System.Drawing.Size(328, 20);
            this.tbxName.TabIndex = 2;
            this.tbxName.Text = "";
            // 
            // tbxComment
            // 
            this.tbxComment.Location = new System.Drawing.Point(8, 72);
            this.tbxComment.MaxLength = 200;
            this.tbxComment.Multiline = true;
            this.tbxComment.Name = "tbxComment";
            this.tbxComment.Size = new System.Drawing.Size(328, 112);
            this.tbxComment.TabIndex = 3;
            this.tbxComment.Text = "";
            // 
            // lblComment
            // 
            this.lblComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblComment.Location = new System.Drawing.Point(8, 48);
            this.lblComment.Name = "lblComment";
            this.lblComment.Size = new System.Drawing.Size(72, 23);
            this.lblComment.TabIndex = 4;
            this.lblComment.Text = "Description:";
            this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnAdd
            // 
            this.btnAdd.BackColor = System.Drawing.Color.Gainsboro;
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAdd.Location = new System.Drawing.Point(168, 312);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Save";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lbxGroups
            // 
            this.lbxGroups.Location = new System.Drawing.Point(8, 224);
            this.lbxGroups.Name = "lbxGroups";
            this.lbxGroups.Size = new System.Drawing.Size(112, 69);
            this.lbxGroups.TabIndex = 6;
            // 
            // lbxIncludedGroups
            // 
            this.lbxIncludedGroups.Location = new System.Drawing.Point(216, 224);
            this.lbxIncludedGroups.Name = "lbxIncludedGroups";
            this.lbxIncludedGroups.Size = new System.Drawing.Size(120, 69);
            this.lbxIncludedGroups.TabIndex = 7;
            // 
            // lblGroups
            // 
            this.lblGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGroups.Location = new System.Drawing.Point(8, 192);
            this.lblGroups.Name = "lblGroups";
            this.lblGroups.TabIndex = 8;
            this.lblGroups.Text = "Groups";
            // 
            // lblIncludedGroups
            // 
            this.lblIncludedGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblIncludedGroups.Location = new System.Drawing.Point(216, 192);
            this.lblIncludedGroups.Name = "lblIncludedGroups";
            this.lblIncludedGroups.TabIndex = 9;
            this.lblIncludedGroups.Text = "Included Groups";
            // 
            // btnDVDToIG
            // 
            this.btnDVDToIG.Image = ((System.Drawing.Image)(resources.GetObject("btnDVDToIG.Image")));
            this.btnDVDToIG.Location = new System.Drawing.Point(152, 224);
            this.btnDVDToIG.Name = "btnDVDToIG";
            this.btnDVDToIG.Size = new System.Drawing.Size(33, 17);
            this.btnDVDToIG.TabIndex = 41;
            this.btnDVDToIG.Click += new System.EventHandler(this.btnDVDToIG_Click);
            // 
            // btnDVDToG
            // 
            this.btnDVDToG.Image = ((System.Drawing.Image)(resources.GetObject("btnDVDToG.Image")));
            this.btnDVDToG.Location = new System.Drawing.Point(152, 264);
            this.btnDVDToG.Name = "btnDVDToG";
            this.btnDVDToG.Size = new System.Drawing.Size(33, 16);
            this.btnDVDToG.TabIndex = 42;
            this.btnDVDToG.Click += new System.EventHandler(this.btnDVDToG_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.Color.Gainsboro;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Location = new System.Drawing.Point(256, 312);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // AddDiscussion
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(352, 342);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnDVDToG);
            this.Controls.Add(this.btnDVDToIG);
            this.Controls.Add(this.lblIncludedGroups);
            this.Controls.Add(this.lblGroups);
            this.Controls.Add(this.lbxIncludedGroups);
            this.Controls.Add(this.lbxGroups);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblComment);
            this.Controls.Add(this.tbxComment);
            this.Controls.Add(this.tbxName);
            this.Controls.Add(this.lblDisName);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(360, 376);
            this.MinimumSize = new System.Drawing.Size(360, 376);
            this.Name = "AddDiscussion";
            this.Text = "Add Forum";
            this.Load += new System.EventHandler(this.AddDiscussion_Load);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Items are added in the order GetGroups returns them, which is by name, and the full list
        /// is also kept in the Tag.
        /// </summary>
        private void loadGroups()
        {
            ArrayList groups = GetGroups();
            lbxGroups.Tag = groups;
            foreach(Group group in groups)
            {
                lbxGroups.Items.Add(group);
            }
        }
        
		/// <summary>
		/// Chooses insert or update from the sentinel set at construction.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
            if (editDiscussionId == -1)
            {
                AddNewDiscussion();
            }
            else
            {
                UpdateDiscussion(editDiscussionId);
            }
		}

        private void AddNewDiscussion()
        {
            // Only an exactly empty name is rejected; a name of spaces passes.
            if(tbxName.Text == "")
            {
                MessageBox.Show(this, "Please enter a name for this discussion", "", MessageBoxButtons.OK);
                return;
            }
            
            SqlConnection myConnection = null;
            SqlTransaction transaction = null;
            try
            {
                AppSettingsReader configurationAppSettings = new AppSettingsReader();
                myConnection = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));
                // The batch runs the insert and then selects @@IDENTITY, so ExecuteScalar returns
                // the new discussion's id from the first column of the first row.
                string myQuery = "INSERT INTO Discussions (Title, Comment) VALUES (@title, @comment) SELECT @@IDENTITY AS 'Identity'";
                SqlCommand myCommand = new SqlCommand(myQuery, myConnection);

                myCommand.Parameters.Add("@title", tbxName.Text);
                myCommand.Parameters.Add("@comment", tbxComment.Text);

                myConnection.Open();
                // With a local transaction open on the connection, every command on it must have
                // its Transaction set, which is why each link-row command below sets it too.
                transaction = myConnection.BeginTransaction();
                myCommand.Transaction = transaction;
                int discussionID = Convert.ToInt32(myCommand.ExecuteScalar());

                // loop through all the selected groups and assign them to a user group
                ArrayList myGroups = new ArrayList();

                // Collects distinct group ids: included items with ids 3, 5, 3 give myGroups [3,
                // 5], so only two link rows are written. Contains compares the boxed ints by
                // value.
                if(lbxIncludedGroups.Items.Count != 0)
                {
                    int currGroupID;
                    foreach(object o in lbxIncludedGroups.Items)
                    {
                        Group selGroup = (Group)o;
                        currGroupID = selGroup.ID;
                        if(myGroups.Contains(currGroupID) == false)
                        {
                            myGroups.Add(currGroupID);
                        }
                    }
                }
                foreach(int ugval in myGroups)
                {
                    myQuery = "INSERT INTO UserGroups_Discussions (DiscussionID, UserGroupID) Values (@disid, @ugid)";
                    myCommand = new SqlCommand(myQuery, myConnection);
                    myCommand.Transaction = transaction;
                    myCommand.Parameters.Add("@disid", discussionID);
                    myCommand.Parameters.Add("@ugid", ugval);
                    myCommand.ExecuteNonQuery();
                }
                // Committing only after every link insert means a SqlException at any step rolls
                // back the discussion row and its links together.
                transaction.Commit();
                // close
                myConnection.Close();

                MessageBox.Show(this, "Your discussion has been saved as '" + tbxName.Text + "'.", "", MessageBoxButtons.OK);

                // Reloads the list in the calling window so it reflects the saved discussion.
                if (SelectWindow != null)
                    SelectWindow.DiscussionSelect_Load(this, new EventArgs());
                this.Close();

            }
            catch (SqlException se)
            {
                // Only SqlException is caught here; the finally block still closes the connection
                // for any exception.
                Trace.WriteLine(se.ToString());
                if (transaction != null)
                    transaction.Rollback();
                MessageBox.Show(this, "An error occured while connecting to the database.  Operation aborted.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Also reached after the Close on the success path; closing an already closed
                // SqlConnection does nothing.
                if (myConnection != null)
                    myConnection.Close();
            }
        }

        /// <summary>
        /// Open and BeginTransaction run before the try, so a failure to connect is not caught by
        /// this method.
        /// </summary>
        private void UpdateDiscussion(int editID)
        {
            if (tbxName.Text == "")
            {
                MessageBox.Show(this, "Please enter a name for this discussion", "", MessageBoxButtons.OK);
                return;
            }

            AppSettingsReader configurationAppSettings = new AppSettingsReader();
            SqlConnection myConnection = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));
            string myQuery = "UPDATE Discussions SET Title = @title, Comment = @comment WHERE DiscussionID = @discid";
            SqlCommand myCommand = new SqlCommand(myQuery, myConnection);

            myCommand.Parameters.Add("@title", tbxName.Text);
            myCommand.Parameters.Add("@comment", tbxComment.Text);
            myCommand.Parameters.Add("@discid", editID);

            myConnection.Open();

            SqlTransaction transaction = myConnection.BeginTransaction();
            myCommand.Transaction = transaction;
            try
            {
                // The update returns no rows, so the scalar result is ignored; an id that matches
                // no row changes nothing and raises no error.
                myCommand.ExecuteScalar();

                // The group links are replaced as a whole: all existing links are deleted, then
                // the current included list is inserted, all on the same command and transaction.
                myQuery = "DELETE FROM UserGroups_Discussions WHERE DiscussionID = @discid";
                myCommand.CommandText = myQuery;
                // Clearing before re-adding is needed because the command is reused; otherwise
                // @discid would be added to the collection a second time.
                myCommand.Parameters.Clear();
                myCommand.Parameters.Add("@discid", editID);
                myCommand.ExecuteNonQuery();

                // loop through all the selected groups and assign them to a user group
                ArrayList myGroups = new ArrayList();

                int currGroupID;
                foreach (Group selGroup in lbxIncludedGroups.Items)
                {
                    currGroupID = selGroup.ID;
                    if (myGroups.Contains(currGroupID) == false)
                    {
                        myGroups.Add(currGroupID);
                    }
                }
                foreach (int ugval in myGroups)
                {
                    myQuery = "INSERT INTO UserGroups_Discussions (DiscussionID, UserGroupID) Values (@discid, @ugid)";
                    myCommand.CommandText = myQuery;
                    myCommand.Parameters.Clear();
                    myCommand.Parameters.Add("@discid", editID);
                    myCommand.Parameters.Add("@ugid", ugval);
                    myCommand.ExecuteNonQuery();
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                if (transaction != null)
                    transaction.Rollback();
                MessageBox.Show(this, "An error occured while connecting to the database.  Operation aborted.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
                return;
            }
            finally
            {
                // close
                if (myConnection != null)
                    myConnection.Close();
            }

            MessageBox.Show(this, "Your discussion has been saved as '" + tbxName.Text + "'.", "", MessageBoxButtons.OK);

            if (SelectWindow != null) 
                SelectWindow.DiscussionSelect_Load(this, new System.EventArgs());
            this.Close();
        }

        /// <summary>
        /// Builds one Group per UserGroups row from its UserGroupID alone. On a SqlException the
        /// rows read so far are returned, which may be an empty list.
        /// </summary>
        private ArrayList GetGroups()
        {
            ArrayList groups = new ArrayList();
            AppSettingsReader configurationAppSettings = new AppSettingsReader();
            SqlConnection myConnection = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));
            String selectSQL = "Select * FROM UserGroups ORDER BY Name";
            SqlCommand myCommand = new SqlCommand(selectSQL, myConnection);
            try
            {
                myConnection.Open();
                int current;
                SqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    current = Convert.ToInt32(myReader["UserGroupID"]);
                    Group g = new Group(current);
                    groups.Add(g);
                }
            }
            catch (SqlException se)
            {
                Trace.WriteLine(se, "EXCEPTION");
            }
            finally
            {
                if(myConnection != null)
                    myConnection.Close();
            }
            return groups;
        }

        /// <summary>
        /// Returns the UserGroupID values linked to the given user. On a SqlException it returns
        /// what was read before the error, possibly nothing.
        /// </summary>
        private ArrayList getUserGroupsForUser(int userid)
        {
            ArrayList userGroups = new ArrayList();
            AppSettingsReader configurationAppSettings = new AppSettingsReader();
            SqlConnection myConnection = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));
            try
            {
                String selectSQL = "SELECT UserGroupID FROM UserGroups_Users WHERE (UserID = @userid)";
                SqlCommand myCommand = new SqlCommand(selectSQL, myConnection);
                myCommand.Parameters.Add("@userid", userid);
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    userGroups.Add(Convert.ToInt32(myReader["UserGroupID"]));
                }
                myConnection.Close();
            }
            catch (SqlException se)
            {
                Trace.WriteLine(se.ToString());
            }
            return userGroups;
        }

		/// <summary>
		/// SelectedItems is copied first because removing items from the ListBox changes that
		/// collection while it would be enumerated.
		/// </summary>
		private void btnDVDToIG_Click(object sender, System.EventArgs e)
		{
			ArrayList move = new ArrayList();
			move.AddRange(lbxGroups.SelectedItems);
			foreach(object l in move)
			{
				lbxGroups.Items.Remove(l);
			}
			// Moved items go to the end of the target list in selection order; the list is not
			// re-sorted.
			lbxIncludedGroups.Items.AddRange(move.ToArray());
		}

		/// <summary>
		/// Mirror of the move to the included list, returning selected groups to the left list.
		/// </summary>
		private void btnDVDToG_Click(object sender, System.EventArgs e)
		{
			ArrayList move = new ArrayList();
			move.AddRange(lbxIncludedGroups.SelectedItems);
			foreach(object l in move)
			{
				lbxIncludedGroups.Items.Remove(l);
			}
			lbxGroups.Items.AddRange(move.ToArray());
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// Add mode only needs the group list; edit mode also loads the stored discussion.
        /// </summary>
        private void AddDiscussion_Load(object sender, EventArgs e)
        {
            if (editDiscussionId == -1)
            {
                loadGroups();
            }
            else
            {
                loadEditDiscussion(editDiscussionId);
            }
        }

        /// <summary>
        /// Groups must be loaded first so loadDiscussion can move the discussion's linked groups
        /// out of the left list.
        /// </summary>
        private void loadEditDiscussion(int editID)
        {
            loadGroups();
            loadDiscussion(editID);
        }

        private void loadDiscussion(int editID)
        {
            ArrayList includedGroups = new ArrayList();
            AppSettingsReader configurationAppSettings = new AppSettingsReader();
            SqlConnection myConnection = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));
            String selectSQL = "SELECT Title, Comment FROM Discussions WHERE (DiscussionID = @discid)";
            SqlCommand myCommand = new SqlCommand(selectSQL, myConnection);
            myCommand.Parameters.Add("@discid", editID);
            myConnection.Open();

            // Both reads run in one transaction; it is committed once they finish and rolled back
            // on any exception.
            SqlTransaction transaction = myConnection.BeginTransaction();
            myCommand.Transaction = transaction;
            try
            {
                SqlDataReader myReader = myCommand.ExecuteReader();
                // If no row matches, the text boxes stay empty; with more than one row, the last
                // one read wins.
                while (myReader.Read())
                {
                    tbxName.Text = myReader["Title"].ToString();
                    tbxComment.Text = myReader["Comment"].ToString();
                }
                // The reader must be closed before the next ExecuteReader on the same connection.
                myReader.Close();

                selectSQL = "SELECT UserGroupID FROM UserGroups_Discussions WHERE DiscussionID = @discid";
                // Only the text changes; the @discid parameter from the first query stays bound,
                // so both queries use the same id.
                myCommand.CommandText = selectSQL;
                myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    includedGroups.Add(new Group(Convert.ToInt32(myReader["UserGroupID"])));
                }
                myReader.Close();

                transaction.Commit();

                // move items from Groups to Included Groups
                foreach (Group p in includedGroups)
                {
                    // The group is added to the included list whether or not a matching item was
                    // removed from the left list.
                    if (lbxGroups.Items.Contains(p))
                        lbxGroups.Items.Remove(p);
                    lbxIncludedGroups.Items.Add(p);
                }

            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                if (transaction != null)
                    transaction.Rollback();
                // A failed load closes the dialog instead of leaving a partly filled form open.
                MessageBox.Show(this, "An error occured while connecting to the database.  Please retry this operation.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.Close();
            }
            finally
            {
                // close
                if (myConnection != null)
                    myConnection.Close();
            }
        }
	}
}
