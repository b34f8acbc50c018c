/*
 * Hosts an ImageEditor in a scrolling panel under a toolbar, and keeps the toolbar and the editor
 * in step through the editor's UpdateUI event. Loading a resource or a clip resets the editor to
 * view mode at 100% and gives it the new image; a clip then replays its stored description as an
 * ActionBuffer. The radio buttons write the editor's Mode, and updateButtons reads Mode, zoom and
 * what the editor can do back into the controls, so the editor holds the state. Both save buttons
 * pass the editor's clip description to SaveClipForm, together with either the loaded clip or the
 * loaded resource.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using XMAS.Images;

namespace XMAS
{
	/// <summary>
	/// MDI viewer and editor of an image resource or image clip. The buttons drive the
	/// ImageEditor's modes and actions; Save and Save As keep the edits as an image clip.
	/// </summary>
	public class PalDisplayImage : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private XMAS.Images.ImageEditor imageEditor;
		private System.Windows.Forms.RadioButton rbView;
		private System.Windows.Forms.RadioButton rbSelect;
		private System.Windows.Forms.RadioButton rbAnnotate;
		private System.Windows.Forms.RadioButton rbRectangle;
		private System.Windows.Forms.Button btnRotate;
		private System.Windows.Forms.Button btnCrop;
		private System.Windows.Forms.Button btnZoomIn;
		private System.Windows.Forms.Button btnZoomOut;
		private System.Windows.Forms.Label lblZoom;
		private System.Windows.Forms.Button btnRevert;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnSaveAs;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// This is the resource whose image is shown; saveNewClip attaches any new clip to it.
		/// </summary>
		private Resource loadedResource;
		/// <summary>
		/// Null while a plain resource is shown; btnSave_Click uses it to choose between
		/// overwriting the clip and saving a new one.
		/// </summary>
		private Clip loadedClip;

		public PalDisplayImage()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.BackColor = XMASColorScheme.MDIWindow;
			// Run once with no image loaded, so every action button starts disabled and View
			// starts checked.
			updateButtons();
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
			this.components = new System.ComponentModel.Container();
			this.panel1 = new System.Windows.Forms.Panel();
			this.rbView = new System.Windows.Forms.RadioButton();
			this.rbSelect = new System.Windows.Forms.RadioButton();
			this.btnCrop = new System.Windows.Forms.Button();
			this.rbAnnotate = new System.Windows.Forms.RadioButton();
			this.rbRectangle = new System.Windows.Forms.RadioButton();
			this.btnRotate = new System.Windows.Forms.Button();
			this.btnZoomIn = new System.Windows.Forms.Button();
			this.btnZoomOut = new System.Windows.Forms.Button();
			this.lblZoom = new System.Windows.Forms.Label();
			this.btnRevert = new System.Windows.Forms.Button();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnSaveAs = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.imageEditor = new XMAS.Images.ImageEditor();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.rbView);
			this.panel1.Controls.Add(this.rbSelect);
			this.panel1.Controls.Add(this.btnCrop);
			this.panel1.Controls.Add(this.rbAnnotate);
			this.panel1.Controls.Add(this.rbRectangle);
			this.panel1.Controls.Add(this.btnRotate);
			this.panel1.Controls.Add(this.btnZoomIn);
			this.panel1.Controls.Add(this.btnZoomOut);
			this.panel1.Controls.Add(this.lblZoom);
			this.panel1.Controls.Add(this.btnRevert);
			this.panel1.Controls.Add(this.btnSave);
			this.panel1.Controls.Add(this.btnSaveAs);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(752, 36);
			this.panel1.TabIndex = 0;
			// 
			// rbView
			// 
			this.rbView.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbView.Checked = true;
			this.rbView.Location = new System.Drawing.Point(4, 6);
			this.rbView.Name = "rbView";
			this.rbView.Size = new System.Drawing.Size(48, 24);
			this.rbView.TabIndex = 0;
			this.rbView.TabStop = true;
			this.rbView.Text = "View";
			this.rbView.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.rbView, "Plain view; rotate works in this mode");
			this.rbView.CheckedChanged += new System.EventHandler(this.mode_CheckedChanged);
			// 
			// rbSelect
			// 
			this.rbSelect.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbSelect.Location = new System.Drawing.Point(56, 6);
			this.rbSelect.Name = "rbSelect";
			this.rbSelect.Size = new System.Drawing.Size(56, 24);
			this.rbSelect.TabIndex = 1;
			this.rbSelect.Text = "Select";
			this.rbSelect.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.rbSelect, "Drag the area to crop");
			this.rbSelect.CheckedChanged += new System.EventHandler(this.mode_CheckedChanged);
			// 
			// btnCrop
			// 
			this.btnCrop.Location = new System.Drawing.Point(116, 6);
			this.btnCrop.Name = "btnCrop";
			this.btnCrop.Size = new System.Drawing.Size(48, 24);
			this.btnCrop.TabIndex = 2;
			this.btnCrop.Text = "Crop";
			this.toolTip1.SetToolTip(this.btnCrop, "Crop to the selected area");
			this.btnCrop.Click += new System.EventHandler(this.btnCrop_Click);
			// 
			// rbAnnotate
			// 
			this.rbAnnotate.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbAnnotate.Location = new System.Drawing.Point(168, 6);
			this.rbAnnotate.Name = "rbAnnotate";
			this.rbAnnotate.Size = new System.Drawing.Size(48, 24);
			this.rbAnnotate.TabIndex = 3;
			this.rbAnnotate.Text = "Text";
			this.rbAnnotate.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.rbAnnotate, "Drag a box, type, then press Enter");
			this.rbAnnotate.CheckedChanged += new System.EventHandler(this.mode_CheckedChanged);
			// 
			// rbRectangle
			// 
			this.rbRectangle.Appearance = System.Windows.Forms.Appearance.Button;
			this.rbRectangle.Location = new System.Drawing.Point(220, 6);
			this.rbRectangle.Name = "rbRectangle";
			this.rbRectangle.Size = new System.Drawing.Size(72, 24);
			this.rbRectangle.TabIndex = 4;
			this.rbRectangle.Text = "Rectangle";
			this.rbRectangle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.toolTip1.SetToolTip(this.rbRectangle, "Drag to draw a rectangle");
			this.rbRectangle.CheckedChanged += new System.EventHandler(this.mode_CheckedChanged);
			// 
			// btnRotate
			// 
			this.btnRotate.Location = new System.Drawing.Point(304, 6);
			this.btnRotate.Name = "btnRotate";
			this.btnRotate.Size = new System.Drawing.Size(56, 24);
			this.btnRotate.TabIndex = 5;
			this.btnRotate.Text = "Rotate";
			this.toolTip1.SetToolTip(this.btnRotate, "Rotate 90 degrees clockwise");
			this.btnRotate.Click += new System.EventHandler(this.btnRotate_Click);
			// 
			// btnZoomIn
			// 
			this.btnZoomIn.Location = new System.Drawing.Point(372, 6);
			this.btnZoomIn.Name = "btnZoomIn";
			this.btnZoomIn.Size = new System.Drawing.Size(28, 24);
			this.btnZoomIn.TabIndex = 6;
			this.btnZoomIn.Text = "+";
			this.toolTip1.SetToolTip(this.btnZoomIn, "Zoom in");
			this.btnZoomIn.Click += new System.EventHandler(this.btnZoomIn_Click);
			// 
			// btnZoomOut
			// 
			this.btnZoomOut.Location = new System.Drawing.Point(404, 6);
			this.btnZoomOut.Name = "btnZoomOut";
			this.btnZoomOut.Size = new System.Drawing.Size(28, 24);
			this.btnZoomOut.TabIndex = 7;
			this.btnZoomOut.Text = "-";
			this.toolTip1.SetToolTip(this.btnZoomOut, "Zoom out");
			this.btnZoomOut.Click += new System.EventHandler(this.btnZoomOut_Click);
			// 
			// lblZoom
			// 
			this.lblZoom.Location = new System.Drawing.Point(436, 6);
			this.lblZoom.Name = "lblZoom";
			this.lblZoom.Size = new System.Drawing.Size(48, 24);
			this.lblZoom.TabIndex = 8;
			this.lblZoom.Text = "100%";
			this.lblZoom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// btnRevert
			// 
			this.btnRevert.Location = new System.Drawing.Point(488, 6);
			this.btnRevert.Name = "btnRevert";
			this.btnRevert.Size = new System.Drawing.Size(56, 24);
			this.btnRevert.TabIndex = 9;
			this.btnRevert.Text = "Revert";
			this.toolTip1.SetToolTip(this.btnRevert, "Revert to the original image");
			this.btnRevert.Click += new System.EventHandler(this.btnRevert_Click);
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(556, 6);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(56, 24);
			this.btnSave.TabIndex = 10;
			this.btnSave.Text = "Save";
			this.toolTip1.SetToolTip(this.btnSave, "Save Current Clip");
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnSaveAs
			// 
			this.btnSaveAs.Location = new System.Drawing.Point(616, 6);
			this.btnSaveAs.Name = "btnSaveAs";
			this.btnSaveAs.Size = new System.Drawing.Size(72, 24);
			this.btnSaveAs.TabIndex = 11;
			this.btnSaveAs.Text = "Save As";
			this.toolTip1.SetToolTip(this.btnSaveAs, "Save the edits as a new clip");
			this.btnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
			// 
			// panel2
			// 
			this.panel2.AutoScroll = true;
			this.panel2.BackColor = System.Drawing.Color.DarkGray;
			this.panel2.Controls.Add(this.imageEditor);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 36);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(752, 490);
			this.panel2.TabIndex = 1;
			// 
			// imageEditor
			// 
			this.imageEditor.BackColor = System.Drawing.Color.White;
			this.imageEditor.ForeColor = System.Drawing.Color.Red;
			this.imageEditor.Location = new System.Drawing.Point(0, 0);
			this.imageEditor.Name = "imageEditor";
			this.imageEditor.Size = new System.Drawing.Size(300, 300);
			this.imageEditor.TabIndex = 0;
			this.imageEditor.MouseDown += new System.Windows.Forms.MouseEventHandler(this.imageEditor_MouseDown);
			this.imageEditor.UpdateUI += new XMAS.Images.UpdateUIEventHandler(this.imageEditor_UpdateUI);
			// 
			// PalDisplayImage
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(752, 526);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "PalDisplayImage";
			this.Text = "Image Viewer";
			this.Load += new System.EventHandler(this.PalDisplayImage_Load);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Shows the image resource unedited. The edits of a clip shown before are dropped.
		/// </summary>
		public void LoadData(Resource res)
		{
			if (loadImage(res))
			{
				loadedClip = null;
				this.Text = res.Title;
			}
		}

		/// <summary>
		/// Shows the clip's resource image and replays the clip's saved edits and zoom on it.
		/// </summary>
		public void LoadData(Clip clip)
		{
			// The ImageClip is built before the image loads; if loading fails, nothing on the form
			// changes.
			ImageClip ic = new ImageClip(clip);
			if (loadImage(clip.ParentResource))
			{
				loadedClip = clip;
				// An empty description means the clip has no edits, so no ActionBuffer is built.
				if (ic.Description.Length > 0)
					imageEditor.AddAllActions(new ActionBuffer(ic.Description));
				this.Text = clip.Title + " - " + clip.ParentResource.Title;
			}
		}

		/// <summary>
		/// Gives the editor the resource's image. When it cannot be read, says so, keeps what was
		/// shown and returns false.
		/// </summary>
		private bool loadImage(Resource res)
		{
			Image im = new ResourceImage(res).Image;
			if (im == null)
			{
				MessageBox.Show(this, "The image of \"" + res.Title + "\" could not be loaded.", "Image Viewer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			loadedResource = res;
			// Mode and zoom are reset so a new image never inherits the previous image's tool or
			// scale.
			imageEditor.Mode = Mode.None;
			imageEditor.ZoomFactor = 1.0;
			imageEditor.Image = im;
			return true;
		}

		/// <summary>
		/// Keeps the buttons in step with the editor: the mode shown, what can be done now, the
		/// zoom.
		/// </summary>
		private void updateButtons()
		{
			bool loaded = imageEditor.Image != null;
			// Setting Checked fires mode_CheckedChanged: a button set to false returns early, and
			// the one set to true writes back the mode already in effect.
			rbView.Checked = imageEditor.Mode == Mode.None;
			rbSelect.Checked = imageEditor.Mode == Mode.Selection;
			rbAnnotate.Checked = imageEditor.Mode == Mode.Annotate;
			rbRectangle.Checked = imageEditor.Mode == Mode.DrawRectangle;
			btnRotate.Enabled = loaded && imageEditor.CanRotate();
			btnCrop.Enabled = loaded && imageEditor.CanCrop();
			// Doubling and halving from 1.0 moves the zoom through 0.125, 0.25, 0.5, 1, 2, 4 and
			// 8; at 8 the + button is disabled, and at 0.125 the - button is disabled.
			btnZoomIn.Enabled = loaded && imageEditor.ZoomFactor < 8;
			btnZoomOut.Enabled = loaded && imageEditor.ZoomFactor > 0.125;
			// The cast truncates the value, so a zoom of 0.125 shows as 12%.
			lblZoom.Text = (int)(imageEditor.ZoomFactor * 100) + "%";
			btnRevert.Enabled = loaded;
			btnSave.Enabled = loaded;
			btnSaveAs.Enabled = loaded;
		}

		/// <summary>
		/// The form's scaling on first show stretches the editor as well; it gets the image's
		/// size back.
		/// </summary>
		private void PalDisplayImage_Load(object sender, System.EventArgs e)
		{
			if (imageEditor.EditedImage != null)
				imageEditor.Size = imageEditor.toWorldCoordinate(imageEditor.EditedImage.Size);
		}

		private void imageEditor_UpdateUI(object sender, System.EventArgs e)
		{
			updateButtons();
		}

		private void mode_CheckedChanged(object sender, System.EventArgs e)
		{
			RadioButton rb = (RadioButton)sender;
			// Checking one radio button unchecks another, which raises this event twice; only the
			// newly checked button goes on to set the mode.
			if (!rb.Checked)
				return;
			if (rb == rbView)
				imageEditor.Mode = Mode.None;
			else if (rb == rbSelect)
				imageEditor.Mode = Mode.Selection;
			else if (rb == rbAnnotate)
				imageEditor.Mode = Mode.Annotate;
			else
				imageEditor.Mode = Mode.DrawRectangle;
			// Focus moves to the editor so that keys typed for an annotation reach the editor
			// rather than the radio button.
			imageEditor.Focus();
		}

		/// <summary>
		/// The editor takes the keys of an annotation only while it has the focus.
		/// </summary>
		private void imageEditor_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			imageEditor.Focus();
		}

		private void btnRotate_Click(object sender, System.EventArgs e)
		{
			imageEditor.Rotate90();
		}

		private void btnCrop_Click(object sender, System.EventArgs e)
		{
			imageEditor.Crop();
		}

		private void btnZoomIn_Click(object sender, System.EventArgs e)
		{
			// No bound is checked here; the limits rely on updateButtons disabling the button at
			// 8.
			imageEditor.ZoomFactor = imageEditor.ZoomFactor * 2;
		}

		private void btnZoomOut_Click(object sender, System.EventArgs e)
		{
			imageEditor.ZoomFactor = imageEditor.ZoomFactor / 2;
		}

		private void btnRevert_Click(object sender, System.EventArgs e)
		{
			imageEditor.Revert();
		}

		/// <summary>
		/// Saves over the clip shown when it is the user's own; anything else is saved as a new
		/// clip.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// Only a clip that belongs to the current user and has a positive ID is overwritten;
			// another user's clip, or one without a stored ID, goes to saveNewClip.
			if (loadedClip != null && loadedClip.UserID == UserInfo.getCurrentUser().ID && loadedClip.ID > 0)
			{
				SaveClipForm sClip = new SaveClipForm(loadedClip, imageEditor.GetClipDescription());
				sClip.ShowDialog(this);
			}
			else
				saveNewClip();
		}

		private void btnSaveAs_Click(object sender, System.EventArgs e)
		{
			saveNewClip();
		}

		private void saveNewClip()
		{
			// A blank SaveClipForm is given the resource and the current edits, so the user names
			// the new clip in that form.
			SaveClipForm sClip = new SaveClipForm();
			sClip.Resource = loadedResource;
			sClip.Desc = imageEditor.GetClipDescription();
			sClip.ShowDialog(this);
		}
	}
}
