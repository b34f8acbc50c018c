/*
 * Shows a modal forum picker whose rows come from one parameterised query over the current user's
 * group links, and hands the chosen forum's numeric id to the rest of the program.
 * DiscussionSelect_Load fills the list, and SelectedDiscussion is the one place that turns the
 * selection back into an id, with -1 meaning nothing was chosen. Open, a double-click on a row or
 * Enter all run btnOpen_Click, which loads the forum and closes the dialog with OK. Cancel or
 * Escape closes it with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;

namespace XMAS
{
	/// <summary>
	/// Lists the forums linked to the current user's groups. Open loads the chosen forum into
	/// the discussion window; New and Edit open AddDiscussion, which refreshes this list.
	/// </summary>
	public class DiscussionSelect : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView lvwDiscussions;
		private System.Windows.Forms.ColumnHeader titleHeader;
		private System.Windows.Forms.ColumnHeader commentHeader;
		private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnNew;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnCancel;

		public DiscussionSelect()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lvwDiscussions = new System.Windows.Forms.ListView();
			this.titleHeader = new System.Windows.Forms.ColumnHeader();
			this.commentHeader = new System.Windows.Forms.ColumnHeader();
			this.btnOpen = new System.Windows.Forms.Button();
			this.btnNew = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lvwDiscussions
			// 
			this.lvwDiscussions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							 this.titleHeader,
																							 this.commentHeader});
			this.lvwDiscussions.FullRowSelect = true;
			this.lvwDiscussions.HideSelection = false;
			this.lvwDiscussions.Location = new System.Drawing.Point(8, 8);
			this.lvwDiscussions.MultiSelect = false;
			this.lvwDiscussions.Name = "lvwDiscussions";
			this.lvwDiscussions.Size = new System.Drawing.Size(384, 216);
			this.lvwDiscussions.TabIndex = 0;
			this.lvwDiscussions.View = System.Windows.Forms.View.Details;
			this.lvwDiscussions.DoubleClick += new System.EventHandler(this.btnOpen_Click);
			// 
			// titleHeader
			// 
			this.titleHeader.Text = "Forum";
			this.titleHeader.Width = 160;
			// 
			// commentHeader
			// 
			this.commentHeader.Text = "Description";
			this.commentHeader.Width = 220;
			// 
			// btnOpen
			// 
			this.btnOpen.BackColor = System.Drawing.Color.Gainsboro;
			this.btnOpen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOpen.Location = new System.Drawing.Point(8, 236);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.TabIndex = 1;
			this.btnOpen.Text = "Open";
			this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
			// 
			// btnNew
			// 
			this.btnNew.BackColor = System.Drawing.Color.Gainsboro;
			this.btnNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNew.Location = new System.Drawing.Point(96, 236);
			this.btnNew.Name = "btnNew";
			this.btnNew.TabIndex = 2;
			this.btnNew.Text = "New...";
			this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
			// 
			// btnEdit
			// 
			this.btnEdit.BackColor = System.Drawing.Color.Gainsboro;
			this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnEdit.Location = new System.Drawing.Point(184, 236);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.TabIndex = 3;
			this.btnEdit.Text = "Edit...";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Gainsboro;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(317, 236);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// DiscussionSelect
			// 
			this.AcceptButton = this.btnOpen;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 270);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnEdit);
			this.Controls.Add(this.btnNew);
			this.Controls.Add(this.btnOpen);
			this.Controls.Add(this.lvwDiscussions);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DiscussionSelect";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select Forum";
			this.Load += new System.EventHandler(this.DiscussionSelect_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// (Re)lists the forums of the current user's groups; each item's Tag is its DiscussionID.
		/// AddDiscussion calls this after saving.
		/// </summary>
		public void DiscussionSelect_Load(object sender, System.EventArgs e)
		{
			// Clearing first makes a later reload replace the rows instead of adding a second copy
			// of them.
			lvwDiscussions.Items.Clear();
			AppSettingsReader settingsReader = new AppSettingsReader();
			// The connection is built outside the try but opened inside it, so the finally block
			// always has a connection to close.
			SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn", typeof(string)));
			// DISTINCT is needed because the joins produce one row per shared group: a user in
			// groups A and B, both linked to forum 7, would otherwise see forum 7 twice.
			string sql = "SELECT DISTINCT Discussions.DiscussionID, Discussions.Title, Discussions.Comment FROM Discussions " +
				"INNER JOIN UserGroups_Discussions ON Discussions.DiscussionID = UserGroups_Discussions.DiscussionID " +
				"INNER JOIN UserGroups_Users ON UserGroups_Discussions.UserGroupID = UserGroups_Users.UserGroupID " +
				"WHERE (UserGroups_Users.UserID = @userid) ORDER BY Discussions.Title";
			SqlCommand dbCommand = new SqlCommand(sql, db);
			// The user's ID is bound as a parameter, so the SQL text itself never changes.
			dbCommand.Parameters.Add("@userid", UserInfo.getCurrentUser().ID);
			try
			{
				db.Open();
				SqlDataReader dr = dbCommand.ExecuteReader();
				while (dr.Read())
				{
					ListViewItem item = new ListViewItem(dr["Title"].ToString());
					item.SubItems.Add(dr["Comment"].ToString());
					// The Tag holds a boxed int, which SelectedDiscussion unboxes with a plain
					// cast; any other numeric type stored here would make that cast throw.
					item.Tag = Convert.ToInt32(dr["DiscussionID"]);
					lvwDiscussions.Items.Add(item);
				}
			}
			catch (SqlException ex)
			{
				Trace.WriteLine(ex, "EXCEPTION");
				// Rows read before the error stay in the list.
				MessageBox.Show(this, "An error occured while reading the forums from the database.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				db.Close();
			}
		}

		/// <summary>
		/// DiscussionID of the selected forum, or -1 after telling the user to select one
		/// </summary>
		private int SelectedDiscussion()
		{
			// MultiSelect is off, so there is at most one selected item, and index 0 is that item.
			if (lvwDiscussions.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "No forum selected.  Please select a forum from the list and try again.", "No forum selected", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Callers compare the result with -1 and stop, so the warning is the only feedback
				// the user gets.
				return -1;
			}
			return (int)lvwDiscussions.SelectedItems[0].Tag;
		}

		private void btnOpen_Click(object sender, System.EventArgs e)
		{
			// This handler also runs on a double-click in the list and on Enter, since Open is the
			// AcceptButton.
			int id = SelectedDiscussion();
			if (id == -1)
				return;
			// Not this.Owner: Mono makes the owner of a dialog shown by an MDI child the MDI parent.
			FileUtility.Discussion.LoadDiscussions(id);
			// Setting DialogResult closes the modal dialog, with OK as its result.
			this.DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// AddDiscussion is modal too: Mono gives no input to a modeless form while this dialog
		/// is modal. It refreshes this list itself after saving.
		/// </summary>
		private void btnNew_Click(object sender, System.EventArgs e)
		{
			AddDiscussion dlg = new AddDiscussion();
			// SelectWindow must be set before ShowDialog so that AddDiscussion has this list to
			// reload.
			dlg.SelectWindow = this;
			dlg.ShowDialog(this);
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			int id = SelectedDiscussion();
			if (id == -1)
				return;
			// The id constructor opens AddDiscussion on the existing forum rather than on a blank
			// one.
			AddDiscussion dlg = new AddDiscussion(id);
			dlg.SelectWindow = this;
			dlg.ShowDialog(this);
		}
	}
}
