/*
 * Lists text resources from ResourceCache as small-icon entries whose tags hold each Resource. The
 * list is filled once on Load unless it already has items, while the Refresh List entry reloads
 * with fromdb set to true. Activating an entry or choosing Open passes its Resource to
 * FileUtility.ViewResource, and a left-button drag offers the Resource for copy.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using Microsoft.Win32;

namespace XMAS
{
	public class TextResourcePanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuRefresh;
		private System.Windows.Forms.ColumnHeader titleColumn;
		private System.Windows.Forms.MenuItem openItem;
		private System.Windows.Forms.MenuItem menuItem2;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Maps each Resource selected so far to a ResourceText built for it, so each one is built
		/// only on its first selection.
		/// </summary>
		private Hashtable cache = new Hashtable();

		public TextResourcePanel()
		{
			InitializeComponent();
		}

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

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.listView1 = new System.Windows.Forms.ListView();
			this.titleColumn = new System.Windows.Forms.ColumnHeader();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuRefresh = new System.Windows.Forms.MenuItem();
			this.openItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.listView1.AutoArrange = false;
			this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						this.titleColumn});
			this.listView1.ContextMenu = this.contextMenu1;
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.listView1.Location = new System.Drawing.Point(0, 0);
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(150, 130);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.SmallIcon;
			this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			this.listView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView1_ItemDrag);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// titleColumn
			// 
			this.titleColumn.Text = "Title";
			this.titleColumn.Width = 400;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.openItem,
																						 this.menuItem2,
																						 this.menuRefresh});
			// 
			// menuRefresh
			// 
			this.menuRefresh.Index = 2;
			this.menuRefresh.Text = "Refresh List";
			this.menuRefresh.Click += new System.EventHandler(this.menuRefresh_Click);
			// 
			// openItem
			// 
			this.openItem.Index = 0;
			this.openItem.Text = "Open";
			this.openItem.Click += new System.EventHandler(this.openItem_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 1;
			this.menuItem2.Text = "-";
			// 
			// TextResourcePanel
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.listView1});
			this.Name = "TextResourcePanel";
			this.Size = new System.Drawing.Size(150, 130);
			this.ImeModeChanged += new System.EventHandler(this.TextResourcePanel_ImeModeChanged);
			this.Load += new System.EventHandler(this.TextResourcePanel_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		private void TextResourcePanel_ImeModeChanged(object sender, System.EventArgs e) {
		}

		private void TextResourcePanel_Load(object sender, System.EventArgs e) {
			if (!DesignMode) {				
				// Skips loading when items already exist, so showing the panel again doesn't
				// rebuild the list.
				if (listView1.Items.Count != 0) return;
				loadTexts(false);
			}
		}

		private void loadTexts(bool fromdb) {
			ArrayList arlText = ResourceCache.GetResources(Resource.ResourceType.Text, fromdb);
			listView1.SmallImageList = FileUtility.GetImageList16();
			
			listView1.Items.Clear();
			int i = 0;

			foreach (Resource t in arlText) {
				// Keeps only the first occurrence of each resource by searching the earlier
				// entries with IndexOf, which compares by Equals; for A, B, A the third entry is
				// found at index 0 and skipped, leaving A and B.
				if (i == 0 || (i > 0 && arlText.IndexOf(t, 0, i) == -1)) {			
					ListViewItem newtext = new ListViewItem(t.Title);
					newtext.ImageIndex = FileUtility.GetImageIndex(t);
					listView1.Items.Add(newtext);
					newtext.Tag = t;
				}
				i++;
			}
		}

		private void listView1_ItemActivate(object sender, System.EventArgs e) {
			if (listView1.SelectedItems.Count > 0) {
				ListViewItem selectedItem = listView1.SelectedItems[0];
				Resource t = selectedItem.Tag as Resource;

				FileUtility.ViewResource(t);
			}

		}

		private void listView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e) {
			if (e.Button == MouseButtons.Left) {
				DataObject data = new DataObject();
				ListViewItem item = e.Item as ListViewItem;
				// The Resource is stored under its own type as the data format, so a drop target
				// reads it back by asking for typeof(Resource).
				data.SetData(typeof(Resource), item.Tag);

				DragDropEffects dde = DoDragDrop(data, DragDropEffects.Copy);
			}
		}


		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (listView1.SelectedItems.Count > 0) {
				Resource t = listView1.SelectedItems[0].Tag as Resource;
				if (!cache.Contains(t)) {
					ResourceText rt = new ResourceText(t);
					cache.Add(t, rt);
				}
			}
		}

		#endregion

		#region Properties and Methods
		public void refreshList(bool fromdb) {
			loadTexts(fromdb);
		}

		private void menuRefresh_Click(object sender, System.EventArgs e) {
			refreshList(true);
		}

		private void openItem_Click(object sender, System.EventArgs e) {
			if (listView1.SelectedItems.Count > 0) {
				ListViewItem selectedItem = listView1.SelectedItems[0];
				Resource t = selectedItem.Tag as Resource;
				
				FileUtility.ViewResource(t);
			}
		}
		#endregion
	}
}
