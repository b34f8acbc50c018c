/*
 * Edits one user record through a modal dialog backed by SQL Server, using the connection string
 * in the dbConn app setting. On load it fills the checked list with one Group per UserGroups row
 * and, when user is set, copies that user's fields and group memberships into the controls. OK
 * checks the name, then writes the Users row, a UserHomePages row for a new user, and the
 * UserGroups_Users links in one transaction. Each handler opens and closes its own connection.
 * DialogResult is set only after a commit, so any failure leaves the dialog open.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;

namespace XMAS
{
	/// <summary>
	/// Takes a user's details and groups. With user null (Add...) OK inserts a new user;
	/// UpdateUser sets user and OK saves that user's row and groups.
	/// </summary>
	public class AddEditUser : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox tbxUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbxPassword;
		private System.Windows.Forms.Label lblFirstName;
		private System.Windows.Forms.TextBox tbxFirstName;
		private System.Windows.Forms.Label lblMiddleName;
		private System.Windows.Forms.TextBox tbxMiddleName;
		private System.Windows.Forms.Label lblLastName;
		private System.Windows.Forms.TextBox tbxLastName;
		private System.Windows.Forms.Label lblEmail;
		private System.Windows.Forms.TextBox tbxEmail;
		private System.Windows.Forms.CheckBox chbAdmin;
		private System.Windows.Forms.CheckBox chbEditor;
		private System.Windows.Forms.Label lblGroups;
		private System.Windows.Forms.CheckedListBox clbGroups;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// null adds a new user; otherwise the user being edited
		/// </summary>
		protected User user = null;

		public AddEditUser()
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
			this.lblUserName = new System.Windows.Forms.Label();
			this.tbxUserName = new System.Windows.Forms.TextBox();
			this.lblPassword = new System.Windows.Forms.Label();
			this.tbxPassword = new System.Windows.Forms.TextBox();
			this.lblFirstName = new System.Windows.Forms.Label();
			this.tbxFirstName = new System.Windows.Forms.TextBox();
			this.lblMiddleName = new System.Windows.Forms.Label();
			this.tbxMiddleName = new System.Windows.Forms.TextBox();
			this.lblLastName = new System.Windows.Forms.Label();
			this.tbxLastName = new System.Windows.Forms.TextBox();
			this.lblEmail = new System.Windows.Forms.Label();
			this.tbxEmail = new System.Windows.Forms.TextBox();
			this.chbAdmin = new System.Windows.Forms.CheckBox();
			this.chbEditor = new System.Windows.Forms.CheckBox();
			this.lblGroups = new System.Windows.Forms.Label();
			this.clbGroups = new System.Windows.Forms.CheckedListBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 16);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(88, 20);
			this.lblUserName.TabIndex = 0;
			this.lblUserName.Text = "User name:";
			this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbxUserName
			// 
			this.tbxUserName.Location = new System.Drawing.Point(112, 16);
			this.tbxUserName.MaxLength = 50;
			this.tbxUserName.Name = "tbxUserName";
			this.tbxUserName.Size = new System.Drawing.Size(200, 20);
			this.tbxUserName.TabIndex = 1;
			this.tbxUserName.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 44);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(88, 20);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Password:";
			this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbxPassword
			// 
			this.tbxPassword.Location = new System.Drawing.Point(112, 44);
			this.tbxPassword.MaxLength = 50;
			this.tbxPassword.Name = "tbxPassword";
			this.tbxPassword.PasswordChar = '*';
			this.tbxPassword.Size = new System.Drawing.Size(200, 20);
			this.tbxPassword.TabIndex = 3;
			this.tbxPassword.Text = "";
			// 
			// lblFirstName
			// 
			this.lblFirstName.Location = new System.Drawing.Point(16, 72);
			this.lblFirstName.Name = "lblFirstName";
			this.lblFirstName.Size = new System.Drawing.Size(88, 20);
			this.lblFirstName.TabIndex = 4;
			this.lblFirstName.Text = "First name:";
			this.lblFirstName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbxFirstName
			// 
			this.tbxFirstName.Location = new System.Drawing.Point(112, 72);
			this.tbxFirstName.MaxLength = 50;
			this.tbxFirstName.Name = "tbxFirstName";
			this.tbxFirstName.Size = new System.Drawing.Size(200, 20);
			this.tbxFirstName.TabIndex = 5;
			this.tbxFirstName.Text = "";
			// 
			// lblMiddleName
			// 
			this.lblMiddleName.Location = new System.Drawing.Point(16, 100);
			this.lblMiddleName.Name = "lblMiddleName";
			this.lblMiddleName.Size = new System.Drawing.Size(88, 20);
			this.lblMiddleName.TabIndex = 6;
			this.lblMiddleName.Text = "Middle name:";
			this.lblMiddleName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbxMiddleName
			// 
			this.tbxMiddleName.Location = new System.Drawing.Point(112, 100);
			this.tbxMiddleName.MaxLength = 50;
			this.tbxMiddleName.Name = "tbxMiddleName";
			this.tbxMiddleName.Size = new System.Drawing.Size(200, 20);
			this.tbxMiddleName.TabIndex = 7;
			this.tbxMiddleName.Text = "";
			// 
			// lblLastName
			// 
			this.lblLastName.Location = new System.Drawing.Point(16, 128);
			this.lblLastName.Name = "lblLastName";
			this.lblLastName.Size = new System.Drawing.Size(88, 20);
			this.lblLastName.TabIndex = 8;
			this.lblLastName.Text = "Last name:";
			this.lblLastName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbxLastName
			// 
			this.tbxLastName.Location = new System.Drawing.Point(112, 128);
			this.tbxLastName.MaxLength = 50;
			this.tbxLastName.Name = "tbxLastName";
			this.tbxLastName.Size = new System.Drawing.Size(200, 20);
			this.tbxLastName.TabIndex = 9;
			this.tbxLastName.Text = "";
			// 
			// lblEmail
			// 
			this.lblEmail.Location = new System.Drawing.Point(16, 156);
			this.lblEmail.Name = "lblEmail";
			this.lblEmail.Size = new System.Drawing.Size(88, 20);
			this.lblEmail.TabIndex = 10;
			this.lblEmail.Text = "E-mail:";
			this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbxEmail
			// 
			this.tbxEmail.Location = new System.Drawing.Point(112, 156);
			this.tbxEmail.MaxLength = 100;
			this.tbxEmail.Name = "tbxEmail";
			this.tbxEmail.Size = new System.Drawing.Size(200, 20);
			this.tbxEmail.TabIndex = 11;
			this.tbxEmail.Text = "";
			// 
			// chbAdmin
			// 
			this.chbAdmin.Location = new System.Drawing.Point(112, 184);
			this.chbAdmin.Name = "chbAdmin";
			this.chbAdmin.Size = new System.Drawing.Size(88, 20);
			this.chbAdmin.TabIndex = 12;
			this.chbAdmin.Text = "Admin";
			// 
			// chbEditor
			// 
			this.chbEditor.Location = new System.Drawing.Point(208, 184);
			this.chbEditor.Name = "chbEditor";
			this.chbEditor.Size = new System.Drawing.Size(88, 20);
			this.chbEditor.TabIndex = 13;
			this.chbEditor.Text = "Editor";
			// 
			// lblGroups
			// 
			this.lblGroups.Location = new System.Drawing.Point(16, 212);
			this.lblGroups.Name = "lblGroups";
			this.lblGroups.Size = new System.Drawing.Size(88, 20);
			this.lblGroups.TabIndex = 14;
			this.lblGroups.Text = "Groups:";
			this.lblGroups.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// clbGroups
			// 
			this.clbGroups.CheckOnClick = true;
			this.clbGroups.Location = new System.Drawing.Point(112, 212);
			this.clbGroups.Name = "clbGroups";
			this.clbGroups.Size = new System.Drawing.Size(200, 94);
			this.clbGroups.TabIndex = 15;
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.Gainsboro;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(156, 320);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 16;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Gainsboro;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(237, 320);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 17;
			this.btnCancel.Text = "Cancel";
			// 
			// AddEditUser
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(328, 356);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.clbGroups);
			this.Controls.Add(this.lblGroups);
			this.Controls.Add(this.chbEditor);
			this.Controls.Add(this.chbAdmin);
			this.Controls.Add(this.tbxEmail);
			this.Controls.Add(this.lblEmail);
			this.Controls.Add(this.tbxLastName);
			this.Controls.Add(this.lblLastName);
			this.Controls.Add(this.tbxMiddleName);
			this.Controls.Add(this.lblMiddleName);
			this.Controls.Add(this.tbxFirstName);
			this.Controls.Add(this.lblFirstName);
			this.Controls.Add(this.tbxPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.tbxUserName);
			this.Controls.Add(this.lblUserName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddEditUser";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add User";
			this.Load += new System.EventHandler(this.AddEditUser_Load);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Lists every group; when editing, fills in the user's fields and ticks the user's groups.
		/// The password is not shown: it stays unchanged unless a new one is typed.
		/// </summary>
		private void AddEditUser_Load(object sender, System.EventArgs e)
		{
			AppSettingsReader settingsReader = new AppSettingsReader();
			SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn", typeof(string)));
			// The list holds Group objects rather than strings, so btnOK_Click can cast its
			// checked items back to Group to get their IDs.
			SqlCommand dbCommand = new SqlCommand("Select * FROM UserGroups ORDER BY Name", db);
			try
			{
				db.Open();
				SqlDataReader dr = dbCommand.ExecuteReader();
				while (dr.Read())
					clbGroups.Items.Add(new Group(Convert.ToInt32(dr["UserGroupID"]), dr["Name"].ToString(), dr["Description"].ToString()));
				dr.Close();

				// Groups are loaded before this block so the ticking loop below has items to match
				// against.
				if (user != null)
				{
					tbxUserName.Text = user.Username;
					tbxFirstName.Text = user.FirstName;
					tbxMiddleName.Text = user.MiddleName;
					tbxLastName.Text = user.LastName;
					tbxEmail.Text = user.Email;
					chbAdmin.Checked = user.isAdmin;
					chbEditor.Checked = user.isEditor;
					// Item i is ticked exactly when its ID is in user.Groups; e.g. with groups 3,
					// 5 and 7 listed and user.Groups holding 5, only the second item is ticked.
					for (int i = 0; i < clbGroups.Items.Count; i++)
						clbGroups.SetItemChecked(i, user.Groups.Contains(((Group)clbGroups.Items[i]).ID));
				}
			}
			catch (Exception ex)
			{
				// On a read error the dialog stays open with whatever groups were loaded before
				// the failure.
				Trace.WriteLine(ex, "EXCEPTION");
				MessageBox.Show(this, "An error occured while reading from the database.\n\nDetails: " + ex.Message,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				db.Close();
			}
		}

		/// <summary>
		/// Refuses an empty or taken user name. Saves the Users row and the group links in one
		/// transaction (a new user also gets its UserHomePages row, with no page: the readers then
		/// use their default), then closes with OK.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Trim only decides whether the name is blank; the untrimmed text is what gets checked
			// and saved.
			if (tbxUserName.Text.Trim() == "")
			{
				MessageBox.Show(this, "Please enter a user name.", "User", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// For an edit, the user's own row is excluded from the name check, so keeping the same
			// name does not count as taken. A new user passes 0.
			int userID = (user == null) ? 0 : user.ID;
			AppSettingsReader settingsReader = new AppSettingsReader();
			SqlConnection db = new SqlConnection((string)settingsReader.GetValue("dbConn", typeof(string)));
			SqlCommand dbCommand = new SqlCommand("SELECT COUNT(*) FROM Users WHERE (UserName = @uname) AND (UserID <> @userid)", db);
			dbCommand.Parameters.Add("@uname", tbxUserName.Text);
			dbCommand.Parameters.Add("@userid", userID);
			// Stays null until BeginTransaction, so the catch rolls back only once a transaction
			// exists. The name check runs before it, outside the transaction.
			SqlTransaction transaction = null;
			try
			{
				db.Open();
				if (Convert.ToInt32(dbCommand.ExecuteScalar()) > 0)
				{
					MessageBox.Show(this, "The user name '" + tbxUserName.Text + "' is taken. Please choose another.", "User", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Returning here still runs the finally block, which closes the connection.
					// DialogResult is left unset, so the dialog stays open.
					return;
				}

				transaction = db.BeginTransaction();
				// One command object is reused for every statement, so it must carry the
				// transaction on each one.
				dbCommand.Transaction = transaction;
				// The insert is followed by SELECT @@IDENTITY in the same batch, so ExecuteScalar
				// below returns the new UserID.
				if (user == null)
					dbCommand.CommandText = "INSERT INTO Users (UserName, Password, FirstName, MiddleName, LastName, Email, isAdmin, isEditor, IsDeleted) " +
						"VALUES (@uname, @pword, @first, @middle, @last, @email, @admin, @editor, @deleted) " +
						"SELECT @@IDENTITY AS 'Identity'";
				else
					dbCommand.CommandText = "UPDATE Users SET UserName = @uname, FirstName = @first, MiddleName = @middle, LastName = @last, " +
						"Email = @email, isAdmin = @admin, isEditor = @editor" + (tbxPassword.Text != "" ? ", Password = @pword" : "") +
						" WHERE UserID = @userid";
				// Added in both cases. The update text refers to @pword only when a password was
				// typed, so an empty box keeps the stored password.
				dbCommand.Parameters.Add("@pword", tbxPassword.Text);
				dbCommand.Parameters.Add("@first", tbxFirstName.Text);
				dbCommand.Parameters.Add("@middle", tbxMiddleName.Text);
				dbCommand.Parameters.Add("@last", tbxLastName.Text);
				dbCommand.Parameters.Add("@email", tbxEmail.Text);
				dbCommand.Parameters.Add("@admin", chbAdmin.Checked);
				dbCommand.Parameters.Add("@editor", chbEditor.Checked);
				// Only the insert text refers to @deleted, so a new user starts not deleted and an
				// edit leaves the flag as it was.
				dbCommand.Parameters.Add("@deleted", false);
				if (user == null)
				{
					userID = Convert.ToInt32(dbCommand.ExecuteScalar());
					dbCommand.CommandText = "INSERT INTO UserHomePages (UserID, HomePage) VALUES (@userid, @homepage)";
					// Each statement's parameters are cleared and rebound, so every statement
					// carries only the parameters it names.
					dbCommand.Parameters.Clear();
					dbCommand.Parameters.Add("@userid", userID);
					dbCommand.Parameters.Add("@homepage", DBNull.Value);
					dbCommand.ExecuteNonQuery();
				}
				else
				{
					dbCommand.ExecuteNonQuery();
					// The old links are deleted and then re-inserted from the ticks. For example,
					// a user in groups 3 and 5 who now has 5 and 7 ticked loses both links and
					// gains 5 and 7.
					dbCommand.CommandText = "DELETE FROM UserGroups_Users WHERE UserID = @userid";
					dbCommand.Parameters.Clear();
					dbCommand.Parameters.Add("@userid", userID);
					dbCommand.ExecuteNonQuery();
				}

				dbCommand.CommandText = "INSERT INTO UserGroups_Users (UserID, UserGroupID) VALUES (@userid, @groupid)";
				// With nothing ticked, no links are inserted and the user ends up in no group.
				foreach (Group g in clbGroups.CheckedItems)
				{
					dbCommand.Parameters.Clear();
					dbCommand.Parameters.Add("@userid", userID);
					dbCommand.Parameters.Add("@groupid", g.ID);
					dbCommand.ExecuteNonQuery();
				}
				// Commit comes only after every statement has succeeded. Any exception before it
				// undoes them all, including a newly inserted Users row.
				transaction.Commit();
			}
			catch (Exception ex)
			{
				Trace.WriteLine(ex, "EXCEPTION");
				if (transaction != null)
					transaction.Rollback();
				MessageBox.Show(this, "An error occured while saving to the database.  Save aborted.\n\nDetails: " + ex.Message,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Skips the DialogResult assignment, so the dialog stays open for another try.
				return;
			}
			finally
			{
				db.Close();
			}

			// Reached only after a commit. Setting DialogResult closes the modal dialog and
			// reports OK to the caller.
			this.DialogResult = DialogResult.OK;
		}
	}
}
