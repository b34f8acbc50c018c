/*
 * Shows the video resources from ResourceCache as small-icon items whose Tag holds the Resource.
 * Activating an item hands that Resource to FileUtility.ViewResource, a left-button drag starts a
 * copy drag carrying it, and selecting an item builds a ResourceVideo for it once and keeps it in
 * cache.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace XMAS
{
	/// <summary>
	/// Summary description for VideoResourcePanel.
	/// </summary>
	public class VideoResourcePanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listView1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Maps each selected Resource to the ResourceVideo built for it; entries are only added,
		/// so one lives as long as the control.
		/// </summary>
		private Hashtable cache = new Hashtable();

		public VideoResourcePanel()
		{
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
			this.listView1 = new System.Windows.Forms.ListView();
			this.SuspendLayout();
			// 
			// listView1
			// 
			this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView1.Name = "listView1";
			this.listView1.Size = new System.Drawing.Size(150, 150);
			this.listView1.TabIndex = 0;
			this.listView1.View = System.Windows.Forms.View.SmallIcon;
			this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
			this.listView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView1_ItemDrag);
			this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
			// 
			// VideoResourcePanel
			// 
			this.Controls.Add(this.listView1);
			this.Name = "VideoResourcePanel";
			this.Load += new System.EventHandler(this.VideoResourcePanel_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void VideoResourcePanel_Load(object sender, System.EventArgs e)
		{
			// Nothing is loaded in design mode, so the designer does not reach ResourceCache.
			if (DesignMode)
			{
			}
			else
			{
				// Returning when items exist keeps a repeated Load from adding every resource a
				// second time.
				if (listView1.Items.Count > 0)
					return;
				
				ArrayList list = ResourceCache.GetResources(Resource.ResourceType.Video, false);
				listView1.SmallImageList = FileUtility.GetImageList16();
				foreach (Resource r  in list)
				{
					ListViewItem lvItem = new ListViewItem(r.Title);
					lvItem.ImageIndex = FileUtility.GetImageIndex(r);
					listView1.Items.Add(lvItem);

					lvItem.Tag = r;
				}
			}
		}

		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count > 0)
			{
				ListViewItem lvItem = listView1.SelectedItems[0];
				Resource r = lvItem.Tag as Resource;
				FileUtility.ViewResource(r);
			}
		}

		private void listView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				DataObject dObject = new DataObject();
				ListViewItem lvItem = e.Item as ListViewItem;
				// Stored under the Resource type, so a drop target must ask for typeof(Resource)
				// to get the item back.
				dObject.SetData(typeof(Resource), lvItem.Tag);

				DragDropEffects effect = DoDragDrop(dObject, DragDropEffects.Copy);

			}
		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listView1.SelectedItems.Count > 0)
			{
				Resource r = listView1.SelectedItems[0].Tag as Resource;
				// The lookup uses the Resource's Equals and GetHashCode; a Resource already seen
				// keeps its first ResourceVideo and no new one is built.
				if (cache.Contains(r))
					return;
				
				ResourceVideo rv = new ResourceVideo(r);
				cache.Add(r, rv);
			}
		}

	}
}
