/*
 * Provides a three-tab Windows Forms editor, with DVD, Images and Text pages, for adding, changing
 * and deleting resources kept in a SQL Server database reached through the dbConn setting. Each
 * tab shows stored titles in a list box whose Tag holds the matching Resource objects in the same
 * order. Choosing a title builds a ResourceDVD, ResourceImage or ResourceText into rdvd, rim or
 * rtext, fills the fields, and splits all user groups into an available list and an included list.
 * Add and save handlers check titles, disc IDs or URLs, ask for confirmation, then write the
 * Resources row, the type-specific row and the UserGroups_Resources links in one transaction, and
 * finally reload the list and in several cases a FileUtility.Desktop panel. Every database helper
 * opens and closes its own connection, and dropping a Resource on the form selects it through
 * LoadResource.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.IO;
using System.Text.RegularExpressions;

namespace XMAS
{
	/// <summary>
	/// Summary description for PalResourcesAddEdit.
	/// </summary>
	public class PalResourcesAddEdit : System.Windows.Forms.Form
	{
		/// <summary>
		/// Holds the resource last passed to LoadResourceDVD; the DVD save, update and delete
		/// handlers work from rdvd, which the list selection sets.
		/// </summary>
		private Resource resDVD;
		private System.Windows.Forms.TabPage tbpDVD;
		private System.Windows.Forms.TabPage tbpText;
		private System.Windows.Forms.TabControl tbcResources;
		/// <summary>
		/// Hidden 16-by-16 DVD ActiveX control, read only by btnGetID_Click to get the unique ID of
		/// the disc in the drive.
		/// </summary>
		private AxMSWEBDVDLib.AxMSWebDVD axMSWebDVD1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Button btnGetID;
		/// <summary>
		/// Disc ID of the DVD; btnDVDSaveNew_Click refuses a blank value or one already stored in
		/// ResourcesDVD, while btnDVDUpdate_Click writes the box as it stands.
		/// </summary>
		private System.Windows.Forms.TextBox tbxDVDUniqueID;
		private System.Windows.Forms.TextBox tbxDVDCast;
		private System.Windows.Forms.TextBox tbxDVDDirector;
		private System.Windows.Forms.TextBox tbxDVDTitle;
		private System.Windows.Forms.ComboBox cbxDVDFormat;
		private System.Windows.Forms.TextBox tbxDVDLanguage;
		private System.Windows.Forms.Label lblLanguage;
		private System.Windows.Forms.Button btnDVDSaveNew;
		private System.Windows.Forms.Button btnDVDUpdate;
		/// <summary>
		/// Status line on the DVD tab; successful adds and updates write a timestamped message
		/// here, while failures are shown in message boxes.
		/// </summary>
		private System.Windows.Forms.Label lblMessages;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private System.Windows.Forms.TextBox tbxFileName;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.TextBox tbxTitle;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TabPage tbpImage;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox textBox2;
		private System.Windows.Forms.Button button2;
		/// <summary>
		/// URL of the image; any change to it disables Add and Save until doLoadImage downloads and
		/// decodes the address again.
		/// </summary>
		private System.Windows.Forms.TextBox imgFileTextBox;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Shows image titles only; its Tag holds the matching ArrayList of Resource objects in the
		/// same order, so a selected index is also an index into Tag.
		/// </summary>
		private System.Windows.Forms.ListBox imageResources;
		/// <summary>
		/// Container for components that need disposing, such as the GroupTransferArrows image
		/// list; Dispose releases it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button3;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.ListBox textResources;
		private System.Windows.Forms.Label label10;
		/// <summary>
		/// Read-only body of the text resource, filled from a file by doLoadText or from stored
		/// text on selection, and written to the Data column on add and save.
		/// </summary>
		private System.Windows.Forms.RichTextBox richTextBox1;
		/// <summary>
		/// Image resource being edited; null means no selection, in which case Save offers to add
		/// instead. doLoadImage also clears it when a download fails.
		/// </summary>
		private ResourceImage rim;
		/// <summary>
		/// DVD resource currently selected, set only by DVDResources_SelectedIndexChanged; the DVD
		/// update and delete handlers refuse to run while it is null.
		/// </summary>
		private ResourceDVD rdvd;
		/// <summary>
		/// Text resource currently selected; it returns to null after an add, save or delete, which
		/// sends the next Save down the add path.
		/// </summary>
		private ResourceText rtext;
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem menuItem5;
		/// <summary>
		/// Like imageResources, shows titles while Tag holds the parallel list of Resource objects
		/// that LoadResource searches.
		/// </summary>
		private System.Windows.Forms.ListBox DVDResources;
		private System.Windows.Forms.Label lblDVDResources;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.TextBox txtCommentBox;
		private System.Windows.Forms.Button delImgBtn;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.TextBox tbxImgComment;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.TextBox tbxYear;
		private System.Windows.Forms.TextBox tbxPublisher;
		private System.Windows.Forms.TextBox tbxEditor;
		private System.Windows.Forms.TextBox tbxAuthor;
		private System.Windows.Forms.Label lblUserGroup;

		/// <summary>
		/// Available groups for the DVD resource, multi-select; with cmbIncludedGroupsDVD it splits
		/// all groups so that each sits in one list or the other.
		/// </summary>
		private System.Windows.Forms.ListBox cmbGroupNamesDVD;
		private System.Windows.Forms.ListBox cmbGroupNamesImages;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Button button6;
		private System.Windows.Forms.Label lblImagesError;
		private System.Windows.Forms.Label lblTextErrors;
		private System.Windows.Forms.Label lblResourceGroups;
		/// <summary>
		/// Groups the DVD resource should be linked to; on save its contents, not the database,
		/// decide which UserGroups_Resources rows are inserted or deleted.
		/// </summary>
		private System.Windows.Forms.ListBox cmbIncludedGroupsDVD;
		/// <summary>
		/// Arrow images for the transfer buttons: index 0 is shown on buttons that move groups into
		/// an included list, index 1 on those that move them back.
		/// </summary>
		private System.Windows.Forms.ImageList GroupTransferArrows;
		private System.Windows.Forms.Button btnDVDToIG;
		private System.Windows.Forms.Button btnDVDToG;
		private System.Windows.Forms.Label label20;
		/// <summary>
		/// Included groups for the image resource, read by addImageResource and EditResourceImage
		/// when writing links.
		/// </summary>
		private System.Windows.Forms.ListBox lbxIncludedGroupsImages;
		private System.Windows.Forms.Label label23;
		private System.Windows.Forms.Label label24;
		private System.Windows.Forms.Button deleteTxtResButton;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Button btnImagesToG;
		private System.Windows.Forms.Button btnImagesToIG;
		private System.Windows.Forms.Button btnTextToG;
		private System.Windows.Forms.Button btnTextToIG;
		/// <summary>
		/// Included groups for the text resource, read by addTextResource and EditResourceText;
		/// btnAdd_Click does not read it.
		/// </summary>
		private System.Windows.Forms.ListBox cmbIncludedGroupsText;
		private System.Windows.Forms.ListBox cmbGroupNamesText;
		private ArrayList list;
		private ArrayList selectedGroupsDVD = new ArrayList();
		private ArrayList selectedGroupsImages = new ArrayList();
		private ArrayList selectedGroupsText = new ArrayList();
		private ArrayList selectedGroupsURL = new ArrayList();
		private ArrayList selectedGroupsVid = new ArrayList();
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblPreview;

		public PalResourcesAddEdit()
		{
			// InitializeComponent has to run first because loadDVDGroups fills list boxes it
			// creates; the group query then runs a second time to fill the list field.
			InitializeComponent();
			loadDVDGroups();

			list = this.GetGroups();

			// Set the backbround of the tabpage 3.
			tbpImage.BackColor = XMASColorScheme.MDIWindow;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true only on an explicit Dispose call, and only then is the component
			// container released before the base form disposes its controls.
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PalResourcesAddEdit));
			this.tbcResources = new System.Windows.Forms.TabControl();
			this.tbpDVD = new System.Windows.Forms.TabPage();
			this.btnDVDToG = new System.Windows.Forms.Button();
			this.GroupTransferArrows = new System.Windows.Forms.ImageList(this.components);
			this.btnDVDToIG = new System.Windows.Forms.Button();
			this.cmbIncludedGroupsDVD = new System.Windows.Forms.ListBox();
			this.lblResourceGroups = new System.Windows.Forms.Label();
			this.button6 = new System.Windows.Forms.Button();
			this.cmbGroupNamesDVD = new System.Windows.Forms.ListBox();
			this.lblUserGroup = new System.Windows.Forms.Label();
			this.lblDVDResources = new System.Windows.Forms.Label();
			this.DVDResources = new System.Windows.Forms.ListBox();
			this.lblMessages = new System.Windows.Forms.Label();
			this.lblLanguage = new System.Windows.Forms.Label();
			this.tbxDVDLanguage = new System.Windows.Forms.TextBox();
			this.cbxDVDFormat = new System.Windows.Forms.ComboBox();
			this.btnGetID = new System.Windows.Forms.Button();
			this.btnDVDSaveNew = new System.Windows.Forms.Button();
			this.btnDVDUpdate = new System.Windows.Forms.Button();
			this.tbxDVDCast = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tbxDVDUniqueID = new System.Windows.Forms.TextBox();
			this.tbxDVDDirector = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.tbxDVDTitle = new System.Windows.Forms.TextBox();
			this.axMSWebDVD1 = new AxMSWEBDVDLib.AxMSWebDVD();
			this.tbpImage = new System.Windows.Forms.TabPage();
			this.lblPreview = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.label20 = new System.Windows.Forms.Label();
			this.btnImagesToG = new System.Windows.Forms.Button();
			this.btnImagesToIG = new System.Windows.Forms.Button();
			this.lbxIncludedGroupsImages = new System.Windows.Forms.ListBox();
			this.lblImagesError = new System.Windows.Forms.Label();
			this.cmbGroupNamesImages = new System.Windows.Forms.ListBox();
			this.label17 = new System.Windows.Forms.Label();
			this.tbxImgComment = new System.Windows.Forms.TextBox();
			this.label12 = new System.Windows.Forms.Label();
			this.delImgBtn = new System.Windows.Forms.Button();
			this.button3 = new System.Windows.Forms.Button();
			this.imageResources = new System.Windows.Forms.ListBox();
			this.label8 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.textBox2 = new System.Windows.Forms.TextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.imgFileTextBox = new System.Windows.Forms.TextBox();
			this.tbpText = new System.Windows.Forms.TabPage();
			this.label23 = new System.Windows.Forms.Label();
			this.btnTextToG = new System.Windows.Forms.Button();
			this.btnTextToIG = new System.Windows.Forms.Button();
			this.cmbIncludedGroupsText = new System.Windows.Forms.ListBox();
			this.cmbGroupNamesText = new System.Windows.Forms.ListBox();
			this.label24 = new System.Windows.Forms.Label();
			this.lblTextErrors = new System.Windows.Forms.Label();
			this.tbxYear = new System.Windows.Forms.TextBox();
			this.label16 = new System.Windows.Forms.Label();
			this.tbxPublisher = new System.Windows.Forms.TextBox();
			this.label15 = new System.Windows.Forms.Label();
			this.tbxEditor = new System.Windows.Forms.TextBox();
			this.label14 = new System.Windows.Forms.Label();
			this.tbxAuthor = new System.Windows.Forms.TextBox();
			this.label13 = new System.Windows.Forms.Label();
			this.txtCommentBox = new System.Windows.Forms.TextBox();
			this.label11 = new System.Windows.Forms.Label();
			this.richTextBox1 = new System.Windows.Forms.RichTextBox();
			this.contextMenu1 = new System.Windows.Forms.ContextMenu();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.label10 = new System.Windows.Forms.Label();
			this.textResources = new System.Windows.Forms.ListBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.tbxTitle = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.tbxFileName = new System.Windows.Forms.TextBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.deleteTxtResButton = new System.Windows.Forms.Button();
			this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
			this.tbcResources.SuspendLayout();
			this.tbpDVD.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axMSWebDVD1)).BeginInit();
			this.tbpImage.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tbpText.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbcResources
			// 
			this.tbcResources.AllowDrop = true;
			this.tbcResources.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbcResources.Controls.Add(this.tbpDVD);
			this.tbcResources.Controls.Add(this.tbpImage);
			this.tbcResources.Controls.Add(this.tbpText);
			this.tbcResources.Location = new System.Drawing.Point(0, 0);
			this.tbcResources.Name = "tbcResources";
			this.tbcResources.SelectedIndex = 0;
			this.tbcResources.Size = new System.Drawing.Size(680, 560);
			this.tbcResources.TabIndex = 0;
			this.tbcResources.Click += new System.EventHandler(this.tbcResources_Click);
			this.tbcResources.DragEnter += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragEnter);
			this.tbcResources.DragDrop += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragDrop);
			// 
			// tbpDVD
			// 
			this.tbpDVD.AllowDrop = true;
			this.tbpDVD.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbpDVD.Controls.Add(this.btnDVDToG);
			this.tbpDVD.Controls.Add(this.btnDVDToIG);
			this.tbpDVD.Controls.Add(this.cmbIncludedGroupsDVD);
			this.tbpDVD.Controls.Add(this.lblResourceGroups);
			this.tbpDVD.Controls.Add(this.button6);
			this.tbpDVD.Controls.Add(this.cmbGroupNamesDVD);
			this.tbpDVD.Controls.Add(this.lblUserGroup);
			this.tbpDVD.Controls.Add(this.lblDVDResources);
			this.tbpDVD.Controls.Add(this.DVDResources);
			this.tbpDVD.Controls.Add(this.lblMessages);
			this.tbpDVD.Controls.Add(this.lblLanguage);
			this.tbpDVD.Controls.Add(this.tbxDVDLanguage);
			this.tbpDVD.Controls.Add(this.cbxDVDFormat);
			this.tbpDVD.Controls.Add(this.btnGetID);
			this.tbpDVD.Controls.Add(this.btnDVDSaveNew);
			this.tbpDVD.Controls.Add(this.btnDVDUpdate);
			this.tbpDVD.Controls.Add(this.tbxDVDCast);
			this.tbpDVD.Controls.Add(this.label5);
			this.tbpDVD.Controls.Add(this.tbxDVDUniqueID);
			this.tbpDVD.Controls.Add(this.tbxDVDDirector);
			this.tbpDVD.Controls.Add(this.label4);
			this.tbpDVD.Controls.Add(this.label2);
			this.tbpDVD.Controls.Add(this.label1);
			this.tbpDVD.Controls.Add(this.tbxDVDTitle);
			this.tbpDVD.Controls.Add(this.axMSWebDVD1);
			this.tbpDVD.Location = new System.Drawing.Point(4, 22);
			this.tbpDVD.Name = "tbpDVD";
			this.tbpDVD.Size = new System.Drawing.Size(672, 534);
			this.tbpDVD.TabIndex = 0;
			this.tbpDVD.Text = "DVD";
			this.tbpDVD.DragEnter += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragEnter);
			this.tbpDVD.DragDrop += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragDrop);
			// 
			// btnDVDToG
			// 
			this.btnDVDToG.ImageIndex = 1;
			this.btnDVDToG.ImageList = this.GroupTransferArrows;
			this.btnDVDToG.Location = new System.Drawing.Point(200, 352);
			this.btnDVDToG.Name = "btnDVDToG";
			this.btnDVDToG.Size = new System.Drawing.Size(33, 16);
			this.btnDVDToG.TabIndex = 41;
			this.btnDVDToG.Click += new System.EventHandler(this.btnDVDToG_Click);
			// 
			// GroupTransferArrows
			// 
			this.GroupTransferArrows.ImageSize = new System.Drawing.Size(32, 16);
			this.GroupTransferArrows.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("GroupTransferArrows.ImageStream")));
			this.GroupTransferArrows.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// btnDVDToIG
			// 
			this.btnDVDToIG.ImageIndex = 0;
			this.btnDVDToIG.ImageList = this.GroupTransferArrows;
			this.btnDVDToIG.Location = new System.Drawing.Point(200, 320);
			this.btnDVDToIG.Name = "btnDVDToIG";
			this.btnDVDToIG.Size = new System.Drawing.Size(33, 17);
			this.btnDVDToIG.TabIndex = 40;
			this.btnDVDToIG.Click += new System.EventHandler(this.btnDVDToIG_Click);
			// 
			// cmbIncludedGroupsDVD
			// 
			this.cmbIncludedGroupsDVD.Location = new System.Drawing.Point(248, 312);
			this.cmbIncludedGroupsDVD.Name = "cmbIncludedGroupsDVD";
			this.cmbIncludedGroupsDVD.Size = new System.Drawing.Size(192, 69);
			this.cmbIncludedGroupsDVD.TabIndex = 39;
			// 
			// lblResourceGroups
			// 
			this.lblResourceGroups.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblResourceGroups.Location = new System.Drawing.Point(264, 280);
			this.lblResourceGroups.Name = "lblResourceGroups";
			this.lblResourceGroups.Size = new System.Drawing.Size(120, 23);
			this.lblResourceGroups.TabIndex = 38;
			this.lblResourceGroups.Text = "Included Groups";
			this.lblResourceGroups.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// button6
			// 
			this.button6.BackColor = System.Drawing.Color.Gainsboro;
			this.button6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button6.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button6.Location = new System.Drawing.Point(232, 400);
			this.button6.Name = "button6";
			this.button6.Size = new System.Drawing.Size(120, 23);
			this.button6.TabIndex = 37;
			this.button6.Text = "Delete Resource";
			this.button6.Click += new System.EventHandler(this.button6_Click);
			// 
			// cmbGroupNamesDVD
			// 
			this.cmbGroupNamesDVD.Location = new System.Drawing.Point(8, 312);
			this.cmbGroupNamesDVD.Name = "cmbGroupNamesDVD";
			this.cmbGroupNamesDVD.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.cmbGroupNamesDVD.Size = new System.Drawing.Size(184, 69);
			this.cmbGroupNamesDVD.TabIndex = 36;
			// 
			// lblUserGroup
			// 
			this.lblUserGroup.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblUserGroup.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblUserGroup.Location = new System.Drawing.Point(56, 280);
			this.lblUserGroup.Name = "lblUserGroup";
			this.lblUserGroup.Size = new System.Drawing.Size(56, 23);
			this.lblUserGroup.TabIndex = 35;
			this.lblUserGroup.Text = "Groups";
			this.lblUserGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDVDResources
			// 
			this.lblDVDResources.Location = new System.Drawing.Point(424, 8);
			this.lblDVDResources.Name = "lblDVDResources";
			this.lblDVDResources.TabIndex = 34;
			this.lblDVDResources.Text = "DVD Resources";
			// 
			// DVDResources
			// 
			this.DVDResources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.DVDResources.HorizontalScrollbar = true;
			this.DVDResources.Location = new System.Drawing.Point(424, 32);
			this.DVDResources.Name = "DVDResources";
			this.DVDResources.Size = new System.Drawing.Size(176, 212);
			this.DVDResources.TabIndex = 33;
			this.DVDResources.SelectedIndexChanged += new System.EventHandler(this.DVDResources_SelectedIndexChanged);
			// 
			// lblMessages
			// 
			this.lblMessages.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessages.ForeColor = System.Drawing.Color.Red;
			this.lblMessages.Location = new System.Drawing.Point(16, 432);
			this.lblMessages.Name = "lblMessages";
			this.lblMessages.Size = new System.Drawing.Size(208, 23);
			this.lblMessages.TabIndex = 32;
			this.lblMessages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblLanguage
			// 
			this.lblLanguage.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLanguage.Location = new System.Drawing.Point(8, 200);
			this.lblLanguage.Name = "lblLanguage";
			this.lblLanguage.Size = new System.Drawing.Size(120, 23);
			this.lblLanguage.TabIndex = 29;
			this.lblLanguage.Text = "Language:";
			this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxDVDLanguage
			// 
			this.tbxDVDLanguage.Location = new System.Drawing.Point(128, 200);
			this.tbxDVDLanguage.Name = "tbxDVDLanguage";
			this.tbxDVDLanguage.Size = new System.Drawing.Size(272, 20);
			this.tbxDVDLanguage.TabIndex = 28;
			this.tbxDVDLanguage.Text = "";
			// 
			// cbxDVDFormat
			// 
			this.cbxDVDFormat.Location = new System.Drawing.Point(128, 48);
			this.cbxDVDFormat.Name = "cbxDVDFormat";
			this.cbxDVDFormat.Size = new System.Drawing.Size(272, 21);
			this.cbxDVDFormat.TabIndex = 27;
			this.cbxDVDFormat.Text = "Not Available";
			// 
			// btnGetID
			// 
			this.btnGetID.BackColor = System.Drawing.Color.LightGray;
			this.btnGetID.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.btnGetID.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnGetID.ForeColor = System.Drawing.Color.Black;
			this.btnGetID.Location = new System.Drawing.Point(0, 80);
			this.btnGetID.Name = "btnGetID";
			this.btnGetID.Size = new System.Drawing.Size(128, 23);
			this.btnGetID.TabIndex = 26;
			this.btnGetID.Text = "DVD Unique ID:";
			this.btnGetID.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnGetID.Click += new System.EventHandler(this.btnGetID_Click);
			// 
			// btnDVDSaveNew
			// 
			this.btnDVDSaveNew.BackColor = System.Drawing.Color.LightGray;
			this.btnDVDSaveNew.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDVDSaveNew.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDVDSaveNew.ForeColor = System.Drawing.Color.Black;
			this.btnDVDSaveNew.Location = new System.Drawing.Point(8, 400);
			this.btnDVDSaveNew.Name = "btnDVDSaveNew";
			this.btnDVDSaveNew.Size = new System.Drawing.Size(104, 23);
			this.btnDVDSaveNew.TabIndex = 23;
			this.btnDVDSaveNew.Text = "Add Resource";
			this.btnDVDSaveNew.Click += new System.EventHandler(this.btnDVDSaveNew_Click);
			// 
			// btnDVDUpdate
			// 
			this.btnDVDUpdate.BackColor = System.Drawing.Color.LightGray;
			this.btnDVDUpdate.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDVDUpdate.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnDVDUpdate.ForeColor = System.Drawing.Color.Black;
			this.btnDVDUpdate.Location = new System.Drawing.Point(120, 400);
			this.btnDVDUpdate.Name = "btnDVDUpdate";
			this.btnDVDUpdate.Size = new System.Drawing.Size(104, 23);
			this.btnDVDUpdate.TabIndex = 22;
			this.btnDVDUpdate.Text = "Save Changes";
			this.btnDVDUpdate.Click += new System.EventHandler(this.btnDVDUpdate_Click);
			// 
			// tbxDVDCast
			// 
			this.tbxDVDCast.Location = new System.Drawing.Point(128, 144);
			this.tbxDVDCast.Multiline = true;
			this.tbxDVDCast.Name = "tbxDVDCast";
			this.tbxDVDCast.Size = new System.Drawing.Size(272, 48);
			this.tbxDVDCast.TabIndex = 21;
			this.tbxDVDCast.Text = "";
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(8, 144);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 23);
			this.label5.TabIndex = 20;
			this.label5.Text = "Cast:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxDVDUniqueID
			// 
			this.tbxDVDUniqueID.Location = new System.Drawing.Point(128, 80);
			this.tbxDVDUniqueID.Name = "tbxDVDUniqueID";
			this.tbxDVDUniqueID.Size = new System.Drawing.Size(272, 20);
			this.tbxDVDUniqueID.TabIndex = 18;
			this.tbxDVDUniqueID.Text = "";
			// 
			// tbxDVDDirector
			// 
			this.tbxDVDDirector.Location = new System.Drawing.Point(128, 112);
			this.tbxDVDDirector.Name = "tbxDVDDirector";
			this.tbxDVDDirector.Size = new System.Drawing.Size(272, 20);
			this.tbxDVDDirector.TabIndex = 17;
			this.tbxDVDDirector.Text = "";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(16, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 23);
			this.label4.TabIndex = 16;
			this.label4.Text = "Format:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 112);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 23);
			this.label2.TabIndex = 14;
			this.label2.Text = "Director:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 23);
			this.label1.TabIndex = 13;
			this.label1.Text = "Title:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxDVDTitle
			// 
			this.tbxDVDTitle.Location = new System.Drawing.Point(128, 16);
			this.tbxDVDTitle.Name = "tbxDVDTitle";
			this.tbxDVDTitle.Size = new System.Drawing.Size(272, 20);
			this.tbxDVDTitle.TabIndex = 12;
			this.tbxDVDTitle.Text = "";
			// 
			// axMSWebDVD1
			// 
			this.axMSWebDVD1.ContainingControl = this;
			this.axMSWebDVD1.Enabled = true;
			this.axMSWebDVD1.Location = new System.Drawing.Point(472, 312);
			this.axMSWebDVD1.Name = "axMSWebDVD1";
			this.axMSWebDVD1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMSWebDVD1.OcxState")));
			this.axMSWebDVD1.Size = new System.Drawing.Size(16, 16);
			this.axMSWebDVD1.TabIndex = 11;
			this.axMSWebDVD1.Visible = false;
			// 
			// tbpImage
			// 
			this.tbpImage.AllowDrop = true;
			this.tbpImage.AutoScroll = true;
			this.tbpImage.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbpImage.Controls.Add(this.lblPreview);
			this.tbpImage.Controls.Add(this.panel1);
			this.tbpImage.Controls.Add(this.label20);
			this.tbpImage.Controls.Add(this.btnImagesToG);
			this.tbpImage.Controls.Add(this.btnImagesToIG);
			this.tbpImage.Controls.Add(this.lbxIncludedGroupsImages);
			this.tbpImage.Controls.Add(this.lblImagesError);
			this.tbpImage.Controls.Add(this.cmbGroupNamesImages);
			this.tbpImage.Controls.Add(this.label17);
			this.tbpImage.Controls.Add(this.tbxImgComment);
			this.tbpImage.Controls.Add(this.label12);
			this.tbpImage.Controls.Add(this.delImgBtn);
			this.tbpImage.Controls.Add(this.button3);
			this.tbpImage.Controls.Add(this.imageResources);
			this.tbpImage.Controls.Add(this.label8);
			this.tbpImage.Controls.Add(this.button1);
			this.tbpImage.Controls.Add(this.button2);
			this.tbpImage.Controls.Add(this.textBox2);
			this.tbpImage.Controls.Add(this.label7);
			this.tbpImage.Controls.Add(this.label6);
			this.tbpImage.Controls.Add(this.imgFileTextBox);
			this.tbpImage.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tbpImage.Location = new System.Drawing.Point(4, 22);
			this.tbpImage.Name = "tbpImage";
			this.tbpImage.Size = new System.Drawing.Size(672, 534);
			this.tbpImage.TabIndex = 3;
			this.tbpImage.Text = "Images";
			this.tbpImage.DragEnter += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragEnter);
			this.tbpImage.DragDrop += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragDrop);
			// 
			// lblPreview
			// 
			this.lblPreview.Location = new System.Drawing.Point(8, 16);
			this.lblPreview.Name = "lblPreview";
			this.lblPreview.Size = new System.Drawing.Size(96, 16);
			this.lblPreview.TabIndex = 46;
			this.lblPreview.Text = "Image Preview:";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.pictureBox1);
			this.panel1.Location = new System.Drawing.Point(8, 32);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(168, 168);
			this.panel1.TabIndex = 45;
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.SystemColors.Window;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBox1.Location = new System.Drawing.Point(0, 0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(168, 168);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.DragEnter += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragEnter);
			this.pictureBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragDrop);
			// 
			// label20
			// 
			this.label20.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label20.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label20.Location = new System.Drawing.Point(264, 360);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(128, 16);
			this.label20.TabIndex = 44;
			this.label20.Text = "Included Groups";
			// 
			// btnImagesToG
			// 
			this.btnImagesToG.BackColor = System.Drawing.SystemColors.Window;
			this.btnImagesToG.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnImagesToG.ImageIndex = 1;
			this.btnImagesToG.ImageList = this.GroupTransferArrows;
			this.btnImagesToG.Location = new System.Drawing.Point(192, 424);
			this.btnImagesToG.Name = "btnImagesToG";
			this.btnImagesToG.Size = new System.Drawing.Size(33, 16);
			this.btnImagesToG.TabIndex = 43;
			this.btnImagesToG.Click += new System.EventHandler(this.btnImagesToG_Click);
			// 
			// btnImagesToIG
			// 
			this.btnImagesToIG.BackColor = System.Drawing.SystemColors.Window;
			this.btnImagesToIG.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnImagesToIG.ImageIndex = 0;
			this.btnImagesToIG.ImageList = this.GroupTransferArrows;
			this.btnImagesToIG.Location = new System.Drawing.Point(192, 392);
			this.btnImagesToIG.Name = "btnImagesToIG";
			this.btnImagesToIG.Size = new System.Drawing.Size(33, 17);
			this.btnImagesToIG.TabIndex = 42;
			this.btnImagesToIG.Click += new System.EventHandler(this.btnImagesToIG_Click);
			// 
			// lbxIncludedGroupsImages
			// 
			this.lbxIncludedGroupsImages.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lbxIncludedGroupsImages.Location = new System.Drawing.Point(240, 384);
			this.lbxIncludedGroupsImages.Name = "lbxIncludedGroupsImages";
			this.lbxIncludedGroupsImages.Size = new System.Drawing.Size(184, 69);
			this.lbxIncludedGroupsImages.TabIndex = 40;
			// 
			// lblImagesError
			// 
			this.lblImagesError.Location = new System.Drawing.Point(8, 496);
			this.lblImagesError.Name = "lblImagesError";
			this.lblImagesError.Size = new System.Drawing.Size(272, 23);
			this.lblImagesError.TabIndex = 39;
			// 
			// cmbGroupNamesImages
			// 
			this.cmbGroupNamesImages.Location = new System.Drawing.Point(0, 384);
			this.cmbGroupNamesImages.Name = "cmbGroupNamesImages";
			this.cmbGroupNamesImages.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.cmbGroupNamesImages.Size = new System.Drawing.Size(184, 69);
			this.cmbGroupNamesImages.TabIndex = 38;
			this.cmbGroupNamesImages.SelectedIndexChanged += new System.EventHandler(this.cmbGroupNamesImages_SelectedIndexChanged);
			// 
			// label17
			// 
			this.label17.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label17.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label17.Location = new System.Drawing.Point(64, 352);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(56, 23);
			this.label17.TabIndex = 37;
			this.label17.Text = "Groups";
			this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxImgComment
			// 
			this.tbxImgComment.Location = new System.Drawing.Point(88, 280);
			this.tbxImgComment.Multiline = true;
			this.tbxImgComment.Name = "tbxImgComment";
			this.tbxImgComment.Size = new System.Drawing.Size(272, 56);
			this.tbxImgComment.TabIndex = 13;
			this.tbxImgComment.Text = "";
			// 
			// label12
			// 
			this.label12.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label12.Location = new System.Drawing.Point(8, 280);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(72, 16);
			this.label12.TabIndex = 12;
			this.label12.Text = "Comment:";
			this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// delImgBtn
			// 
			this.delImgBtn.BackColor = System.Drawing.Color.LightGray;
			this.delImgBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.delImgBtn.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.delImgBtn.Location = new System.Drawing.Point(280, 464);
			this.delImgBtn.Name = "delImgBtn";
			this.delImgBtn.Size = new System.Drawing.Size(120, 23);
			this.delImgBtn.TabIndex = 11;
			this.delImgBtn.Text = "Delete Resource";
			this.delImgBtn.Click += new System.EventHandler(this.delImgBtn_Click);
			// 
			// button3
			// 
			this.button3.BackColor = System.Drawing.Color.Gainsboro;
			this.button3.Enabled = false;
			this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button3.Location = new System.Drawing.Point(152, 464);
			this.button3.Name = "button3";
			this.button3.Size = new System.Drawing.Size(120, 24);
			this.button3.TabIndex = 10;
			this.button3.Text = "Save changes";
			this.button3.Click += new System.EventHandler(this.button3_Click);
			// 
			// imageResources
			// 
			this.imageResources.AllowDrop = true;
			this.imageResources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.imageResources.HorizontalScrollbar = true;
			this.imageResources.Location = new System.Drawing.Point(376, 32);
			this.imageResources.Name = "imageResources";
			this.imageResources.Size = new System.Drawing.Size(224, 303);
			this.imageResources.TabIndex = 9;
			this.imageResources.DragDrop += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragDrop);
			this.imageResources.DragEnter += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragEnter);
			this.imageResources.SelectedIndexChanged += new System.EventHandler(this.imageResources_SelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(376, 16);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(184, 16);
			this.label8.TabIndex = 8;
			this.label8.Text = "Image Resources";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(280, 216);
			this.button1.Name = "button1";
			this.button1.TabIndex = 7;
			this.button1.Text = "Load";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// button2
			// 
			this.button2.BackColor = System.Drawing.Color.Gainsboro;
			this.button2.Enabled = false;
			this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.button2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.button2.Location = new System.Drawing.Point(8, 464);
			this.button2.Name = "button2";
			this.button2.Size = new System.Drawing.Size(136, 24);
			this.button2.TabIndex = 6;
			this.button2.Text = "Add Resource";
			this.button2.Click += new System.EventHandler(this.button2_Click);
			// 
			// textBox2
			// 
			this.textBox2.Location = new System.Drawing.Point(88, 248);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(272, 20);
			this.textBox2.TabIndex = 5;
			this.textBox2.Text = "";
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(8, 248);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(72, 16);
			this.label7.TabIndex = 4;
			this.label7.Text = "Title:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(0, 216);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(80, 16);
			this.label6.TabIndex = 2;
			this.label6.Text = "Image URL:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// imgFileTextBox
			// 
			this.imgFileTextBox.Location = new System.Drawing.Point(88, 216);
			this.imgFileTextBox.Name = "imgFileTextBox";
			this.imgFileTextBox.Size = new System.Drawing.Size(184, 20);
			this.imgFileTextBox.TabIndex = 1;
			this.imgFileTextBox.Text = "";
			this.imgFileTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.imgFileTextBox_KeyDown);
			this.imgFileTextBox.TextChanged += new System.EventHandler(this.imgFileTextBox_TextChanged);
			// 
			// tbpText
			// 
			this.tbpText.BackColor = System.Drawing.Color.WhiteSmoke;
			this.tbpText.Controls.Add(this.label23);
			this.tbpText.Controls.Add(this.btnTextToG);
			this.tbpText.Controls.Add(this.btnTextToIG);
			this.tbpText.Controls.Add(this.cmbIncludedGroupsText);
			this.tbpText.Controls.Add(this.cmbGroupNamesText);
			this.tbpText.Controls.Add(this.label24);
			this.tbpText.Controls.Add(this.lblTextErrors);
			this.tbpText.Controls.Add(this.tbxYear);
			this.tbpText.Controls.Add(this.label16);
			this.tbpText.Controls.Add(this.tbxPublisher);
			this.tbpText.Controls.Add(this.label15);
			this.tbpText.Controls.Add(this.tbxEditor);
			this.tbpText.Controls.Add(this.label14);
			this.tbpText.Controls.Add(this.tbxAuthor);
			this.tbpText.Controls.Add(this.label13);
			this.tbpText.Controls.Add(this.txtCommentBox);
			this.tbpText.Controls.Add(this.label11);
			this.tbpText.Controls.Add(this.richTextBox1);
			this.tbpText.Controls.Add(this.label10);
			this.tbpText.Controls.Add(this.textResources);
			this.tbpText.Controls.Add(this.label9);
			this.tbpText.Controls.Add(this.label3);
			this.tbpText.Controls.Add(this.tbxTitle);
			this.tbpText.Controls.Add(this.btnBrowse);
			this.tbpText.Controls.Add(this.tbxFileName);
			this.tbpText.Controls.Add(this.btnSave);
			this.tbpText.Controls.Add(this.btnAdd);
			this.tbpText.Controls.Add(this.deleteTxtResButton);
			this.tbpText.Location = new System.Drawing.Point(4, 22);
			this.tbpText.Name = "tbpText";
			this.tbpText.Size = new System.Drawing.Size(672, 534);
			this.tbpText.TabIndex = 2;
			this.tbpText.Text = "Text";
			this.tbpText.Click += new System.EventHandler(this.tbpText_Click);
			// 
			// label23
			// 
			this.label23.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label23.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label23.Location = new System.Drawing.Point(256, 344);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(128, 16);
			this.label23.TabIndex = 50;
			this.label23.Text = "Included Groups";
			// 
			// btnTextToG
			// 
			this.btnTextToG.BackColor = System.Drawing.SystemColors.Window;
			this.btnTextToG.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnTextToG.ImageIndex = 1;
			this.btnTextToG.ImageList = this.GroupTransferArrows;
			this.btnTextToG.Location = new System.Drawing.Point(192, 408);
			this.btnTextToG.Name = "btnTextToG";
			this.btnTextToG.Size = new System.Drawing.Size(33, 16);
			this.btnTextToG.TabIndex = 49;
			this.btnTextToG.Click += new System.EventHandler(this.btnTextToG_Click);
			// 
			// btnTextToIG
			// 
			this.btnTextToIG.BackColor = System.Drawing.SystemColors.Window;
			this.btnTextToIG.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnTextToIG.ImageIndex = 0;
			this.btnTextToIG.ImageList = this.GroupTransferArrows;
			this.btnTextToIG.Location = new System.Drawing.Point(192, 376);
			this.btnTextToIG.Name = "btnTextToIG";
			this.btnTextToIG.Size = new System.Drawing.Size(33, 17);
			this.btnTextToIG.TabIndex = 48;
			this.btnTextToIG.Click += new System.EventHandler(this.btnTextToIG_Click);
			// 
			// cmbIncludedGroupsText
			// 
			this.cmbIncludedGroupsText.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmbIncludedGroupsText.Location = new System.Drawing.Point(232, 368);
			this.cmbIncludedGroupsText.Name = "cmbIncludedGroupsText";
			this.cmbIncludedGroupsText.Size = new System.Drawing.Size(184, 69);
			this.cmbIncludedGroupsText.TabIndex = 47;
			// 
			// cmbGroupNamesText
			// 
			this.cmbGroupNamesText.Location = new System.Drawing.Point(0, 368);
			this.cmbGroupNamesText.Name = "cmbGroupNamesText";
			this.cmbGroupNamesText.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.cmbGroupNamesText.Size = new System.Drawing.Size(184, 69);
			this.cmbGroupNamesText.TabIndex = 46;
			// 
			// label24
			// 
			this.label24.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label24.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label24.Location = new System.Drawing.Point(48, 336);
			this.label24.Name = "label24";
			this.label24.Size = new System.Drawing.Size(56, 23);
			this.label24.TabIndex = 45;
			this.label24.Text = "Groups";
			this.label24.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTextErrors
			// 
			this.lblTextErrors.Location = new System.Drawing.Point(0, 488);
			this.lblTextErrors.Name = "lblTextErrors";
			this.lblTextErrors.Size = new System.Drawing.Size(272, 23);
			this.lblTextErrors.TabIndex = 22;
			// 
			// tbxYear
			// 
			this.tbxYear.Location = new System.Drawing.Point(304, 304);
			this.tbxYear.Name = "tbxYear";
			this.tbxYear.Size = new System.Drawing.Size(56, 20);
			this.tbxYear.TabIndex = 21;
			this.tbxYear.Text = "";
			// 
			// label16
			// 
			this.label16.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label16.Location = new System.Drawing.Point(256, 304);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(40, 16);
			this.label16.TabIndex = 20;
			this.label16.Text = "Year:";
			this.label16.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxPublisher
			// 
			this.tbxPublisher.Location = new System.Drawing.Point(80, 304);
			this.tbxPublisher.Name = "tbxPublisher";
			this.tbxPublisher.Size = new System.Drawing.Size(168, 20);
			this.tbxPublisher.TabIndex = 19;
			this.tbxPublisher.Text = "";
			// 
			// label15
			// 
			this.label15.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label15.Location = new System.Drawing.Point(0, 304);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(72, 16);
			this.label15.TabIndex = 18;
			this.label15.Text = "Publisher:";
			this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxEditor
			// 
			this.tbxEditor.Location = new System.Drawing.Point(80, 272);
			this.tbxEditor.Name = "tbxEditor";
			this.tbxEditor.Size = new System.Drawing.Size(272, 20);
			this.tbxEditor.TabIndex = 17;
			this.tbxEditor.Text = "";
			// 
			// label14
			// 
			this.label14.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label14.Location = new System.Drawing.Point(24, 272);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(48, 16);
			this.label14.TabIndex = 16;
			this.label14.Text = "Editor:";
			this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxAuthor
			// 
			this.tbxAuthor.Location = new System.Drawing.Point(80, 176);
			this.tbxAuthor.Name = "tbxAuthor";
			this.tbxAuthor.Size = new System.Drawing.Size(272, 20);
			this.tbxAuthor.TabIndex = 15;
			this.tbxAuthor.Text = "";
			// 
			// label13
			// 
			this.label13.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label13.Location = new System.Drawing.Point(16, 176);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(56, 16);
			this.label13.TabIndex = 14;
			this.label13.Text = "Author:";
			this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCommentBox
			// 
			this.txtCommentBox.Location = new System.Drawing.Point(80, 208);
			this.txtCommentBox.Multiline = true;
			this.txtCommentBox.Name = "txtCommentBox";
			this.txtCommentBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.txtCommentBox.Size = new System.Drawing.Size(272, 56);
			this.txtCommentBox.TabIndex = 12;
			this.txtCommentBox.Text = "";
			// 
			// label11
			// 
			this.label11.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label11.Location = new System.Drawing.Point(0, 208);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(72, 23);
			this.label11.TabIndex = 11;
			this.label11.Text = "Comment:";
			this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// richTextBox1
			// 
			this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.richTextBox1.ContextMenu = this.contextMenu1;
			this.richTextBox1.Location = new System.Drawing.Point(16, 16);
			this.richTextBox1.Name = "richTextBox1";
			this.richTextBox1.ReadOnly = true;
			this.richTextBox1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.richTextBox1.Size = new System.Drawing.Size(328, 88);
			this.richTextBox1.TabIndex = 9;
			this.richTextBox1.Text = "";
			// 
			// contextMenu1
			// 
			this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.menuItem2,
																						 this.menuItem4,
																						 this.menuItem5});
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Text = "Copy";
			this.menuItem2.Click += new System.EventHandler(this.menuItem2_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 1;
			this.menuItem4.Text = "-";
			// 
			// menuItem5
			// 
			this.menuItem5.Checked = true;
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "Word Wrap";
			this.menuItem5.Click += new System.EventHandler(this.menuItem5_Click);
			// 
			// label10
			// 
			this.label10.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label10.Location = new System.Drawing.Point(40, 112);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(32, 23);
			this.label10.TabIndex = 8;
			this.label10.Text = "File:";
			this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// textResources
			// 
			this.textResources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textResources.HorizontalScrollbar = true;
			this.textResources.Location = new System.Drawing.Point(384, 32);
			this.textResources.Name = "textResources";
			this.textResources.Size = new System.Drawing.Size(224, 264);
			this.textResources.TabIndex = 7;
			this.textResources.SelectedIndexChanged += new System.EventHandler(this.textResources_SelectedIndexChanged);
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(384, 16);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(136, 16);
			this.label9.TabIndex = 6;
			this.label9.Text = "Text Resources";
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(32, 144);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(40, 23);
			this.label3.TabIndex = 4;
			this.label3.Text = "Title:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxTitle
			// 
			this.tbxTitle.Location = new System.Drawing.Point(80, 144);
			this.tbxTitle.Name = "tbxTitle";
			this.tbxTitle.Size = new System.Drawing.Size(272, 20);
			this.tbxTitle.TabIndex = 3;
			this.tbxTitle.Text = "";
			// 
			// btnBrowse
			// 
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnBrowse.Location = new System.Drawing.Point(264, 112);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(80, 23);
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = "Browse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// tbxFileName
			// 
			this.tbxFileName.Location = new System.Drawing.Point(80, 112);
			this.tbxFileName.Name = "tbxFileName";
			this.tbxFileName.Size = new System.Drawing.Size(176, 20);
			this.tbxFileName.TabIndex = 0;
			this.tbxFileName.Text = "";
			this.tbxFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbxFileName_KeyDown);
			// 
			// btnSave
			// 
			this.btnSave.BackColor = System.Drawing.Color.Gainsboro;
			this.btnSave.Enabled = false;
			this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSave.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSave.Location = new System.Drawing.Point(152, 448);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(128, 23);
			this.btnSave.TabIndex = 15;
			this.btnSave.Text = "Save Changes";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.BackColor = System.Drawing.Color.Gainsboro;
			this.btnAdd.Enabled = false;
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAdd.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAdd.Location = new System.Drawing.Point(8, 448);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(136, 23);
			this.btnAdd.TabIndex = 14;
			this.btnAdd.Text = "Add Resource";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click_1);
			// 
			// deleteTxtResButton
			// 
			this.deleteTxtResButton.BackColor = System.Drawing.Color.Gainsboro;
			this.deleteTxtResButton.Enabled = false;
			this.deleteTxtResButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.deleteTxtResButton.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.deleteTxtResButton.Location = new System.Drawing.Point(288, 448);
			this.deleteTxtResButton.Name = "deleteTxtResButton";
			this.deleteTxtResButton.Size = new System.Drawing.Size(120, 24);
			this.deleteTxtResButton.TabIndex = 16;
			this.deleteTxtResButton.Text = "Delete Resource";
			this.deleteTxtResButton.Click += new System.EventHandler(this.deleteTxtResButton_Click_1);
			// 
			// PalResourcesAddEdit
			// 
			this.AllowDrop = true;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(680, 558);
			this.Controls.Add(this.tbcResources);
			this.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "PalResourcesAddEdit";
			this.ShowInTaskbar = false;
			this.Text = "Resource Manager";
			this.Load += new System.EventHandler(this.PalResourcesAddEdit_Load);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.PalResourcesAddEdit_DragEnter);
			this.tbcResources.ResumeLayout(false);
			this.tbpDVD.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.axMSWebDVD1)).EndInit();
			this.tbpImage.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.tbpText.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Refills the available-groups list with every group not in the included list. The
		/// selection handler clears the included list first and fills it afterwards.
		/// </summary>
		private void loadDVDGroups()
		{
			// Each call queries the database afresh, so groups added elsewhere appear the next
			// time the list is rebuilt.
			ArrayList groups = this.GetGroups();

			// BeginUpdate and EndUpdate keep the list from repainting once per added group.
			cmbGroupNamesDVD.BeginUpdate();
			cmbGroupNamesDVD.Items.Clear();
			foreach (Group g in groups)
			{
				// Contains compares with Group.Equals; each list holds separate Group objects
				// built from IDs, so this filter depends on how Group.Equals matches two instances
				// with the same ID.
				if (!cmbIncludedGroupsDVD.Items.Contains(g))
					cmbGroupNamesDVD.Items.Add(g);
			}
			cmbGroupNamesDVD.EndUpdate();
		}

		/// <summary>
		/// Same rebuild for the Images tab, skipping groups already in lbxIncludedGroupsImages.
		/// </summary>
		private void loadImagesGroups()
		{
			ArrayList groups = this.GetGroups();

			cmbGroupNamesImages.BeginUpdate();
			cmbGroupNamesImages.Items.Clear();
			foreach (Group g in groups)
			{
				if (!lbxIncludedGroupsImages.Items.Contains(g))
					cmbGroupNamesImages.Items.Add(g);
			}
			cmbGroupNamesImages.EndUpdate();
		}

		/// <summary>
		/// Same rebuild for the Text tab, skipping groups already in cmbIncludedGroupsText.
		/// </summary>
		private void loadTextGroups()
		{
			ArrayList groups = this.GetGroups();

			cmbGroupNamesText.BeginUpdate();
			cmbGroupNamesText.Items.Clear();
			foreach (Group g in groups)
			{
				if (!cmbIncludedGroupsText.Items.Contains(g))
					cmbGroupNamesText.Items.Add(g);
			}
			cmbGroupNamesText.EndUpdate();
		}

		/// <summary>
		/// Returns one Group per UserGroups row, ordered by Name; only the UserGroupID column is
		/// read and passed to the Group constructor.
		/// </summary>
		private ArrayList GetGroups()
		{
			ArrayList groups = new ArrayList();
			AppSettingsReader reader = new AppSettingsReader();
			// The connection string comes from the dbConn application setting; every database
			// method in the form reads it again and opens a connection of its own.
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			string select = "Select * FROM UserGroups ORDER BY Name ASC";
			SqlCommand cmd = new SqlCommand(select, con);
			
			try
			{
				con.Open();
				SqlDataReader sqlReader = cmd.ExecuteReader();
				while (sqlReader.Read())
				{
					int ID = Convert.ToInt32(sqlReader["UserGroupID"]);

					Group newGroup = new Group(ID);

					groups.Add(newGroup);
				}
			}
			catch (SqlException e)
			{
				// On a SQL error the exception is traced and the groups read so far are returned,
				// so a failed query yields a short or empty list instead of an exception.
				System.Diagnostics.Trace.WriteLine(e, "EXCEPTION");
			}
			finally
			{
				// Close sits in finally, so the connection is released after success and after an
				// error alike.
				if (con != null)
					con.Close();
			}
			return groups;
		}

		/// <summary>
		/// Attached to the form, tab control, DVD and Images pages, picture box and image list;
		/// only a dragged Resource object gets the Copy effect, other data leaves Effect untouched.
		/// </summary>
		private void PalResourcesAddEdit_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if (e.Data.GetDataPresent(typeof(Resource)))
			{
				e.Effect = System.Windows.Forms.DragDropEffects.Copy;
			}
		}

		private void PalResourcesAddEdit_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// GetData returns the dragged Resource, and LoadResource then selects it in the list
			// for its type.
			Resource resource = (Resource)e.Data.GetData(typeof(Resource));

			this.LoadResource(resource);
		}
		
		/// <summary>
		/// Finds the resource in the Tag list of its type with IndexOf, which uses Resource.Equals;
		/// setting SelectedIndex then fires that list's SelectedIndexChanged handler, which fills
		/// the fields and group lists.
		/// </summary>
		public void LoadResource(Resource resource)
		{
			switch(resource.Type)
			{
				case Resource.ResourceType.DVD:
					// LoadResourceDVD switches to the DVD tab before the row is selected.
					LoadResourceDVD(resource);
					ArrayList tempDVD = DVDResources.Tag as ArrayList;
					// A resource missing from the list gives IndexOf -1, and SelectedIndex = -1
					// clears the selection; the selection handler ignores negative indexes.
					int indexDVD = tempDVD.IndexOf(resource);
					DVDResources.SelectedIndex = indexDVD;
					break;
				// Video, Text and URL resources are accepted without any effect.
				case Resource.ResourceType.Video:
					break;
				case Resource.ResourceType.Text:
					break;
				case Resource.ResourceType.Image:
					// Images are selected without switching tabs, so the selection is only visible
					// once the Images tab is showing.
					ArrayList temp = this.imageResources.Tag as ArrayList;
					int index = temp.IndexOf(resource);
					this.imageResources.SelectedIndex = index;
					break;
				case Resource.ResourceType.URL:
					break;
			}
		}

		public void LoadResourceDVD(Resource resourcedvd)
		{
			this.resDVD = resourcedvd;

			this.btnDVDUpdate.Visible = true;
			// Tab 0 is the DVD page, since the pages were added in the order DVD, Images, Text.
			tbcResources.SelectedIndex = 0;
		}

		private void btnGetID_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The control reports the ID of the disc currently in the drive; any exception,
				// such as no disc, is traced and shown as a warning and the box keeps its old
				// text.
				this.tbxDVDUniqueID.Text = this.axMSWebDVD1.DVDUniqueID;
			}
			catch(System.Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex);
				MessageBox.Show(this, 
					"Could not obtain unique ID for DVD, make sure that a dvd is loaded in your pc first",
					"Error obtaining info",
					MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Returns a Group for each UserGroups_Resources row linking a group to resID, in database
		/// order; a SQL error is traced and the rows read so far are returned.
		/// </summary>
		private ArrayList loadIncludedGroups(int resID)
		{
			AppSettingsReader reader = new AppSettingsReader();
			// Its own connection means that, when called from an edit method, this read is not
			// part of that method's transaction.
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			string select = "SELECT UserGroupID From UserGroups_Resources WHERE ResourceID = @resID";
			SqlCommand cmd = new SqlCommand(select, con);
			cmd.Parameters.Add("@resID", resID);
	
			ArrayList groups = new ArrayList();
			try
			{
				con.Open();
				SqlDataReader sqlReader = cmd.ExecuteReader();
				while (sqlReader.Read())
				{
					int ID = Convert.ToInt32(sqlReader["UserGroupID"]);

					Group newGroup = new Group(ID);

					groups.Add(newGroup);
				}
			}
			catch(SqlException e)
			{
				System.Diagnostics.Trace.WriteLine(e, "EXCEPTION");
			}
			finally
			{
				if (con != null)
					con.Close();
			}

			return groups;
		}

		private void btnDVDUpdate_Click(object sender, System.EventArgs e)
		{
			// Saves the DVD fields and group links of rdvd in one transaction: the Resources
			// title, the ResourcesDVD row, then the difference between stored and listed groups.
			if (rdvd == null)
			{
				System.Windows.Forms.MessageBox.Show(this, "No resource selected.", "Failed operation");
				return;
			}

			// A blank title is rejected; the uniqueness check runs only when the title changed,
			// since the unchanged title would match this resource itself. Example: editing the
			// cast of a DVD while keeping its title skips isTitleValid.
			if (this.tbxDVDTitle.Text.Trim() == "" || (this.tbxDVDTitle.Text.Trim() != rdvd.Title && isTitleValid(this.tbxDVDTitle.Text, Resource.ResourceType.DVD) == false))
			{
				System.Windows.Forms.MessageBox.Show(this, 
					"Invalid title.  " + 
					"Resource not updated.",
					"Failed operation");
				return;
			}

			if (System.Windows.Forms.MessageBox.Show(this, 
				String.Format("Are you sure you want to save changes to this resource?"),
				"Save Resource",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question)
				!= DialogResult.Yes)
					return;

			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));

			string update = "UPDATE Resources SET Title = @title WHERE (ResourceID = @resourceid)";
			SqlCommand cmd = new SqlCommand(update, con);
			cmd.Parameters.Add("@resourceid", rdvd.ParentResource.ID);
			cmd.Parameters.Add("@title", this.tbxDVDTitle.Text);
			// The connection opens and the transaction starts before the try, so only errors from
			// the commands inside reach the rollback handler.
			con.Open();
			SqlTransaction transaction = con.BeginTransaction();
			cmd.Transaction = transaction;
			try
			{
				cmd.ExecuteNonQuery();
				update = "UPDATE ResourcesDVD SET DVDuniqueID = @dvduniqueid, Cast = @cast, Director = @director, Language = @language WHERE (ResourceID = @resourceid)";
				cmd.CommandText = update;
				// The same command object runs every statement in the transaction, so its
				// parameters are cleared before each new statement.
				cmd.Parameters.Clear();
				cmd.Parameters.Add("@resourceid", rdvd.ParentResource.ID);
				cmd.Parameters.Add("@dvduniqueid", this.tbxDVDUniqueID.Text);
				cmd.Parameters.Add("@cast", this.tbxDVDCast.Text);
				cmd.Parameters.Add("@director", this.tbxDVDDirector.Text);
				cmd.Parameters.Add("@language", this.tbxDVDLanguage.Text);
				cmd.ExecuteNonQuery();


				// Group diff example: stored groups {1, 2} and listed groups {2, 3} insert a link
				// for 3 and delete the link for 1, leaving 2 untouched.
				ArrayList dbGroups = loadIncludedGroups(rdvd.ParentResource.ID);
				update = "INSERT INTO UserGroups_Resources (ResourceID, UserGroupID) VALUES (@rid, @uid)";
				cmd.CommandText = update;
				foreach(Group g in this.cmbIncludedGroupsDVD.Items)
				{
					if(dbGroups.Contains(g) == false)
					{
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@uid", g.ID);
						cmd.Parameters.Add("@rid", rdvd.ParentResource.ID);
						cmd.ExecuteNonQuery();
					}
					else
						continue;
						//No changes needed for this group
				}

				update = "DELETE FROM UserGroups_Resources WHERE (UserGroupID = @groupid) AND (ResourceID = @resid)";
				cmd.CommandText = update;
				// Each stored group absent from the included list loses its link; the cast to
				// Group is needed because the loop walks plain objects.
				foreach(Object o in dbGroups)
				{
					if(!this.cmbIncludedGroupsDVD.Items.Contains(o))
					{
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@groupid", ((Group)o).ID);
						cmd.Parameters.Add("@resid", this.rdvd.ParentResource.ID);
						cmd.ExecuteNonQuery();
					}
					else
						continue; //Nothing changed here
				}

				transaction.Commit();
				this.lblMessages.Text = "Resource UPDATED at " + DateTime.Now.ToString();
				// After the commit the list is reloaded and the same resource reselected by ID,
				// which reruns the selection handler and refreshes every field from the database.
				this.loadDVDResources();
				this.LoadResource(new Resource(rdvd.ParentResource.ID));
			}
			catch (SqlException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				// Rollback undoes the title, DVD and group changes together, so the stored
				// resource stays as it was.
				transaction.Rollback();
				System.Windows.Forms.MessageBox.Show(this, 
					"There was an error writing this Resource to the database.  As a result, no changes have been made.",
					"Failed operation");
			}
			finally
			{
				if (con != null)
					con.Close();
			}
		}

		private void btnDVDSaveNew_Click(object sender, System.EventArgs e)
		{
			// Adds a new DVD resource: isTitleValid rejects a blank title or one already used by a
			// DVD, and isDVDUniqueIDValid rejects a blank or stored disc ID.
			if (isTitleValid(this.tbxDVDTitle.Text, Resource.ResourceType.DVD) == false)
			{
				System.Windows.Forms.MessageBox.Show(this, 
					"The title of this resource is invalid (either the field is blank, or there is already another resource in the database with the supplied title).  " + 
					"Resource was not added to the database.",
					"Failed operation");
				return;
			}

			if (isDVDUniqueIDValid(this.tbxDVDUniqueID.Text) == false)
			{
				System.Windows.Forms.MessageBox.Show(this, 
					"The supplied Unique ID for this DVD is already in use.  " + 
					"Resource was not added to the database.",
					"Failed operation");
				return;
			}

			if (System.Windows.Forms.MessageBox.Show(this, 
				String.Format("Are you sure you want to add this resource to the database?"),
				"Add Resource",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question)
				!= DialogResult.Yes)
					return;

			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			// The batch inserts the row and then selects @@IDENTITY, so the reader's single value
			// is the new ResourceID used by the later inserts.
			string insert="INSERT INTO Resources (Title, Type) VALUES (@title, @type) SELECT @@IDENTITY AS 'Identity'";
			SqlCommand cmd = new SqlCommand(insert, con);
			cmd.Parameters.Add("@type","dvd");
			cmd.Parameters.Add("@title", this.tbxDVDTitle.Text);
			con.Open();
			SqlTransaction transaction = con.BeginTransaction();
			cmd.Transaction = transaction;
			try
			{
				int newID = 0;
				SqlDataReader sqlReader = cmd.ExecuteReader();
				while(sqlReader.Read())
					newID = Convert.ToInt32(sqlReader.GetValue(0));
				// The reader has to be closed before the same connection can run the next command.
				sqlReader.Close();

				insert = "INSERT INTO ResourcesDVD (DVDuniqueID, Cast, Director, Language, ResourceID) VALUES (@dvduniqueid, @cast, @director, @language, @resourceid)";
				cmd.CommandText = insert;
				cmd.Parameters.Clear();
				cmd.Parameters.Add("@resourceid", newID);
				cmd.Parameters.Add("@dvduniqueid", this.tbxDVDUniqueID.Text);
				cmd.Parameters.Add("@cast", this.tbxDVDCast.Text);
				cmd.Parameters.Add("@director", this.tbxDVDDirector.Text);
				cmd.Parameters.Add("@language", this.tbxDVDLanguage.Text);
				cmd.ExecuteNonQuery();

				insert = "INSERT INTO UserGroups_Resources(ResourceID, UserGroupID) VALUES (@rid, @usergroupid)";
				cmd.CommandText = insert; 
				// A new resource has no links yet, so every group in the included list gets one
				// without any diff.
				foreach(Group g in this.cmbIncludedGroupsDVD.Items)
				{
					cmd.Parameters.Clear();
					cmd.Parameters.Add("@rid", newID);
					cmd.Parameters.Add("@usergroupid", g.ID);
					cmd.ExecuteNonQuery();
				}
				transaction.Commit();

				this.loadDVDResources();
				// Reselecting the new ID fills the fields and group lists from what was stored.
				this.LoadResource(new Resource(newID));

				this.lblMessages.Text = "NEW Resource Saved at " + DateTime.Now.ToString();
			}
			catch (SqlException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.ToString());
				transaction.Rollback();
				System.Windows.Forms.MessageBox.Show(this, 
					"There was an error writing this Resource to the database.  As a result, no changes have been made.",
					"Failed operation");
			}
			finally
			{
				if (con != null)
					con.Close();
				// The desktop DVD panel refreshes in finally, after success or rollback alike, but
				// not when validation or the confirmation stopped the method earlier.
				FileUtility.Desktop.DVDPanel.refreshList(true);
			}
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// A confirmed choice puts the path in the file box and loads the contents at once;
			// Cancel leaves everything as it was.
			if(openFileDialog1.ShowDialog(this) == DialogResult.OK)
			{
				string fname = this.openFileDialog1.FileName;
				this.tbxFileName.Text = fname;
				this.doLoadText();
			}
	}

		private void btnAdd_Click(object sender, System.EventArgs e)
		{
				// Adds a text resource with its Resources and ResourcesText rows in one
				// transaction, storing Format as 'plain' and writing no group links; btnSave_Click
				// calls it when no text resource is selected.
				string title = this.tbxTitle.Text;
				if(isTitleValid(title, Resource.ResourceType.Text))
				{
					string text = this.richTextBox1.Text;
					int newID = 0;

					AppSettingsReader reader = new AppSettingsReader();
					SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
					string insert="INSERT INTO Resources (Type, Title, Comment) VALUES ('text', @title, @comment) SELECT @@IDENTITY AS 'Identity'";
					SqlCommand cmd = new SqlCommand(insert, con);
					cmd.Parameters.Add("@title", title);
					cmd.Parameters.Add("@comment", this.txtCommentBox.Text);
					con.Open();
					SqlTransaction transaction = con.BeginTransaction();
					try
					{
						cmd.Transaction = transaction;
						// ExecuteScalar returns the first column of the first row, which is the
						// @@IDENTITY value selected after the insert.
						newID = Convert.ToInt32(cmd.ExecuteScalar());

						cmd.CommandText = "INSERT INTO ResourcesText (ResourceID, Format, Data, Author, Editor, Year, Publisher) VALUES (@rid, 'plain', @data, @author, @editor, @year, @publisher)";
						cmd.Parameters.Add("@rid", newID);
						cmd.Parameters.Add("@data", text);
						cmd.Parameters.Add("@author", this.tbxAuthor.Text);
						cmd.Parameters.Add("@editor", this.tbxEditor.Text);
						cmd.Parameters.Add("@year", this.tbxYear.Text);
						cmd.Parameters.Add("@publisher", this.tbxPublisher.Text);
						cmd.ExecuteNonQuery();

						transaction.Commit();
						// After success all three text buttons stay disabled until a file is
						// loaded or a resource selected again.
						this.btnAdd.Enabled = this.btnSave.Enabled = this.deleteTxtResButton.Enabled = false;
						this.richTextBox1.Text = this.txtCommentBox.Text = this.tbxTitle.Text = this.tbxFileName.Text = "";
						loadTextResources();
					}
					catch (SqlException ex)
					{
						System.Diagnostics.Trace.WriteLine(ex, "EXCEPTION");
						transaction.Rollback();
						MessageBox.Show(this, "Could not add resource", "Failed to complete operation", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
					finally
					{
						if (con != null)
							con.Close();
					}
				}
				else
				{
					MessageBox.Show(this, "The title you have choosen is already in use by another resource or invalid", "Choose another title", MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
		}

		private void DeleteResource(Resource r)
		{
			// Deletes clips, group links, the type-specific row and finally the Resources row in
			// one transaction; it returns nothing, so callers clear their fields and reload
			// whether or not the user confirmed or the delete succeeded.
			if (System.Windows.Forms.MessageBox.Show(this, String.Format("Are you sure you want to delete {0}?",r.Title),"Are you sure?",MessageBoxButtons.YesNo,MessageBoxIcon.Question) != System.Windows.Forms.DialogResult.Yes)
					return;

			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			
			string delete = null;
			SqlCommand cmd = null;			
			// Any exception while opening is caught here, since the transaction below needs an
			// open connection; the user is told and nothing is deleted.
			try {
				con.Open();
				}
			catch 
			{
				System.Diagnostics.Trace.WriteLine("Exception opening connection", "EXCEPTION");
				MessageBox.Show(this, "Failed to connect to database, please check your internet connection.", "Failed operation");
				return;	
			}
			SqlTransaction transaction = con.BeginTransaction();
			try
			{
				// Rows that refer to the resource are removed before the Resources row itself,
				// which is deleted last.
				delete = "DELETE FROM Clips WHERE (ResourceID = @resid)";
				cmd = new SqlCommand(delete, con);
				cmd.Parameters.Add("@resid", r.ID);
				cmd.Transaction = transaction;
				cmd.ExecuteNonQuery();		

				//delete groups
				delete = "DELETE FROM UserGroups_Resources WHERE (ResourceID = @resid)";
				cmd.CommandText = delete;
				cmd.Parameters.Clear();
				cmd.Parameters.Add("@resid", r.ID);
				cmd.ExecuteNonQuery();

				// Each case only prepares the command; the single ExecuteNonQuery after the switch
				// runs whichever table's delete was chosen.
				switch(r.Type)
				{
					case Resource.ResourceType.Image:
						delete = "DELETE FROM ResourcesImage WHERE (ResourceID  = @rid)";
						cmd.CommandText = delete;
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@rid", r.ID);
						break;
					case Resource.ResourceType.DVD:
						delete = "DELETE FROM ResourcesDVD WHERE (ResourceID  = @rid)";
						cmd.CommandText = delete;
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@rid", r.ID);
						break;
					case Resource.ResourceType.Text:
						delete = "DELETE FROM ResourcesText WHERE (ResourceID  = @rid)";
						cmd.CommandText = delete;
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@rid", r.ID);
						break;
					case Resource.ResourceType.URL:
						delete = "DELETE FROM ResourcesURL WHERE (ResourceID  = @rid)";
						cmd.CommandText = delete;
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@rid", r.ID);
						break;
					case Resource.ResourceType.Video:
						delete = "DELETE FROM ResourcesVideo WHERE (ResourceID  = @rid)";
						cmd.CommandText = delete;
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@rid", r.ID);
						break;
				}
				cmd.ExecuteNonQuery();

				cmd.CommandText = "DELETE FROM Resources WHERE (ResourceID = @rid2)";
				// The @rid parameter from the switch stays in the collection; this statement uses
				// only @rid2.
				cmd.Parameters.Add("@rid2", r.ID);
				cmd.ExecuteNonQuery();

				transaction.Commit();
			}
			catch (SqlException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex, "EXCEPTION");
				transaction.Rollback();
				MessageBox.Show(this, "Could not delete resource", "Failed to complete operation", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (con != null)
					con.Close();
			}
		}  

		/// <summary>
		/// Returns all resources of one type ordered by title ascending, so each list shows its
		/// titles alphabetically.
		/// </summary>
		private ArrayList GetResources(Resource.ResourceType type)
		{
			ArrayList files = new ArrayList();
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			string select = "Select * FROM Resources WHERE (Type = @type) ORDER BY Title ASC";
			SqlCommand cmd = new SqlCommand(select, con);
			// The Type column holds the type as lowercase text, such as 'dvd' or 'image'; these
			// strings have to match what the add methods insert.
			switch(type)
			{
				case Resource.ResourceType.Image:
					cmd.Parameters.Add("@type", "image");
					break;
				case Resource.ResourceType.DVD:
					cmd.Parameters.Add("@type", "dvd");
					break;
				case Resource.ResourceType.Text:
					cmd.Parameters.Add("@type", "text");
					break;
				case Resource.ResourceType.URL:
					cmd.Parameters.Add("@type", "url");
					break;
				case Resource.ResourceType.Video:
					cmd.Parameters.Add("@type", "video");
					break;
			}

			try
			{
				con.Open();
				SqlDataReader sqlReader = cmd.ExecuteReader();
				while(sqlReader.Read())
				{
					int id = Convert.ToInt32(sqlReader["ResourceID"]);
					// Enum.Parse ignores case, so a stored 'dvd' maps to ResourceType.DVD; a value
					// with no matching member throws ArgumentException, which the SqlException
					// handler does not catch.
					Resource.ResourceType typein = (Resource.ResourceType)Enum.Parse(typeof(Resource.ResourceType), sqlReader["Type"].ToString(), true);
					string title = sqlReader["Title"].ToString();

					Resource resource = new Resource(id);
					files.Add(resource);
				}
			}
			catch (SqlException e)
			{
				// A SQL error is traced and the resources read so far are returned.
				System.Diagnostics.Trace.WriteLine(e, "EXCEPTION");
			}
			finally
			{
				if (con != null)
					con.Close();
			}
			return files;
		}

		/// <summary>
		/// True only when the ID is not blank and no ResourcesDVD row has it; blank input, an
		/// existing row or a SQL error all give false.
		/// </summary>
		private bool isDVDUniqueIDValid(string id)
		{
			// Check for uninque ID
			bool success = false;
			if(id.Trim() == "")
				return success;
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			string select = "SELECT ResourceID From ResourcesDVD WHERE DVDUniqueID = @id";
			SqlCommand cmd = new SqlCommand(select, con);
			cmd.Parameters.Add("@id", id);

			try
			{
				con.Open();
				SqlDataReader sqlReader = cmd.ExecuteReader();
				if(sqlReader.Read())
					success = false;
				else
					success = true;
			}
			catch (SqlException e)
			{
				System.Diagnostics.Trace.WriteLine(e, "EXCEPTION");
			}
			finally
			{
				if (con != null)
					con.Close();
			}

			return success;
		}

		private bool isTitleValid(string title, Resource.ResourceType type)
		{
			// Check for unique title
			bool success = false;
			// Blank titles fail, and success stays false on a SQL error, so a database failure
			// blocks an add or save rather than letting it through.
			if(title.Trim() == "")
				return success;
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			string select = "SELECT Type From Resources WHERE Title = @title";
			SqlCommand cmd = new SqlCommand(select, con);
			cmd.Parameters.Add("@title", title);

			try
			{
				con.Open();
				SqlDataReader sqlReader = cmd.ExecuteReader();
				// Every matching row is read, since the same title may be stored under several
				// types.
				bool taken = false;
				while(sqlReader.Read())
				{
					string rtype = sqlReader["Type"].ToString();
					Resource.ResourceType existingType = (Resource.ResourceType)Enum.Parse(typeof(Resource.ResourceType), rtype, true);

					// A title counts as free when its only matches are resources of other types.
					// Example: "Harbour" stored as an image passes when checked as Text but fails
					// when checked as Image.
					if (existingType == type)
						taken = true;

				}
				success = !taken;
			}
			catch (SqlException e)
			{
				System.Diagnostics.Trace.WriteLine(e, "EXCEPTION");
			}
			finally
			{
				if (con != null)
					con.Close();
			}

			return success;
		}

		/// <summary>
		/// True only for a non-blank URL that no ResourcesImage row stores yet; the match is on the
		/// exact string, so the same image under a slightly different address counts as new.
		/// </summary>
		private bool isImageURLValid(string url)
		{
			// Check for uninque url
			bool success = false;
			if(url.Trim() == "")
				return success;
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			string select = "SELECT ResourceID From ResourcesImage WHERE url = @url";
			SqlCommand cmd = new SqlCommand(select, con);
			cmd.Parameters.Add("@url", url);

			try
			{
				con.Open();
				// SingleResult asks for just the first result set; only whether a row exists
				// matters here.
				SqlDataReader sqlReader = cmd.ExecuteReader(CommandBehavior.SingleResult);
				if(sqlReader.Read())
					success = false;
				else
					success = true;
			}
			catch (SqlException e)
			{
				System.Diagnostics.Trace.WriteLine(e, "EXCEPTION");
			}
			finally
			{
				if (con != null)
					con.Close();
			}

			return success;
		}

		private void PalResourcesAddEdit_Load(object sender, System.EventArgs e)
		{
			// Fills the three resource lists, then disables the buttons that need a selection; the
			// selection handlers enable them again.
			loadImageResources();
			loadTextResources();
			loadDVDResources();

			this.btnDVDUpdate.Enabled = false;
			this.button6.Enabled = false;
			this.button3.Enabled = false;
			this.delImgBtn.Enabled = false;
			btnSave.Enabled = deleteTxtResButton.Enabled = false;
		}

		private void imgFileTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Any change to the URL, typed or set by code, disables Add and Save; they come back
			// only after doLoadImage succeeds or the selection handler enables them.
			this.button2.Enabled = false;
			this.button3.Enabled = false;
		}

		private void loadImageResources()
		{
			ArrayList files = GetResources(Resource.ResourceType.Image);
			// Tag is replaced before Items are rebuilt, keeping item i the title of Tag[i].
			this.imageResources.Tag = files;
			imageResources.BeginUpdate();
			imageResources.Items.Clear();
			foreach (Resource r in files)
			{
				imageResources.Items.Add(r.Title);
			}
			imageResources.EndUpdate();
		}

		private void imageResources_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Builds a ResourceImage for the chosen row, fills title, URL, comment and preview,
			// enables the buttons and rebuilds both group lists.
			int index = imageResources.SelectedIndex;
			if(index >= 0)
			{
				ArrayList list = this.imageResources.Tag as ArrayList;
				Resource r = list[index] as Resource;
				this.rim = new ResourceImage(r);
				// Setting the URL fires imgFileTextBox_TextChanged, which disables Add and Save;
				// the lines below enable them again, so this order has to stay.
				this.imgFileTextBox.Text = this.rim.URL;
				this.textBox2.Text = r.Title;
				this.tbxImgComment.Text = r.Comment;
				// A null Image is reported, yet the fields stay loaded so title, comment and
				// groups can still be edited.
				if(this.rim.Image == null)
					System.Windows.Forms.MessageBox.Show(this, 
						"Could not load image", 
						"Could not load image", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Warning, 
						MessageBoxDefaultButton.Button1);
				this.pictureBox1.Image = this.rim.Image;
				this.button2.Enabled = true;
				this.button3.Enabled = true;
				this.delImgBtn.Enabled = true;

				// The included list is emptied before loadImagesGroups so every group starts as
				// available; the stored links are then moved across.
				lbxIncludedGroupsImages.Items.Clear();
				loadImagesGroups();

				// Add the resource groups.
				ArrayList includedGroups = loadIncludedGroups(rim.InnerResource.ID);
				foreach (Group group in includedGroups)
				{
					lbxIncludedGroupsImages.Items.Add(group);
					cmbGroupNamesImages.Items.Remove(group);
				}
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
			if (rim == null)
			{
				// With nothing selected the user may switch to adding; the default button is No.
				if (System.Windows.Forms.MessageBox.Show(this, "No resource selected, do you want to add a new resource?", "Add new resource?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
					button2_Click(sender, e);
				return;
			}
			// The title check is skipped when the trimmed title equals the stored one, which would
			// otherwise find the resource itself.
			if(this.textBox2.Text.Trim() == rim.InnerResource.Title || isTitleValid(this.textBox2.Text, Resource.ResourceType.Image))
			{
				if (System.Windows.Forms.MessageBox.Show(this, 
					String.Format("Are you sure you want to save changes to this resource?"),
					"Save Resource",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question)
					!= DialogResult.Yes)
						return;
						
				// On success the form returns to an empty state with rim null, so the next Save
				// asks about adding.
				if(this.EditResourceImage(rim, this.textBox2.Text, this.imgFileTextBox.Text))
				{
					this.imgFileTextBox.Text = "";
					this.pictureBox1.Image = null;
					this.textBox2.Text = "";
					this.button2.Enabled = false;
					this.button3.Enabled = false;
					this.tbxImgComment.Text = null;
					this.rim = null;
					this.loadImageResources();
				}
				else
					System.Windows.Forms.MessageBox.Show(this, "Could not edit resource", "Failed to complete operation", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				MessageBox.Show(this, "The title you have choosen is already in use by another resource or invalid", "Choose another title", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}

		private void doLoadImage()
		{
			// Downloads the URL into memory and decodes it with Image.FromStream, which confirms
			// the bytes are an image before Add and Save are enabled.
			WebClient webClient = new WebClient();
			try
			{
				// The MemoryStream stays open because an Image built by FromStream needs its
				// stream to remain readable for the image's lifetime.
				Stream inStream = new MemoryStream(webClient.DownloadData(this.imgFileTextBox.Text));
				Image img = Image.FromStream(inStream, true);
				this.pictureBox1.Image = img;
				this.button2.Enabled = true;
				this.button3.Enabled = true;
			}
			catch
			{
				// Any failure, whether a bad address, a network error or data that is not an
				// image, clears the preview, disables Add and Save and sets rim to null, dropping
				// the edit in progress.
				System.Windows.Forms.MessageBox.Show(this, 
					"the URL you entered maybe incorrect or the server may down", 
					"Could not load image", 
					MessageBoxButtons.OK, 
					MessageBoxIcon.Warning, 
					MessageBoxDefaultButton.Button1);
				this.pictureBox1.Image = null;
				this.button2.Enabled = false;
				this.button3.Enabled = false;
				this.rim = null;
			}
		}

		private void imgFileTextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Enter in the URL box does the same as the Load button.
			if(e.KeyCode == Keys.Enter)
			{
				this.doLoadImage();
			}
		}

		private void button1_Click(object sender, System.EventArgs e)
		{
			this.doLoadImage();
		}

		private void button2_Click(object sender, System.EventArgs e)
		{
			// Needs a title free among image resources and a URL not stored yet; after
			// confirmation addImageResource writes everything, and on success the fields clear and
			// the list reloads.
			if(isTitleValid(this.textBox2.Text, Resource.ResourceType.Image) && isImageURLValid(this.imgFileTextBox.Text))
			{
				if (System.Windows.Forms.MessageBox.Show(this, 
					String.Format("Are you sure you want to add this resource to the database?"),
					"Add Resource",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question)
					!= DialogResult.Yes)
						return;

				if(this.addImageResource())
				{
					this.imgFileTextBox.Text = "";
					this.pictureBox1.Image = null;
					this.textBox2.Text = "";
					this.button2.Enabled = false;
					this.button3.Enabled = false;
					this.rim = null;
					this.tbxImgComment.Text = null;
					this.loadImageResources();
				}
				else
					MessageBox.Show(this, "Could not add resource", "Failed to complete operation", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show(this, "The title or URL you have choosen is already in use by another resource, or invalid.", "Invalid Title or URL", MessageBoxButtons.OK, MessageBoxIcon.Information);
			
			// The desktop images panel refreshes on every path except a No answer, including
			// rejected titles and failed writes.
			FileUtility.Desktop.ImagesPanel.refreshList(true);
		}

		private bool addTextResource()
		{
			// newID stays -1 if the identity query returns no row.
			int newID = -1;
			bool success = false;
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			// Inserts the Resources row of type 'text', the ResourcesText row with the body and
			// book details, then one link per group in cmbIncludedGroupsText; true only after the
			// commit.
			string insert="INSERT INTO Resources (Type, Title, Comment) VALUES ('text', @title, @comment) SELECT @@IDENTITY AS 'Identity'";
			SqlCommand cmd = new SqlCommand(insert, con);
			cmd.Parameters.Add("@title", this.tbxTitle.Text);
			cmd.Parameters.Add("@comment", this.txtCommentBox.Text);

			// transaction stays null if Open or BeginTransaction throws, which is why the rollback
			// checks it.
			SqlTransaction transaction = null;
			try
			{
				con.Open();
				transaction = con.BeginTransaction();
				cmd.Transaction = transaction;
				SqlDataReader sqlReader = cmd.ExecuteReader();
				while(sqlReader.Read())
					newID = Convert.ToInt32(sqlReader.GetValue(0));
				sqlReader.Close();

				insert = "INSERT INTO ResourcesText (ResourceID, Data, Author, Editor, Year, Publisher) VALUES (@rid, @data, @author, @editor, @year, @publisher)";
				cmd.CommandText = insert;
				cmd.Parameters.Clear();
				cmd.Parameters.Add("@rid",newID);
				cmd.Parameters.Add("@data",this.richTextBox1.Text);
				cmd.Parameters.Add("@author",this.tbxAuthor.Text);
				cmd.Parameters.Add("@editor", this.tbxEditor.Text);
				cmd.Parameters.Add("@year", this.tbxYear.Text);
				cmd.Parameters.Add("@publisher",this.tbxPublisher.Text);
				cmd.ExecuteNonQuery();

				insert = "INSERT INTO UserGroups_Resources (ResourceID, UserGroupID) VALUES (@rid, @uid)";
				cmd.CommandText = insert; 
				foreach(Group g in this.cmbIncludedGroupsText.Items)
				{
					cmd.Parameters.Clear();
					cmd.Parameters.Add("@uid", g.ID);
					cmd.Parameters.Add("@rid", newID);
					cmd.ExecuteNonQuery();
				}

				transaction.Commit();
				success = true;
			}
			catch (SqlException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex, "EXCEPTION");
				if(transaction != null)
					transaction.Rollback();
			}
			finally
			{
				if (con != null)
					con.Close();
			}
			return success;
		}

		private bool addImageResource()
		{
			int newID = -1;
			bool success = false;
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			// Same shape for images: a Resources row of type 'image' with title and comment, a
			// ResourcesImage row with the URL, and links for lbxIncludedGroupsImages, all or
			// nothing.
			string insert="INSERT INTO Resources (Type, Title, Comment) VALUES ('image', @title, @comment) SELECT @@IDENTITY AS 'Identity'";
			SqlCommand cmd = new SqlCommand(insert, con);
			cmd.Parameters.Add("@title", this.textBox2.Text);
			cmd.Parameters.Add("@comment", this.tbxImgComment.Text);

			SqlTransaction transaction = null;
			try
			{
				con.Open();
				transaction = con.BeginTransaction();
				cmd.Transaction = transaction;
				SqlDataReader sqlReader = cmd.ExecuteReader();
				while(sqlReader.Read())
					newID = Convert.ToInt32(sqlReader.GetValue(0));
				sqlReader.Close();

				insert = "INSERT INTO ResourcesImage (ResourceID, url) VALUES (@rid, @url)";
				cmd.CommandText = insert;
				cmd.Parameters.Clear();
				cmd.Parameters.Add("@rid",newID);
				cmd.Parameters.Add("@url",this.imgFileTextBox.Text);
				cmd.ExecuteNonQuery();

				insert = "INSERT INTO UserGroups_Resources (ResourceID, UserGroupID) VALUES (@rid, @uid)";
				cmd.CommandText = insert;
				foreach(Group g in this.lbxIncludedGroupsImages.Items)
				{
					cmd.Parameters.Clear();
					cmd.Parameters.Add("@uid", g.ID);
					cmd.Parameters.Add("@rid", newID);
					cmd.ExecuteNonQuery();
				}

				transaction.Commit();
				success = true;
			}
			catch (SqlException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex, "EXCEPTION");
				if(transaction != null)
					transaction.Rollback();
			}
			finally
			{
				if (con != null)
					con.Close();
			}
			return success;
		}


		private bool EditResourceImage(ResourceImage rim, string newTitle, string newURL)
		{
			// Updates title and comment, the URL with DateModified set to the local time, and the
			// group links by diff, in one transaction; false on a null rim or any SQL error.
			bool success = false;
			if(rim == null)
			{
				System.Windows.Forms.MessageBox.Show(this, 
					"No resource selected.", 
					"Failed operation");
				return success;
			}
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			string update = "UPDATE Resources SET Title=@title, Comment=@comment WHERE ResourceID=@rid";
			SqlCommand cmd = new SqlCommand(update, con);
			cmd.Parameters.Add("@title", newTitle);
			cmd.Parameters.Add("@rid", rim.InnerResource.ID);
			// The comment is read straight from tbxImgComment rather than passed in like the title
			// and URL.
			cmd.Parameters.Add("@comment", this.tbxImgComment.Text);
			SqlTransaction transaction = null;
			try
			{
				con.Open();
				transaction = con.BeginTransaction();
				cmd.Transaction = transaction;
				cmd.ExecuteNonQuery();

				update = "UPDATE ResourcesImage SET url=@newurl, DateModified=@now WHERE ResourceID=@rid";
				cmd.CommandText = update;
				cmd.Parameters.Clear();
				cmd.Parameters.Add("@rid", rim.InnerResource.ID);
				cmd.Parameters.Add("@newurl", newURL);
				cmd.Parameters.Add("@now", DateTime.Now);
				cmd.ExecuteNonQuery();

				// Stored links come from loadIncludedGroups; listed groups missing from them are
				// inserted below, and stored groups no longer listed are deleted after that.
				ArrayList dbGroups = loadIncludedGroups(rim.InnerResource.ID);
				update = "INSERT INTO UserGroups_Resources (ResourceID, UserGroupID) VALUES (@rid, @uid)";
				cmd.CommandText = update;
				foreach(Group g in this.lbxIncludedGroupsImages.Items)
				{
					if(dbGroups.Contains(g) == false)
					{
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@uid", g.ID);
						cmd.Parameters.Add("@rid", rim.InnerResource.ID);
						cmd.ExecuteNonQuery();
					}
					else
						continue;
					//No changes needed for this group
				}

				update = "DELETE FROM UserGroups_Resources WHERE (UserGroupID = @groupid) AND (ResourceID = @resid)";
				cmd.CommandText = update;
				foreach(Object o in dbGroups)
				{
					if(this.lbxIncludedGroupsImages.Items.Contains(o) == false)
					{
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@groupid", ((Group)o).ID);
						cmd.Parameters.Add("@resid", rim.InnerResource.ID);
						cmd.ExecuteNonQuery();
					}
					else
						continue; //Nothing changed here
				}

				transaction.Commit();
				success = true;
			}
			catch (SqlException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex, "EXCEPTION");
				if(transaction != null)
					transaction.Rollback();
			}
			finally
			{
				if (con != null)
					con.Close();
			}
			return success;
		}

		private void loadDVDResources()
		{
			ArrayList files = GetResources(Resource.ResourceType.DVD);
			// Tag is replaced before Items are rebuilt, keeping item i the title of Tag[i] for the
			// selection handler and LoadResource.
			this.DVDResources.Tag = files;
			DVDResources.BeginUpdate();
			DVDResources.Items.Clear();
			foreach (Resource r in files)
			{
				DVDResources.Items.Add(r.Title);
			}
			DVDResources.EndUpdate();
		}

		private void loadTextResources()
		{
			ArrayList files = GetResources(Resource.ResourceType.Text);
			// Same Tag and Items pairing for the Text list.
			this.textResources.Tag = files;
			textResources.BeginUpdate();
			textResources.Items.Clear();
			foreach (Resource r in files)
			{
				textResources.Items.Add(r.Title);
			}
			textResources.EndUpdate();
		}
		
		// Start - Text functions

		private void doLoadText()
		{
			// Reads the named file as plain text into the viewer and enables Add; a missing or
			// unreadable path, or an empty box, is traced and reported instead.
			try
			{
				// using closes the file as soon as its contents are in the control.
				using (FileStream input = new FileStream(this.tbxFileName.Text, FileMode.Open, FileAccess.Read))
				{
					richTextBox1.LoadFile(input, RichTextBoxStreamType.PlainText);
				}
				btnAdd.Enabled = true;
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.Write(ex, "EXCEPTION");
				MessageBox.Show(this, "Could not load file", "Failed operation", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		private void textResources_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Fills the text fields from a new ResourceText and enables Add, Save and Delete; Add
			// would still need a title no text resource uses yet.
			int index = textResources.SelectedIndex;
			if(index >= 0)
			{
				ArrayList list = this.textResources.Tag as ArrayList;
				Resource r = list[index] as Resource;
				this.rtext = new ResourceText(r);

				this.tbxFileName.Text = "";
				this.tbxTitle.Text = r.Title;
				this.txtCommentBox.Text = r.Comment;
				this.tbxAuthor.Text = rtext.Author;
				this.tbxEditor.Text = rtext.Editor;
				this.tbxYear.Text = rtext.Year;
				this.tbxPublisher.Text = rtext.Publisher;
				this.richTextBox1.Text = rtext.Text;
				btnAdd.Enabled = btnSave.Enabled = deleteTxtResButton.Enabled = true;

				// The included list is emptied before loadTextGroups, so all groups start as
				// available before the stored links are moved across.
				cmbIncludedGroupsText.Items.Clear();
				loadTextGroups();

				// Add the resource groups.
				ArrayList includedGroups = loadIncludedGroups(rtext.InnerResource.ID);
				foreach (Group group in includedGroups)
				{
					cmbIncludedGroupsText.Items.Add(group);
					cmbGroupNamesText.Items.Remove(group);
				}
			}
		}

		private bool EditResourceText(ResourceText res, string title, string text)
		{
			// Updates title and comment, then the body, DateModified and book details, then the
			// group links by the same diff as the other edit methods, all in one transaction.
			bool success = false;
			if(res == null)
			{
				System.Windows.Forms.MessageBox.Show(this, 
					"No resource selected.", 
					"Failed operation");
				return success;
			}
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection con = new SqlConnection((string)(reader.GetValue("dbConn", typeof(string))));
			string update = "UPDATE Resources SET Title=@title, Comment=@comment WHERE ResourceID=@rid";
			SqlCommand cmd = new SqlCommand(update, con);
			cmd.Parameters.Add("@title", title);
			cmd.Parameters.Add("@rid", res.InnerResource.ID);
			cmd.Parameters.Add("@comment", this.txtCommentBox.Text);
			SqlTransaction transaction = null;
			try
			{
				con.Open();
				transaction = con.BeginTransaction();
				cmd.Transaction = transaction;
				cmd.ExecuteNonQuery();

				update = "UPDATE ResourcesText SET Data=@text, DateModified=@now , Author = @author, Editor = @editor, Year = @year, Publisher=@publisher WHERE ResourceID=@rid";
				cmd.CommandText = update;
				cmd.Parameters.Clear();
				cmd.Parameters.Add("@rid",res.InnerResource.ID);
				cmd.Parameters.Add("@text",text);
				// DateTime.Now is the local clock of this machine, not the database server's.
				cmd.Parameters.Add("@now", DateTime.Now);
				cmd.Parameters.Add("@author",this.tbxAuthor.Text);
				cmd.Parameters.Add("@editor",this.tbxEditor.Text);
				cmd.Parameters.Add("@year",this.tbxYear.Text);
				cmd.Parameters.Add("@publisher",this.tbxPublisher.Text);
				cmd.ExecuteNonQuery();

				ArrayList dbGroups = loadIncludedGroups(res.InnerResource.ID);
				update = "INSERT INTO UserGroups_Resources (ResourceID, UserGroupID) VALUES (@rid, @uid)";
				cmd.CommandText = update;
				foreach(Group g in this.cmbIncludedGroupsText.Items)
				{
					if(dbGroups.Contains(g) == false)
					{
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@uid", g.ID);
						cmd.Parameters.Add("@rid", res.InnerResource.ID);
						cmd.ExecuteNonQuery();
					}
					else
						continue;
					//No changes needed for this group
				}

				update = "DELETE FROM UserGroups_Resources WHERE (UserGroupID = @groupid) AND (ResourceID = @resid)";
				cmd.CommandText = update;
				foreach(Object o in dbGroups)
				{
					if(this.cmbIncludedGroupsText.Items.Contains(o) == false)
					{
						cmd.Parameters.Clear();
						cmd.Parameters.Add("@groupid", ((Group)o).ID);
						cmd.Parameters.Add("@resid", res.InnerResource.ID);
						cmd.ExecuteNonQuery();
					}
					else
						continue; //Nothing changed here
				}

				transaction.Commit();
				success = true;
			}
			catch (SqlException ex)
			{
				System.Diagnostics.Trace.WriteLine(ex, "EXCEPTION");
				if(transaction != null)
					transaction.Rollback();
			}
			finally
			{
				if (con != null)
					con.Close();
			}
			return success;
		}

		private void btnSave_Click(object sender, System.EventArgs e)
		{
			// With nothing selected, answering Yes runs btnAdd_Click, which stores the text
			// without group links.
			if (rtext == null)
			{
				if (System.Windows.Forms.MessageBox.Show(this, "No resource selected, do you want to add a new resource?", "Add new resource?", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Yes)
					btnAdd_Click(sender, e);
				return;
			}
			// As on the other tabs, an unchanged trimmed title skips the uniqueness check.
			if(this.tbxTitle.Text.Trim() == rtext.InnerResource.Title || isTitleValid(this.tbxTitle.Text, Resource.ResourceType.Text))
			{
				if (System.Windows.Forms.MessageBox.Show(this, 
					String.Format("Are you sure you want to save changes to this resource?"),
					"Save Resource",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question)
					!= DialogResult.Yes)
						return;

				// On success every text field is cleared and rtext set to null, so the form is
				// ready for a new entry.
				if(EditResourceText(rtext, this.tbxTitle.Text, this.richTextBox1.Text))
				{
					this.tbxFileName.Text = "";
					this.richTextBox1.Text = "";
					this.tbxTitle.Text = "";
					tbxAuthor.Text = tbxPublisher.Text = tbxYear.Text = tbxEditor.Text = "";
					this.rtext = null;
					this.txtCommentBox.Text = "";
					loadTextResources();
				}
				else
					System.Windows.Forms.MessageBox.Show(this, 
						"Could not edit resource", 
						"Failed to complete operation", 
						MessageBoxButtons.OK, 
						MessageBoxIcon.Error);
			}
			else
			{
				MessageBox.Show(this, "The title you have choosen is already in use by another resource or invalid", "Choose another title", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

		}

		// End - Text functions

		private void tbxFileName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
			{
				// Enter in the file-name box loads the file, as Browse does.
				this.doLoadText();
			}
		}

		private void menuItem2_Click(object sender, System.EventArgs e)
		{
			// Copies the selected text from the read-only viewer to the clipboard.
			this.richTextBox1.Copy();
		}

		private void menuItem5_Click(object sender, System.EventArgs e)
		{
			// Toggles the menu check and word wrap in one assignment; both start true, so they
			// stay in step.
			this.menuItem5.Checked = this.richTextBox1.WordWrap = !menuItem5.Checked;
		}

		private void DVDResources_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Loads the DVD fields from a new ResourceDVD, rebuilds both group lists and enables
			// Add, Save and Delete.
			int index = DVDResources.SelectedIndex;
			if(index >= 0)
			{
				ArrayList list = this.DVDResources.Tag as ArrayList;
				Resource r = list[index] as Resource;
				this.rdvd = new ResourceDVD(r);
			this.tbxDVDCast.Text = rdvd.Cast;
			this.tbxDVDDirector.Text = rdvd.Director;
			this.tbxDVDTitle.Text = rdvd.ParentResource.Title;
			this.tbxDVDUniqueID.Text = rdvd.DVDUniqueID;
			this.tbxDVDLanguage.Text = this.rdvd.Language;
			// The included list is emptied before loadDVDGroups so every group starts as
			// available; the stored links are then moved across.
			cmbIncludedGroupsDVD.Items.Clear();
			this.loadDVDGroups();			
			btnDVDSaveNew.Enabled = btnDVDUpdate.Enabled = button6.Enabled = true;


			// Add the resource groups.
			ArrayList includedGroups = loadIncludedGroups(rdvd.ParentResource.ID);
			foreach (Group group in includedGroups)
			{
				cmbIncludedGroupsDVD.Items.Add(group);
				cmbGroupNamesDVD.Items.Remove(group);
			}
			}
		}

		private void deleteTxtResButton_Click(object sender, System.EventArgs e)
		{
			// Deletes the selected text resource and clears the body, title, comment and file
			// boxes, but keeps rtext and the book-detail fields and does not refresh the desktop
			// text panel.
			if (rtext != null)
			{
				this.DeleteResource(rtext.InnerResource);
				this.loadTextResources();
				this.btnAdd.Enabled = this.btnSave.Enabled = this.deleteTxtResButton.Enabled = false;
				this.richTextBox1.Text = this.tbxTitle.Text = this.txtCommentBox.Text = this.tbxFileName.Text = "";
			}
		}

		private void deleteTxtResButton_Click_1(object sender, System.EventArgs e)
		{
			// Delete on the Text tab: clears every text field and rtext, reloads the list and
			// refreshes the desktop text panel.
			if (rtext != null)
			{
				this.DeleteResource(rtext.InnerResource);
				this.tbxFileName.Text = "";
				this.tbxTitle.Text = "";
				this.btnSave.Enabled = false;
				this.deleteTxtResButton.Enabled = false;
				this.rtext = null;
				tbxAuthor.Text = tbxEditor.Text = tbxPublisher.Text = tbxYear.Text = "";
				this.txtCommentBox.Text = "";
				this.richTextBox1.Text = "";
				loadTextResources();
				FileUtility.Desktop.TextPanel.refreshList(true);
			}
		}

		private void delImgBtn_Click(object sender, System.EventArgs e)
		{
			// Deletes the selected image, clears preview and fields, disables its three buttons
			// and refreshes the desktop images panel.
			if (rim != null)
			{
				this.DeleteResource(rim.InnerResource);
				this.button2.Enabled = this.button3.Enabled = this.delImgBtn.Enabled = false;
				this.pictureBox1.Image = null;
				this.imgFileTextBox.Text = "";
				this.tbxImgComment.Text = null;
				this.textBox2.Text = "";
				this.rim = null;
				this.loadImageResources();
				FileUtility.Desktop.ImagesPanel.refreshList(true);
			}
		}

		private void button6_Click(object sender, System.EventArgs e)
		{
			// Delete on the DVD tab; the desktop DVD panel refreshes even when nothing was
			// selected.
			if(rdvd != null)
			{
				this.DeleteResource(rdvd.ParentResource);
				this.tbxDVDCast.Text = "";
				this.tbxDVDDirector.Text = null;
				this.tbxDVDLanguage.Text = "";
				this.tbxDVDTitle.Text = "";
				this.tbxDVDUniqueID.Text = "";
				this.rdvd = null;
				this.btnDVDUpdate.Enabled = false;
				this.button6.Enabled = false;
				this.loadDVDResources();
			}
			else
				System.Windows.Forms.MessageBox.Show(this, "No resource selected.", "Failed operation");

			FileUtility.Desktop.DVDPanel.refreshList(true);
		}

		private void tbcResources_Click(object sender, System.EventArgs e)
		{
			// Clicking the tab strip rebuilds the available groups of the page showing: 0 is DVD,
			// 1 Images, 2 Text; included groups stay because the loaders skip them.
			if(tbcResources.SelectedIndex == 0)
			loadDVDGroups();
			if(tbcResources.SelectedIndex == 1)
			loadImagesGroups();
			if(tbcResources.SelectedIndex == 2)
			loadTextGroups();

		}

		private void tbpText_Click(object sender, System.EventArgs e)
		{
		}

		private void cmbGroupNamesImages_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void btnDVDToIG_Click(object sender, System.EventArgs e)
		{
			
			// SelectedItems is copied into a new ArrayList first, because removing items from the
			// list box changes SelectedItems while it is being enumerated.
			foreach(Group g in new ArrayList(cmbGroupNamesDVD.SelectedItems))
			{
				cmbIncludedGroupsDVD.Items.Add(g);
				cmbGroupNamesDVD.Items.Remove(g);
			}
		}

		private void btnDVDToG_Click(object sender, System.EventArgs e)
		{
			// Moves the selected included groups back to the available list, copying the selection
			// first for the same reason.
			foreach(Group g in new ArrayList(cmbIncludedGroupsDVD.SelectedItems))
			{
				cmbGroupNamesDVD.Items.Add(g);
				cmbIncludedGroupsDVD.Items.Remove(g);
			}
		}

		private void btnTextToIG_Click(object sender, System.EventArgs e)
		{
			// Same transfer for the Text tab, from available to included.
			foreach(Group g in new ArrayList(cmbGroupNamesText.SelectedItems))
			{
				cmbIncludedGroupsText.Items.Add(g);
				cmbGroupNamesText.Items.Remove(g);
			}
		}

		private void btnTextToG_Click(object sender, System.EventArgs e)
		{
			// Same transfer for the Text tab, from included back to available.
			foreach(Group g in new ArrayList(cmbIncludedGroupsText.SelectedItems))
			{
				cmbGroupNamesText.Items.Add(g);
				cmbIncludedGroupsText.Items.Remove(g);
			}
		}

		private void btnImagesToIG_Click(object sender, System.EventArgs e)
		{
			// Same transfer for the Images tab, from available to included.
			foreach(Group g in new ArrayList(cmbGroupNamesImages.SelectedItems))
			{
				lbxIncludedGroupsImages.Items.Add(g);
				cmbGroupNamesImages.Items.Remove(g);
			}
		}

		private void btnImagesToG_Click(object sender, System.EventArgs e)
		{
			// Same transfer for the Images tab, from included back to available.
			foreach(Group g in new ArrayList(lbxIncludedGroupsImages.SelectedItems))
			{
				cmbGroupNamesImages.Items.Add(g);
				lbxIncludedGroupsImages.Items.Remove(g);
			}
		}

		private void btnAdd_Click_1(object sender, System.EventArgs e)
		{
			// Add on the Text tab: checks the title against text resources, confirms, then
			// addTextResource writes the resource together with its groups.
			if(isTitleValid(this.tbxTitle.Text, Resource.ResourceType.Text))
			{
				if (System.Windows.Forms.MessageBox.Show(this, 
					String.Format("Are you sure you want to add this resource to the database?"),
					"Add Resource",
					MessageBoxButtons.YesNo,
					MessageBoxIcon.Question)
					!= DialogResult.Yes)
						return;

				if(this.addTextResource())
				{
					this.tbxFileName.Text = "";
					this.tbxTitle.Text = "";
					this.btnSave.Enabled = false;
					this.deleteTxtResButton.Enabled = false;
					this.rtext = null;
					this.tbxAuthor.Text = null;
					this.txtCommentBox.Text = "";
					tbxEditor.Text = tbxPublisher.Text = tbxYear.Text = "";
					this.loadTextResources();
				}
				else
					MessageBox.Show(this, "Could not add resource", "Failed to complete operation", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
				MessageBox.Show(this, "The title you have choosen is already in use by another resource or invalid", "Choose another title", MessageBoxButtons.OK, MessageBoxIcon.Information);

			// The desktop text panel refreshes on every path except a No answer.
			FileUtility.Desktop.TextPanel.refreshList(true);
		}
	}
}
