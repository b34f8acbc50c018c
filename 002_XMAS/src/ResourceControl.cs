/*
 * Renders one Resource as a 16x16 type icon beside a link label holding its title. Assigning
 * Resource fills both, and for DVDs it also builds a tooltip from ResourceDVD details on the
 * control, icon and label. The whole title becomes one link whose data is the Resource, so the
 * handler set through LinkClicked can read it from the clicked link. IsFavourite switches the
 * title between bold and regular. Resizing keeps the label filling the width to the right of the
 * icon, and a mouse-down on the icon is raised as the control's own MouseDown.
 */
#pragma warning disable 169
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace XMAS
{
    /// <summary>
    /// The ResourceControl displays resources in the Resource Panel. 
    /// Clicking the title calls the handler set through LinkClicked.
    /// A favourite resource is shown with a bold title.
    /// </summary>
    public class ResourceControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.PictureBox pbxType;
        private System.Windows.Forms.LinkLabel lnkTitle;
        private System.Windows.Forms.ImageList imlResources;

        private Resource resParentResource;
        
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ToolTip ttpInfo;
		private bool isFav = false; //hack to use a seperate fav field. 

        public Resource Resource
        {
            get{ return resParentResource; }
            set
            {
		    	resParentResource = value;				
                if (resParentResource != null)
                {
                    // Reading Title and Type here may query the database through Resource's lazy
                    // getters.
                    lnkTitle.Text = ReplaceASCII(resParentResource.Title);
                    //add the entire text as a link to the Resource object.
                    lnkTitle.Links.Clear();//clear previous links if any, since this control can get reused
                    // The link spans the full label text and carries the Resource as its LinkData.
                    lnkTitle.Links.Add(0, lnkTitle.Text.Length, resParentResource);
                    switch (resParentResource.Type)
                    {
                        case Resource.ResourceType.DVD:
                            // The icon index is the enum's ordinal (DVD 0 through URL 4), so
                            // images in imlResources must be stored in that order.
                            pbxType.Image = imlResources.Images[(int)Resource.ResourceType.DVD];
                            ResourceDVD r = new ResourceDVD(resParentResource);
                            string tt = "Title : " + ReplaceASCII(resParentResource.Title) +
                                         "\nDirector : " + ReplaceASCII(r.Director) +
                                         "\nCast : " + ReplaceASCII(r.Cast)+
                                         "\nType : dvd";
                            ttpInfo.SetToolTip(this, tt);
                            ttpInfo.SetToolTip(pbxType, tt);
                            ttpInfo.SetToolTip(lnkTitle, tt);
                            break;
                        case Resource.ResourceType.Video:
                            pbxType.Image = imlResources.Images[(int)Resource.ResourceType.Video];
                            break;
                        case Resource.ResourceType.Text:
                            pbxType.Image = imlResources.Images[(int)Resource.ResourceType.Text];
                            break;
                        case Resource.ResourceType.Image:
                            pbxType.Image = imlResources.Images[(int)Resource.ResourceType.Image];
                            break;
                        case Resource.ResourceType.URL:
                            pbxType.Image = imlResources.Images[(int)Resource.ResourceType.URL];
                            break;
                    }
                }
                else
                {
                    // A null Resource blanks the title, removes the link and hides the icon.
                    lnkTitle.Text = "";
                    //remove link
                    lnkTitle.Links.Clear();
                    pbxType.Image = null;
                }
            }
        }
	    public bool IsFavourite
	    {
		    get{return isFav;}
		    set
		    {
			    isFav = value;
			    // set the bold font for a favourite
			    if (isFav)
				    lnkTitle.Font = new Font(lnkTitle.Font,FontStyle.Bold); 
			    else
				    lnkTitle.Font = new Font(lnkTitle.Font,FontStyle.Regular); 
		    }
	    }
        private LinkLabelLinkClickedEventHandler evhLinkCLicked;
        public LinkLabelLinkClickedEventHandler LinkClicked {
            set
            {
                evhLinkCLicked = value;
                // The handler is attached with +=, so setting the property again adds the new
                // handler alongside any earlier one rather than replacing it.
                lnkTitle.LinkClicked += evhLinkCLicked;
            }
        }

        public ResourceControl()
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
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ResourceControl));
            this.pbxType = new System.Windows.Forms.PictureBox();
            this.lnkTitle = new System.Windows.Forms.LinkLabel();
            this.imlResources = new System.Windows.Forms.ImageList(this.components);
		  	this.ttpInfo = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // pbxType
            // 
            this.pbxType.Image = ((System.Drawing.Bitmap)(resources.GetObject("pbxType.Image")));
            this.pbxType.Name = "pbxType";
            this.pbxType.Size = new System.Drawing.Size(16, 16);
            this.pbxType.TabIndex = 0;
            this.pbxType.TabStop = false;
            this.pbxType.Click += new EventHandler(pbxType_Click);
            this.pbxType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pbxType_MouseDown);
            // 
            // lnkTitle
            // 
            this.lnkTitle.AllowDrop = true;
            this.lnkTitle.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.lnkTitle.Location = new System.Drawing.Point(16, 0);
            this.lnkTitle.Name = "lnkTitle";
            this.lnkTitle.Size = new System.Drawing.Size(248, 16);
            this.lnkTitle.TabIndex = 1;
            this.lnkTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imlResources
            // 
            this.imlResources.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imlResources.ImageSize = new System.Drawing.Size(16, 16);
            this.imlResources.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlResources.ImageStream")));
            this.imlResources.TransparentColor = System.Drawing.Color.Transparent;
            this.ttpInfo.ShowAlways=true;
            // 
            // ResourceControl
            // 
            this.AllowDrop=true;
            this.Controls.Add(this.lnkTitle);
            this.Controls.Add(this.pbxType);
            this.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Name = "ResourceControl";
            this.Size = new System.Drawing.Size(264, 16);
            this.SizeChanged += new EventHandler(ResourceControl_SizeChanged);
            this.ResumeLayout(false);
        }
        #endregion

        private string ReplaceASCII(string strText)
        {
          // A label treats a single ampersand as a mnemonic prefix, so each one is doubled to show
          // literally; "R&D" becomes "R&&D" and displays as "R&D".
          return Regex.Replace(strText, "&", "&&");
        }

        private void ResourceControl_SizeChanged(object sender, EventArgs e)
        {
            // The label takes the width left of the icon; with the designer's 264-pixel control
            // and 16-pixel icon that is 248, its initial width.
            lnkTitle.Width = Width - pbxType.Width;
        }

    	private void pbxType_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
    	{          
    		// The icon sits at the control's origin, so the forwarded mouse coordinates are also
    		// valid in the control's own coordinates.
    		this.OnMouseDown(e);             
    	}

        private void pbxType_Click(object sender, EventArgs e)
        {
        }
    }
}
