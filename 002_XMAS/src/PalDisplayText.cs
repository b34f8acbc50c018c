using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// MDI viewer of a text resource: its title above its text. Ctrl+F or the Find button opens
	/// the shared FindDialog, which searches this text through search.
	/// </summary>
	public class PalDisplayText : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Button btnFind;
		private System.Windows.Forms.RichTextBox rtbText;
		/// <summary>
		/// The find dialog this viewer opened, closed with the viewer so that it never searches a
		/// closed one.
		/// </summary>
		private FindDialog findDialog;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PalDisplayText()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.BackColor = XMASColorScheme.MDIWindow;
			XMASColorScheme.btnStyle(btnFind);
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnFind = new System.Windows.Forms.Button();
			this.lblTitle = new System.Windows.Forms.Label();
			this.rtbText = new System.Windows.Forms.RichTextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnFind);
			this.panel1.Controls.Add(this.lblTitle);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(592, 40);
			this.panel1.TabIndex = 0;
			// 
			// btnFind
			// 
			this.btnFind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnFind.Location = new System.Drawing.Point(504, 8);
			this.btnFind.Name = "btnFind";
			this.btnFind.Size = new System.Drawing.Size(80, 24);
			this.btnFind.TabIndex = 1;
			this.btnFind.Text = "Find";
			this.btnFind.Click += new System.EventHandler(this.btnFind_Click);
			// 
			// lblTitle
			// 
			this.lblTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblTitle.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitle.Location = new System.Drawing.Point(8, 8);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(488, 24);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtbText
			// 
			this.rtbText.BackColor = System.Drawing.SystemColors.Window;
			this.rtbText.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbText.HideSelection = false;
			this.rtbText.Location = new System.Drawing.Point(0, 40);
			this.rtbText.Name = "rtbText";
			this.rtbText.ReadOnly = true;
			this.rtbText.Size = new System.Drawing.Size(592, 406);
			this.rtbText.TabIndex = 2;
			this.rtbText.Text = "";
			// 
			// PalDisplayText
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 446);
			this.Controls.Add(this.rtbText);
			this.Controls.Add(this.panel1);
			this.KeyPreview = true;
			this.Name = "PalDisplayText";
			this.Text = "Text Viewer";
			this.Closed += new System.EventHandler(this.PalDisplayText_Closed);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PalDisplayText_KeyDown);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the resource's title and text. res must be a text resource.
		/// </summary>
		public void LoadData(Resource res)
		{
			ResourceText rt = new ResourceText(res);
			this.Text = rt.Title;
			lblTitle.Text = rt.Title;
			rtbText.Text = rt.Text;
			rtbText.Select(0, 0);
			if (findDialog != null && !findDialog.IsDisposed)
				findDialog.setFindIndex(0);
		}

		/// <summary>
		/// A text clip shows its whole resource.
		/// </summary>
		public void LoadData(Clip clip)
		{
			LoadData(clip.ParentResource);
		}

		/// <summary>
		/// Finds str in the text from start, to end when end is past start and else to the end of
		/// the text, and selects it. Returns the index of the match, or -1 when there is none.
		/// </summary>
		public int search(string str, int start, int end, RichTextBoxFinds options)
		{
			int index = -1;
			if (start < rtbText.TextLength)
			{
				if (end > start)
					index = rtbText.Find(str, start, end, options);
				else
					index = rtbText.Find(str, start, options);
			}
			if (index >= 0)
			{
				rtbText.Select(index, str.Length);
				rtbText.ScrollToCaret();
			}
			return index;
		}

		/// <summary>
		/// Opens the find dialog on this text, searching from the caret.
		/// </summary>
		private void showFind()
		{
			findDialog = FindDialog.GetDefaultFindDialog();
			findDialog.setText(this);
			findDialog.setFindIndex(rtbText.SelectionStart + rtbText.SelectionLength);
			findDialog.Show();
			findDialog.Activate();
		}

		private void btnFind_Click(object sender, System.EventArgs e)
		{
			showFind();
		}

		private void PalDisplayText_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == (Keys.Control | Keys.F))
			{
				showFind();
				e.Handled = true;
			}
		}

		private void PalDisplayText_Closed(object sender, System.EventArgs e)
		{
			if (findDialog != null && !findDialog.IsDisposed)
				findDialog.Close();
		}
	}
}
