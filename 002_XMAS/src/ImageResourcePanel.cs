/*
 * Lists image resources in a small-icon list view and lets the user open or drag them. On first
 * load and on each refresh, the resource list is fetched, duplicates are dropped, and each
 * remaining resource is stored in its item's Tag. The activate, open, drag and selection handlers
 * all read that Tag back. Selecting an item builds a ResourceImage for that resource once and
 * keeps it in a hashtable keyed by the resource.
 */
namespace XMAS
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class ImageResourcePanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuRefresh;
		private System.Windows.Forms.ColumnHeader titleColumn;
		private System.Windows.Forms.MenuItem openItem;
		private System.Windows.Forms.MenuItem menuItem2;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Holds one ResourceImage per resource selected so far, keyed by the resource itself, so
        /// lookups depend on the resource's equality and hash code.
        /// </summary>
        private System.Collections.Hashtable cache=
            new Hashtable();

		public ImageResourcePanel()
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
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
            // ImageResourcePanel
            // 
            this.Controls.Add(this.listView1);
            this.Name = "ImageResourcePanel";
            this.Size = new System.Drawing.Size(150, 130);
            this.Load += new System.EventHandler(this.ImageResourceoPanel_Load);
            this.ResumeLayout(false);

        }
		#endregion

		private void ImageResourceoPanel_Load(object sender, System.EventArgs e)
		{
			if(!DesignMode)
			{
				// A list that already has items means loading has already run, so later Load
				// events leave it alone; in the designer nothing is loaded at all.
				if(listView1.Items.Count!=0)
					return;

				// populate only the first time
				loadImages(false);
			}

		}

		private void loadImages(bool fromdb)
		{
			ArrayList rlist=ResourceCache.GetResources(Resource.ResourceType.Image,fromdb);
			listView1.SmallImageList=FileUtility.GetImageList16();
			listView1.Items.Clear();
			int i=0;
			foreach(Resource r in rlist)
			{
                // An entry is shown only if no earlier entry equals it; for example, with A, B, A
                // the third entry finds A at index 0 and is skipped.
                if(i==0||(i>0 && rlist.IndexOf(r,0,i)==-1))
                {
                    ListViewItem litem=new ListViewItem(r.Title);
				    litem.ImageIndex=FileUtility.GetImageIndex(r);
				    listView1.Items.Add(litem);
				    litem.Tag=r;
                }
				i++;
			}
		}

		private void listView1_ItemActivate(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count>0)
			{
				ListViewItem litem=listView1.SelectedItems[0];
				Resource r=litem.Tag as Resource;
				FileUtility.ViewResource(r);
			}
		}

		private void listView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{

			if(e.Button==System.Windows.Forms.MouseButtons.Left)
			{

				DataObject data=new DataObject();
				ListViewItem litem=e.Item as ListViewItem;

				// The resource is stored with its own type as the format key, so a drop target
				// must read it back by that type; only a copy effect is offered.
				data.SetData(typeof(Resource),litem.Tag);
				DragDropEffects de=DoDragDrop(data,DragDropEffects.Copy);
			}

		}

		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{

			if(listView1.SelectedItems.Count>0)
			{
				Resource r=listView1.SelectedItems[0].Tag as Resource;

				if(cache.Contains(r))
					return;
				
				ResourceImage rimage=new ResourceImage(r);
				cache.Add(r,rimage);
				
			}

		}

		public void refreshList(bool fromdb)
		{
			loadImages(fromdb);
		}

		private void menuRefresh_Click(object sender, System.EventArgs e)
		{
			// Passes true as the fromdb flag, unlike the first load, which passes false.
			refreshList(true);
		}

		private void openItem_Click(object sender, System.EventArgs e)
		{
			if(listView1.SelectedItems.Count>0)
			{
				ListViewItem litem=listView1.SelectedItems[0];
				Resource r=litem.Tag as Resource;
				FileUtility.ViewResource(r);
			}

		}
	}
}
