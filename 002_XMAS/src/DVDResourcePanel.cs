/*
 * Shows the user's DVD resources in a one-column list, and lets the user open, drag or reload
 * them. When the panel loads outside the designer, it fills the list from ResourceCache, and the
 * context menu's Refresh item reloads it through refreshList. Each list item keeps its Resource in
 * Tag, and the activate, Open, drag and selection handlers all read it back from there. When an
 * item is selected, the panel builds a ResourceDVD for that resource once and keeps it in a
 * Hashtable keyed by the resource.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;

namespace XMAS
{
    /// <summary>
    /// Panel listing the DVD resources.
    /// </summary>
    public class DVDResourcePanel : System.Windows.Forms.UserControl
    {
        private ListView listView1;
        private ColumnHeader titleColumn;
        private System.ComponentModel.Container components = null;
        private ContextMenu contextMenu1;
        private MenuItem menuRefresh;
        private MenuItem openItem;
        private MenuItem menuItem2;
        /// <summary>
        /// Maps each selected Resource to the ResourceDVD built for it. Entries are only ever
        /// added, and reloading the list does not clear them.
        /// </summary>
        private Hashtable cache = new Hashtable();

        public DVDResourcePanel()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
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
            this.listView1.AutoArrange = false;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.titleColumn});
            this.listView1.ContextMenu = this.contextMenu1;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(150, 130);
            this.listView1.TabIndex = 0;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ItemActivate += new System.EventHandler(this.listView1_ItemActivate);
            this.listView1.DragOver += new System.Windows.Forms.DragEventHandler(this.listView1_DragOver);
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
            // DVDResourcePanel
            // 
            this.Controls.Add(this.listView1);
            this.Name = "DVDResourcePanel";
            this.Size = new System.Drawing.Size(150, 130);
            this.Load += new System.EventHandler(this.DVDResourcePanel_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void DVDResourcePanel_Load(object sender, System.EventArgs e)
        {
            if(DesignMode == false)
            {
                // A list that already has items is left alone, so a second Load event does not
                // rebuild it.
                if (listView1.Items.Count > 0)
                    return;
                // The first fill passes false, while the Refresh menu item passes true.
                loadDVDs(false);
            }

        }

        /*
         * Loads all of the DVDs accessible to the user
        */
        private void loadDVDs(bool fromdb)
        {
            ArrayList arr = ResourceCache.GetResources(XMAS.Resource.ResourceType.DVD, fromdb);

            listView1.SmallImageList = FileUtility.GetImageList16();

            // Clearing first makes a reload replace the rows instead of adding more rows after
            // them.
            listView1.Items.Clear();
            int i = 0;
            foreach(Resource res in arr)
            {
                // A resource is added only if no equal one comes earlier in arr, using Equals. For
                // example, [A, B, A] gives the rows A and B, because at i = 2 IndexOf(A, 0, 2)
                // returns 0. Each step searches the earlier part of the list, so the cost grows
                // with the square of the list's length.
                if (i == 0 || (i > 0 && arr.IndexOf(res, 0, i) == -1))
                {
                    ListViewItem item = new ListViewItem(res.Title);
                    item.ImageIndex = FileUtility.GetImageIndex(res);
                    item.Tag = res;
                    item.SubItems.Add("");
                    listView1.Items.Add(item);
                }
                i++;
            }

        }


        private void listView1_ItemActivate(object sender, System.EventArgs e)
        {
            // The handler acts only when an item is selected, because MultiSelect is off and the
            // first selected item is the only one.
            if(listView1.SelectedItems.Count > 0)
            {
                ListViewItem item = listView1.SelectedItems[0];
                Resource res = item.Tag as Resource;

                FileUtility.ViewResource(res);
           }
        }

        private void listView1_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {

                DataObject data = new DataObject();

                ListViewItem item = e.Item as ListViewItem;

                // The data is keyed by the Resource type, so a drop target has to ask for
                // typeof(Resource) to get the dragged resource out. Only left-button drags start
                // this.
                data.SetData(typeof(Resource), item.Tag);

                DragDropEffects dde = this.DoDragDrop(data,
                    DragDropEffects.Copy);
            }
        }

        /*
         * Called when an item is selected.  Cache that resource
        */
        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                Resource res = listView1.SelectedItems[0].Tag as Resource;

                // Hashtable.Add throws on a duplicate key, so a resource that is already cached
                // returns early. Without this check, selecting the same item again would throw.
                if (cache.Contains(res))
                    return;

                ResourceDVD rdvd = new ResourceDVD(res);
                
                cache.Add(res, rdvd);
             
            }
        }

        /*
         * Refreshes the page's listview
        */
        public void refreshList(bool fromdb)
        {
            // This is the public way to reload the list. It is the same path that Load and the
            // Refresh menu use.
            this.loadDVDs(fromdb);
        }

        private void menuRefresh_Click(object sender, System.EventArgs e)
        {
            this.refreshList(true);
        }

        private void listView1_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            
        }

        private void openItem_Click(object sender, System.EventArgs e)
        {
            // This does the same as double-click activation: it opens the first selected item's
            // resource.
            if(listView1.SelectedItems.Count > 0)
            {
                ListViewItem item = listView1.SelectedItems[0];
                Resource res = item.Tag as Resource;

                FileUtility.ViewResource(res);
            }
        }

    }
}
