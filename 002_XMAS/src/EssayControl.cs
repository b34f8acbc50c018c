/*
 * Shows one Essay as a small white tile with an icon, its title as a bold link, and its modified
 * date. Setting the Essay property fills in all three. Clicking the title raises Activated. A
 * mouse press on the icon or on the date label is passed on as this control's own MouseDown, so a
 * parent can treat the whole tile as one surface.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace XMAS
{
    /// <summary>
    /// Summary description for EssayControl.
    /// </summary>
    public class EssayControl : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.PictureBox essayIcon;
        private System.Windows.Forms.LinkLabel titleLinkLabel;
        private System.Windows.Forms.Label dateModLabel;
        private Essay essay;

        /// <summary>
        /// This is the backing delegate for Activated. The add and remove accessors are
        /// synchronized on the instance, so handlers added or removed at the same time from
        /// different threads are not lost.
        /// </summary>
        private ActivateEventHandler activated;
        public event ActivateEventHandler Activated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { activated += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { activated -= value; }
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public EssayControl()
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

        public Essay Essay
        {
            get
            {
                return essay;
            }
            set
            {
                 // The setter reads from the new essay right away, so the value must not be null.
                 essay = value;
                 titleLinkLabel.Text = essay.Title;
                 // ToShortDateString uses the current culture's short date pattern.
                 dateModLabel.Text = essay.DateModified.ToShortDateString();
                 essayIcon.Image = FileUtility.GetImage16(essay); 
            }

        }


        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.essayIcon = new System.Windows.Forms.PictureBox();
            this.titleLinkLabel = new System.Windows.Forms.LinkLabel();
            this.dateModLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // essayIcon
            // 
            this.essayIcon.Name = "essayIcon";
            this.essayIcon.Size = new System.Drawing.Size(16, 16);
            this.essayIcon.TabIndex = 0;
            this.essayIcon.TabStop = false;
            this.essayIcon.MouseDown += new System.Windows.Forms.MouseEventHandler(this.essayIcon_MouseDown);
            // 
            // titleLinkLabel
            // 
            this.titleLinkLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.titleLinkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.titleLinkLabel.Location = new System.Drawing.Point(16, 0);
            this.titleLinkLabel.Name = "titleLinkLabel";
            this.titleLinkLabel.Size = new System.Drawing.Size(168, 16);
            this.titleLinkLabel.TabIndex = 1;
            this.titleLinkLabel.TabStop = true;
            this.titleLinkLabel.Text = "title";
            this.titleLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.titleLinkLabel_LinkClicked);
            // 
            // dateModLabel
            // 
            this.dateModLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.dateModLabel.Location = new System.Drawing.Point(0, 16);
            this.dateModLabel.Name = "dateModLabel";
            this.dateModLabel.Size = new System.Drawing.Size(184, 16);
            this.dateModLabel.TabIndex = 2;
            this.dateModLabel.Text = "date modified";
            this.dateModLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dateModLabel_MouseDown);
            // 
            // EssayControl
            // 
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.dateModLabel);
            this.Controls.Add(this.titleLinkLabel);
            this.Controls.Add(this.essayIcon);
            this.Name = "EssayControl";
            this.Size = new System.Drawing.Size(184, 32);
            this.ResumeLayout(false);

        }
        #endregion

        protected void OnActivate(EventArgs e)
        {
            // activated is null when there are no subscribers.
            if (activated != null)
            {
                // Subscribers receive this control as the sender, not the link label.
                activated(this, e);
            }
        }

        private void titleLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            this.OnActivate(EventArgs.Empty);
        }

        private void titleLinkLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        /// <summary>
        /// The event args are passed on unchanged, so X and Y stay relative to the child control. A
        /// press at the top-left of the date label reports Y 0, even though that point is 16 pixels
        /// down inside this control.
        /// </summary>
        private void dateModLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }

        private void essayIcon_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            this.OnMouseDown(e);
        }



    }
}
