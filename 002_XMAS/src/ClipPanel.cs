using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using XMAS;

namespace XMAS
{
	/// <summary>
	/// Summary description for ClipPanel.
	/// </summary>
	public class ClipPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.TreeView clipTree;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem openItem;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ClipPanel()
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
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows.Forms generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.clipTree = new System.Windows.Forms.TreeView();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.openItem = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.openItem,
																						 this.menuItem1,
																						 this.menuItem2,
																						 this.menuItem3,
																						 this.menuItem4});
			this.contextMenu1.Popup += new System.EventHandler(this.menu_popup);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.Text = "Delete Clip";
			this.menuItem1.Popup += new System.EventHandler(this.menuItem1_Popup);
			this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 2;
			this.menuItem2.Text = "Rename Clip";
			this.menuItem2.Popup += new System.EventHandler(this.menuItem2_Popup);
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 3;
			this.menuItem3.Text = "-";
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 4;
			this.menuItem4.Text = "Refresh List";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// clipTree
			// 
			this.clipTree.ContextMenu = this.contextMenu1;
			this.clipTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clipTree.ImageIndex = -1;
			this.clipTree.LabelEdit = true;
			this.clipTree.Location = new System.Drawing.Point(0, 0);
			this.clipTree.Name = "clipTree";
			this.clipTree.SelectedImageIndex = -1;
			this.clipTree.ShowLines = false;
			this.clipTree.Size = new System.Drawing.Size(200, 176);
			this.clipTree.TabIndex = 2;
			this.clipTree.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipTree_MouseDown);
			this.clipTree.MouseHover += new System.EventHandler(this.clipTree_MouseHover);
			this.clipTree.DoubleClick += new System.EventHandler(this.clipTree_DoubleClick);
			this.clipTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.clipTree_AfterSelect);
			this.clipTree.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.clipTree_AfterLabelEdit);
			this.clipTree.MouseMove += new System.Windows.Forms.MouseEventHandler(this.clipTree_MouseMove);
			this.clipTree.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.clipTree_ItemDrag);
			this.clipTree.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.clipTree_BeforeLabelEdit);
			this.clipTree.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.clipTree_GiveFeedback);
			// 
			// openItem
			// 
			this.openItem.Index = 0;
			this.openItem.Text = "Open Clip";
			this.openItem.Click += new System.EventHandler(this.openItem_Click);
			// 
			// ClipPanel
			// 
			this.Controls.Add(this.clipTree);
			this.Name = "ClipPanel";
			this.Size = new System.Drawing.Size(200, 176);
			this.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler(this.ClipPanel_GiveFeedback);
			this.Load += new System.EventHandler(this.ClipPanel_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ClipPanel_Load(object sender, System.EventArgs e)
		{
			if(UserInfo.getCurrentUser() != null)
				loadClips(false);
		}

		public void loadClips(bool fromdb)
		{
			// Rebuilds the whole tree from scratch, so any expansion state and selection are lost
			// on every reload.
			clipTree.Nodes.Clear();

			// When fromdb is false the cached list is used; a refresh from the context menu passes
			// true.
			ArrayList clips = ClipCache.GetClips(UserInfo.getCurrentUser(), fromdb);
			
			// reload the image list forall those changes that were made when the panel is initialized
			clipTree.ImageList  = FileUtility.GetImageList16();
			clipTree.ImageIndex = 10;

			// Find all the resources referenced in the clip set...
			ArrayList resources = new ArrayList();

			// Start by gathering the list of resources referenced in the clips...
			foreach(Clip c in clips)
			{
				// Contains relies on Resource.Equals, so clips sharing one parent resource produce
				// a single group node.
				if(!resources.Contains(c.ParentResource))
				{
					resources.Add(c.ParentResource);
				}
			}

			foreach(Resource r in resources)
			{
				// Add the node to the tree...
				TreeNode resourceNode = new TreeNode(r.Title, FileUtility.GetImageIndex(r), FileUtility.GetImageIndex(r));
				resourceNode.Tag = r;
				
				// Find the clips in the clip set that reference this resource...
				foreach(Clip c in clips)
				{
					// Each resource scans the full clip list, so building the tree costs resources
					// times clips comparisons.
					if(c.ParentResource.Equals(r))
					{
						// add the clip to the tree under the resource...
						TreeNode clipNode = new TreeNode(c.Title, FileUtility.GetImageIndex(c), FileUtility.GetImageIndex(c));
						resourceNode.Nodes.Add(clipNode);
						clipNode.Tag = c;
					}
				}

				clipTree.Nodes.Add(resourceNode);
			}			
		}

		/// <summary>
		/// Adds one clip under its existing resource node, or creates that resource node when none
		/// matches.
		/// </summary>
		public void addClip(Clip clip)
		{	
			//Check to see if the parent resource is already in the tree...
			foreach(TreeNode resourceNode in clipTree.Nodes)
			{
				// Only top-level nodes are scanned, and each must carry a non-null Tag or Equals
				// throws.
				if(resourceNode.Tag.Equals(clip.ParentResource))
				{
					// Add the clip to the tree...
					TreeNode clipNode = new TreeNode(clip.Title, FileUtility.GetImageIndex(clip), FileUtility.GetImageIndex(clip));
					resourceNode.Nodes.Add(clipNode);
					clipNode.Tag = clip;
					resourceNode.Expand();
					clipTree.Invalidate();
					// Returning here stops the new-resource path below from adding a duplicate
					// group.
					return;
				}
			}

			// Otherwise, we need to add both the clip and the resource.
			Resource r = clip.ParentResource;
			
			// Add the node to the tree...
			TreeNode resourceNode2 = new TreeNode(r.Title, FileUtility.GetImageIndex(r), FileUtility.GetImageIndex(r));
			resourceNode2.Tag = r;

			// Add the clip to the resource just built...
			TreeNode clipNode2 = new TreeNode(clip.Title, FileUtility.GetImageIndex(clip), FileUtility.GetImageIndex(clip));
			resourceNode2.Nodes.Add(clipNode2);
			clipNode2.Tag = clip;
			resourceNode2.Expand();

			// Add the resource to the root of the tree...
			clipTree.Nodes.Add(resourceNode2);
			clipTree.Invalidate();
		
		}

		/// <summary>
		/// A resource node left with no clips is removed too, so the tree never shows empty groups.
		/// </summary>
		public void removeClip(Clip clip)
		{
			//Check to see if the parent resource is already in the tree...
			foreach(TreeNode resourceNode in clipTree.Nodes)
			{					
				if(resourceNode.Tag.Equals(clip.ParentResource))
				{
					// Remove the clip from the tree...
					foreach(TreeNode clipNode in resourceNode.Nodes)
					{
						if(clipNode.Tag.Equals(clip))
						{
							resourceNode.Nodes.Remove(clipNode);
							// Remove the resource from the tree if there are no longer clips for it.
							if(resourceNode.Nodes.Count == 0)
								clipTree.Nodes.Remove(resourceNode);
							clipTree.Invalidate();
							// The return leaves both loops right after the removal, since the
							// collections being enumerated have just changed.
							return;
						}
					}
				}
			}
		}

		private void clipTree_DoubleClick(object sender, System.EventArgs e)
		{
			if(clipTree.SelectedNode != null)
			{
				if(clipTree.SelectedNode.Tag is Resource)
				{
					FileUtility.ViewResource(clipTree.SelectedNode.Tag as Resource);
				}
				else if(clipTree.SelectedNode.Tag is Clip)
				{
					FileUtility.ViewClip(clipTree.SelectedNode.Tag as Clip);
				}
			}
		}

		private void clipTree_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			// Resource nodes can start a drag as well; only clip nodes go on to build a data
			// object.
			TreeNode node = e.Item as TreeNode;
			if(!(node.Tag is Clip))
				return;

			Clip clip = node.Tag as Clip;
			DataObject data = new DataObject();				//use this data structure for passing data between apps
			// The clip is offered both as itself for drops inside this process and as HTML for
			// essay targets.
			data.SetData(typeof(Clip), clip);
			data.SetData(DataFormats.Html, clip.EssayRepresentation);
			DragDropEffects eff = this.DoDragDrop(data, DragDropEffects.Copy);
		}

		private void menuItem1_Popup(object sender, System.EventArgs e)
		{

		}

		private void menuItem2_Popup(object sender, System.EventArgs e)
		{

		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			if(clipTree.SelectedNode != null)
			{
				if(clipTree.SelectedNode.Tag is Resource)
				{
					return;
				}
				else if(clipTree.SelectedNode.Tag is Clip)
				{
					Clip clip = clipTree.SelectedNode.Tag as Clip;
					clipTree.SelectedNode.BeginEdit();
				}
			}
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			// The confirmation reads the selected node's Tag as a Clip before the null and type
			// checks below run.
			DialogResult dlgRes = MessageBox.Show(String.Format("Are you sure you want to delete the Clip titled \"{0}\"?",((Clip)clipTree.SelectedNode.Tag).Title),"Are you sure?",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if(dlgRes != DialogResult.Yes)
				return;
			
			if(clipTree.SelectedNode != null)
			{
				if(clipTree.SelectedNode.Tag is Resource)
				{
					return;
				}
				else if(clipTree.SelectedNode.Tag is Clip)
				{
					Clip clip = clipTree.SelectedNode.Tag as Clip;
					FileUtility.removeClip(clip);
				}
			}
		}

		private void menu_popup(object sender, System.EventArgs e)
		{
			// Resource nodes and an empty selection share the else branch, which disables Delete
			// and Rename.
			if(clipTree.SelectedNode != null && !(clipTree.SelectedNode.Tag is Resource))
			{
				if(clipTree.SelectedNode.Tag is Clip)
				{
					menuItem1.Enabled = true;
					menuItem2.Enabled = true;
					Clip c = clipTree.SelectedNode.Tag as Clip;
					// The format strings have no placeholder, so the title argument never shows in
					// the menu text.
					menuItem1.Text = string.Format("Delete",c.Title);
					menuItem2.Text = string.Format("Rename",c.Title);
					openItem.Text = "Open";
				}
				
			}
			else
			{
				menuItem1.Text = "Delete";
				menuItem2.Text = "Rename";
				menuItem1.Enabled = false;
				menuItem2.Enabled = false;
				openItem.Text = "Open";
			}
		}

		private void clipTree_BeforeLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{
			// Only clip labels may be edited; resource labels and a missing node cancel the edit.
			if(e.Node != null && e.Node.Tag is Clip)
				return;

			e.CancelEdit = true;;
		}

		private void clipTree_AfterLabelEdit(object sender, System.Windows.Forms.NodeLabelEditEventArgs e)
		{		
			// Now, be sure that the current user and this user don't already have a 
			// clip saved with the same name...
			if(e.Node != null && e.Node.Tag is Clip && e.Label != null && e.Label.Trim().Length > 0)
			{
				ArrayList clips = ClipCache.GetClips(UserInfo.getCurrentUser(), false);
				// see if one of these titles is that proposed new title, 
				// if so, cancel the edit
				foreach(Clip c in clips)
				{
					// Titles are compared trimmed and case-insensitively, so renaming a clip to
					// its current title in another case is also refused.
					if(c.Title.Trim().ToLower().Equals(e.Label.Trim().ToLower()))
					{					
						e.CancelEdit = true;;
						return;
					}
				}

				Clip tempClip = e.Node.Tag as Clip;
				// The label is stored untrimmed, even though the comparison above ignores
				// surrounding spaces.
				tempClip.Title = e.Label;
				FileUtility.saveClip(tempClip);				
			}
			else
			{
				e.CancelEdit = true;;
			}
		}

		private void clipTree_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A right-click selects the node under the pointer, so the context menu acts on that
			// node rather than on the previous selection.
			TreeNode n = clipTree.GetNodeAt(e.X, e.Y);
			if(n != null)
				clipTree.SelectedNode = n;
		}

		private void clipTree_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
		
		}

		private void clipTree_MouseHover(object sender, System.EventArgs e)
		{

		}

		private void clipTree_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void menuItem3_Click(object sender, System.EventArgs e)
		{
			if(clipTree.SelectedNode != null)
			{
				if(clipTree.SelectedNode.Tag is Resource)
				{
					return;
				}
				else if(clipTree.SelectedNode.Tag is Clip)
				{
					Clip clip = clipTree.SelectedNode.Tag as Clip;
					// This handler is not wired to any menu item in InitializeComponent.
					clip.Shared = 1;
					FileUtility.saveClip(clip);
				}
			}
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
			refreshList(true);
		}

		public void refreshList(bool fromdb)
		{
			loadClips(fromdb);
		}

		private void clipTree_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			Console.WriteLine("use default cursors: " + e.UseDefaultCursors);
		}

		private void ClipPanel_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
		{
			Console.WriteLine("use default cursors: " + e.UseDefaultCursors + " effect: " + e.Effect);
		}

		private void openItem_Click(object sender, System.EventArgs e)
		{
			if(clipTree.SelectedNode != null)
			{
				if(clipTree.SelectedNode.Tag is Resource)
				{
					FileUtility.ViewResource(clipTree.SelectedNode.Tag as Resource);
				}
				else if(clipTree.SelectedNode.Tag is Clip)
				{
					FileUtility.ViewClip(clipTree.SelectedNode.Tag as Clip);
				}
			}
		}
	}
}
