/*
 * Shows a modal login and closes with OK only after a user is verified. On success it stores that
 * user in the UserInfo singleton before closing, so code that runs after ShowDialog returns OK can
 * read the current user. A wrong or empty entry, or a database error, shows a message and returns
 * without changing the current user. The Cancel button or Escape closes the form with Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace XMAS
{
	/// <summary>
	/// Asks for user name and password. OK closes it only when User.Verify finds the user, who is
	/// then the current user; Cancel ends the program.
	/// </summary>
	public class LoginForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblUserName;
		private System.Windows.Forms.TextBox tbxUserName;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.TextBox tbxPassword;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public LoginForm()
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
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblUserName
			// 
			this.lblUserName.Location = new System.Drawing.Point(16, 16);
			this.lblUserName.Name = "lblUserName";
			this.lblUserName.Size = new System.Drawing.Size(72, 20);
			this.lblUserName.TabIndex = 0;
			this.lblUserName.Text = "User name:";
			this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbxUserName
			// 
			this.tbxUserName.Location = new System.Drawing.Point(96, 16);
			this.tbxUserName.Name = "tbxUserName";
			this.tbxUserName.Size = new System.Drawing.Size(168, 20);
			this.tbxUserName.TabIndex = 1;
			this.tbxUserName.Text = "";
			// 
			// lblPassword
			// 
			this.lblPassword.Location = new System.Drawing.Point(16, 48);
			this.lblPassword.Name = "lblPassword";
			this.lblPassword.Size = new System.Drawing.Size(72, 20);
			this.lblPassword.TabIndex = 2;
			this.lblPassword.Text = "Password:";
			this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// tbxPassword
			// 
			this.tbxPassword.Location = new System.Drawing.Point(96, 48);
			this.tbxPassword.Name = "tbxPassword";
			this.tbxPassword.PasswordChar = '*';
			this.tbxPassword.Size = new System.Drawing.Size(168, 20);
			this.tbxPassword.TabIndex = 3;
			this.tbxPassword.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.Gainsboro;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(108, 84);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Gainsboro;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(189, 84);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			// 
			// LoginForm
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(280, 120);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.tbxPassword);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.tbxUserName);
			this.Controls.Add(this.lblUserName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "LoginForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "XMAS Login";
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// An empty field is refused like a wrong password. A database error is shown, and the
		/// form stays open in both cases.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			User user = null;
			try
			{
				// When either field is empty, Verify is not called at all, so no database round
				// trip is made.
				if (tbxUserName.Text != "" && tbxPassword.Text != "")
					user = User.Verify(tbxUserName.Text, tbxPassword.Text);
			}
			catch (Exception ex)
			{
				// Every exception type is caught, not only SQL ones; it is traced and its message
				// shown, and the typed fields are kept.
				Trace.WriteLine(ex, "EXCEPTION");
				MessageBox.Show(this, "An error occured while connecting to the database.\n\nDetails: " + ex.Message,
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			if (user == null)
			{
				MessageBox.Show(this, "Wrong user name or password.", "Login", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Only the password is cleared, so the user name stays for the next try.
				tbxPassword.Text = "";
				tbxPassword.Focus();
				return;
			}

			// The current user must be set before DialogResult closes the form, because the caller
			// reads it right after ShowDialog returns.
			UserInfo.getInstance().CurrentUser = user;
			// Setting DialogResult closes the dialog; ShowDialog in Main returns OK.
			this.DialogResult = DialogResult.OK;
		}
	}
}
