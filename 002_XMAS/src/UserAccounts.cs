/*
 * Lists every row of the Users table in a sortable grid and lets the operator add, edit or delete
 * accounts. On load, ShowUsers asks GetUsers for one User per UserID and fills one row per user,
 * keeping the User in the row's Tag so the edit and delete handlers can recover it. Clicking a
 * header stores the column in sColumn, which the nested ColumnSorter reads on every comparison.
 * Add and edit open dialogs and rebuild the list only when they return OK, while delete runs its
 * database work and then rebuilds the list either way.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using System.Configuration;

namespace XMAS
{
	/// <summary>
	/// Summary description for UserAccounts.
	/// </summary>
	public class UserAccounts : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label lMessage;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader userNameHeader;
		private System.Windows.Forms.ColumnHeader firstNameHeader;
		private System.Windows.Forms.ColumnHeader lastNameHeader;
		private System.Windows.Forms.ColumnHeader groupNameHeader;
		private System.Windows.Forms.ColumnHeader roleNameHeader;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.ImageList imageList1;
		private System.ComponentModel.IContainer components;

	    /// <summary>
	    /// Values match the column order given to listView1, so a column index casts straight to
	    /// this enum; the Status column, index 5, has no member, but the cast still carries 5
	    /// through to the comparer, which then sorts on the status text.
	    /// </summary>
	    enum SortingColumn
	    {
	        userName = 0,
            firstName = 1,
            lastName = 2,
            groupName = 3,
            roleName = 4,
	    }


        // Implements the manual sorting of items by columns.
        class ColumnSorter : IComparer
        {
            /// <summary>
            /// Form whose sColumn picks the sub-item to compare, so the sort column follows the
            /// last header click without a new sorter being built.
            /// </summary>
            UserAccounts manager;

            public ColumnSorter(UserAccounts man)
            {
                manager = man;
            }

            public int Compare(object x, object y)
            {
                int compareResult;
                ListViewItem listviewX, listviewY;

                // Cast the objects to be compared to ListViewItem objects.
                listviewX = x as ListViewItem;
                listviewY = y as ListViewItem;

                // Compare the two items.
                int colIdx = (int)manager.sColumn;
                // Culture-aware, case-sensitive text comparison of the chosen column, so every
                // column, numbers included, sorts as text, and always ascending: clicking the same
                // header twice gives the same order. Example: with sColumn at lastName (2), rows
                // are ordered by their third column.
                compareResult = String.Compare(
                    listviewX.SubItems[colIdx].Text, 
                    listviewY.SubItems[colIdx].Text);

                // Return the result of the comparison.
                return compareResult;
            }
        }
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.ColumnHeader statusHeader;

		public UserAccounts()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			XMASColorScheme.btnStyle(addButton);
			XMASColorScheme.btnStyle(editButton);
			this.BackColor  = XMASColorScheme.MDIWindow;

		    // Set before the sorter is attached because the sorter reads this field on every
		    // comparison.
		    sColumn = SortingColumn.userName;
		    listView1.ListViewItemSorter = new ColumnSorter(this);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserAccounts));
			this.panel5 = new System.Windows.Forms.Panel();
			this.lMessage = new System.Windows.Forms.Label();
			this.listView1 = new System.Windows.Forms.ListView();
			this.userNameHeader = new System.Windows.Forms.ColumnHeader();
			this.firstNameHeader = new System.Windows.Forms.ColumnHeader();
			this.lastNameHeader = new System.Windows.Forms.ColumnHeader();
			this.groupNameHeader = new System.Windows.Forms.ColumnHeader();
			this.roleNameHeader = new System.Windows.Forms.ColumnHeader();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.addButton = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.btnDelete = new System.Windows.Forms.Button();
			this.statusHeader = new System.Windows.Forms.ColumnHeader();
			this.panel5.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel5
			// 
			this.panel5.BackColor = System.Drawing.Color.White;
			this.panel5.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel5.BackgroundImage")));
			this.panel5.Controls.Add(this.lMessage);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel5.Location = new System.Drawing.Point(0, 0);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(474, 32);
			this.panel5.TabIndex = 24;
			// 
			// lMessage
			// 
			this.lMessage.BackColor = System.Drawing.Color.Transparent;
			this.lMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lMessage.Location = new System.Drawing.Point(8, 8);
			this.lMessage.Name = "lMessage";
			this.lMessage.Size = new System.Drawing.Size(280, 16);
			this.lMessage.TabIndex = 2;
			this.lMessage.Text = "Use this window to add, delete, or edit a User.";
			// 
			// listView1
			// 
			this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right);
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.userNameHeader,
																						this.firstNameHeader,
																						this.lastNameHeader,
																						this.groupNameHeader,
																						this.roleNameHeader,
																						this.statusHeader});
			this.listView1.FullRowSelect = true;
			this.listView1.GridLines = true;
			this.listView1.Location = new System.Drawing.Point(8, 40);
			this.listView1.MultiSelect = false;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(456, 256);
			this.listView1.SmallImageList = this.imageList1;
			this.listView1.TabIndex = 25;
			this.listView1.View = System.Windows.Forms.View.Details;
			this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// userNameHeader
			// 
			this.userNameHeader.Text = "UserName";
			this.userNameHeader.Width = 80;
			// 
			// firstNameHeader
			// 
			this.firstNameHeader.Text = "First Name";
			this.firstNameHeader.Width = 80;
			// 
			// lastNameHeader
			// 
			this.lastNameHeader.Text = "Last Name";
			this.lastNameHeader.Width = 80;
			// 
			// groupNameHeader
			// 
			this.groupNameHeader.Text = "Group(s)";
			this.groupNameHeader.Width = 72;
			// 
			// roleNameHeader
			// 
			this.roleNameHeader.Text = "Role";
			this.roleNameHeader.Width = 70;
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// addButton
			// 
			this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.addButton.BackColor = System.Drawing.Color.LightGray;
			this.addButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.addButton.Location = new System.Drawing.Point(272, 304);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(88, 24);
			this.addButton.TabIndex = 26;
			this.addButton.Text = "Add...";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// editButton
			// 
			this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.editButton.BackColor = System.Drawing.Color.LightGray;
			this.editButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.editButton.Location = new System.Drawing.Point(376, 304);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(88, 24);
			this.editButton.TabIndex = 28;
			this.editButton.Text = "Edit...";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
			this.btnDelete.BackColor = System.Drawing.Color.LightGray;
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Location = new System.Drawing.Point(8, 304);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(88, 24);
			this.btnDelete.TabIndex = 33;
			this.btnDelete.Text = "Delete";
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// statusHeader
			// 
			this.statusHeader.Text = "Status";
			this.statusHeader.Width = 69;
			// 
			// UserAccounts
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(474, 348);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.listView1);
			this.Controls.Add(this.panel5);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UserAccounts";
			this.ShowInTaskbar = false;
			this.Text = "User Account Manager";
			this.Load += new System.EventHandler(this.UserAccounts_Load);
			this.panel5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void UserAccounts_Load(object sender, System.EventArgs e)
		{
			ShowUsers();
		}

        /// <summary>
        /// Reads UserIDs in UserName order and passes only each id to the User constructor. A
        /// SqlException is only traced, so the caller gets the users read before the failure, or an
        /// empty list.
        /// </summary>
        private ArrayList GetUsers()
        {
            ArrayList users = new ArrayList();

            AppSettingsReader settingsReader = new AppSettingsReader();
            SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn",typeof(string)));
            // Rows flagged as deleted are not filtered out; ShowUsers labels them DELETED instead.
            string sql = "Select * FROM Users ORDER By UserName";
            SqlCommand dbCommand = new SqlCommand(sql,db);
            
            try
            {
                db.Open();
                
                SqlDataReader dr = dbCommand.ExecuteReader();
                while (dr.Read())
                {
                    int id = Convert.ToInt32(dr["UserID"]);
                    User u = new User(id);
                    users.Add(u);
                    
    
                }
            }
            catch (SqlException ex)
            {
                Trace.WriteLine(ex,"EXCEPTION");
            }
            finally
            {
                if (db != null)
                    db.Close();
            }

            return users;


        }
        /// <summary>
        /// Clears and refills the grid from GetUsers. Sub-items are added in column order (user
        /// name, first, last, groups, role, status), which ColumnSorter depends on when it indexes
        /// SubItems by column number.
        /// </summary>
        private void ShowUsers()
        {
            listView1.Items.Clear();
            foreach (User u in GetUsers())
            {
                ListViewItem lstItem = new ListViewItem(u.Username);
                lstItem.Tag = u;
                lstItem.SubItems.Add(u.FirstName);
                lstItem.SubItems.Add(u.LastName);
                lstItem.ImageIndex = 0;
                // Joins group names with ';' and then drops the trailing one: groups A and B give
                // "A;B;" and then "A;B"; a user with no groups gets an empty cell.
                string gr = "";
                foreach (Group g in u.UserGroups)
                {
                    gr += g.Name + ";";
                }
                if (gr.Length > 0)
                    gr = gr.Substring(0, gr.Length - 1);

                lstItem.SubItems.Add(gr);
                lstItem.SubItems.Add(u.isAdmin ? "Admin" : "User");

                lstItem.SubItems.Add(u.isDeleted ? "DELETED" : "ACTIVE");
                listView1.Items.Add(lstItem);
            }
        }

        /// <summary>
        /// Soft-deletes the account: the Users row stays with IsDeleted set, while the user's
        /// Clips, Essays and group memberships are removed. All four statements share one
        /// transaction, so on any exception all are rolled back and the error is shown. A null user
        /// or a negative ID is rejected before the database is touched.
        /// </summary>
        private void DeleteUser(User u)
        {
            if (u == null || u.ID < 0)
            {
                MessageBox.Show(this, "Invalid user to delete.", "Invalid User", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            AppSettingsReader settingsReader = new AppSettingsReader();
            SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn",typeof(string)));

            string sql = "UPDATE Users SET IsDeleted = @isdeleted WHERE UserID = @userid";
            
            SqlCommand dbCommand = new SqlCommand(sql,db);
            dbCommand.Parameters.Add("@isdeleted",true);
            dbCommand.Parameters.Add("@userid",u.ID);
            // Opened outside the try, so a failure to connect is not caught here and reaches the
            // click handler.
            db.Open();
            SqlTransaction transaction = db.BeginTransaction();
            dbCommand.Transaction = transaction;
            try
            {
                dbCommand.ExecuteNonQuery();

                sql = "DELETE FROM Clips WHERE UserID = @userid";
                dbCommand.CommandText = sql;
                // The deletes do not use @isdeleted, so the list is cleared and @userid re-added;
                // it then serves the next two statements unchanged.
                dbCommand.Parameters.Clear();
                dbCommand.Parameters.Add("@userid",u.ID);
                dbCommand.ExecuteNonQuery();

                sql = "DELETE FROM Essays WHERE UserID = @userid";
                dbCommand.CommandText = sql;
                dbCommand.ExecuteNonQuery();

                sql = "DELETE FROM UserGroups_Users WHERE UserID = @userid";
                dbCommand.CommandText = sql;
                dbCommand.ExecuteNonQuery();
                transaction.Commit();
            }

            catch (Exception ex)
            {
                Trace.WriteLine(ex, "EXCEPTION");
                if (transaction != null)
                    transaction.Rollback();

                MessageBox.Show(this, 
                    "An error occured while deleting from the database.  Operation aborted. "+
                    "\n\n"+
                    "Details: \n"+ex.ToString(),
                    "Error", 
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (db != null)
                    db.Close();
            }
        }

        private void addButton_Click(object sender, System.EventArgs e)
        {
            AddEditUser aeu = new AddEditUser();
            if (aeu.ShowDialog(this) == DialogResult.OK)
            {
                ShowUsers();
            }
        }

        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        private void editButton_Click(object sender, System.EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "No user selected.  Please select a user from the list and try again.","No user selected",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }


            UpdateUser uu = new UpdateUser();
            // The list allows a single selection, so the first selected item is the user; its Tag
            // holds the User stored by ShowUsers.
            uu.User = (listView1.SelectedItems[0].Tag as User);

            if (uu.ShowDialog(this) == DialogResult.OK)
            {
                ShowUsers();
            }
        }

	    private SortingColumn sColumn;

        /// <summary>
        /// Any header, Status included, sets the sort column and re-sorts at once.
        /// </summary>
        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            sColumn = (SortingColumn)e.Column;
            listView1.Sort();
        }

        private void btnDelete_Click(object sender, System.EventArgs e)
        {
            if (listView1.SelectedItems.Count == 0)
            {
                MessageBox.Show(this, "No user selected.  Please select a user from the list and try again.","No user selected",MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The grid is reread after DeleteUser whether the delete committed or was rolled back.
            DeleteUser(listView1.SelectedItems[0].Tag as User);
            ShowUsers();

        }

	}
}
