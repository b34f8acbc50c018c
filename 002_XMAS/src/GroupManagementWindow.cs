/*
 * Lists user groups read from the UserGroups table and lets the user add, edit or delete one. Each
 * list row keeps its group ID in Tag, and the Edit and Delete handlers read that ID back from the
 * selected row. Delete asks for confirmation, then removes the group's link rows and the group
 * itself in one transaction, and reloads the list. Add and Edit open AddEditGroup modally.
 * RefreshList reloads the list from the database. Every query uses the connection string stored
 * under the "dbConn" app setting.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using XMAS.model;

namespace XMAS
{
	/// <summary>
	/// Summary description for GroupManagementWindow.
	/// </summary>
	public class GroupManagementWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ColumnHeader groupNameHeader;
		private System.Windows.Forms.ListView groupListView;
		private System.Windows.Forms.ColumnHeader groupDescHeader;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Button btnDelete;

		/// <summary>
		/// Constructor, sets up UI
		/// </summary>
		public GroupManagementWindow()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			this.groupListView = new System.Windows.Forms.ListView();
			this.groupNameHeader = new System.Windows.Forms.ColumnHeader();
			this.groupDescHeader = new System.Windows.Forms.ColumnHeader();
			this.editButton = new System.Windows.Forms.Button();
			this.addButton = new System.Windows.Forms.Button();
			this.lblInfo = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.btnDelete = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// groupListView
			// 
			this.groupListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.groupListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							this.groupNameHeader,
																							this.groupDescHeader});
			this.groupListView.FullRowSelect = true;
			this.groupListView.GridLines = true;
			this.groupListView.Location = new System.Drawing.Point(8, 40);
			this.groupListView.MultiSelect = false;
			this.groupListView.Name = "groupListView";
			this.groupListView.Size = new System.Drawing.Size(458, 256);
			this.groupListView.TabIndex = 26;
			this.groupListView.View = System.Windows.Forms.View.Details;
			this.groupListView.SelectedIndexChanged += new System.EventHandler(this.groupListView_SelectedIndexChanged);
			// 
			// groupNameHeader
			// 
			this.groupNameHeader.Text = "Group Name";
			this.groupNameHeader.Width = 150;
			// 
			// groupDescHeader
			// 
			this.groupDescHeader.Text = "Group Description";
			this.groupDescHeader.Width = 294;
			// 
			// editButton
			// 
			this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.editButton.BackColor = System.Drawing.Color.LightGray;
			this.editButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.editButton.Location = new System.Drawing.Point(376, 304);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(88, 24);
			this.editButton.TabIndex = 30;
			this.editButton.Text = "Edit...";
			this.toolTip1.SetToolTip(this.editButton, "Edit the selected Group");
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			// 
			// addButton
			// 
			this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.addButton.BackColor = System.Drawing.Color.LightGray;
			this.addButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.addButton.Location = new System.Drawing.Point(272, 304);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(88, 24);
			this.addButton.TabIndex = 29;
			this.addButton.Text = "Add...";
			this.toolTip1.SetToolTip(this.addButton, "Add a new Group");
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// lblInfo
			// 
			this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInfo.Location = new System.Drawing.Point(8, 8);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(400, 23);
			this.lblInfo.TabIndex = 31;
			this.lblInfo.Text = "Use this window to add, delete, or edit a Group. ";
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDelete.BackColor = System.Drawing.Color.LightGray;
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Location = new System.Drawing.Point(8, 304);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(88, 24);
			this.btnDelete.TabIndex = 32;
			this.btnDelete.Text = "Delete";
			this.toolTip1.SetToolTip(this.btnDelete, "Delete the selected Group");
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// GroupManagementWindow
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(474, 348);
			this.Controls.Add(this.btnDelete);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.groupListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "GroupManagementWindow";
			this.ShowInTaskbar = false;
			this.Text = "Group Manager";
			this.Load += new System.EventHandler(this.GroupManagementWindow_Load);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Displays groups and sets UI parameters.
		/// </summary>
		/// <param name="sender">object sending the event</param>
		/// <param name="e">information about the event</param>
		private void GroupManagementWindow_Load(object sender, System.EventArgs e)
		{
			ShowGroups(GetGroups());
			// Nothing is selected right after loading, so both selection-dependent buttons start
			// disabled.
			btnDelete.Enabled = false;
			editButton.Enabled = false;
		}

		/// <summary>
		/// Retrieves an ArrayList of Group objects from the database
		/// </summary>
		/// <returns>the ArrayList of Group objects</returns>
		private ArrayList GetGroups()
		{
			// On a SqlException, any rows already read are discarded and the error is shown, so
			// the caller receives an empty list rather than a partial one.
			ArrayList groups = new ArrayList();
			AppSettingsReader ar = new AppSettingsReader();
			SqlConnection dbConn = new SqlConnection((String)ar.GetValue("dbConn",typeof(String)));
			// Sorting by Name keeps the list in alphabetical order after every reload.
			String sql = "Select * FROM UserGroups ORDER BY Name";
			SqlCommand dbCommand = new SqlCommand(sql,dbConn);
			try
			{
				dbConn.Open();
				SqlDataReader results = dbCommand.ExecuteReader();
				while(results.Read())
				{
					int gid = Convert.ToInt32(results["UserGroupID"]);
					String name = results["Name"].ToString();
					String desc = results["Description"].ToString();
					groups.Add(new Group(gid,name,desc));
				}
			}
			catch (SqlException ex)
			{
				Trace.WriteLine(ex,"EXCEPTION");
				groups.Clear();
				MessageBox.Show(this,"An error occured while communicating with the database.  Please try again.","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			finally
			{
				if(dbConn != null )
					dbConn.Close();
			}
			return groups;
		}

		/// <summary>
		/// Updates the groupListView to show the passed groups
		/// </summary>
		/// <param name="groups"></param>
		private void ShowGroups(ArrayList groups)
		{
			// Clearing first keeps rows from doubling on each reload.
			groupListView.Items.Clear();
			try
			{
				// Each element is cast to Group. A non-Group element raises InvalidCastException,
				// and the handler below then empties the whole list.
				foreach(Group g in groups)
				{
					ListViewItem lvi = new ListViewItem();
					// The ID kept here is what the Edit and Delete handlers use to identify the
					// group.
					lvi.Tag = g.ID;
					lvi.Text = g.Name;
					// The second column shows the description.
					lvi.SubItems.Add(g.Description);
					groupListView.Items.Add(lvi);
				}
			}
			catch(InvalidCastException ex)
			{
				Console.WriteLine("GroupManagementWindow: ShowGroups argument not an ArrayList of Groups.");
				Trace.WriteLine(ex,"EXCEPTION");
				groupListView.Items.Clear();
			}
		}

		/// <summary>
		/// Shows the AddEditWindow for creating a new group
		/// </summary>
		/// <param name="sender">Object sending the event</param>
		/// <param name="e">Information about the event</param>
		private void addButton_Click(object sender, System.EventArgs e)
		{
			AddEditGroup dlg = new AddEditGroup();
			// This handler doesn't reload the list afterwards; RefreshList is the public way to do
			// that.
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// Shows the AddEditWindow for editing an existing group.
		/// </summary>
		/// <param name="sender">Object sending the event</param>
		/// <param name="e">Information about the event</param>
		private void editButton_Click(object sender, System.EventArgs e)
		{
			// MultiSelect is off, so only the first selected item matters.
			if((groupListView.SelectedItems != null ) && (groupListView.SelectedItems.Count > 0))
			{
				int groupID = Convert.ToInt32(groupListView.SelectedItems[0].Tag);
				AddEditGroup dlg = new AddEditGroup(groupID);
				dlg.ShowDialog(this);
			}

		}

		/// <summary>
		/// Deletes the currently selected group.  Hooked to the Click
		/// event of our delete button.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			if((groupListView.SelectedItems != null ) && (groupListView.SelectedItems.Count > 0))
			{
				int groupID = Convert.ToInt32(groupListView.SelectedItems[0].Tag);
				// The list is reloaded whether the delete was confirmed, cancelled or rolled back.
				DeleteGroup(groupID);
				ShowGroups(GetGroups());
			}
		}

		/// <summary>
		/// Cascades the deletion over to the xref tables
		/// </summary>
		/// <param name="groupID"></param>
		private void DeleteGroup(int groupID)
		{
			DialogResult rs = MessageBox.Show(
				this,"Are you sure you want to delete this Group?",
				"Are you sure?",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Warning);
			// Answering No leaves the database untouched.
			if(rs == DialogResult.Yes)
			{
				AppSettingsReader ar = new AppSettingsReader();
				SqlConnection conn = 
					new SqlConnection((String)ar.GetValue("dbConn",typeof(String)));
				String sql = "";
				// The command starts with empty text; each statement is set inside the try block.
				SqlCommand cmd = new SqlCommand(sql,conn);
				// The connection is opened and the transaction begun before the try block, so a
				// failure at this point leaves this method without reaching its catch or finally.
				conn.Open();
				SqlTransaction tran = conn.BeginTransaction();
				cmd.Transaction = tran;
				try
				{
					sql = "DELETE FROM UserGroups_Users WHERE UserGroupID = @groupid";
					cmd.CommandText = sql;
					// A single @groupid parameter is added once and reused by all four statements,
					// because only CommandText changes between them.
					cmd.Parameters.Clear();
					cmd.Parameters.Add("@groupid",groupID);
					cmd.ExecuteNonQuery();
					// The link rows in the three UserGroups_ tables are deleted before the
					// UserGroups row itself.
					sql = "DELETE FROM UserGroups_Resources WHERE UserGroupID = @groupid";
					cmd.CommandText = sql;
					cmd.ExecuteNonQuery();
					sql = "DELETE FROM UserGroups_Discussions WHERE UserGroupID = @groupid";
					cmd.CommandText = sql;
					cmd.ExecuteNonQuery();
					sql = "DELETE FROM UserGroups WHERE UserGroupID = @groupid";
					cmd.CommandText = sql;
					cmd.ExecuteNonQuery();
					// The commit runs only if all four deletes succeed. An exception in any of
					// them rolls back every one.
					tran.Commit();
				}
				catch(Exception ex)
				{
					Trace.WriteLine(ex,"Exception in GroupManagementWindow.DeleteGroup()");
					if(tran != null)
						tran.Rollback();
					MessageBox.Show(this,"An error occured while saving to the database.  Save aborted.  Info: \n\n" + ex.ToString(),
						"Error",
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
				finally
				{
					if(conn != null)
						conn.Close();
				}			
			}
		}

		/// <summary>
		/// Refreshes the list of current groups
		/// </summary>
		public void RefreshList()
		{
			ShowGroups(GetGroups());
		}

		/// <summary>
		/// Determines if the selected item can be Deleted or Edited
		/// </summary>
		/// <param name="sender">Object sending the event</param>
		/// <param name="e">Information about the event</param>
		private void groupListView_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Edit and Delete are enabled only while a row is selected.
			if(groupListView.SelectedItems.Count > 0)
			{
				btnDelete.Enabled = true;
				editButton.Enabled = true;
			}
			else
			{
				btnDelete.Enabled = false;
				editButton.Enabled = false;
			}
		}
	}
}
