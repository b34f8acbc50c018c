/*
 * A reusable search box that runs searches over a PalDisplayText set through setText. The text
 * must be set before Find Next is clicked, since the click handler calls its search method.
 * findIndex records where the next search starts: it moves past each match and goes back to zero
 * when the query changes. The Match Case and Match Word boxes map to RichTextBoxFinds flags.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// Summary description for FindDialog.
	/// </summary>
	public class FindDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.Button bttnFindNext;
		private System.Windows.Forms.Button bttnClose;
		private System.Windows.Forms.CheckBox ckbxMatchCase;
		private System.Windows.Forms.CheckBox ckbxMatchWord;

		private PalDisplayText	text;
		/// <summary>
		/// Character position where the next search begins. It is advanced past each match, reset
		/// to 0 when the query text changes, and can be set from outside through setFindIndex.
		/// </summary>
		private int	findIndex;

		/// <summary>
		/// Shared instance handed out by GetDefaultFindDialog.
		/// </summary>
		private static FindDialog fdialog;
		public void setFindIndex(int findIndex) { this.findIndex = findIndex;  }
		public void setText(PalDisplayText text) { this.text = text; }
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Private so that callers obtain the dialog only through GetDefaultFindDialog.
		/// </summary>
		private FindDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
			this.label1 = new System.Windows.Forms.Label();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.bttnFindNext = new System.Windows.Forms.Button();
			this.bttnClose = new System.Windows.Forms.Button();
			this.ckbxMatchCase = new System.Windows.Forms.CheckBox();
			this.ckbxMatchWord = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.TabIndex = 0;
			this.label1.Text = "Find what:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// comboBox1
			// 
			this.comboBox1.Location = new System.Drawing.Point(128, 16);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(264, 21);
			this.comboBox1.TabIndex = 1;
			this.comboBox1.TextChanged += new System.EventHandler(this.comboBox1_TextChanged);
			// 
			// bttnFindNext
			// 
			this.bttnFindNext.Location = new System.Drawing.Point(416, 8);
			this.bttnFindNext.Name = "bttnFindNext";
			this.bttnFindNext.Size = new System.Drawing.Size(88, 32);
			this.bttnFindNext.TabIndex = 2;
			this.bttnFindNext.Text = "Find Next";
			this.bttnFindNext.Click += new System.EventHandler(this.bttnFindNext_Click);
			// 
			// bttnClose
			// 
			this.bttnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bttnClose.Location = new System.Drawing.Point(416, 64);
			this.bttnClose.Name = "bttnClose";
			this.bttnClose.Size = new System.Drawing.Size(88, 24);
			this.bttnClose.TabIndex = 3;
			this.bttnClose.Text = "Close";
			this.bttnClose.Click += new System.EventHandler(this.bttnClose_Click);
			// 
			// ckbxMatchCase
			// 
			this.ckbxMatchCase.Location = new System.Drawing.Point(8, 72);
			this.ckbxMatchCase.Name = "ckbxMatchCase";
			this.ckbxMatchCase.Size = new System.Drawing.Size(112, 16);
			this.ckbxMatchCase.TabIndex = 4;
			this.ckbxMatchCase.Text = "Match Case";
			// 
			// ckbxMatchWord
			// 
			this.ckbxMatchWord.Location = new System.Drawing.Point(144, 72);
			this.ckbxMatchWord.Name = "ckbxMatchWord";
			this.ckbxMatchWord.Size = new System.Drawing.Size(112, 16);
			this.ckbxMatchWord.TabIndex = 5;
			this.ckbxMatchWord.Text = "Match Word";
			// 
			// FindDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.bttnClose;
			this.ClientSize = new System.Drawing.Size(520, 102);
			this.Controls.Add(this.ckbxMatchWord);
			this.Controls.Add(this.ckbxMatchCase);
			this.Controls.Add(this.bttnClose);
			this.Controls.Add(this.bttnFindNext);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "FindDialog";
			this.Text = "Find Dialog";
			this.TopMost = true;
			this.Activated += new System.EventHandler(this.FindDialog_Activated);
			this.Deactivate += new System.EventHandler(this.FindDialog_Deactivate);
			this.ResumeLayout(false);
		}
		#endregion

		private void FindDialog_Activated(object sender, System.EventArgs e)
		{
			this.Opacity = 1;
		}

		private void FindDialog_Deactivate(object sender, System.EventArgs e)
		{
			this.Opacity = 0.8;
		}

		/// <summary>
		/// A new dialog is built only when none exists or the last one was disposed by closing it.
		/// A new dialog starts with an empty history and findIndex at 0.
		/// </summary>
		public static FindDialog GetDefaultFindDialog()
		{
			if( fdialog == null || fdialog.IsDisposed )
				fdialog = new FindDialog();
			return fdialog;
		}

		private void bttnFindNext_Click(object sender, System.EventArgs e)
		{
			// An empty query does nothing.
			if (comboBox1.Text.Equals(String.Empty)) return;
			RichTextBoxFinds rtbf = RichTextBoxFinds.None;
			if (ckbxMatchCase.Checked) rtbf |= RichTextBoxFinds.MatchCase;
			if (ckbxMatchWord.Checked) rtbf |= RichTextBoxFinds.WholeWord;
			// A negative result means no further match. For example, a match of "abc" at 10 sets
			// findIndex to 13, so the next click resumes after that match.
			int foundCharIndex = text.search(comboBox1.Text, findIndex, 0, rtbf);
			// Each query is stored in the history once, whether or not it was found.
			if (!comboBox1.Items.Contains(comboBox1.Text))
				comboBox1.Items.Add(comboBox1.Text);
			if (foundCharIndex < 0)
				MessageBox.Show(this, "End of search");
			else 
				findIndex = foundCharIndex + comboBox1.Text.Length;
		}

		private void bttnClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void comboBox1_TextChanged(object sender, System.EventArgs e)
		{
			// A changed query is searched from the start of the text.
			findIndex = 0;
		}
	}
}
