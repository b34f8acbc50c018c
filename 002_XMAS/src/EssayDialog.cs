/*
 * Asks for a title for a new essay and closes with OK only once an essay row exists under that
 * title. A title passes when it is non-empty after trimming and EssayExists reports no essay of
 * that name. Every failure shows a message and leaves the dialog open, so the Essay property is
 * null whenever the result is Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// Save As for a new essay: asks for a title, creates the essay through
	/// FileUtility.CreateEssay and hands it back in Essay.
	/// </summary>
	public class EssayDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label titleLabel;
		private System.Windows.Forms.TextBox titleBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private Essay essay = null;

		public EssayDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The essay created, or null until OK succeeds.
		/// </summary>
		public Essay Essay
		{
			get { return essay; }
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.titleLabel = new System.Windows.Forms.Label();
			this.titleBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.Location = new System.Drawing.Point(8, 12);
			this.titleLabel.Name = "titleLabel";
			this.titleLabel.Size = new System.Drawing.Size(64, 16);
			this.titleLabel.TabIndex = 0;
			this.titleLabel.Text = "Essay title:";
			// 
			// titleBox
			// 
			this.titleBox.Location = new System.Drawing.Point(76, 10);
			this.titleBox.MaxLength = 50;
			this.titleBox.Name = "titleBox";
			this.titleBox.Size = new System.Drawing.Size(204, 20);
			this.titleBox.TabIndex = 1;
			this.titleBox.Text = "";
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(124, 44);
			this.okButton.Name = "okButton";
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(204, 44);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			// 
			// EssayDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(290, 78);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.titleBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EssayDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Save Essay As";
			this.ResumeLayout(false);

		}
		#endregion

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Trimming makes a title of only spaces count as empty, and " Notes " is checked and
			// stored as "Notes".
			string title = titleBox.Text.Trim();
			if (title.Length == 0)
			{
				MessageBox.Show(this, "Please enter a title for the essay.", "Save Essay As",
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				titleBox.Focus();
				return;
			}
			// The duplicate check runs before the row is created, so this dialog never inserts a
			// second essay with the same title.
			if (FileUtility.EssayExists(title))
			{
				MessageBox.Show(this, String.Format("You already have an essay titled \"{0}\".", title),
					"Save Essay As", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				titleBox.Focus();
				titleBox.SelectAll();
				return;
			}
			// The caller stores the editor's text right after this.
			essay = FileUtility.CreateEssay(title, "");
			// A null essay means the insert failed; the dialog stays open so the user can try
			// again or cancel.
			if (essay == null)
			{
				MessageBox.Show(this, "The essay could not be saved to the database.", "Save Essay As",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// This is the only path to OK, so a caller that gets OK can rely on Essay being
			// non-null.
			DialogResult = DialogResult.OK;
		}
	}
}
