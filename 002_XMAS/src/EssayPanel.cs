/*
 * Shows the current user's essays in a one-column details list and lets the user open, delete,
 * rename and toggle the visibility of each essay. Every list item stores its Essay in Tag, and
 * every handler reads the Essay back from there. The list is filled on Load only when a current
 * user exists, and again from Refresh List. A context menu has its enabled state and texts reset
 * from the selection on each popup. Renaming is an in-place label edit that the menu starts and
 * AfterLabelEdit commits through FileUtility.saveEssay.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using XMAS.model;

namespace XMAS
{
	public class EssayPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView essayList;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuRefresh;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ColumnHeader columnTitle;
		private System.Windows.Forms.MenuItem openItem;
	
		public EssayPanel()
		{
			// This call is required by the Windows.Forms Designer.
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.essayList = new System.Windows.Forms.ListView();
			this.columnTitle = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuRefresh = new System.Windows.Forms.MenuItem();
			this.openItem = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// essayList
			// 
			this.essayList.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.essayList.AutoArrange = false;
			this.essayList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.columnTitle});
			this.essayList.ContextMenu = this.contextMenu1;
			this.essayList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.essayList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.essayList.LabelEdit = true;
			this.essayList.Location = new System.Drawing.Point(0, 0);
			this.essayList.Name = "essayList";
			this.essayList.Size = new System.Drawing.Size(184, 176);
			this.essayList.TabIndex = 0;
			this.essayList.View = System.Windows.Forms.View.Details;
			this.essayList.ItemActivate += new System.EventHandler(this.essayList_ItemActivate);
			this.essayList.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.essayList_AfterLabelEdit);
			this.essayList.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.essayList_BeforeLabelEdit);
			this.essayList.SelectedIndexChanged += new System.EventHandler(this.essayList_SelectedIndexChanged);
			// 
			// columnTitle
			// 
			this.columnTitle.Text = "Title";
			this.columnTitle.Width = 180;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.openItem,
																						 this.menuItem2,
																						 this.menuItem3,
																						 this.menuItem5,
																						 this.menuItem1,
																						 this.menuItem4,
																						 this.menuRefresh});
			this.contextMenu1.Popup += new System.EventHandler(this.essayList_popup);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "Delete Essay";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 2;
			this.menuItem3.Text = "Rename Essay";
			this.menuItem3.Click += new System.EventHandler(this.menuItem3_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 3;
			this.menuItem5.Text = "-";
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 4;
			this.menuItem1.Text = "Make Public";
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 5;
			this.menuItem4.Text = "-";
			// 
			// menuRefresh
			// 
			this.menuRefresh.Index = 6;
			this.menuRefresh.Text = "Refresh List";
			this.menuRefresh.Click += new System.EventHandler(this.menuRefresh_Click);
			// 
			// openItem
			// 
			this.openItem.Index = 0;
			this.openItem.Text = "Open Essay";
			this.openItem.Click += new System.EventHandler(this.openItem_Click);
			// 
			// EssayPanel
			// 
			this.Controls.Add(this.essayList);
			this.Name = "EssayPanel";
			this.Size = new System.Drawing.Size(184, 176);
			this.Load += new System.EventHandler(this.EssayPanel_Load);
			this.Enter += new System.EventHandler(this.EssayPanel_Enter);
			this.ResumeLayout(false);

		}
		#endregion

		public void loadEssays(bool fromdb)
		{	
			// Cleared first so a reload does not duplicate items.
			// Item by item: under Mono, Items.Clear ends a label edit still open (a right-click on
			// a selected item starts one) with Application.DoEvents, after it has taken the items
			// before that one out of the list; a paint, or a mouse move in the box selection that
			// a right-click on empty space leaves on, handled there read those items and ended the
			// program.
			while (essayList.Items.Count > 0)
				essayList.Items.RemoveAt(0);
			// The fromdb flag is passed straight to EssayCache.GetEssays: Load passes false and
			// Refresh List passes true.
			ArrayList essays = EssayCache.GetEssays(UserInfo.getCurrentUser(), fromdb);
			// The ImageIndex values that addEssay sets are indexes into this 16-pixel image list.
			essayList.SmallImageList = FileUtility.GetImageList16();
			foreach(Essay essay in essays) {
				addEssay(essay);
			}
		}

		private void essayList_ItemActivate(object sender, System.EventArgs e)
		{
			// Does nothing when nothing is selected; only the first selected item is opened. This
			// is the same path as openItem_Click.
			if(essayList.SelectedItems.Count > 0) {
				ListViewItem viewItem = essayList.SelectedItems[0];
				Essay essay = viewItem.Tag as Essay;
				FileUtility.ViewEssay(essay);
			}
		}

		private void EssayPanel_Load(object sender, System.EventArgs e)
		{
			// With no current user, nothing is loaded and the panel stays empty until loadEssays
			// is called.
			if(UserInfo.getCurrentUser() != null)
			{
				loadEssays(false);
			}
		}

		public void addEssay(Essay essay)
		{
			// The title becomes the visible text, and Tag keeps the Essay itself, because the
			// handlers cast Tag back to Essay to act on it.
			ListViewItem item = new ListViewItem(essay.Title);
			item.ImageIndex = FileUtility.GetImageIndex(essay);
			// Adds an empty second sub-item; the list has only the Title column to show.
			item.SubItems.Add("");
			item.Tag = essay;
			essayList.Items.Add(item);
		}

		private void removeEssay(Essay essay)
		{
			FileUtility.removeEssay(essay);
		}

		private void removeViewEssay(ListViewItem item)
		{
			essayList.Items.Remove(item);
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Answering No returns before the view item or the essay is touched.
			if (DialogResult.Yes!=MessageBox.Show(String.Format("Are you sure you want to delete the Essay titled \"{0}\"?", 
				((Essay)essayList.SelectedItems[0].Tag).Title), "Are you sure?", 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question))
				
				return;

			if(essayList.SelectedItems != null) {
				ListViewItem item = essayList.SelectedItems[0];
				Essay essay = (Essay)item.Tag;
				// The item leaves the list first, then FileUtility.removeEssay deletes the essay
				// itself.
				removeViewEssay(item);
				removeEssay(essay);
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			if(essayList.SelectedItems != null) {
				ListViewItem item = essayList.SelectedItems[0];
				Essay essay = (Essay)item.Tag;
				Console.WriteLine("perms {0}", essay.Perms);
				// Toggles visibility: Public becomes Private, and any other value becomes Public.
				if(essay.Perms == Perms.Public) {
					essay.Perms = Perms.Private;
				}
				else {
					essay.Perms = Perms.Public;
				}
				FileUtility.saveEssay(essay);
				// The public essay panel is reloaded after saving so that it reflects the new
				// permission.
				FileUtility.PublicEssayPanel.reload();
			}
		}

		private void essayList_popup(object sender, System.EventArgs e)
		{
			// With a selection, the four essay commands are enabled and the toggle's text follows
			// the first selected essay's current Perms. Refresh List is enabled in both branches.
			if(essayList.SelectedItems.Count != 0)
			{
				menuItem1.Enabled = true;
				menuItem2.Enabled = true;
				menuItem3.Enabled = true;
				openItem.Enabled = true;
				ListViewItem item = essayList.SelectedItems[0];
				Essay essay = (Essay)item.Tag;

				// Shorter texts replace the designer texts such as "Delete Essay", and the
				// empty-selection branch does not restore them.
				menuItem2.Text = String.Format("Delete");
				menuItem3.Text = String.Format("Rename");
				openItem.Text = "Open";
				if(essay.Perms == Perms.Public) {
					menuItem1.Text = String.Format("Make Private");
				}
				else {
					menuItem1.Text = String.Format("Make Public");
				}
			}
			else
			{
				menuItem1.Enabled = false;
				menuItem2.Enabled = false;
				menuItem3.Enabled = false;
				openItem.Enabled = false;
			}

		}

		private void essayList_BeforeLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
		}

		private void essayList_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			// The edit is rejected and the old text kept when the label is null (edit ended
			// without a change), blank or whitespace, or the item index is negative.
			if(e.Label != null && e.Label.Trim().Length != 0 && e.Item > -1)
			{
				// A title that FileUtility.EssayExists reports as taken cancels the edit, so
				// renaming to another essay's title leaves the item unchanged.
				if(FileUtility.EssayExists(e.Label)) {
					e.CancelEdit = true;
				}
				else {
					Essay essay = essayList.Items[e.Item].Tag as Essay;
					// Title is set and saved only after all checks pass, so the list text and the
					// saved essay stay in step.
					essay.Title = e.Label;
					FileUtility.saveEssay(essay);
				}
			}
			else
			{
				e.CancelEdit = true;
			}
		}

		private void essayList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void EssayPanel_Enter(object sender, System.EventArgs e)
		{
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			if(essayList.SelectedItems != null) {
				ListViewItem item = essayList.SelectedItems[0];
				Essay essay = (Essay)item.Tag;
				removeViewEssay(item);
			}
		}

		private void menuRefresh_Click(object sender, System.EventArgs e)
		{
			loadEssays(true);
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			// This only starts label editing, which is allowed because LabelEdit is true;
			// essayList_AfterLabelEdit validates and saves the new name.
			if(essayList.SelectedItems.Count > 0)
				essayList.SelectedItems[0].BeginEdit();
		}

		private void openItem_Click(object sender, System.EventArgs e)
		{
			if(essayList.SelectedItems.Count > 0) {
				ListViewItem viewItem = essayList.SelectedItems[0];
				Essay essay = viewItem.Tag as Essay;
				FileUtility.ViewEssay(essay);
			}
		}

	}
}
