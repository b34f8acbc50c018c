/*
 * Shows a video resource's title, director, cast and location in read-only labels, and for a clip
 * adds its title, start and end. The clip overload loads the parent resource first, which hides
 * the clip rows, and then fills and shows them, so the order of those calls matters. Start and end
 * go through toHMS, which reformats only values that parse as seconds.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// Plain viewer of a video resource's details, and of a video clip's start and end. It has no
	/// player.
	/// </summary>
	public class PalDisplayVideo : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblDirector;
		private System.Windows.Forms.Label lblCast;
		private System.Windows.Forms.Label lblLocation;
		private System.Windows.Forms.Label lblClip;
		private System.Windows.Forms.Label lblStart;
		private System.Windows.Forms.Label lblEnd;
		private System.Windows.Forms.Label txtTitle;
		private System.Windows.Forms.Label txtDirector;
		private System.Windows.Forms.Label txtCast;
		private System.Windows.Forms.Label txtLocation;
		private System.Windows.Forms.Label txtClip;
		private System.Windows.Forms.Label txtStart;
		private System.Windows.Forms.Label txtEnd;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PalDisplayVideo()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.BackColor = XMASColorScheme.MDIWindow;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblDirector = new System.Windows.Forms.Label();
			this.lblCast = new System.Windows.Forms.Label();
			this.lblLocation = new System.Windows.Forms.Label();
			this.lblClip = new System.Windows.Forms.Label();
			this.lblStart = new System.Windows.Forms.Label();
			this.lblEnd = new System.Windows.Forms.Label();
			this.txtTitle = new System.Windows.Forms.Label();
			this.txtDirector = new System.Windows.Forms.Label();
			this.txtCast = new System.Windows.Forms.Label();
			this.txtLocation = new System.Windows.Forms.Label();
			this.txtClip = new System.Windows.Forms.Label();
			this.txtStart = new System.Windows.Forms.Label();
			this.txtEnd = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new System.Drawing.Point(8, 16);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(72, 20);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Title:";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtTitle
			// 
			this.txtTitle.Location = new System.Drawing.Point(88, 16);
			this.txtTitle.Name = "txtTitle";
			this.txtTitle.Size = new System.Drawing.Size(296, 20);
			this.txtTitle.TabIndex = 1;
			this.txtTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblDirector
			// 
			this.lblDirector.Location = new System.Drawing.Point(8, 40);
			this.lblDirector.Name = "lblDirector";
			this.lblDirector.Size = new System.Drawing.Size(72, 20);
			this.lblDirector.TabIndex = 2;
			this.lblDirector.Text = "Director:";
			this.lblDirector.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtDirector
			// 
			this.txtDirector.Location = new System.Drawing.Point(88, 40);
			this.txtDirector.Name = "txtDirector";
			this.txtDirector.Size = new System.Drawing.Size(296, 20);
			this.txtDirector.TabIndex = 3;
			this.txtDirector.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCast
			// 
			this.lblCast.Location = new System.Drawing.Point(8, 64);
			this.lblCast.Name = "lblCast";
			this.lblCast.Size = new System.Drawing.Size(72, 20);
			this.lblCast.TabIndex = 4;
			this.lblCast.Text = "Cast:";
			this.lblCast.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCast
			// 
			this.txtCast.Location = new System.Drawing.Point(88, 64);
			this.txtCast.Name = "txtCast";
			this.txtCast.Size = new System.Drawing.Size(296, 40);
			this.txtCast.TabIndex = 5;
			// 
			// lblLocation
			// 
			this.lblLocation.Location = new System.Drawing.Point(8, 108);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(72, 20);
			this.lblLocation.TabIndex = 6;
			this.lblLocation.Text = "Location:";
			this.lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtLocation
			// 
			this.txtLocation.Location = new System.Drawing.Point(88, 108);
			this.txtLocation.Name = "txtLocation";
			this.txtLocation.Size = new System.Drawing.Size(296, 20);
			this.txtLocation.TabIndex = 7;
			this.txtLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblClip
			// 
			this.lblClip.Location = new System.Drawing.Point(8, 144);
			this.lblClip.Name = "lblClip";
			this.lblClip.Size = new System.Drawing.Size(72, 20);
			this.lblClip.TabIndex = 8;
			this.lblClip.Text = "Clip:";
			this.lblClip.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblClip.Visible = false;
			// 
			// txtClip
			// 
			this.txtClip.Location = new System.Drawing.Point(88, 144);
			this.txtClip.Name = "txtClip";
			this.txtClip.Size = new System.Drawing.Size(296, 20);
			this.txtClip.TabIndex = 9;
			this.txtClip.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtClip.Visible = false;
			// 
			// lblStart
			// 
			this.lblStart.Location = new System.Drawing.Point(8, 168);
			this.lblStart.Name = "lblStart";
			this.lblStart.Size = new System.Drawing.Size(72, 20);
			this.lblStart.TabIndex = 10;
			this.lblStart.Text = "Start:";
			this.lblStart.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblStart.Visible = false;
			// 
			// txtStart
			// 
			this.txtStart.Location = new System.Drawing.Point(88, 168);
			this.txtStart.Name = "txtStart";
			this.txtStart.Size = new System.Drawing.Size(296, 20);
			this.txtStart.TabIndex = 11;
			this.txtStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtStart.Visible = false;
			// 
			// lblEnd
			// 
			this.lblEnd.Location = new System.Drawing.Point(8, 192);
			this.lblEnd.Name = "lblEnd";
			this.lblEnd.Size = new System.Drawing.Size(72, 20);
			this.lblEnd.TabIndex = 12;
			this.lblEnd.Text = "End:";
			this.lblEnd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.lblEnd.Visible = false;
			// 
			// txtEnd
			// 
			this.txtEnd.Location = new System.Drawing.Point(88, 192);
			this.txtEnd.Name = "txtEnd";
			this.txtEnd.Size = new System.Drawing.Size(296, 20);
			this.txtEnd.TabIndex = 13;
			this.txtEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.txtEnd.Visible = false;
			// 
			// PalDisplayVideo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(400, 224);
			this.Controls.Add(this.txtEnd);
			this.Controls.Add(this.lblEnd);
			this.Controls.Add(this.txtStart);
			this.Controls.Add(this.lblStart);
			this.Controls.Add(this.txtClip);
			this.Controls.Add(this.lblClip);
			this.Controls.Add(this.txtLocation);
			this.Controls.Add(this.lblLocation);
			this.Controls.Add(this.txtCast);
			this.Controls.Add(this.lblCast);
			this.Controls.Add(this.txtDirector);
			this.Controls.Add(this.lblDirector);
			this.Controls.Add(this.txtTitle);
			this.Controls.Add(this.lblTitle);
			this.Name = "PalDisplayVideo";
			this.Text = "Video";
			this.ResumeLayout(false);

		}
		#endregion

		public void LoadData(Resource res)
		{
			ResourceVideo rv = new ResourceVideo(res);
			this.Text = rv.Title;
			txtTitle.Text = rv.Title;
			txtDirector.Text = rv.Director;
			txtCast.Text = rv.Cast;
			txtLocation.Text = rv.Location;
			// A plain resource hides the clip rows, so a viewer reused after a clip does not go on
			// showing that clip's fields.
			showClip(false);
		}

		/// <summary>
		/// The resource's details, then the clip's title, start and end.
		/// </summary>
		public void LoadData(Clip clip)
		{
			// This must run first: it sets the window title and hides the clip rows, and the lines
			// below then overwrite the title and show the rows again.
			LoadData(clip.ParentResource);
			this.Text = clip.Title;
			txtClip.Text = clip.Title;
			txtStart.Text = toHMS(clip.Start);
			txtEnd.Text = toHMS(clip.End);
			showClip(true);
		}

		private void showClip(bool show)
		{
			// Each caption label and its value label always share one visibility.
			lblClip.Visible = txtClip.Visible = show;
			lblStart.Visible = txtStart.Visible = show;
			lblEnd.Visible = txtEnd.Visible = show;
		}

		/// <summary>
		/// A position in seconds as hours:minutes:seconds; anything else is shown as stored.
		/// </summary>
		private static string toHMS(string position)
		{
			double seconds;
			// The invariant culture makes "90.5" parse the same on every locale; a stored
			// "00:01:30" fails to parse and is returned unchanged, and so is null.
			if (Double.TryParse(position, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				return HourMinSecConvert.ConvertToHMS(seconds);
			return position;
		}
	}
}
