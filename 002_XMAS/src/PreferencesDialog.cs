/*
 * Shows one preference page at a time beside a list box of page names, and selecting an entry
 * shows the page at that index while hiding the rest. Subclasses register pages through
 * AddPreferencePage, which keeps the pages list and the list box items in the same order, because
 * selection is matched by position. OK and Cancel notify every page in that order before setting
 * the dialog's result.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// preferences dialog: lists its pages on the left and shows the selected one.
	/// OK and Cancel are handed on to every page.
	///
	/// subclasses add their pages with AddPreferencePage
	/// </summary>
	public class PreferencesDialog : System.Windows.Forms.Form
	{
		protected System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Panel pnlPage;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		/// <summary>
		/// pages in the order of listBox1's items
		/// </summary>
		private ArrayList pages = new ArrayList();

		public PreferencesDialog()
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
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.pnlPage = new System.Windows.Forms.Panel();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// listBox1
			// 
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Left;
			this.listBox1.IntegralHeight = false;
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(128, 408);
			this.listBox1.TabIndex = 0;
			this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// pnlPage
			// 
			this.pnlPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlPage.Name = "pnlPage";
			this.pnlPage.TabIndex = 1;
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.btnCancel);
			this.pnlButtons.Controls.Add(this.btnOK);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(594, 40);
			this.pnlButtons.TabIndex = 2;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.BackColor = System.Drawing.Color.Gainsboro;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnOK.Location = new System.Drawing.Point(424, 8);
			this.btnOK.Name = "btnOK";
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.BackColor = System.Drawing.Color.Gainsboro;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(508, 8);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// PreferencesDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(594, 448);
			this.Controls.Add(this.pnlPage);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.pnlButtons);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PreferencesDialog";
			this.ShowInTaskbar = false;
			this.Text = "Preferences";
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// lists the page by its Name; it is shown when selected in listBox1
		/// </summary>
		protected void AddPreferencePage(PreferencePage page)
		{
			page.Dock = DockStyle.Fill;
			// Every page fills pnlPage and starts hidden, so no page shows until an entry is
			// selected.
			page.Visible = false;
			pnlPage.Controls.Add(page);
			pages.Add(page);
			listBox1.Items.Add(page.Name);
		}

		private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// A SelectedIndex of -1 (nothing selected) hides every page.
			for (int i = 0; i < pages.Count; i++)
				((PreferencePage)pages[i]).Visible = (i == listBox1.SelectedIndex);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			foreach (PreferencePage page in pages)
				page.OkButton_Pressed();
			// Set only after every page has handled OK; on a modal dialog this closes it.
			this.DialogResult = DialogResult.OK;
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			foreach (PreferencePage page in pages)
				page.CancelButton_Pressed();
			this.DialogResult = DialogResult.Cancel;
		}
	}
}
