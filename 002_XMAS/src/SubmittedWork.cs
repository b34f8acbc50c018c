/*
 * Shows submitted items in a tree whose node tags hold the items, with a context menu whose single
 * Remove entry acts on the selected node.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using TD.SandBar;

namespace XMAS
{
	public class SubmittedWork : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.TreeView submittedTree;

		private System.ComponentModel.Container components = null;

		public SubmittedWork()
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
			this.submittedTree = new System.Windows.Forms.TreeView();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			// 
			// submittedTree
			// 
			this.submittedTree.ContextMenu = this.contextMenu1;
			this.submittedTree.Dock = System.Windows.Forms.DockStyle.Fill;
			this.submittedTree.ImageIndex = -1;
			this.submittedTree.Name = "submittedTree";
			this.submittedTree.SelectedImageIndex = -1;
			this.submittedTree.Size = new System.Drawing.Size(200, 176);
			this.submittedTree.TabIndex = 0;
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem2});
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "Remove";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// SubmittedWork
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.submittedTree});
			this.Name = "SubmittedWork";
			this.Size = new System.Drawing.Size(200, 176);
			this.ResumeLayout(false);

		}
		#endregion

		#region Event Handlers
		private void menuItem2_Click(object sender, System.EventArgs e) {
			// Nodes tagged with a Resource stay in place. For a Clip, Shared is set to 0 and the
			// node is removed before the clip is written back through FileUtility.saveClip, so the
			// change lasts beyond this view.
			if (submittedTree.SelectedNode != null) {
				if (submittedTree.SelectedNode.Tag is Resource) return;
				if (submittedTree.SelectedNode.Tag is Clip) {
					Clip c = submittedTree.SelectedNode.Tag as Clip;

					c.Shared = 0;
					submittedTree.Nodes.Remove(submittedTree.SelectedNode);
					FileUtility.saveClip(c);
				} else if (submittedTree.SelectedNode.Tag is Essay) {
					Essay es = submittedTree.SelectedNode.Tag as Essay;
				}
			}
		}
		#endregion

	}
}
