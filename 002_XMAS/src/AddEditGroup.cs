/*
 * A Windows Forms dialog that creates a new user group or edits an existing one, and saves its
 * name, description, users and resources to SQL Server. On load, editGroupID picks the mode: both
 * modes fill the "available" list boxes, and edit mode then moves the group's current members into
 * the "included" boxes. Arrow buttons move the selected items between each pair of boxes, and
 * resources are split by type into DVD, image and text tabs. Save collects every included item and
 * either inserts a new group or rewrites an existing one, inside one transaction. It then calls
 * RefreshList on Owner cast to GroupManagementWindow, so the form must be shown with such an
 * owner.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

namespace XMAS
{
	/// <summary>
	/// Summary description for AddEditGroup.
	/// </summary>
	public class AddEditGroup : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.Label lblComment;
		private System.Windows.Forms.TextBox tbxComment;
		private System.Windows.Forms.TextBox tbxName;
		private System.Windows.Forms.Label lblDisName;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage userTabPage;
		private System.Windows.Forms.TabPage resourceTabPage;
		private System.Windows.Forms.Button btnExcludeUsers;
		private System.Windows.Forms.Button btnIncludeUsers;
		private System.Windows.Forms.Label lblIncludedGroups;
		private System.Windows.Forms.Label lblAvailUsers;
		private System.Windows.Forms.ListBox lbxIncludedUsers;
		private System.Windows.Forms.ListBox lbxAvailUsers;
		private System.Windows.Forms.Button btnExcludeRes;
		private System.Windows.Forms.Button btnIncludeRes;
		private System.Windows.Forms.Label lblInlcudedRes;
		private System.Windows.Forms.Label lblAvailRes;
		private System.Windows.Forms.ListBox lbxIncludedRes;
		private System.Windows.Forms.ListBox lbxAvailRes;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox lbxIncludedImages;
		private System.Windows.Forms.ListBox lbxAvailableImages;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ListBox lbxIncludedTexts;
		private System.Windows.Forms.ListBox lbxAvailableTexts;
		private System.Windows.Forms.Button btnExcludeImage;
		private System.Windows.Forms.Button btnIncludeImage;
		private System.Windows.Forms.Button btnExcludeText;
		private System.Windows.Forms.Button btnIncludeText;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Holds the mode for the whole form: -1 means add, and any other value is the UserGroupID
		/// being edited. Only the int constructor changes it, and AddEditGroup_Load and
		/// btnAdd_Click both read it.
		/// </summary>
		private int editGroupID = -1;	// editGroupID == -1 adding new group

		/// <summary>
		/// No parameter constructor for adding new groups.  
		/// </summary>
		public AddEditGroup()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Constructor constructor for editing existing groups.
		/// </summary>
		/// <param name="editID">GroupID of the selected group.  passed from GroupManagementWindow
		/// Edit button click</param>
		public AddEditGroup(int editID) : this()
		{
			// Runs after this(), so the controls already exist. The value is first read when Load
			// fires, so it must be set before the form is shown.
			editGroupID = editID;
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AddEditGroup));
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lblComment = new System.Windows.Forms.Label();
			this.tbxComment = new System.Windows.Forms.TextBox();
			this.tbxName = new System.Windows.Forms.TextBox();
			this.lblDisName = new System.Windows.Forms.Label();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.userTabPage = new System.Windows.Forms.TabPage();
			this.btnExcludeUsers = new System.Windows.Forms.Button();
			this.btnIncludeUsers = new System.Windows.Forms.Button();
			this.lblIncludedGroups = new System.Windows.Forms.Label();
			this.lblAvailUsers = new System.Windows.Forms.Label();
			this.lbxIncludedUsers = new System.Windows.Forms.ListBox();
			this.lbxAvailUsers = new System.Windows.Forms.ListBox();
			this.resourceTabPage = new System.Windows.Forms.TabPage();
			this.btnExcludeRes = new System.Windows.Forms.Button();
			this.btnIncludeRes = new System.Windows.Forms.Button();
			this.lblInlcudedRes = new System.Windows.Forms.Label();
			this.lblAvailRes = new System.Windows.Forms.Label();
			this.lbxIncludedRes = new System.Windows.Forms.ListBox();
			this.lbxAvailRes = new System.Windows.Forms.ListBox();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.btnExcludeImage = new System.Windows.Forms.Button();
			this.btnIncludeImage = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.lbxIncludedImages = new System.Windows.Forms.ListBox();
			this.lbxAvailableImages = new System.Windows.Forms.ListBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.btnExcludeText = new System.Windows.Forms.Button();
			this.btnIncludeText = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lbxIncludedTexts = new System.Windows.Forms.ListBox();
			this.lbxAvailableTexts = new System.Windows.Forms.ListBox();
			this.tabControl1.SuspendLayout();
			this.userTabPage.SuspendLayout();
			this.resourceTabPage.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.BackColor = System.Drawing.Color.Gainsboro;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnCancel.Location = new System.Drawing.Point(264, 384);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.TabIndex = 55;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnAdd
			// 
			this.btnAdd.BackColor = System.Drawing.Color.Gainsboro;
			this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAdd.Location = new System.Drawing.Point(176, 384);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.TabIndex = 48;
			this.btnAdd.Text = "Save";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lblComment
			// 
			this.lblComment.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblComment.Location = new System.Drawing.Point(16, 56);
			this.lblComment.Name = "lblComment";
			this.lblComment.Size = new System.Drawing.Size(72, 23);
			this.lblComment.TabIndex = 47;
			this.lblComment.Text = "Description:";
			this.lblComment.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxComment
			// 
			this.tbxComment.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbxComment.Location = new System.Drawing.Point(16, 80);
			this.tbxComment.MaxLength = 200;
			this.tbxComment.Multiline = true;
			this.tbxComment.Name = "tbxComment";
			this.tbxComment.Size = new System.Drawing.Size(328, 112);
			this.tbxComment.TabIndex = 46;
			this.tbxComment.Text = "";
			// 
			// tbxName
			// 
			this.tbxName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbxName.Location = new System.Drawing.Point(16, 32);
			this.tbxName.MaxLength = 200;
			this.tbxName.Name = "tbxName";
			this.tbxName.Size = new System.Drawing.Size(328, 20);
			this.tbxName.TabIndex = 45;
			this.tbxName.Text = "";
			// 
			// lblDisName
			// 
			this.lblDisName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDisName.Location = new System.Drawing.Point(16, 8);
			this.lblDisName.Name = "lblDisName";
			this.lblDisName.Size = new System.Drawing.Size(40, 23);
			this.lblDisName.TabIndex = 44;
			this.lblDisName.Text = "Name:";
			this.lblDisName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.userTabPage);
			this.tabControl1.Controls.Add(this.resourceTabPage);
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(16, 200);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(328, 176);
			this.tabControl1.TabIndex = 56;
			// 
			// userTabPage
			// 
			this.userTabPage.BackColor = System.Drawing.SystemColors.Control;
			this.userTabPage.Controls.Add(this.btnExcludeUsers);
			this.userTabPage.Controls.Add(this.btnIncludeUsers);
			this.userTabPage.Controls.Add(this.lblIncludedGroups);
			this.userTabPage.Controls.Add(this.lblAvailUsers);
			this.userTabPage.Controls.Add(this.lbxIncludedUsers);
			this.userTabPage.Controls.Add(this.lbxAvailUsers);
			this.userTabPage.Location = new System.Drawing.Point(4, 22);
			this.userTabPage.Name = "userTabPage";
			this.userTabPage.Size = new System.Drawing.Size(320, 150);
			this.userTabPage.TabIndex = 0;
			this.userTabPage.Text = "Users";
			// 
			// btnExcludeUsers
			// 
			this.btnExcludeUsers.Image = ((System.Drawing.Image)(resources.GetObject("btnExcludeUsers.Image")));
			this.btnExcludeUsers.Location = new System.Drawing.Point(136, 88);
			this.btnExcludeUsers.Name = "btnExcludeUsers";
			this.btnExcludeUsers.Size = new System.Drawing.Size(33, 16);
			this.btnExcludeUsers.TabIndex = 60;
			this.btnExcludeUsers.Click += new System.EventHandler(this.btnExcludeUsers_Click);
			// 
			// btnIncludeUsers
			// 
			this.btnIncludeUsers.Image = ((System.Drawing.Image)(resources.GetObject("btnIncludeUsers.Image")));
			this.btnIncludeUsers.Location = new System.Drawing.Point(136, 64);
			this.btnIncludeUsers.Name = "btnIncludeUsers";
			this.btnIncludeUsers.Size = new System.Drawing.Size(33, 17);
			this.btnIncludeUsers.TabIndex = 59;
			this.btnIncludeUsers.Click += new System.EventHandler(this.btnIncludeUsers_Click);
			// 
			// lblIncludedGroups
			// 
			this.lblIncludedGroups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblIncludedGroups.Location = new System.Drawing.Point(176, 8);
			this.lblIncludedGroups.Name = "lblIncludedGroups";
			this.lblIncludedGroups.Size = new System.Drawing.Size(100, 11);
			this.lblIncludedGroups.TabIndex = 58;
			this.lblIncludedGroups.Text = "Included Users";
			// 
			// lblAvailUsers
			// 
			this.lblAvailUsers.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAvailUsers.Location = new System.Drawing.Point(16, 8);
			this.lblAvailUsers.Name = "lblAvailUsers";
			this.lblAvailUsers.Size = new System.Drawing.Size(112, 11);
			this.lblAvailUsers.TabIndex = 57;
			this.lblAvailUsers.Text = "Available Users";
			// 
			// lbxIncludedUsers
			// 
			this.lbxIncludedUsers.Location = new System.Drawing.Point(176, 24);
			this.lbxIncludedUsers.Name = "lbxIncludedUsers";
			this.lbxIncludedUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxIncludedUsers.Size = new System.Drawing.Size(120, 95);
			this.lbxIncludedUsers.TabIndex = 56;
			// 
			// lbxAvailUsers
			// 
			this.lbxAvailUsers.Location = new System.Drawing.Point(16, 24);
			this.lbxAvailUsers.Name = "lbxAvailUsers";
			this.lbxAvailUsers.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxAvailUsers.Size = new System.Drawing.Size(112, 95);
			this.lbxAvailUsers.TabIndex = 55;
			// 
			// resourceTabPage
			// 
			this.resourceTabPage.Controls.Add(this.btnExcludeRes);
			this.resourceTabPage.Controls.Add(this.btnIncludeRes);
			this.resourceTabPage.Controls.Add(this.lblInlcudedRes);
			this.resourceTabPage.Controls.Add(this.lblAvailRes);
			this.resourceTabPage.Controls.Add(this.lbxIncludedRes);
			this.resourceTabPage.Controls.Add(this.lbxAvailRes);
			this.resourceTabPage.Location = new System.Drawing.Point(4, 22);
			this.resourceTabPage.Name = "resourceTabPage";
			this.resourceTabPage.Size = new System.Drawing.Size(320, 150);
			this.resourceTabPage.TabIndex = 1;
			this.resourceTabPage.Text = "DVDs";
			// 
			// btnExcludeRes
			// 
			this.btnExcludeRes.Image = ((System.Drawing.Image)(resources.GetObject("btnExcludeRes.Image")));
			this.btnExcludeRes.Location = new System.Drawing.Point(136, 88);
			this.btnExcludeRes.Name = "btnExcludeRes";
			this.btnExcludeRes.Size = new System.Drawing.Size(33, 16);
			this.btnExcludeRes.TabIndex = 66;
			this.btnExcludeRes.Click += new System.EventHandler(this.btnExcludeRes_Click);
			// 
			// btnIncludeRes
			// 
			this.btnIncludeRes.Image = ((System.Drawing.Image)(resources.GetObject("btnIncludeRes.Image")));
			this.btnIncludeRes.Location = new System.Drawing.Point(136, 64);
			this.btnIncludeRes.Name = "btnIncludeRes";
			this.btnIncludeRes.Size = new System.Drawing.Size(33, 17);
			this.btnIncludeRes.TabIndex = 65;
			this.btnIncludeRes.Click += new System.EventHandler(this.btnIncludeRes_Click);
			// 
			// lblInlcudedRes
			// 
			this.lblInlcudedRes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblInlcudedRes.Location = new System.Drawing.Point(176, 8);
			this.lblInlcudedRes.Name = "lblInlcudedRes";
			this.lblInlcudedRes.Size = new System.Drawing.Size(112, 11);
			this.lblInlcudedRes.TabIndex = 64;
			this.lblInlcudedRes.Text = "Included DVDs";
			// 
			// lblAvailRes
			// 
			this.lblAvailRes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAvailRes.Location = new System.Drawing.Point(16, 8);
			this.lblAvailRes.Name = "lblAvailRes";
			this.lblAvailRes.Size = new System.Drawing.Size(112, 11);
			this.lblAvailRes.TabIndex = 63;
			this.lblAvailRes.Text = "Available DVDs";
			// 
			// lbxIncludedRes
			// 
			this.lbxIncludedRes.HorizontalScrollbar = true;
			this.lbxIncludedRes.Location = new System.Drawing.Point(176, 24);
			this.lbxIncludedRes.Name = "lbxIncludedRes";
			this.lbxIncludedRes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxIncludedRes.Size = new System.Drawing.Size(120, 95);
			this.lbxIncludedRes.TabIndex = 62;
			// 
			// lbxAvailRes
			// 
			this.lbxAvailRes.HorizontalScrollbar = true;
			this.lbxAvailRes.Location = new System.Drawing.Point(16, 24);
			this.lbxAvailRes.Name = "lbxAvailRes";
			this.lbxAvailRes.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxAvailRes.Size = new System.Drawing.Size(112, 95);
			this.lbxAvailRes.TabIndex = 61;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.btnExcludeImage);
			this.tabPage1.Controls.Add(this.btnIncludeImage);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.lbxIncludedImages);
			this.tabPage1.Controls.Add(this.lbxAvailableImages);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(320, 150);
			this.tabPage1.TabIndex = 2;
			this.tabPage1.Text = "Images";
			// 
			// btnExcludeImage
			// 
			this.btnExcludeImage.Image = ((System.Drawing.Image)(resources.GetObject("btnExcludeImage.Image")));
			this.btnExcludeImage.Location = new System.Drawing.Point(136, 88);
			this.btnExcludeImage.Name = "btnExcludeImage";
			this.btnExcludeImage.Size = new System.Drawing.Size(33, 16);
			this.btnExcludeImage.TabIndex = 72;
			this.btnExcludeImage.Click += new System.EventHandler(this.btnExcludeRes_Click);
			// 
			// btnIncludeImage
			// 
			this.btnIncludeImage.Image = ((System.Drawing.Image)(resources.GetObject("btnIncludeImage.Image")));
			this.btnIncludeImage.Location = new System.Drawing.Point(136, 64);
			this.btnIncludeImage.Name = "btnIncludeImage";
			this.btnIncludeImage.Size = new System.Drawing.Size(33, 17);
			this.btnIncludeImage.TabIndex = 71;
			this.btnIncludeImage.Click += new System.EventHandler(this.btnIncludeRes_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(176, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 11);
			this.label1.TabIndex = 70;
			this.label1.Text = "Included Images";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(112, 11);
			this.label2.TabIndex = 69;
			this.label2.Text = "Available Images";
			// 
			// lbxIncludedImages
			// 
			this.lbxIncludedImages.HorizontalScrollbar = true;
			this.lbxIncludedImages.Location = new System.Drawing.Point(176, 24);
			this.lbxIncludedImages.Name = "lbxIncludedImages";
			this.lbxIncludedImages.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxIncludedImages.Size = new System.Drawing.Size(120, 95);
			this.lbxIncludedImages.TabIndex = 68;
			// 
			// lbxAvailableImages
			// 
			this.lbxAvailableImages.HorizontalScrollbar = true;
			this.lbxAvailableImages.Location = new System.Drawing.Point(16, 24);
			this.lbxAvailableImages.Name = "lbxAvailableImages";
			this.lbxAvailableImages.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxAvailableImages.Size = new System.Drawing.Size(112, 95);
			this.lbxAvailableImages.TabIndex = 67;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.btnExcludeText);
			this.tabPage2.Controls.Add(this.btnIncludeText);
			this.tabPage2.Controls.Add(this.label3);
			this.tabPage2.Controls.Add(this.label4);
			this.tabPage2.Controls.Add(this.lbxIncludedTexts);
			this.tabPage2.Controls.Add(this.lbxAvailableTexts);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(320, 150);
			this.tabPage2.TabIndex = 3;
			this.tabPage2.Text = "Texts";
			// 
			// btnExcludeText
			// 
			this.btnExcludeText.Image = ((System.Drawing.Image)(resources.GetObject("btnExcludeText.Image")));
			this.btnExcludeText.Location = new System.Drawing.Point(136, 88);
			this.btnExcludeText.Name = "btnExcludeText";
			this.btnExcludeText.Size = new System.Drawing.Size(33, 16);
			this.btnExcludeText.TabIndex = 78;
			this.btnExcludeText.Click += new System.EventHandler(this.btnExcludeRes_Click);
			// 
			// btnIncludeText
			// 
			this.btnIncludeText.Image = ((System.Drawing.Image)(resources.GetObject("btnIncludeText.Image")));
			this.btnIncludeText.Location = new System.Drawing.Point(136, 64);
			this.btnIncludeText.Name = "btnIncludeText";
			this.btnIncludeText.Size = new System.Drawing.Size(33, 16);
			this.btnIncludeText.TabIndex = 77;
			this.btnIncludeText.Click += new System.EventHandler(this.btnIncludeRes_Click);
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(176, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(112, 16);
			this.label3.TabIndex = 76;
			this.label3.Text = "Included Texts";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(16, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(112, 16);
			this.label4.TabIndex = 75;
			this.label4.Text = "Available Texts";
			// 
			// lbxIncludedTexts
			// 
			this.lbxIncludedTexts.HorizontalScrollbar = true;
			this.lbxIncludedTexts.Location = new System.Drawing.Point(176, 24);
			this.lbxIncludedTexts.Name = "lbxIncludedTexts";
			this.lbxIncludedTexts.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxIncludedTexts.Size = new System.Drawing.Size(120, 95);
			this.lbxIncludedTexts.TabIndex = 74;
			// 
			// lbxAvailableTexts
			// 
			this.lbxAvailableTexts.HorizontalScrollbar = true;
			this.lbxAvailableTexts.Location = new System.Drawing.Point(16, 24);
			this.lbxAvailableTexts.Name = "lbxAvailableTexts";
			this.lbxAvailableTexts.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxAvailableTexts.Size = new System.Drawing.Size(112, 95);
			this.lbxAvailableTexts.TabIndex = 73;
			// 
			// AddEditGroup
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(360, 422);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.lblComment);
			this.Controls.Add(this.tbxComment);
			this.Controls.Add(this.tbxName);
			this.Controls.Add(this.lblDisName);
			this.MaximumSize = new System.Drawing.Size(368, 456);
			this.MinimumSize = new System.Drawing.Size(368, 456);
			this.Name = "AddEditGroup";
			this.Text = "AddEditGroup";
			this.Load += new System.EventHandler(this.AddEditGroup_Load);
			this.tabControl1.ResumeLayout(false);
			this.userTabPage.ResumeLayout(false);
			this.resourceTabPage.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fires once, when the form is first shown. Add mode fills only the available lists; edit
		/// mode also fills the text boxes and the included lists.
		/// </summary>
		private void AddEditGroup_Load(object sender, System.EventArgs e)
		{
			if(editGroupID == -1)
				LoadNew();
			else
				LoadEdit(editGroupID);
		}

		/// <summary>
		/// Get available users from the database.  Don't load users who are marked as deleted.
		/// </summary>
		private ArrayList GetAvailableUsers()
		{
			ArrayList availableUsers = new ArrayList();

			// establish database connection
			AppSettingsReader appSettingsReader = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)appSettingsReader.GetValue("dbConn", typeof(string)));

			// create query to select all users
			String strCommand = "SELECT UserID, UserName, IsDeleted FROM Users ORDER BY UserName";
			SqlCommand command = new SqlCommand(strCommand, conn);

			try
			{
				conn.Open();
				SqlDataReader returnRows = command.ExecuteReader();
				// Rows arrive sorted by UserName, so the available user list starts in
				// alphabetical order.
				while(returnRows.Read())
				{
					// retrieve user attributes from sql result
					int id = Convert.ToInt32(returnRows["UserID"]);
					string name = returnRows["UserName"].ToString();
					// Only rows whose IsDeleted converts to exactly 0 are kept, so any nonzero
					// value hides the user from every list on this form.
					int deleted = Convert.ToInt32(returnRows["IsDeleted"]);

					// don't allow deleted users to be added to new groups
					if (deleted == 0)
						availableUsers.Add(new User(id, name));
				}
			}
			catch(SqlException sqlE)
			{
				Trace.WriteLine(sqlE, "EXCEPTION");
				// Drops any users read before the failure, so the caller gets an empty list rather
				// than a partial one.
				availableUsers.Clear();
				MessageBox.Show(this, "An error occured while communicating with the database.  Please try again.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// The error path closes the form, but still returns the empty list to
				// the caller.
				this.Close();
			}
			finally
			{
				if(conn != null)
					conn.Close();
			}

			return availableUsers;
		}

		private ArrayList GetAvailableResources()
		{
			ArrayList availableResources = new ArrayList();

			// establish database connection
			AppSettingsReader appSettingsReader = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)appSettingsReader.GetValue("dbConn", typeof(string)));

			// create query to select all resources
			String strCommand = "SELECT ResourceID, Title FROM Resources ORDER BY Title";
			SqlCommand command = new SqlCommand(strCommand, conn);

			try
			{
				conn.Open();
				SqlDataReader returnRows = command.ExecuteReader();
				while(returnRows.Read())
				{
					// retrieve resource attributes from sql result
					int id = Convert.ToInt32(returnRows["ResourceID"]);
					string name = returnRows["Title"].ToString();
					// The query reads only ID and title, so the Type that LoadNew sorts on is
					// whatever the Resource(id, name) constructor assigns.
					availableResources.Add(new Resource(id, name));
				}
			}
			catch(SqlException sqlE)
			{
				Trace.WriteLine(sqlE, "EXCEPTION");
				// Drops resources read before the failure, so the caller gets an empty list rather
				// than a partial one.
				availableResources.Clear();
				MessageBox.Show(this, "An error occured while communicating with the database.  Please try again.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Close();
			}
			finally
			{
				if(conn != null)
					conn.Close();
			}

			return availableResources;
		}

		private void LoadNew()
		{
			// put available users/resources in available list boxes
			lbxAvailUsers.Items.AddRange(GetAvailableUsers().ToArray());

			// Each resource goes into exactly one of the three available boxes, chosen by its
			// Type. The switch has no default, so a resource whose Type matches none of DVD, Image
			// or Text appears in no list and can't be added to the group.
			ArrayList resources = GetAvailableResources();
			foreach(Resource res in resources)
			{
				switch(res.Type)
				{
					case Resource.ResourceType.DVD:
						lbxAvailRes.Items.Add(res);
						break;
					case Resource.ResourceType.Image:
						lbxAvailableImages.Items.Add(res);
						break;
					case Resource.ResourceType.Text:
						lbxAvailableTexts.Items.Add(res);
						break;
				}
			}
		}

		/// <summary>
		/// The order matters. LoadNew must fill the available boxes first, because LoadInfo removes
		/// the group's members from them; in the other order, those members would appear in both
		/// boxes.
		/// </summary>
		private void LoadEdit(int editID)
		{
			// populate available users and resources
			LoadNew();

			// load attributes/included users/included resources
			LoadInfo(editID);
		}

		/// <summary>
		/// Loads group attributes from the database given the editGroupID.
		/// </summary>
		private void LoadInfo(int editID)
		{
			// establish database connection
			AppSettingsReader appSettingsReader = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)appSettingsReader.GetValue("dbConn", typeof(string)));

			// create query to select the selected groups attributes
			String strCommand = "SELECT Name, Description FROM UserGroups WHERE UserGroupID = @groupid";
			SqlCommand command = new SqlCommand(strCommand, conn);
			command.Parameters.Add("@groupid", editID);

			try
			{
				conn.Open();
				SqlDataReader returnRows = command.ExecuteReader();
				// A loop rather than a single read: if no row matches, the name and description
				// stay empty but the members still load, and if several rows match, the last one
				// wins.
				while(returnRows.Read())
				{
					// retrieve group attributes from sql result
					string name = returnRows["Name"].ToString();
					string comment = returnRows["Description"].ToString();
						
					// load attributes into controls
					this.tbxName.Text = name;
					this.tbxComment.Text = comment;
				}
				// Closes the reader once the group's row has been read. The connection itself
				// stays open until the finally block.
				returnRows.Close();

				Group group = new Group(editID);
				User[] users = group.GetUsers();
				Resource[] resources = group.GetResources();
				foreach (User u in users)
				{
					// Members flagged isDeleted are shown in neither box. A later save deletes
					// every UserGroups_Users row for the group and reinserts only the included
					// users, so deleted members lose their link rows.
					if (!u.isDeleted)
					{
						lbxIncludedUsers.Items.Add(u);
						// Contains and Remove compare with Equals. The User returned by the group
						// must therefore compare equal to the separate instance built by
						// GetAvailableUsers, or it stays in the available list as well.
						if (lbxAvailUsers.Items.Contains(u))
							lbxAvailUsers.Items.Remove(u);
					}
				}
				foreach (Resource r in resources)
				{
					switch (r.Type)
					{
						case Resource.ResourceType.DVD:
							lbxIncludedRes.Items.Add(r);
							if (lbxAvailRes.Items.Contains(r))
								lbxAvailRes.Items.Remove(r);
							break;
						case Resource.ResourceType.Image:
							lbxIncludedImages.Items.Add(r);
							if (lbxAvailableImages.Items.Contains(r))
								lbxAvailableImages.Items.Remove(r);
							break;
						case Resource.ResourceType.Text:
							lbxIncludedTexts.Items.Add(r);
							if (lbxAvailableTexts.Items.Contains(r))
								lbxAvailableTexts.Items.Remove(r);
							break;
					}
				}
			}
			catch(Exception e)
			{
				// This catch takes every exception, including failures in the Group lookups, and
				// reports them all as a database error before closing the form.
				Trace.WriteLine(e, "EXCEPTION");
				MessageBox.Show(this, "An error occured while communicating with the database.  Please try again.", 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.Close();
			}
			finally
			{
				if(conn != null)
					conn.Close();
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Save group to the database and refresh the list.
		/// </summary>
		private void btnAdd_Click(object sender, System.EventArgs e)
		{
			// The three included resource boxes are merged into one list, because the save methods
			// write every resource type to the same UserGroups_Resources table.
			ArrayList users = new ArrayList();
			foreach (User u in lbxIncludedUsers.Items)
				users.Add(u);
			ArrayList resources = new ArrayList();
			foreach (Resource r in lbxIncludedRes.Items)
				resources.Add(r);
			foreach (Resource r in lbxIncludedImages.Items)
				resources.Add(r);
			foreach (Resource r in lbxIncludedTexts.Items)
				resources.Add(r);
			
			// editGroupID picks insert or update. The name and description are passed exactly as
			// typed, and each text box is capped at 200 characters.
			if (editGroupID == -1)
				this.SaveNewGroup(this.tbxName.Text, this.tbxComment.Text, users, resources);
			else
				this.UpdateGroup(editGroupID, this.tbxName.Text, this.tbxComment.Text, users, resources);
			
			((GroupManagementWindow)this.Owner).RefreshList();
			
			// Reached whether or not the save worked, because both save methods catch their own
			// errors and return normally. If Owner is not a GroupManagementWindow, the cast just
			// above throws before the form closes.
			this.Close();

		}

		private void SaveNewGroup (string name, string desc, ArrayList users, ArrayList resources)
		{
			// establish connection
			AppSettingsReader appSettingsReader = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)appSettingsReader.GetValue("dbConn", typeof(string)));
			
			// create query to insert into UserGroups table
			String strCommand = "INSERT INTO UserGroups " + 
								"(Name, Description) " + 
								"VALUES " + 
								"(@name, @desc) " +
								// query to return the identity column of the inserted row
								"SELECT @@IDENTITY AS 'Identity'";
			// initialize SqlCommand and SqlTransaction
			SqlCommand command = new SqlCommand(strCommand, conn);
			command.Parameters.Add("@name", name);
			command.Parameters.Add("@desc", desc);
			SqlTransaction transaction = null;
			// open connection
			int newID = -1;
			
			try
			{
				conn.Open();
				transaction = conn.BeginTransaction();
				command.Transaction = transaction;
				// execute query, get new groupID
				SqlDataReader result = command.ExecuteReader();
				// The identity query yields one row; if none comes back, newID keeps its starting
				// value of -1 and the link rows are inserted with that ID.
				while (result.Read())
				{
					newID = Convert.ToInt32(result.GetValue(0));
				}
				result.Close();
				// create queries to insert rows into UserGroups_Users and UserGroups_Resouces
				strCommand = "INSERT INTO UserGroups_Users " +
					"(UserID, UserGroupID) " +
					"VALUES " + 
					"(@userid, @groupid)";
				command.CommandText = strCommand;
				// execute query for each included user
				foreach (User u in users)
				{
					// The parameters are cleared on each pass so the names aren't added twice. For
					// three included users this runs three inserts, each pairing u.ID with newID.
					command.Parameters.Clear();
					command.Parameters.Add("@userid", u.ID);
					command.Parameters.Add("@groupid", newID);
					command.ExecuteNonQuery();
				}
				
				strCommand = "INSERT INTO UserGroups_Resources " +
					"(ResourceID, UserGroupID) " +
					"VALUES " +
					"(@resid, @groupid)";
				command.CommandText = strCommand;
				// execute query for each included resource
				foreach (Resource r in resources)
				{
					command.Parameters.Clear();
					command.Parameters.Add("@resid", r.ID);
					command.Parameters.Add("@groupid", newID);
					command.ExecuteNonQuery();
				}
				// Nothing is committed until every insert has succeeded; an exception skips this
				// line and the catch rolls back.
				transaction.Commit();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex, "Exception in AddEditGroup.SaveNewGroup()");
				// transaction is still null if Open or BeginTransaction threw, and in that case
				// there is nothing to roll back.
				if(transaction != null)
					transaction.Rollback();
				MessageBox.Show(this, "An error occured while saving to the database.  Save aborted.  Info: " + ex.ToString(), 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if(conn != null)
					conn.Close();
			}
		}

		/// <summary>
		/// Renames the group, then replaces its memberships: all link rows for the group are
		/// deleted and the current included set is reinserted. For example, if the group had users
		/// A and B and now includes B and C, the rows for A and B are deleted and rows for B and C
		/// are inserted. Everything runs in one transaction, so a failure leaves the old name and
		/// memberships as they were.
		/// </summary>
		private void UpdateGroup(int editID, string name, string desc, ArrayList users, ArrayList resources)
		{
			// establish connection
			AppSettingsReader appSettingsReader = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)appSettingsReader.GetValue("dbConn", typeof(string)));
			string strCommand = "UPDATE UserGroups " +
				"SET Name = @name, Description = @desc " + 
				"WHERE UserGroupID = @groupid";
			SqlCommand command = new SqlCommand(strCommand, conn);
			command.Parameters.Add("@groupid", editID);
			command.Parameters.Add("@name", name);
			command.Parameters.Add("@desc", desc);

			SqlTransaction transaction = null;
			
			try
			{
				// open connection
				conn.Open();
				transaction = conn.BeginTransaction();
				command.Transaction = transaction;
				command.ExecuteNonQuery();
				strCommand = "DELETE FROM UserGroups_Users " + 
					"WHERE UserGroupID = @groupid";
				command.CommandText = strCommand;
				// The UPDATE used three parameters, and the DELETE needs only @groupid, so the
				// collection is reset first.
				command.Parameters.Clear();
				command.Parameters.Add("@groupid", editID);
				command.ExecuteNonQuery();
				strCommand = "INSERT INTO UserGroups_Users " +
					"(UserID, UserGroupID) " +
					"VALUES " + 
					"(@userid, @groupid)";
				command.CommandText = strCommand;
				// execute query for each included user
				foreach (User u in users)
				{
					command.Parameters.Clear();
					command.Parameters.Add("@userid", u.ID);
					command.Parameters.Add("@groupid", editID);
					command.ExecuteNonQuery();
				}
				strCommand = "DELETE FROM UserGroups_Resources " + 
					"WHERE UserGroupID = @groupid";
				command.CommandText = strCommand;
				command.Parameters.Clear();
				// The parameters are reset again, because the user loop left @userid in the
				// collection.
				command.Parameters.Add("@groupid", editID);
				command.ExecuteNonQuery();
				strCommand = "INSERT INTO UserGroups_Resources " +
					"(ResourceID, UserGroupID) " +
					"VALUES " +
					"(@resid, @groupid)";
				command.CommandText = strCommand;
				// execute query for each included resource
				foreach (Resource r in resources)
				{
					command.Parameters.Clear();
					command.Parameters.Add("@resid", r.ID);
					command.Parameters.Add("@groupid", editID);
					command.ExecuteNonQuery();
				}
				transaction.Commit();
			}
			catch(Exception ex)
			{
				Trace.WriteLine(ex, "Exception in AddEditGroup.UpdateGroup()");
				if(transaction != null)
					transaction.Rollback();
				MessageBox.Show(this, "An error occured while saving to the database.  Save aborted.  Info: " + ex.ToString(), 
					"Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if(conn != null)
					conn.Close();
			}
		}

		/// <summary>
		/// SelectedItems is copied into an array first, because removing items from Items while
		/// looping over SelectedItems would change that collection during the loop. Moved users are
		/// appended at the end, so the included list keeps the order in which they were moved.
		/// </summary>
		private void btnIncludeUsers_Click(object sender, System.EventArgs e)
		{
			User[] items = new User[lbxAvailUsers.SelectedItems.Count];
			lbxAvailUsers.SelectedItems.CopyTo(items, 0);
			for (int i = 0; i < items.Length; i++)
			{
				lbxIncludedUsers.Items.Add(items[i]);
				lbxAvailUsers.Items.Remove(items[i]);
			}
		}

		/// <summary>
		/// Users moved back are appended to the end of the available list, so that list is no
		/// longer alphabetical after an exclude.
		/// </summary>
		private void btnExcludeUsers_Click(object sender, System.EventArgs e)
		{
			User[] items = new User[lbxIncludedUsers.SelectedItems.Count];
			lbxIncludedUsers.SelectedItems.CopyTo(items, 0);
			for (int i = 0; i < items.Length; i++)
			{
				lbxAvailUsers.Items.Add(items[i]);
				lbxIncludedUsers.Items.Remove(items[i]);
			}
		}

		/// <summary>
		/// One handler serves the include buttons on all three resource tabs, as wired in
		/// InitializeComponent, and sender picks the pair of boxes to act on. A sender that matches
		/// none of the three buttons does nothing.
		/// </summary>
		private void btnIncludeRes_Click(object sender, System.EventArgs e)
		{
			if (sender.Equals(btnIncludeRes))
			{
				Resource[] items = new Resource[lbxAvailRes.SelectedItems.Count];
				lbxAvailRes.SelectedItems.CopyTo(items, 0);
				for (int i = 0; i < items.Length; i++)
				{
					lbxIncludedRes.Items.Add(items[i]);
					lbxAvailRes.Items.Remove(items[i]);
				}
			}
			else if (sender.Equals(btnIncludeImage))
			{
				Resource[] items = new Resource[lbxAvailableImages.SelectedItems.Count];
				lbxAvailableImages.SelectedItems.CopyTo(items, 0);
				for (int i = 0; i < items.Length; i++)
				{
					lbxIncludedImages.Items.Add(items[i]);
					lbxAvailableImages.Items.Remove(items[i]);
				}
			}
			else if (sender.Equals(btnIncludeText))
			{
				Resource[] items = new Resource[lbxAvailableTexts.SelectedItems.Count];
				lbxAvailableTexts.SelectedItems.CopyTo(items, 0);
				for (int i = 0; i < items.Length; i++)
				{
					lbxIncludedTexts.Items.Add(items[i]);
					lbxAvailableTexts.Items.Remove(items[i]);
				}
			}
		}

		/// <summary>
		/// The exclude buttons of the three resource tabs share this handler in the same way, and
		/// each branch moves the selected items from the included box back to its available box.
		/// </summary>
		private void btnExcludeRes_Click(object sender, System.EventArgs e)
		{
			if (sender.Equals(btnExcludeRes))
			{
				Resource[] items = new Resource[lbxIncludedRes.SelectedItems.Count];
				lbxIncludedRes.SelectedItems.CopyTo(items, 0);
				for (int i = 0; i < items.Length; i++)
				{
					lbxAvailRes.Items.Add(items[i]);
					lbxIncludedRes.Items.Remove(items[i]);
				}
			}
			else if (sender.Equals(btnExcludeImage))
			{
				Resource[] items = new Resource[lbxIncludedImages.SelectedItems.Count];
				lbxIncludedImages.SelectedItems.CopyTo(items, 0);
				for (int i = 0; i < items.Length; i++)
				{
					lbxAvailableImages.Items.Add(items[i]);
					lbxIncludedImages.Items.Remove(items[i]);
				}
			}
			else if (sender.Equals(btnExcludeText))
			{
				Resource[] items = new Resource[lbxIncludedTexts.SelectedItems.Count];
				lbxIncludedTexts.SelectedItems.CopyTo(items, 0);
				for (int i = 0; i < items.Length; i++)
				{
					lbxAvailableTexts.Items.Add(items[i]);
					lbxIncludedTexts.Items.Remove(items[i]);
				}
			}
		}

	}
}
