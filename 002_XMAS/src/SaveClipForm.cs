/*
 * Dialog for naming and commenting a clip, then either creating it or saving changes to an
 * existing one. Without a clip, the caller sets Resource, and for non-image resources Start and
 * End, before showing the form. Pressing Save then checks the title, creates the clip through
 * FileUtility or the image-clip factory, opens it and refreshes the clip panel. Built with an
 * existing clip, the form locks the title box, and after a confirmation Save writes back only the
 * comment. Setting DialogResult to OK closes the dialog, while None keeps it open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// Summary description for SaveClipForm.
	/// </summary>
	public class SaveClipForm : System.Windows.Forms.Form
	{					   
        /// <summary>
        /// Must be set through Resource before Save on a new clip, because bttnSave_Click switches
        /// on its Type.
        /// </summary>
        private Resource resource;
        private string start;
        private string end;
        private string title;
        private string comment;
        private PalDiscussionAddEdit addEdit;
        private Clip clip;

		private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.TextBox tbxTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bttnSave;
        private System.Windows.Forms.Button bttnCancel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TextBox tbxComment;

        // For Image clip
        private string   desc;
				
		public SaveClipForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            // Applied after InitializeComponent so the scheme colour replaces the WhiteSmoke
            // background set there.
            this.BackColor = XMASColorScheme.MDIWindow;
            XMASColorScheme.btnStyle(bttnCancel);
            XMASColorScheme.btnStyle(bttnSave);
		}
        /// <summary>
        /// Edit mode: a non-null clip sends Save down the update branch, and the disabled title box
        /// keeps the clip's title fixed.
        /// </summary>
        public SaveClipForm(Clip saveClip)
            : this()
        {
            this.clip = saveClip;
            this.tbxTitle.Text = clip.Title;
            this.tbxComment.Text = clip.Comment;
            this.tbxTitle.Enabled = false;
        }

        /// <summary>
        /// Image-clip edit mode; desc is passed on to saveImageClip when saving.
        /// </summary>
        public SaveClipForm(Clip imageClip, string imgdesc)            
            : this(imageClip)
        {            
            this.desc = imgdesc;            
        }

        public Resource Resource
        {
            get { return resource; }
            set {resource = value; }
        }

        public string Start
        {
            get { return start; }
            set { start = value; }
        }

        public string End
        {
            get { return end; }
            set { end = value; }
        }

        /// <summary>
        /// Setting Title also fills the text box, but Save reads the box, so the user's edits win;
        /// the getter returns only the last value assigned here.
        /// </summary>
        public string Title
        {
            get { return title; }
            set 
            { 
                title = value;
                this.tbxTitle.Text = title;
            }
        }

        public string Comment
        {
            get { return comment; }
            set 
            { 
                comment = value;
                this.tbxComment.Text = comment;
            }
        }

        /// <summary>
        /// ReadOnly and Enabled are set together, so a read-only title is also greyed out.
        /// </summary>
        public void SetTitleReadOnly(bool read)
        {
            this.tbxTitle.ReadOnly = read;
            this.tbxTitle.Enabled = !read;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SaveClipForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.bttnCancel = new System.Windows.Forms.Button();
            this.bttnSave = new System.Windows.Forms.Button();
            this.tbxComment = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tbxTitle = new System.Windows.Forms.TextBox();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.bttnCancel);
            this.panel1.Controls.Add(this.bttnSave);
            this.panel1.Controls.Add(this.tbxComment);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.lblTitle);
            this.panel1.Controls.Add(this.tbxTitle);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(442, 160);
            this.panel1.TabIndex = 0;
            // 
            // bttnCancel
            // 
            this.bttnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bttnCancel.Location = new System.Drawing.Point(360, 48);
            this.bttnCancel.Name = "bttnCancel";
            this.bttnCancel.Size = new System.Drawing.Size(72, 24);
            this.bttnCancel.TabIndex = 9;
            this.bttnCancel.Text = "Cancel";
            // 
            // bttnSave
            // 
            this.bttnSave.Location = new System.Drawing.Point(360, 16);
            this.bttnSave.Name = "bttnSave";
            this.bttnSave.Size = new System.Drawing.Size(72, 24);
            this.bttnSave.TabIndex = 4;
            this.bttnSave.Text = "Save";
            this.bttnSave.Click += new System.EventHandler(this.bttnSave_Click);
            // 
            // tbxComment
            // 
            this.tbxComment.Location = new System.Drawing.Point(88, 48);
            this.tbxComment.MaxLength = 7000;
            this.tbxComment.Multiline = true;
            this.tbxComment.Name = "tbxComment";
            this.tbxComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxComment.Size = new System.Drawing.Size(256, 88);
            this.tbxComment.TabIndex = 3;
            this.tbxComment.Text = "";
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(72, 24);
            this.label1.TabIndex = 2;
            this.label1.Text = "Comment:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(8, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(72, 24);
            this.lblTitle.TabIndex = 1;
            this.lblTitle.Text = "Title:";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tbxTitle
            // 
            this.tbxTitle.Location = new System.Drawing.Point(88, 16);
            this.tbxTitle.MaxLength = 200;
            this.tbxTitle.Name = "tbxTitle";
            this.tbxTitle.Size = new System.Drawing.Size(256, 20);
            this.tbxTitle.TabIndex = 0;
            this.tbxTitle.Text = "";
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitter1.Location = new System.Drawing.Point(0, -8);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(442, 8);
            this.splitter1.TabIndex = 1;
            this.splitter1.TabStop = false;
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // SaveClipForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(442, 160);
            this.ControlBox = false;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "SaveClipForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Saving Clip";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SaveClipForm_Load);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion
        public string Desc
        {
            get { return desc; }
            set { desc = value;  }
        }


        public Clip Clip
        {
            get { return clip; }
        }

        private void SaveClipForm_Load(object sender, System.EventArgs e)
        {

        }

        private void SaveToDiscussion()
        {
            // Opens a fresh add/edit window for the current discussion, passing 0 for the two
            // leading IDs, as an MDI child of the desktop, then attaches the clip to it.
            addEdit = new PalDiscussionAddEdit(0, 0, FileUtility.Discussion.disID, FileUtility.Discussion);
            addEdit.MdiParent = FileUtility.Desktop;
            addEdit.Show();
            addEdit.AddClip(clip);
        }

        private void SaveToExistingThread()
        {
            PalDiscussion pd = FileUtility.Discussion;
            // Does nothing unless a thread node is selected; that node's Tag must hold a Posting,
            // whose ID becomes the first argument.
            if(pd.trvThread.SelectedNode != null)
            {
                Posting tagInfo = (Posting)pd.trvThread.SelectedNode.Tag;
                addEdit = new PalDiscussionAddEdit(tagInfo.ID, 0, pd.disID, pd);
                addEdit.MdiParent = FileUtility.Desktop;
                addEdit.Show();
                addEdit.AddClip(clip);
            }
            
        }

        private bool isTitleValid(string title)
        {
            // Whitespace-only titles count as empty.
            if (title.Trim().Length == 0)
                return false;

            // Titles are trimmed and compared with case-sensitive String.Equals, so " Intro "
            // clashes with "Intro" but "intro" does not.
            foreach(Clip c in ClipCache.GetClips(UserInfo.getCurrentUser(), false))         
            {
                if(c.Title.Trim().Equals(title.Trim()))
                    return false;
                
            }

            return true; 
        }

        private void bttnSave_Click(object sender, System.EventArgs e)
        {
            if (clip == null) //this is a new clip
            {
                if (isTitleValid(tbxTitle.Text))
                {
                    // Check to see the type of the resource
                    // If it was image type, call a different method to add the clip.
                    switch (resource.Type)
                    {                      
                        // Image resources go through the image-clip factory with desc; every other
                        // type uses start and end.
                        case Resource.ResourceType.Image:
                            clip = XMAS.Images.ImageClip.CreateImageClip(resource, tbxTitle.Text, tbxComment.Text, desc);
                            break;
                        default:
                            clip = FileUtility.CreateAndAddClip(tbxTitle.Text, tbxComment.Text, start, end, resource);
                            break;
                    }
                    // Set before the null check, so the dialog closes even when no clip came back.
                    this.DialogResult = DialogResult.OK;

                    // A failed insert gives no clip, and nothing is shown.
                    if (clip != null)
                    {
                        FileUtility.ViewClip(clip);
                        FileUtility.ClipPanel.refreshList(true);
                    }
                }
                else
                {
                    MessageBox.Show(this, "Invalid title: title may be in use by another clip or empty");
                    // None cancels the close, so the user can correct the title.
                    this.DialogResult = DialogResult.None;
                }
            }
            else
            {
                // make sure it's okay to overwrite existing clip
                if ( DialogResult.Yes != MessageBox.Show(this, 
                    String.Format("Are you sure you want to save changes to the clip titled \"{0}\"?", clip.Title), "Save Clip", 
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) 
                   )
                    return;

                try
                {
                    // The rebuilt clip keeps ID, parent, title, start, end and user from the
                    // existing clip, takes only the comment from the form, and is stamped with the
                    // current time.
                    Clip cnew = new Clip(clip.ID, clip.ParentResource.ID, clip.Title, this.tbxComment.Text, clip.Start, clip.End, clip.UserID, DateTime.Now);
                    // Check to see if the resource was the Image type, if so, update the image.
                    bool success = true;
                    // Image clips, found by comparing with the type for "image", are saved
                    // together with desc.
                    if (clip.ParentResource.Type == Resource.TypeFromString("image")) 
                        success = FileUtility.saveImageClip(cnew, desc);
                    else
                        success = FileUtility.saveClip(cnew);

                    // OK is set, and the view and the list refresh, only on success; a failed
                    // save leaves the form open.
                    if (success)
                    {
                        this.DialogResult = DialogResult.OK;
                        FileUtility.ViewClip(cnew);
                        FileUtility.ClipPanel.refreshList(true);
                    }
                }
                catch(Exception ex)
                {
                    // The error is traced and shown, and DialogResult is not set to OK here, so
                    // the form stays open for another try.
                    System.Diagnostics.Trace.WriteLine(ex, "EXCEPTION AT SAVECLIP");
                    MessageBox.Show(this, "The clip could not be saved: " + ex.Message, "Save Clip", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }                
            }
        }
        
	}
}
