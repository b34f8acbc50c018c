/*
 * Shows one discussion as a tree of postings, along with the selected posting's text and its
 * attached clips. All data is read from SQL Server through the "dbConn" connection string in the
 * application settings. LoadDiscussions reads the discussion's header and then calls LoadThreads,
 * which builds a new trcThreads from root postings and then their replies; ShowThreads copies that
 * collection into trvThread, so LoadThreads must run before ShowThreads. A mouse-down on the tree
 * selects a node and calls ShowPosting, which fills the right-hand pane. The buttons and context
 * menu open PalDiscussionAddEdit windows, and SetButtonStates decides which of them are enabled
 * from the selection and the current user. intDiscussionID, trcThreads, intCurrentPage and the
 * checked sort item are state shared across these handlers.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;

using XMAS;

namespace XMAS
{
	public class PalDiscussion : System.Windows.Forms.Form
	{
		#region Private Variables
        private User usrLogin = null;
		/// <summary>
		/// Used only to work out the page count that ShowThreads and btnNextPage_Click compute.
		/// </summary>
		private int intPageSize = 50;
		private int intCurrentPage = 1;
		/// <summary>
		/// Starts at 0 and is set to -1 by ClearDiscussion. Both values fail the "&gt; 0" checks in
		/// the refresh, sort and new-message handlers, so those handlers do nothing until
		/// LoadDiscussions sets a real ID.
		/// </summary>
		private int intDiscussionID = 0;
        /// <summary>
        /// Holds the title exactly as displayed, so a long title keeps its 30-character cut and
        /// "...".
        /// </summary>
        private string loadedDiscussion;
        /// <summary>
        /// Stays null until LoadParentThreads runs and is set back to null by ClearDiscussion.
        /// ShowThreads dereferences it without a check.
        /// </summary>
        private TreeNodeCollectionExt trcThreads;
		private System.Windows.Forms.ImageList imlResources;
		private System.Windows.Forms.MenuItem mitEdit;
		private System.Windows.Forms.MenuItem mitReply;
		private System.Windows.Forms.ImageList imageList2;
		private System.Windows.Forms.ContextMenu cmuPostings;
		private System.ComponentModel.IContainer components;		
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Splitter splitter1;
		/// <summary>
		/// Toggled by linkLabel1_LinkClicked to switch between the original message and the current
		/// posting.
		/// </summary>
		private bool orig = false;
		private System.Windows.Forms.Button btnSelectDiscussList;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label lblDiscussions;
		private System.Windows.Forms.Label lblComments;
		public System.Windows.Forms.TreeView trvThread;
		private System.Windows.Forms.Label lblPageCount;
		private System.Windows.Forms.Button btnRefresh;
		private System.Windows.Forms.Button btnNewThread;
		private LabelFlashMessage lblMessages;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem ascending;
		private System.Windows.Forms.MenuItem descending;
		private System.Windows.Forms.MenuItem Refresh;
		private System.Windows.Forms.Panel messagePanel;
		private System.Windows.Forms.Label lblPostingTitle;
		private System.Windows.Forms.RichTextBox rtbPostingComment;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Panel pnlClips;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.LinkLabel nextPageLinkLabel;
		private System.Windows.Forms.LinkLabel prevPageLinkLabel;
		private System.Windows.Forms.Button btnReply;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.Button btnQuickReply;
        private System.Windows.Forms.ToolTip toolTip1;
		#endregion

		#region Public Properties
		public int disID
		{
			get{ return this.intDiscussionID; }
		}
		public string disName
		{
			// Returns the literal text "null" before any load. After ClearDiscussion it returns an
			// empty string, because loadedDiscussion is then "".
			get
			{
				if( loadedDiscussion == null ) return "null"; 
				else return loadedDiscussion; 
			}			
		}
		#endregion

		public PalDiscussion()
		{
			InitializeComponent();
			// The tree is still empty at this point, so this disables every edit and reply
			// control.
			SetButtonStates();
		}

		#region Windows Form Designer generated code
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

		/// <summary>
		/// The descending item starts checked, so the first load lists root postings newest first.
		/// btnReply and btnQuickReply share btnReply_Click. trvThread uses cmuPostings as its
		/// context menu.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PalDiscussion));
			this.lblMessages = new LabelFlashMessage();
			this.cmuPostings = new System.Windows.Forms.ContextMenu();
			this.mitEdit = new System.Windows.Forms.MenuItem();
			this.mitReply = new System.Windows.Forms.MenuItem();
			this.Refresh = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.ascending = new System.Windows.Forms.MenuItem();
			this.descending = new System.Windows.Forms.MenuItem();
			this.imlResources = new System.Windows.Forms.ImageList(this.components);
			this.imageList2 = new System.Windows.Forms.ImageList(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.messagePanel = new System.Windows.Forms.Panel();
			this.btnQuickReply = new System.Windows.Forms.Button();
			this.lblPostingTitle = new System.Windows.Forms.Label();
			this.rtbPostingComment = new System.Windows.Forms.RichTextBox();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.panel3 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.pnlClips = new System.Windows.Forms.Panel();
			this.btnSelectDiscussList = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.lblDiscussions = new System.Windows.Forms.Label();
			this.lblComments = new System.Windows.Forms.Label();
			this.trvThread = new System.Windows.Forms.TreeView();
			this.lblPageCount = new System.Windows.Forms.Label();
			this.btnRefresh = new System.Windows.Forms.Button();
			this.btnNewThread = new System.Windows.Forms.Button();
			this.panel4 = new System.Windows.Forms.Panel();
			this.btnEdit = new System.Windows.Forms.Button();
			this.btnReply = new System.Windows.Forms.Button();
			this.prevPageLinkLabel = new System.Windows.Forms.LinkLabel();
			this.nextPageLinkLabel = new System.Windows.Forms.LinkLabel();
			this.splitter2 = new System.Windows.Forms.Splitter();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.panel1.SuspendLayout();
			this.messagePanel.SuspendLayout();
			this.panel3.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// lblMessages
			// 
			this.lblMessages.DisplayTime = 2000;
			this.lblMessages.Font = new System.Drawing.Font("Verdana", 8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblMessages.Location = new System.Drawing.Point(0, 0);
			this.lblMessages.Name = "lblMessages";
			this.lblMessages.Size = new System.Drawing.Size(352, 24);
			this.lblMessages.TabIndex = 0;
			// 
			// cmuPostings
			// 
			this.cmuPostings.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.mitEdit,
																						this.mitReply,
																						this.Refresh,
																						this.menuItem1,
																						this.ascending,
																						this.descending});
			this.cmuPostings.Popup += new System.EventHandler(this.cmuPostings_Popup);
			// 
			// mitEdit
			// 
			this.mitEdit.Index = 0;
			this.mitEdit.Text = "&Edit";
			this.mitEdit.Click += new System.EventHandler(this.mitEdit_Click);
			// 
			// mitReply
			// 
			this.mitReply.Index = 1;
			this.mitReply.Text = "&Reply";
			this.mitReply.Click += new System.EventHandler(this.mitReply_Click);
			// 
			// Refresh
			// 
			this.Refresh.Index = 2;
			this.Refresh.Text = "Refresh";
			this.Refresh.Click += new System.EventHandler(this.popupRefresh_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 3;
			this.menuItem1.Text = "-";
			// 
			// ascending
			// 
			this.ascending.Index = 4;
			this.ascending.Text = "Date Ascending";
			this.ascending.Click += new System.EventHandler(this.ascending_Click);
			// 
			// descending
			// 
			this.descending.Checked = true;
			this.descending.Index = 5;
			this.descending.Text = "Date Descending";
			this.descending.Click += new System.EventHandler(this.descending_Click);
			// 
			// imlResources
			// 
			this.imlResources.ImageSize = new System.Drawing.Size(16, 16);
			this.imlResources.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlResources.ImageStream")));
			this.imlResources.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// imageList2
			// 
			this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
			this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.messagePanel);
			this.panel1.Controls.Add(this.splitter1);
			this.panel1.Controls.Add(this.panel3);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(336, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(464, 574);
			this.panel1.TabIndex = 34;
			// 
			// messagePanel
			// 
			this.messagePanel.AutoScroll = true;
			this.messagePanel.BackColor = System.Drawing.Color.LightGray;
			this.messagePanel.Controls.Add(this.btnQuickReply);
			this.messagePanel.Controls.Add(this.lblPostingTitle);
			this.messagePanel.Controls.Add(this.rtbPostingComment);
			this.messagePanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.messagePanel.Location = new System.Drawing.Point(0, 0);
			this.messagePanel.Name = "messagePanel";
			this.messagePanel.Size = new System.Drawing.Size(464, 226);
			this.messagePanel.TabIndex = 41;
			this.messagePanel.Paint += new System.Windows.Forms.PaintEventHandler(this.messagePanel_Paint);
			// 
			// btnQuickReply
			// 
			this.btnQuickReply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnQuickReply.BackColor = System.Drawing.Color.LightGray;
			this.btnQuickReply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnQuickReply.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnQuickReply.ForeColor = System.Drawing.Color.Black;
			this.btnQuickReply.Location = new System.Drawing.Point(400, 201);
			this.btnQuickReply.Name = "btnQuickReply";
			this.btnQuickReply.Size = new System.Drawing.Size(64, 23);
			this.btnQuickReply.TabIndex = 44;
			this.btnQuickReply.Text = "Reply";
			this.btnQuickReply.Click += new System.EventHandler(this.btnReply_Click);
			// 
			// lblPostingTitle
			// 
			this.lblPostingTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblPostingTitle.BackColor = System.Drawing.Color.Silver;
			this.lblPostingTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblPostingTitle.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblPostingTitle.ForeColor = System.Drawing.Color.Black;
			this.lblPostingTitle.Location = new System.Drawing.Point(8, 3);
			this.lblPostingTitle.Name = "lblPostingTitle";
			this.lblPostingTitle.Size = new System.Drawing.Size(456, 29);
			this.lblPostingTitle.TabIndex = 40;
			this.lblPostingTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// rtbPostingComment
			// 
			this.rtbPostingComment.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.rtbPostingComment.BackColor = System.Drawing.Color.Gainsboro;
			this.rtbPostingComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.rtbPostingComment.Location = new System.Drawing.Point(8, 35);
			this.rtbPostingComment.Name = "rtbPostingComment";
			this.rtbPostingComment.ReadOnly = true;
			this.rtbPostingComment.Size = new System.Drawing.Size(456, 165);
			this.rtbPostingComment.TabIndex = 43;
			this.rtbPostingComment.Text = "";
			this.rtbPostingComment.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtbPostingComment_LinkClicked);
			// 
			// splitter1
			// 
			this.splitter1.BackColor = System.Drawing.Color.DarkGray;
			this.splitter1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter1.Location = new System.Drawing.Point(0, 226);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(464, 4);
			this.splitter1.TabIndex = 37;
			this.splitter1.TabStop = false;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.LightGray;
			this.panel3.Controls.Add(this.label3);
			this.panel3.Controls.Add(this.pnlClips);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Font = new System.Drawing.Font("Verdana", 8F);
			this.panel3.Location = new System.Drawing.Point(0, 230);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(464, 344);
			this.panel3.TabIndex = 36;
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label3.BackColor = System.Drawing.Color.Silver;
			this.label3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.label3.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(8, 4);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(456, 24);
			this.label3.TabIndex = 19;
			this.label3.Text = "Attached Clips";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlClips
			// 
			this.pnlClips.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.pnlClips.AutoScroll = true;
			this.pnlClips.BackColor = System.Drawing.Color.LightGray;
			this.pnlClips.Font = new System.Drawing.Font("Verdana", 8F);
			this.pnlClips.Location = new System.Drawing.Point(8, 24);
			this.pnlClips.Name = "pnlClips";
			this.pnlClips.Size = new System.Drawing.Size(456, 320);
			this.pnlClips.TabIndex = 9;
			// 
			// btnSelectDiscussList
			// 
			this.btnSelectDiscussList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnSelectDiscussList.BackColor = System.Drawing.Color.LightGray;
			this.btnSelectDiscussList.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSelectDiscussList.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSelectDiscussList.ForeColor = System.Drawing.Color.Black;
			this.btnSelectDiscussList.Location = new System.Drawing.Point(232, 40);
			this.btnSelectDiscussList.Name = "btnSelectDiscussList";
			this.btnSelectDiscussList.Size = new System.Drawing.Size(96, 23);
			this.btnSelectDiscussList.TabIndex = 24;
			this.btnSelectDiscussList.Text = "Open Forum";
			this.btnSelectDiscussList.Click += new System.EventHandler(this.btnSelectDiscussList_Click);
			// 
			// label4
			// 
			this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label4.BackColor = System.Drawing.Color.WhiteSmoke;
			this.label4.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(8, 8);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(224, 23);
			this.label4.TabIndex = 21;
			this.label4.Text = "Forum Name and Description :";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.label4.Visible = false;
			// 
			// lblDiscussions
			// 
			this.lblDiscussions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDiscussions.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblDiscussions.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
			this.lblDiscussions.Location = new System.Drawing.Point(8, 32);
			this.lblDiscussions.Name = "lblDiscussions";
			this.lblDiscussions.Size = new System.Drawing.Size(224, 16);
			this.lblDiscussions.TabIndex = 28;
			this.lblDiscussions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblComments
			// 
			this.lblComments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblComments.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblComments.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Italic);
			this.lblComments.Location = new System.Drawing.Point(8, 48);
			this.lblComments.Name = "lblComments";
			this.lblComments.Size = new System.Drawing.Size(224, 16);
			this.lblComments.TabIndex = 29;
			// 
			// trvThread
			// 
			this.trvThread.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.trvThread.BackColor = System.Drawing.SystemColors.Window;
			this.trvThread.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.trvThread.ContextMenu = this.cmuPostings;
			this.trvThread.Font = new System.Drawing.Font("Verdana", 8F);
			this.trvThread.HideSelection = false;
			this.trvThread.ImageIndex = -1;
			this.trvThread.ItemHeight = 20;
			this.trvThread.Location = new System.Drawing.Point(0, 72);
			this.trvThread.Name = "trvThread";
			this.trvThread.SelectedImageIndex = -1;
			this.trvThread.Size = new System.Drawing.Size(328, 432);
			this.trvThread.TabIndex = 8;
			this.trvThread.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trvThread_MouseDown);
			this.trvThread.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.trvThread_AfterSelect);
			// 
			// lblPageCount
			// 
			this.lblPageCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.lblPageCount.BackColor = System.Drawing.Color.WhiteSmoke;
			this.lblPageCount.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
			this.lblPageCount.Location = new System.Drawing.Point(176, 544);
			this.lblPageCount.Name = "lblPageCount";
			this.lblPageCount.Size = new System.Drawing.Size(72, 23);
			this.lblPageCount.TabIndex = 32;
			this.lblPageCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.lblPageCount.Visible = false;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnRefresh.BackColor = System.Drawing.Color.LightGray;
			this.btnRefresh.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRefresh.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold);
			this.btnRefresh.ForeColor = System.Drawing.Color.Black;
			this.btnRefresh.Location = new System.Drawing.Point(8, 544);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.TabIndex = 10;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// btnNewThread
			// 
			this.btnNewThread.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnNewThread.BackColor = System.Drawing.Color.LightGray;
			this.btnNewThread.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnNewThread.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNewThread.ForeColor = System.Drawing.Color.Black;
			this.btnNewThread.Location = new System.Drawing.Point(8, 516);
			this.btnNewThread.Name = "btnNewThread";
			this.btnNewThread.Size = new System.Drawing.Size(104, 23);
			this.btnNewThread.TabIndex = 22;
			this.btnNewThread.Text = "New Message";
			this.btnNewThread.Click += new System.EventHandler(this.button2_Click);
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel4.Controls.Add(this.btnEdit);
			this.panel4.Controls.Add(this.btnReply);
			this.panel4.Controls.Add(this.prevPageLinkLabel);
			this.panel4.Controls.Add(this.nextPageLinkLabel);
			this.panel4.Controls.Add(this.btnSelectDiscussList);
			this.panel4.Controls.Add(this.label4);
			this.panel4.Controls.Add(this.lblDiscussions);
			this.panel4.Controls.Add(this.lblComments);
			this.panel4.Controls.Add(this.trvThread);
			this.panel4.Controls.Add(this.lblPageCount);
			this.panel4.Controls.Add(this.btnRefresh);
			this.panel4.Controls.Add(this.btnNewThread);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel4.Font = new System.Drawing.Font("Verdana", 8F);
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(336, 574);
			this.panel4.TabIndex = 36;
			// 
			// btnEdit
			// 
			this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnEdit.BackColor = System.Drawing.Color.LightGray;
			this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnEdit.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnEdit.ForeColor = System.Drawing.Color.Black;
			this.btnEdit.Location = new System.Drawing.Point(184, 516);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(56, 23);
			this.btnEdit.TabIndex = 36;
			this.btnEdit.Text = "Edit";
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// btnReply
			// 
			this.btnReply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnReply.BackColor = System.Drawing.Color.LightGray;
			this.btnReply.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnReply.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnReply.ForeColor = System.Drawing.Color.Black;
			this.btnReply.Location = new System.Drawing.Point(120, 516);
			this.btnReply.Name = "btnReply";
			this.btnReply.Size = new System.Drawing.Size(56, 23);
			this.btnReply.TabIndex = 35;
			this.btnReply.Text = "Reply";
			this.btnReply.Click += new System.EventHandler(this.btnReply_Click);
			// 
			// prevPageLinkLabel
			// 
			this.prevPageLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.prevPageLinkLabel.Location = new System.Drawing.Point(104, 552);
			this.prevPageLinkLabel.Name = "prevPageLinkLabel";
			this.prevPageLinkLabel.Size = new System.Drawing.Size(64, 16);
			this.prevPageLinkLabel.TabIndex = 34;
			this.prevPageLinkLabel.TabStop = true;
			this.prevPageLinkLabel.Text = "Prev. Page";
			this.prevPageLinkLabel.Visible = false;
			this.prevPageLinkLabel.Click += new System.EventHandler(this.btnPrevPage_Click);
			// 
			// nextPageLinkLabel
			// 
			this.nextPageLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.nextPageLinkLabel.Location = new System.Drawing.Point(248, 552);
			this.nextPageLinkLabel.Name = "nextPageLinkLabel";
			this.nextPageLinkLabel.Size = new System.Drawing.Size(64, 16);
			this.nextPageLinkLabel.TabIndex = 33;
			this.nextPageLinkLabel.TabStop = true;
			this.nextPageLinkLabel.Text = "Next Page";
			this.nextPageLinkLabel.Visible = false;
			this.nextPageLinkLabel.Click += new System.EventHandler(this.btnNextPage_Click);
			// 
			// splitter2
			// 
			this.splitter2.BackColor = System.Drawing.Color.Gray;
			this.splitter2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.splitter2.Location = new System.Drawing.Point(336, 0);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(8, 574);
			this.splitter2.TabIndex = 37;
			this.splitter2.TabStop = false;
			// 
			// PalDiscussion
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(800, 574);
			this.Controls.Add(this.splitter2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel4);
			this.Font = new System.Drawing.Font("Verdana", 8F);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(500, 600);
			this.Name = "PalDiscussion";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Discussion";
			this.Closed += new System.EventHandler(this.PalDiscussion_Closed);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.panel1.ResumeLayout(false);
			this.messagePanel.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Fills the posting pane for the given ID without selecting a tree node and without
		/// updating the button states.
		/// </summary>
		public void viewPosting( int intPostingID )	{ ShowPosting( intPostingID ); }
		#endregion

		#region Private Methods
		private void Form1_Load(object sender, System.EventArgs e)
		{
            // Caches the user here, but SetButtonStates asks UserInfo for the current user itself.
            usrLogin = UserInfo.getCurrentUser();   			
		}
		
		/// <summary>
		/// Empties the form and unloads the discussion. Call LoadDiscussions before ShowThreads or
		/// any paging, since trcThreads becomes null here.
		/// </summary>
		public void ClearDiscussion()
		{
			lblDiscussions.Text = "";
			lblDiscussions.Tag = null;
			lblComments.Text = "";
			this.intDiscussionID = -1;
            loadedDiscussion = "";
			lblPostingTitle.Text = "";
			rtbPostingComment.Text = "";
			pnlClips.Controls.Clear();
			trvThread.Nodes.Clear();
            this.trcThreads = null;
			btnQuickReply.Visible = false;		
		}
		/// <summary>
		/// Clears only the posting pane. Unlike LoadDiscussions, it leaves the clips heading blank
		/// instead of "Attached Clips :".
		/// </summary>
		public void ClearPosting()
		{
			lblPostingTitle.Text = "";
			rtbPostingComment.Text = "";
			pnlClips.Controls.Clear();
			label3.Text = "";		
			btnQuickReply.Visible = false;
		}

		/// <summary>
		/// The order matters: the header is loaded first, intDiscussionID is set before the threads
		/// load, the page resets to 1, and the buttons update once the tree is filled.
		/// </summary>
		public void LoadDiscussions( int discussionID )
		{
			
			//load description & title
			System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
			SqlConnection con = new SqlConnection( (string)ar.GetValue( "dbConn", typeof( string ) ) );

			string sql = "SELECT DiscussionID, Title, Comment FROM Discussions WHERE (DiscussionID = @discussid)";
			SqlCommand cmd1 = new SqlCommand(sql, con);
			cmd1.Parameters.Add( "@discussid", discussionID );
			con.Open();
			SqlDataReader rd = cmd1.ExecuteReader();
			// If no row matches, the labels and their Tag keep whatever the previous discussion
			// left in them.
			while(rd.Read())
			{
				lblDiscussions.Text = rd["Title"].ToString();
				this.toolTip1.SetToolTip(this.lblDiscussions, lblDiscussions.Text);
				// The tooltip keeps the full text while the label shows at most 30 characters plus
				// "..."; a 45-character title, for example, displays as 33 characters.
				if(lblDiscussions.Text.Length > 30)
					lblDiscussions.Text = lblDiscussions.Text.Substring(0,30) + "...";

						
				lblComments.Text = rd["Comment"].ToString();
				this.toolTip1.SetToolTip(this.lblComments, lblComments.Text);
				if(lblComments.Text.Length > 30)
					lblComments.Text = lblComments.Text.Substring(0,30) + "...";

				// The ID from the row is stored in the label's Tag; intDiscussionID is set from
				// the method argument.
				lblDiscussions.Tag = Convert.ToInt32( rd["DiscussionID"].ToString() );
			}
			con.Close();
			
			lblPostingTitle.Text = "";
			rtbPostingComment.Text = "";
			label3.Text = "Attached Clips :";

			pnlClips.Controls.Clear();

			intDiscussionID = discussionID;

			LoadThreads(  discussionID );
			intCurrentPage = 1;
			ShowThreads();
			loadedDiscussion = lblDiscussions.Text;
			SetButtonStates();
		}		

		/// <summary>
		/// Asks for branches from 0 through BranchCount, so intCurrentPage changes only the label
		/// text.
		/// </summary>
		public void ShowThreads()
		{
			 //display threads
			trvThread.Nodes.Clear();
			trvThread.Nodes.AddRange( trcThreads.GetBranches(0,trcThreads.BranchCount ) );
						
			//set page count
			double dblPages = Math.Ceiling( Convert.ToDouble( trcThreads.BranchCount ) / intPageSize );
			if( dblPages > 0 )
				lblPageCount.Text = intCurrentPage + " of " + dblPages;
			else
				lblPageCount.Text = "0 of 0";			
		}

		public void LoadThreads( int discussionID )
		{
			LoadParentThreads( discussionID );
		}

		/// <summary>
		/// Replaces trcThreads with a new collection on every call. The two branches differ only in
		/// their ORDER BY, which follows the descending menu item.
		/// </summary>
		private void LoadParentThreads( int discussionID )
		{
			lblMessages.Text = "Loading Discussion Threads....";
			// Forces the status label to paint before the blocking query runs on the UI thread.
			lblMessages.Refresh();
			int intOldPosting = 0; 			
			if( trvThread.Nodes.Count != 0 && trvThread.SelectedNode != null )
				intOldPosting = Convert.ToInt32( ((Posting)trvThread.SelectedNode.Tag).ID );

			System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
			SqlConnection con = new SqlConnection( (string)ar.GetValue( "dbConn", typeof( string ) ) );

			
			if(descending.Checked)
			{
				trcThreads = new TreeNodeCollectionExt();
			
				string sql = @"SELECT PostingID, ReplyTo, DateModified FROM Postings WHERE (DiscussionID=@discussionid) ORDER BY DateModified DESC";
				SqlCommand cmd = new SqlCommand( sql, con );

				cmd.Parameters.Add( "@discussionid", discussionID );
			
				con.Open();

				SqlDataReader rd = cmd.ExecuteReader();

				while( rd.Read() )
				{
					Posting pst = new Posting( Convert.ToInt32( rd["PostingID"] ) );
					DateTime dtDateModified = (DateTime)rd["DateModified"];
					pst.Date = dtDateModified;
					// Only postings whose ReplyTo is NULL become roots here, added in the order
					// the query returns them and keyed by their modification time as text.
					if(rd["ReplyTo"] == System.DBNull.Value)
						trcThreads.Add( pst, dtDateModified.ToString() );
				}
				con.Close();

				// Replies are added only after every root is in the collection.
				LoadChildThreads(discussionID);
				lblMessages.Text = "Loading Discussion Threads....Done.";
				intCurrentPage = 1;
			}else{
				trcThreads = new TreeNodeCollectionExt();
			
				string sql = @"SELECT PostingID, ReplyTo, DateModified FROM Postings WHERE (DiscussionID=@discussionid) ORDER BY DateModified ASC";
				SqlCommand cmd = new SqlCommand( sql, con );

				cmd.Parameters.Add( "@discussionid", discussionID );
			
				con.Open();

				SqlDataReader rd = cmd.ExecuteReader();

				while( rd.Read() )
				{
					Posting pst = new Posting( Convert.ToInt32( rd["PostingID"] ) );
					DateTime dtDateModified = (DateTime)rd["DateModified"];
					pst.Date = dtDateModified;
					if(rd["ReplyTo"] == System.DBNull.Value){
						trcThreads.Add( pst, dtDateModified.ToString() );
					}
				}
				con.Close();

				LoadChildThreads(discussionID);
				lblMessages.Text = "Loading Discussion Threads....Done.";
				intCurrentPage = 1;
			}
		}


		/// <summary>
		/// Reads every posting in the discussion without ordering and skips the roots. Each reply
		/// is passed to trcThreads together with a Posting built from its ReplyTo ID.
		/// </summary>
		private void LoadChildThreads( int discussionID )
		{
			
			lblMessages.Text = "Loading Discussion Threads....";
			lblMessages.Refresh();
			int intOldPosting = 0; 			
			if( trvThread.Nodes.Count != 0 && trvThread.SelectedNode != null )
				intOldPosting = Convert.ToInt32( ((Posting)trvThread.SelectedNode.Tag).ID );

			System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
			SqlConnection con = new SqlConnection( (string)ar.GetValue( "dbConn", typeof( string ) ) );
			
			string sql = @"SELECT PostingID, ReplyTo, DateModified FROM Postings WHERE (DiscussionID=@discussionid)";
			SqlCommand cmd = new SqlCommand( sql, con );

			cmd.Parameters.Add( "@discussionid", discussionID );
			
			con.Open();

			SqlDataReader rd = cmd.ExecuteReader();

			while( rd.Read() )
			{
				Posting posting = new Posting( Convert.ToInt32( rd["PostingID"] ) );
				DateTime dtDateModified = (DateTime)rd["DateModified"];
				posting.Date = dtDateModified;
				if(rd["ReplyTo"] != System.DBNull.Value)
				{
					Posting parentPosting = new Posting(Convert.ToInt32(rd["ReplyTo"]));
					trcThreads.Add( posting, dtDateModified.ToString() ,  parentPosting );
				}
			}
			con.Close();
			
			lblMessages.Text = "Loading Discussion Threads....Done.";
			intCurrentPage = 1;

		}

		/// <summary>
		/// A public way for other code to run the tree's mouse-down logic with its own coordinates.
		/// </summary>
		public void fake_Press(Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			trvThread_MouseDown(sender, e);
		}

		private void trvThread_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{			
			
			// GetNodeAt returns null over empty space, so clicking an empty area clears the
			// selection and the posting pane. Any mouse button does this, so a right-click selects
			// the node before the context menu opens.
			trvThread.SelectedNode = trvThread.GetNodeAt(e.X, e.Y);
			SetButtonStates();
						
			if( trvThread.SelectedNode != null )
				ShowPosting( ((Posting)trvThread.SelectedNode.Tag).ID );
			else
				ClearPosting();		
		}

		/// <summary>
		/// Requires a selected node; with no selection this throws a NullReferenceException.
		/// </summary>
		public int getSelectedPosting()
		{
			return ((Posting)trvThread.SelectedNode.Tag).ID;
		}

		private void ShowPosting( int intPostingID )
		{
			Posting ps = new Posting(intPostingID);
			if(ps.edited !=0)
				orig = false;
			lblPostingTitle.Text = "";
			rtbPostingComment.Text = "";						
		
			//load posting
			System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
			SqlConnection con = new SqlConnection( (string)ar.GetValue( "dbConn", typeof( string ) ) );

			string sql = "SELECT Title, Body, OriginalMessage, UserID, NumberTimesEdited, DateModified FROM Postings WHERE (PostingID=@postingid)";
			SqlCommand cmd1 = new SqlCommand(sql, con);
			cmd1.Parameters.Add( "@postingid", intPostingID );
			con.Open();
			SqlDataReader rd = cmd1.ExecuteReader();
			while(rd.Read())
			{
				// Builds a title such as "''Title'' -  posted on <date> at <time>, by <name>"
				// using the posting's DateModified and its author's FullName.
				lblPostingTitle.Text = "''" + rd["Title"].ToString() + "'' -  posted on " + ((DateTime)rd["DateModified"]).ToShortDateString() + " at " + ((DateTime)rd["DateModified"]).ToShortTimeString() + ", by " + new User((int)rd["UserID"]).FullName;
				rtbPostingComment.Text = rd["Body"].ToString();							
				// A count of 1 appends "  (edited 1 time)" and a count of 3 appends "  (edited 3
				// times)"; a count of 0 adds nothing.
				if(Convert.ToInt32(rd["NumberTimesEdited"]) != 0)
				{
					string numTimesEdited;
					if(Convert.ToInt32(rd["NumberTimesEdited"]) > 1)
					{
						numTimesEdited = Convert.ToInt32(rd["NumberTimesEdited"]) + " times)";
					}
					else
					{
						numTimesEdited = Convert.ToInt32(rd["NumberTimesEdited"]) + " time)";
					}
					lblPostingTitle.Text += "  (edited " + numTimesEdited;
				}

			}
			con.Close();

			//load attachments
			pnlClips.Controls.Clear();

			sql = @"SELECT     *
										  FROM  Postings_Clips 
										  INNER JOIN Clips 
										  ON Postings_Clips.ClipID = Clips.ClipID 
										  WHERE (PostingID=@postingid)";
			// The same connection object is reopened here after being closed following the first
			// query.
			cmd1 = new SqlCommand(sql, con);
			cmd1.Parameters.Add("@postingid", intPostingID);
			con.Open();
			rd = cmd1.ExecuteReader();
			int count = 0;
			int counter = 1;
			// Created before the loop so its Height is known when the first number label is
			// placed. A fresh control is created after each row for the next one.
			ClipControl ctrlClip = new ClipControl();
			while(rd.Read())
			{
				System.Windows.Forms.TextBox t = new System.Windows.Forms.TextBox();
				t.Height = 10;
				t.Width = 15;
				t.Text = counter + ")";
				t.Parent = this.pnlClips;
				// Rows are stacked at y = count * (clip height + 8) + 10. With a clip height of
				// 50, the rows sit at 10, 68 and 126, with each number label at x = 0 and each
				// clip at x = 17.
				t.Location = new System.Drawing.Point( 0, count * (ctrlClip.Height + 8) + 10  );
				t.BorderStyle = System.Windows.Forms.BorderStyle.None;
				t.ReadOnly = true;
				t.Enabled = false;
					
				int clipId = Convert.ToInt32( rd["clipID"] );
				string title = Convert.ToString( rd["title"] );
				string comment = Convert.ToString( rd["comment"] );
				int resourceId = Convert.ToInt32( rd["resourceID"] );
				string posStart = Convert.ToString( rd["PositionStart"] );
				string posEnd = Convert.ToString( rd["PositionEnd"] );
				DateTime date = Convert.ToDateTime( rd["DateModified"] );
					
				Clip c = new Clip( clipId, resourceId, title, comment, posStart, posEnd, 0, date );
										
				ctrlClip.Clip = c;
				ctrlClip.LinkClicked = new System.Windows.Forms.LinkLabelLinkClickedEventHandler( this.Link_Clicked );
				ctrlClip.Width = pnlClips.Width - 100;
				pnlClips.Controls.Add( ctrlClip );

				ctrlClip.Location = new System.Drawing.Point( 17, count * (ctrlClip.Height + 8) + 10  );
				ctrlClip.BackColor = System.Drawing.Color.Gainsboro;			
				
				count++;
				counter++;
				ctrlClip = new ClipControl();
			}
			label3.Text ="Attached Clips : " + count.ToString();		

			con.Close();

			btnQuickReply.Visible = true;
		}
		
		/// <summary>
		/// Expects the link's LinkData to hold a Clip; any other type throws an
		/// InvalidCastException from the cast.
		/// </summary>
		protected void Link_Clicked( object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			FileUtility.ViewClip( (Clip)e.Link.LinkData );
		}
        #endregion

		/// <summary>
		/// Passing 0 in both of the first two arguments means neither an edit nor a reply.
		/// EditPosting passes its ID first and ReplyToPosting passes its ID second. This window
		/// becomes an MDI child, not an owned form, so PalDiscussion_Closed does not close it.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			if( intDiscussionID > 0 )
			{
				PalDiscussionAddEdit aeP = new PalDiscussionAddEdit( 0, 0, intDiscussionID, this );
				aeP.MdiParent = this.MdiParent;
				aeP.Show();
			}
		}

		/// <summary>
		/// Unlike the context-menu refresh, this also empties the posting pane.
		/// </summary>
		private void btnRefresh_Click(object sender, System.EventArgs e)
		{
			refreshThreadList();
			ClearPosting();
		}

		private void refreshThreadList()
		{
			if( intDiscussionID > 0 )
			{
				LoadThreads(intDiscussionID);
				ShowThreads();
			}
		}

		private void cmuPostings_Popup(object sender, System.EventArgs e)
		{
			SetButtonStates();			
		}

		/// <summary>
		/// Edit stays enabled only when the selected posting's UserID matches the current user's
		/// ID. Reply is enabled for any selected posting. An empty tree and a missing selection
		/// both disable everything.
		/// </summary>
		private void SetButtonStates()
		{
			if(trvThread.Nodes.Count == 0)
			{
				mitEdit.Enabled = false;
				mitReply.Enabled = false;
				btnEdit.Enabled = false;
				btnReply.Enabled = false;
				btnQuickReply.Enabled = false;

			}
			else if( trvThread.SelectedNode == null )
			{
				mitEdit.Enabled = false;
				mitReply.Enabled = false;
				btnEdit.Enabled = false;
				btnReply.Enabled = false;
				btnQuickReply.Enabled = false;
			}
			else if( ((Posting)trvThread.SelectedNode.Tag).UserID == UserInfo.getCurrentUser().ID )
			{
				mitEdit.Enabled = true;	
				mitReply.Enabled = true;
				btnEdit.Enabled = true;
				btnReply.Enabled = true;
				btnQuickReply.Enabled = true;
			}
			else
			{
				mitEdit.Enabled = false;
				mitReply.Enabled = true;
				btnEdit.Enabled = false;
				btnReply.Enabled = true;
				btnQuickReply.Enabled = true;

			}
		}

		private void rtbPostingComment_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			Uri uri;
			// Link text that doesn't parse as an absolute URI is ignored without any message.
			if( !Uri.TryCreate( e.LinkText, UriKind.Absolute, out uri ) )
				return;

			// Only http, https, ftp and mailto links are handed to xdg-open; links with any other
			// scheme do nothing.
			if( uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps
				|| uri.Scheme == Uri.UriSchemeFtp || uri.Scheme == Uri.UriSchemeMailto )
			{
				System.Diagnostics.Process.Start( "xdg-open", uri.AbsoluteUri );
			}
		}

		private void mitEdit_Click(object sender, System.EventArgs e)
		{
			if( trvThread.SelectedNode != null )
				EditPosting( ((Posting)trvThread.SelectedNode.Tag).ID );
			else
				MessageBox.Show(this, "No Message selected.  Please select a message and try again.", "No Message selected", MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		/// <summary>
		/// IDs of 0 or less are ignored. The form is owned by this window, so it closes when this
		/// window closes.
		/// </summary>
		private void EditPosting(int id) 
        {
			if( id > 0 )
			{
				PalDiscussionAddEdit aeP = new PalDiscussionAddEdit( id, 0, intDiscussionID, this );
				aeP.Owner = this;
			    aeP.Show();
			}
		}

		private void mitReply_Click(object sender, System.EventArgs e)
		{
			if( trvThread.SelectedNode != null )
				ReplyToPosting( ((Posting)trvThread.SelectedNode.Tag).ID );
		}

		private void ReplyToPosting(int id) 
        {
			if( id > 0 )
			{
				PalDiscussionAddEdit aeP = new PalDiscussionAddEdit( 0, id, intDiscussionID, this );
				aeP.Owner = this;
			    aeP.Show();
			}
		}

		private void btnNewDiscussion_Click(object sender, System.EventArgs e)
		{
			AddDiscussion Discussion = new AddDiscussion();
			Discussion.MdiParent = this.MdiParent;
			Discussion.Show();
		}

		private void btnDockLeft_Click(object sender, System.EventArgs e)
		{
			DockLeft();
		}

		private void btnDockRight_Click(object sender, System.EventArgs e)
		{
			DockRight();
		}

		/// <summary>
		/// Docking to the left edge takes that edge's size and position. Undocking would return the
		/// form to its earlier bounds, so the captured size and location are set again, leaving the
		/// form at the edge but free to move.
		/// </summary>
		public void DockLeft() 
		{
			this.Dock = DockStyle.Left;
			Size sz = this.Size;
			Point p = this.Location;
			this.Dock = DockStyle.None;
			this.Size = sz;
			this.Location = p;
        }

		public void DockRight() 
		{
			this.Dock = DockStyle.Right;
			Size sz = this.Size;
			Point p = this.Location;
			this.Dock = DockStyle.None;
			this.Size = sz;
			this.Location = p;
		}

		private void btnSelectDiscussList_Click(object sender, System.EventArgs e)
		{
			OpenDiscussionSelect();
		}

        public void OpenDiscussionSelect()
        {
            DiscussionSelect disSelect = new DiscussionSelect();
            // Modal and owned by this form, so the call blocks until the selection dialog closes.
            disSelect.ShowDialog( this );
        }

		private void PalDiscussion_Closed(object sender, System.EventArgs e)
		{			
			//close all open forms
			foreach(Form form in this.OwnedForms)				
			{
				// Closes and disposes every owned form, meaning the edit and reply windows opened
				// by EditPosting and ReplyToPosting.
				form.Close();
				form.Dispose();
			}
			
			// Clears the shared FileUtility reference to this window.
			FileUtility.Discussion = null;
		}

		private void btnNextPage_Click(object sender, System.EventArgs e)
		{
			
			try
			{
			// Advances only while the page is below ceil(BranchCount / 50); with 120 roots, for
			// example, pages 1 to 3 are reachable. Any exception, such as trcThreads being null
			// before a load, is swallowed, so the click does nothing.
			if( intCurrentPage < Math.Ceiling( Convert.ToDouble( trcThreads.BranchCount )/intPageSize ))
			{
				intCurrentPage++;
				ShowThreads();
			}
			}catch{}
		}

		private void btnPrevPage_Click(object sender, System.EventArgs e)
		{
			if( intCurrentPage > 1 )
			{
				intCurrentPage--;
				ShowThreads();
			}
		}

		/// <summary>
		/// Selection changes made with the keyboard only update the buttons. The posting is loaded
		/// from trvThread_MouseDown.
		/// </summary>
		private void trvThread_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			if( trvThread.SelectedNode == null )
				ClearPosting();

			SetButtonStates();
		}

		private void ascending_Click(object sender, System.EventArgs e)
		{					
			// Clicking the item that is already checked returns early and avoids a reload.
			if( ascending.Checked )
				return;

			// The two sort items behave as a pair. The checks must be set before LoadThreads,
			// because LoadParentThreads reads descending.Checked.
			descending.Checked = false;
			ascending.Checked = true;

			if( intDiscussionID > 0 )
			{
				LoadThreads(intDiscussionID);
				ShowThreads();
			}
		}

		private void descending_Click(object sender, System.EventArgs e)
		{
			if( descending.Checked )
				return;

			ascending.Checked = false;
			descending.Checked = true;
			
			if( intDiscussionID > 0 )
			{
				LoadThreads(intDiscussionID);
				ShowThreads();
			}
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			if( trvThread.SelectedNode == null)
			{
				rtbPostingComment.Text = "No Posting Selected";
				lblPostingTitle.Text = "";
				return;
			}
			

			// The clicks alternate: the first shows the stored OriginalMessage, and the second
			// calls ShowPosting, which restores the current text.
			if( orig )
			{
				orig = false;
				Posting pst = ((Posting)trvThread.SelectedNode.Tag );
				
				ShowPosting( pst.ID );
				return;
			}			
				
			orig = true;

			Posting pos = ((Posting)trvThread.SelectedNode.Tag );


			int intPostingID = pos.ID;
			
			//load posting
			System.Configuration.AppSettingsReader ar = new System.Configuration.AppSettingsReader();
			SqlConnection con = new SqlConnection( (string)ar.GetValue( "dbConn", typeof( string ) ) );
		
			string sql = "SELECT Title, OriginalMessage FROM Postings WHERE (PostingID=@postingid)";
			SqlCommand cmd1 = new SqlCommand(sql, con);
			cmd1.Parameters.Add( "@postingid", intPostingID );
			con.Open();
			SqlDataReader rd = cmd1.ExecuteReader();
			while(rd.Read())
			{
				lblPostingTitle.Text = "Original Message for Posting '" + rd["Title"].ToString() + "'";
				rtbPostingComment.Text =  "------------\nOriginal Message\n------------\n" + rd["OriginalMessage"].ToString();
			}
			con.Close();

		}

		private void rtbPostingComment_LinkClicked_1(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			// Opens a new PalDisplayURL window and sends it the clicked link text.
			PalDisplayURL p = new PalDisplayURL();
			p.Show();
			p.go(e.LinkText);
			
		}

		/// <summary>
		/// Reloads the tree but leaves the posting pane as it is.
		/// </summary>
		private void popupRefresh_Click(object sender, System.EventArgs e)
		{
			refreshThreadList();
		}

		private void messagePanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
		}

		/// <summary>
		/// Both btnReply and btnQuickReply use this handler to reply to the selected node.
		/// </summary>
		private void btnReply_Click(object sender, System.EventArgs e)
		{
			if( trvThread.SelectedNode != null )
				ReplyToPosting( ((Posting)trvThread.SelectedNode.Tag).ID );
			else
				MessageBox.Show(this, "No Message selected.  Please select a message and try again.", "No Message selected", MessageBoxButtons.OK, MessageBoxIcon.Error );
		}

		/// <summary>
		/// SetButtonStates normally keeps this button disabled unless the selected posting belongs
		/// to the current user; the message box covers a click with no selection.
		/// </summary>
		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			if( trvThread.SelectedNode != null )
				EditPosting( ((Posting)trvThread.SelectedNode.Tag).ID );
			else
				MessageBox.Show(this, "No Message selected.  Please select a message and try again.", "No Message selected", MessageBoxButtons.OK, MessageBoxIcon.Error );		
		}
	}
}
