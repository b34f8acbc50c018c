/*
 * Shows the current user's groups, each group's members and each member's public essays as a
 * three-level tree, and opens an essay on double-click or through the Open menu item. The tree is
 * rebuilt from scratch on load and on Refresh List by querying FileUtility for every member. If
 * anything throws while it is being built, the error is traced, the user is told to refresh, and
 * the tree is left empty.
 */
#pragma warning disable 169
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;


namespace XMAS
{
	public class PublicEssayPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.TreeView treeView1;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuRefresh;
		private System.Windows.Forms.MenuItem openItem;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.ComponentModel.IContainer components;

		public PublicEssayPanel()
		{
			InitializeComponent();
		}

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
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PublicEssayPanel));
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuRefresh = new System.Windows.Forms.MenuItem();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.openItem = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// treeView1
			// 
			this.treeView1.ContextMenu = this.contextMenu1;
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView1.ImageList = this.imageList1;
			this.treeView1.Location = new System.Drawing.Point(0, 0);
			this.treeView1.Name = "treeView1";
			this.treeView1.ShowLines = false;
			this.treeView1.Size = new System.Drawing.Size(150, 130);
			this.treeView1.TabIndex = 0;
			this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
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
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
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
			// PublicEssayPanel
			// 
			this.Controls.Add(this.treeView1);
			this.Name = "PublicEssayPanel";
			this.Size = new System.Drawing.Size(150, 130);
			this.Load += new System.EventHandler(this.PublicEssayPanel_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void PublicEssayPanel_Load(object sender, System.EventArgs e)
		{
			reload();
		}

		public void reload()
		{
			// Clearing first means repeated reloads never duplicate nodes, and with no current
			// user the panel simply stays empty.
			treeView1.Nodes.Clear();
			User u = UserInfo.getCurrentUser();

			if (u == null)
				return;

			try{
				foreach (Group g in u.UserGroups)
				{
					TreeNode gNode = new TreeNode();
					gNode.Text = g.Name;
					gNode.Tag = g;
					// Image indices 0, 1 and 2 in imageList1 mark group, user and essay nodes, and
					// each node's Tag holds the matching object so handlers can tell the levels
					// apart.
					gNode.ImageIndex = 0;
					gNode.SelectedImageIndex = 0;
					foreach (User user in g.GetUsers())
					{
						TreeNode uNode = new TreeNode();
						uNode.Text = user.FullName;
						uNode.Tag = user;
						uNode.ImageIndex = 1;
						uNode.SelectedImageIndex = 1;
						// One public-essay query runs per member of each group, so a user in two
						// groups is queried twice and appears under both.
						foreach (Essay essay in FileUtility.GetPublicEssays(user))
						{
							TreeNode eNode = new TreeNode();
							eNode.Text = essay.Title;
							eNode.Tag = essay;
							eNode.ImageIndex = 2;
							eNode.SelectedImageIndex = 2;
							uNode.Nodes.Add(eNode);
						} // End foreach essay
						gNode.Nodes.Add(uNode);
					} // End foreach user
					treeView1.Nodes.Add(gNode);
				} // End foreach group
			}
			catch(Exception e) {
				Trace.WriteLine(e, "Exception while populating PublicEssayPanel");
				MessageBox.Show("An error occured while communicating with the database.  Please refresh this list again by right-clicking in the Public Essays panel and selecting \"Refresh List\".", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				// Drops any partly built groups so the panel never shows a tree that stops midway.
				treeView1.Nodes.Clear();
			}
		}
		private void treeView1_DoubleClick(object sender, System.EventArgs e)
		{
			// Only essay leaves open; double-clicking a group or user node, or empty space, does
			// nothing.
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is Essay)
			{
				Essay essay = treeView1.SelectedNode.Tag as Essay;
				FileUtility.ViewEssay(essay);
			}
		}

		public void refreshList(bool fromdb)
		{
			reload();
		}

		private void menuRefresh_Click(object sender, System.EventArgs e)
		{
			refreshList(true);
		}

		private void openItem_Click(object sender, System.EventArgs e)
		{
			if (treeView1.SelectedNode != null && treeView1.SelectedNode.Tag is Essay)
			{
				Essay essay = treeView1.SelectedNode.Tag as Essay;
				FileUtility.ViewEssay(essay);
			}
		}
	}
}
