/*
 * Shows a fixed-size, centred dialog with the program name, a one-line description and an OK
 * button. OK is both the accept and the cancel button, so Enter, Esc or a click all close it with
 * DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// About box of Help > About.
	/// </summary>
	public class AboutUsWindow : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Button btnOK;

		public AboutUsWindow()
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
			this.lblName = new System.Windows.Forms.Label();
			this.lblInfo = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblName
			// 
			this.lblName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblName.Location = new System.Drawing.Point(16, 16);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(264, 24);
			this.lblName.TabIndex = 0;
			this.lblName.Text = "XMAS";
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(16, 48);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(264, 32);
			this.lblInfo.TabIndex = 1;
			this.lblInfo.Text = "Clips, essays and discussions on DVD, image and text resources.";
			// 
			// btnOK
			// 
			this.btnOK.BackColor = System.Drawing.Color.Gainsboro;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(205, 88);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Text = "OK";
			// 
			// AboutUsWindow
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(296, 124);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.lblName);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutUsWindow";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "About XMAS";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
