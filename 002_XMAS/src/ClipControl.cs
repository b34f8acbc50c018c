/*
 * Shows one Clip in a small WinForms control: an icon for the resource type, the clip title as a
 * link, the resource title and the clip's range. Assigning the Clip property fills all of these
 * and prepares tooltips, and LinkClicked attaches a handler to the title link, whose link data is
 * the assigned Clip. MouseDown on the icon and labels is raised again as the control's own
 * MouseDown, and resizing stretches the labels to the control's width. Shown text goes through
 * ReplaceASCII so that '&' appears literally.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using XMAS;

namespace XMAS
{
	/// <summary>
	/// Displays a clip with its resource type, title and range.
	/// </summary>
	public class ClipControl : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Keeps only the last handler assigned through LinkClicked.
		/// </summary>
		private LinkLabelLinkClickedEventHandler evhLinkCLicked;
		private XMAS.Clip clpParentClip;
		private System.Windows.Forms.ImageList imlResources;
		private System.Windows.Forms.PictureBox pbxType;
		private System.Windows.Forms.Label lblResource;
		private System.Windows.Forms.LinkLabel lnkTitle;
		private System.Windows.Forms.Label lblStartEnd;
		private System.Windows.Forms.ToolTip ttpInfo;
		private System.ComponentModel.IContainer components;
		public ClipControl()
		{

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// The assigned clip must be non-null and have a parent resource, since both are
		/// dereferenced at once; a Clip whose Valid is false fails here.
		/// </summary>
		public Clip Clip
		{
			get { return clpParentClip; }
			set
			{
				clpParentClip = value;
				if (clpParentClip.Title == null || clpParentClip.Title.Trim().Equals(""))
					lnkTitle.Text = "[Untitled Clip!!]";
				else
					lnkTitle.Text = this.ReplaceASCII(clpParentClip.Title);

				lnkTitle.Links.Clear();
				// The link covers the whole shown title and carries the Clip as its LinkData, so a
				// LinkClicked handler can read the clip from the event's Link.
				lnkTitle.Links.Add(0, lnkTitle.Text.Length, clpParentClip);
				lblResource.Text = this.ReplaceASCII(clpParentClip.ParentResource.Title);
				String titleTipText, typeTipText;
				switch (clpParentClip.ParentResource.Type)
				{
					case XMAS.Resource.ResourceType.DVD :
						// The image list is indexed by the ResourceType's integer value, so its
						// images must stay in the enum's order.
						pbxType.Image = imlResources.Images[(int)XMAS.Resource.ResourceType.DVD];
						lblStartEnd.Text = "from [" + clpParentClip.Start + "] to [" + clpParentClip.End + "]";


						// The DVD wrapper supplies director and cast for the resource tooltip.
						XMAS.ResourceDVD dvdParent = new ResourceDVD(clpParentClip.ParentResource);
						titleTipText = "Title : " + this.ReplaceASCII(clpParentClip.Title)
							+ "\nComment : " + this.ReplaceASCII(clpParentClip.Comment)
							+ "\nCreated By : " + this.ReplaceASCII(new User(clpParentClip.UserID).FullName)
							+ "\nLast Modified : " + clpParentClip.DateModified.ToLongDateString() ;

						typeTipText = "Title : " + this.ReplaceASCII(clpParentClip.ParentResource.Title)
							+ "\nDirector : " + this.ReplaceASCII(dvdParent.Director)
							+ "\nCast : " + this.ReplaceASCII(dvdParent.Cast)
							+ "\nType : dvd";

						this.ttpInfo.SetToolTip(this.pbxType, typeTipText);
						this.ttpInfo.SetToolTip(this.lblResource, typeTipText);
						this.ttpInfo.SetToolTip(this.lblStartEnd, titleTipText);
						this.ttpInfo.SetToolTip(this.lnkTitle, titleTipText);
						break;
					case XMAS.Resource.ResourceType.Video :
						pbxType.Image = imlResources.Images[(int)XMAS.Resource.ResourceType.Video];
						lblStartEnd.Text = "from [" +
							XMAS.HourMinSecConvert.ConvertToHMS(System.Convert.ToDouble(clpParentClip.Start)) + "] to ["
							+ XMAS.HourMinSecConvert.ConvertToHMS(System.Convert.ToDouble(clpParentClip.End)) + "]";

						titleTipText = "Title : " + this.ReplaceASCII(clpParentClip.Title)
							+ "\nComment : " + this.ReplaceASCII(clpParentClip.Comment)
							+ "\nCreated By : " + this.ReplaceASCII(new User(clpParentClip.UserID).FullName)
							+ "\nLast Modified : " + clpParentClip.DateModified.ToLongDateString() ;

						typeTipText = "Title : " + this.ReplaceASCII(clpParentClip.ParentResource.Title)
							+ "\nType : video";

						this.ttpInfo.SetToolTip(this.pbxType, typeTipText);
						this.ttpInfo.SetToolTip(this.lblResource, typeTipText);
						this.ttpInfo.SetToolTip(this.lblStartEnd, titleTipText);
						this.ttpInfo.SetToolTip(this.lnkTitle, titleTipText);
						break;
					case XMAS.Resource.ResourceType.Text :
						this.pbxType.Image = this.imlResources.Images[(int)XMAS.Resource.ResourceType.Text];
						this.lblStartEnd.Text = "from [" + this.clpParentClip.Start + "] to [" + this.clpParentClip.End + "]";

						titleTipText = "Title : " + this.ReplaceASCII(clpParentClip.Title)
							+ "\nComment : " + this.ReplaceASCII(clpParentClip.Comment)
							+ "\nCreated By : " + this.ReplaceASCII(new User(clpParentClip.UserID).FullName)
							+ "\nLast Modified : " + clpParentClip.DateModified.ToLongDateString() ;

						typeTipText = "Title : " + ReplaceASCII(clpParentClip.ParentResource.Title)
							+ "\nType : text";

						this.ttpInfo.SetToolTip(this.pbxType, typeTipText);
						this.ttpInfo.SetToolTip(this.lblResource, typeTipText);
						this.ttpInfo.SetToolTip(this.lblStartEnd, titleTipText);
						this.ttpInfo.SetToolTip(this.lnkTitle, titleTipText);
						break;
					// Image clips only change the icon and URL clips change nothing, so their
					// range label and tooltips keep whatever was shown before.
					case XMAS.Resource.ResourceType.Image :
						this.pbxType.Image = this.imlResources.Images[(int)XMAS.Resource.ResourceType.Image];
						break;
					case XMAS.Resource.ResourceType.URL :
						break;
				}
				// The tooltips set above are all switched off here, so none appear until
				// ttpInfo.Active is set back to true.
				this.ttpInfo.Active = false;

			}
		}

		/// <summary>
		/// Each assignment subscribes another handler to the link; earlier ones are not removed, so
		/// they keep firing too.
		/// </summary>
		public LinkLabelLinkClickedEventHandler LinkClicked
		{
			set
			{
				this.evhLinkCLicked = value;
				this.lnkTitle.LinkClicked += evhLinkCLicked;
			}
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
					// components owns the image list and the tooltip; child controls are disposed
					// by the base class.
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ClipControl));
			this.imlResources = new System.Windows.Forms.ImageList(this.components);
			this.pbxType = new System.Windows.Forms.PictureBox();
			this.lblResource = new System.Windows.Forms.Label();
			this.lnkTitle = new System.Windows.Forms.LinkLabel();
			this.lblStartEnd = new System.Windows.Forms.Label();
			this.ttpInfo = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// imlResources
			// 
			this.imlResources.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imlResources.ImageSize = new System.Drawing.Size(16, 16);
			this.imlResources.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlResources.ImageStream")));
			this.imlResources.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// pbxType
			// 
			this.pbxType.Image = ((System.Drawing.Bitmap)(resources.GetObject("pbxType.Image")));
			this.pbxType.Name = "pbxType";
			this.pbxType.Size = new System.Drawing.Size(16, 16);
			this.pbxType.TabIndex = 0;
			this.pbxType.TabStop = false;
			this.pbxType.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Component_MouseDown);
			// 
			// lblResource
			// 
			this.lblResource.Font = new System.Drawing.Font("Verdana", 8F, ((System.Drawing.FontStyle)(((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic) ))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblResource.Location = new System.Drawing.Point(0, 16);
			this.lblResource.Name = "lblResource";
			this.lblResource.Size = new System.Drawing.Size(216, 16);
			this.lblResource.TabIndex = 1;
			this.lblResource.Text = "[Romeo and Juliet]";
			this.lblResource.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Component_MouseDown);
			// 
			// lnkTitle
			// 
			this.lnkTitle.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lnkTitle.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
			this.lnkTitle.Location = new System.Drawing.Point(16, 0);
			this.lnkTitle.Name = "lnkTitle";
			this.lnkTitle.Size = new System.Drawing.Size(160, 16);
			this.lnkTitle.TabIndex = 2;
			this.lnkTitle.TabStop = true;
			this.lnkTitle.Text = "A short Clip of nothing";
			// 
			// lblStartEnd
			// 
			this.lblStartEnd.Location = new System.Drawing.Point(0, 32);
			this.lblStartEnd.Name = "lblStartEnd";
			this.lblStartEnd.Size = new System.Drawing.Size(240, 16);
			this.lblStartEnd.TabIndex = 3;
			this.lblStartEnd.Text = "from [1,00:00:00:00] to [1,11:11:11:11]";
			this.lblStartEnd.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Component_MouseDown);
			// 
			// ClipControl
			// 
			this.BackColor = System.Drawing.Color.White;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.lblStartEnd,
                                                                          this.lnkTitle,
                                                                          this.lblResource,
                                                                          this.pbxType});
			this.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "ClipControl";
			this.Size = new System.Drawing.Size(272, 48);
			this.SizeChanged += new System.EventHandler(this.ClipControl_SizeChanged);
			this.ResumeLayout(false);

		}
		#endregion

		private void ClipControl_SizeChanged(object sender, System.EventArgs e)
		{
			// The title link is narrower by the width of the icon it sits beside.
			this.lnkTitle.Width = this.Width - this.pbxType.Width;
			// The range and resource labels start at the left edge, below the icon row, so they
			// take the full width.
			this.lblStartEnd.Width = this.Width;
			this.lblResource.Width = this.Width;
		}

		// Doubles each '&' so that it is shown on screen instead of being
		// taken as a mnemonic prefix, and indents continuation lines.
		private string ReplaceASCII(string strText)
		{
			// Null passes through unchanged. "Tom & Jerry" becomes "Tom && Jerry", and "a\nb"
			// becomes "a\n  b".
			if (strText == null)
				return null;
			String strReturn
				= System.Text.RegularExpressions.Regex.Replace(strText, "&", "&&");

			strReturn
				= System.Text.RegularExpressions.Regex.Replace(strReturn, "\n", "\n  ");
			return strReturn;
		}

		/// <summary>
		/// The icon and both labels route here, but the title link does not, so clicks anywhere
		/// except the link reach listeners on the ClipControl.
		/// </summary>
		private void Component_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.OnMouseDown(e);
		}
	}
}
