/*
 * Provides a dialog for writing a new discussion posting, replying to one, or editing one, along
 * with an ordered list of media clips attached to it. The constructor records which posting,
 * parent and discussion are involved. On load, the form picks its mode from those IDs, then reads
 * the posting text and its linked clips from the database named by the dbConn setting. Clips
 * arrive by drag and drop onto the clip panel, where they can also be reordered, and each change
 * rebuilds the panel and its numbering column. Save writes the posting and all its clip links in
 * one SQL transaction, then closes the form and has the owning discussion view reload and select
 * the saved posting.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using System.Data;
using System.Data.SqlClient;

using System.Diagnostics;
using System.Configuration;

namespace XMAS
{
	public class PalDiscussionAddEdit : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox richTextBox1;
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Zero means a new posting; after a successful insert in btnSave_Click it holds the new
		/// row's identity, which is then used for the clip links and the tree search.
		/// </summary>
		private int intThisPostingID;
		/// <summary>
		/// A value above zero puts the form in reply mode, and it is stored as ReplyTo on insert;
		/// zero stores a database null instead.
		/// </summary>
		private int intParentPostingID;
		private int intDiscussionID;
		/// <summary>
		/// Set only by a right-click on a clip in Clip_MouseDown.
		/// </summary>
		private ClipControl clpSelected;
		private System.Windows.Forms.TextBox tbxPostingTitle;
		private System.Windows.Forms.Panel pnlClips;
		private LabelFlashMessage lblMessages;
		private System.Windows.Forms.Label label3;
		/// <summary>
		/// The owning discussion view, read in the constructor for the selected posting and told to
		/// reload and show the saved posting after a commit.
		/// </summary>
		private PalDiscussion palDis;
		private System.Windows.Forms.RichTextBox rtbParentMessage;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Panel panel1;
		/// <summary>
		/// Captured from the tree's selected node at construction; btnSave_Click reads its edit
		/// count and body in edit mode, so it stays null if no node was selected.
		/// </summary>
		private Posting posting;
		private System.Windows.Forms.Label subjectLabel;
		private System.Windows.Forms.Button btnClearClips;

		private System.ComponentModel.Container components = null;

		public PalDiscussionAddEdit(int thisPostingID, int parentPostingID, int discussionID, PalDiscussion palDis)
		{
			// The selected node is read before InitializeComponent, so posting reflects the tree
			// as it was when the dialog was created.
			if(palDis.trvThread.SelectedNode != null)
				posting = (Posting)palDis.trvThread.SelectedNode.Tag;

			this.palDis = palDis;
			InitializeComponent();
			intThisPostingID = thisPostingID;
			intParentPostingID = parentPostingID;
			intDiscussionID = discussionID;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code		
		private void InitializeComponent()
		{
            this.tbxPostingTitle = new System.Windows.Forms.TextBox();
            this.subjectLabel = new System.Windows.Forms.Label();
            this.richTextBox1 = new System.Windows.Forms.RichTextBox();
            this.pnlClips = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblMessages = new LabelFlashMessage();
            this.label3 = new System.Windows.Forms.Label();
            this.rtbParentMessage = new System.Windows.Forms.RichTextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnClearClips = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tbxPostingTitle
            // 
            this.tbxPostingTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxPostingTitle.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbxPostingTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxPostingTitle.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tbxPostingTitle.Location = new System.Drawing.Point(8, 24);
            this.tbxPostingTitle.Name = "tbxPostingTitle";
            this.tbxPostingTitle.Size = new System.Drawing.Size(626, 20);
            this.tbxPostingTitle.TabIndex = 0;
            this.tbxPostingTitle.Text = "";
            // 
            // subjectLabel
            // 
            this.subjectLabel.BackColor = System.Drawing.Color.WhiteSmoke;
            this.subjectLabel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.subjectLabel.ForeColor = System.Drawing.Color.Black;
            this.subjectLabel.Location = new System.Drawing.Point(8, 8);
            this.subjectLabel.Name = "subjectLabel";
            this.subjectLabel.Size = new System.Drawing.Size(56, 16);
            this.subjectLabel.TabIndex = 1;
            this.subjectLabel.Text = "Subject:";
            this.subjectLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.richTextBox1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.richTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.richTextBox1.Location = new System.Drawing.Point(8, 72);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new System.Drawing.Size(626, 104);
            this.richTextBox1.TabIndex = 2;
            this.richTextBox1.Text = "";
            // 
            // pnlClips
            // 
            this.pnlClips.AllowDrop = true;
            this.pnlClips.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlClips.AutoScroll = true;
            this.pnlClips.BackColor = System.Drawing.Color.White;
            this.pnlClips.Location = new System.Drawing.Point(32, 336);
            this.pnlClips.Name = "pnlClips";
            this.pnlClips.Size = new System.Drawing.Size(600, 88);
            this.pnlClips.TabIndex = 3;
            this.pnlClips.DragEnter += new System.Windows.Forms.DragEventHandler(this.pnlClips_DragEnter);
            this.pnlClips.DragDrop += new System.Windows.Forms.DragEventHandler(this.pnlClips_DragDrop);
            this.pnlClips.DragOver += new System.Windows.Forms.DragEventHandler(this.pnlClips_DragOver);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSave.BackColor = System.Drawing.Color.LightGray;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnSave.ForeColor = System.Drawing.Color.Black;
            this.btnSave.Location = new System.Drawing.Point(482, 434);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 24);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.BackColor = System.Drawing.Color.LightGray;
            this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCancel.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnCancel.ForeColor = System.Drawing.Color.Black;
            this.btnCancel.Location = new System.Drawing.Point(562, 434);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 24);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label2.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(8, 312);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 23);
            this.label2.TabIndex = 6;
            this.label2.Text = "Clips :";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblMessages
            // 
            this.lblMessages.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMessages.BackColor = System.Drawing.Color.WhiteSmoke;
            this.lblMessages.DisplayTime = 2000;
            this.lblMessages.Font = new System.Drawing.Font("Verdana", 8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblMessages.ForeColor = System.Drawing.Color.Black;
            this.lblMessages.Location = new System.Drawing.Point(0, 466);
            this.lblMessages.Name = "lblMessages";
            this.lblMessages.Size = new System.Drawing.Size(642, 24);
            this.lblMessages.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label3.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(8, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 8;
            this.label3.Text = "Message:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rtbParentMessage
            // 
            this.rtbParentMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbParentMessage.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.rtbParentMessage.Location = new System.Drawing.Point(8, 208);
            this.rtbParentMessage.Name = "rtbParentMessage";
            this.rtbParentMessage.ReadOnly = true;
            this.rtbParentMessage.Size = new System.Drawing.Size(626, 88);
            this.rtbParentMessage.TabIndex = 10;
            this.rtbParentMessage.Text = "";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.WhiteSmoke;
            this.label4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(8, 184);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(152, 24);
            this.label4.TabIndex = 11;
            this.label4.Text = "Original Message:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Location = new System.Drawing.Point(8, 336);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(24, 88);
            this.panel1.TabIndex = 12;
            // 
            // btnClearClips
            // 
            this.btnClearClips.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Bottom)));
            this.btnClearClips.BackColor = System.Drawing.Color.LightGray;
            this.btnClearClips.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClearClips.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnClearClips.ForeColor = System.Drawing.Color.Black;
            this.btnClearClips.Location = new System.Drawing.Point(8, 434);
            this.btnClearClips.Name = "btnClearClips";
            this.btnClearClips.Size = new System.Drawing.Size(80, 24);
            this.btnClearClips.TabIndex = 13;
            this.btnClearClips.Text = "Clear Clips";
            this.btnClearClips.Click += new System.EventHandler(this.btnClearClips_Click);
            // 
            // PalDiscussionAddEdit
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(640, 486);
            this.Controls.Add(this.btnClearClips);
            this.Controls.Add(this.subjectLabel);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.rtbParentMessage);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblMessages);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.pnlClips);
            this.Controls.Add(this.richTextBox1);
            this.Controls.Add(this.tbxPostingTitle);
            this.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.MaximizeBox = false;
            this.Name = "PalDiscussionAddEdit";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Posting";
            this.Load += new System.EventHandler(this.PostingAddEdit_Load);
            this.ResumeLayout(false);

		}
		#endregion

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	
		private void PostingAddEdit_Load(object sender, System.EventArgs e)
		{
			// Reply is checked first, so a non-zero parent ID makes this a reply even when a
			// posting ID is also given.
			if(intParentPostingID > 0)
			{
				this.Text = "Reply To Message";
				richTextBox1.Height = 104;
			}
			//if edit post
			else if(intThisPostingID > 0)
			{
				this.Text = "Edit Message";
				this.label4.Hide();
				this.rtbParentMessage.Hide();
				// With the parent message box and its label hidden, the editor grows to 208 so it
				// fills the space they would take (72 + 208 = 280, just above the clip label at
				// 312).
				richTextBox1.Height = 208;
			}
			else
			{				
				this.Text = "Post Message";
				this.label4.Hide();
				this.rtbParentMessage.Hide();
				richTextBox1.Height = 208;
			}

			// Both loaders run after the mode is chosen; LoadPostingInfo may overwrite the title
			// and subject set above.
			LoadPostingInfo();
			LoadClipInfo();
		}

		private void Clip_MouseDown(object sender, MouseEventArgs e)
		{
			// A left-button drag carries the ClipControl itself, which pnlClips_DragDrop treats as
			// a reorder rather than a new clip.
			if (e.Button == MouseButtons.Left) 
			{
				ClipControl data;
				data = ((ClipControl) sender); 
				this.DoDragDrop(data, DragDropEffects.Copy);
			}
			if (e.Button == MouseButtons.Right) 
				clpSelected = ((ClipControl) sender);
		}
		
		/// <summary>
		/// Rebuilds the clip list from scratch: it snapshots each clip by child index, clears both
		/// panels, then recreates one ClipControl and one number box per clip. Every child of
		/// pnlClips must be a ClipControl or the cast throws.
		/// </summary>
		public void RefreshClips()
		{
			//get controls
			Clip[] controls = new Clip[pnlClips.Controls.Count];
			foreach(Control c in pnlClips.Controls)
			{
				controls[pnlClips.Controls.GetChildIndex(c)] = ((ClipControl)c).Clip;
			}

			//clear and populate starting one down
			pnlClips.Controls.Clear();
			// panel1 holds only the "n)" labels, so it is cleared as well to keep numbering in
			// step with the clip count.
			panel1.Controls.Clear();
			int count = 1;
			for(int i = 0; i < controls.Length;i++)
			{
				//ADD control
                ClipControl ccActiveClip = new ClipControl();
				ccActiveClip.Clip = controls[i];
				ccActiveClip.LinkClicked = new LinkLabelLinkClickedEventHandler(Link_Clicked);
				ccActiveClip.MouseDown += new MouseEventHandler(Clip_MouseDown);
				ccActiveClip.Width = pnlClips.Width - 20;
				pnlClips.Controls.Add(ccActiveClip);
				// Rows are stacked with an 8-pixel gap, so clip i sits at i * (Height + 8); with a
				// control height of 40, the third clip (i = 2) is at y = 96.
				ccActiveClip.Location = new Point(4, (i * (ccActiveClip.Height + 8)));			
				
				//ADD TEXT BOX FOR NUMBERING
				TextBox tbNumber = new TextBox();
				tbNumber.Height = 10;
				tbNumber.Width = panel1.Width;
				// The number box uses the same y offset as its clip so "1)", "2)" and so on line
				// up beside each row.
				tbNumber.Text = count + ")";
				tbNumber.Parent = panel1;
				tbNumber.Location = new Point(0, (i * (ccActiveClip.Height + 8)));			
				tbNumber.BorderStyle = System.Windows.Forms.BorderStyle.None;
				tbNumber.ReadOnly = true;
				tbNumber.Enabled = false;
				tbNumber.ContextMenu = null;

				count++;
			}
		}

		private void ClearClips()
		{
			int count = pnlClips.Controls.Count;
			// Walks from the end because each removal shifts the later controls down one index.
			for(int i = count-1; i >= 0 ; i--)
			{
				Control c = pnlClips.Controls[i];
				if(c != null)
				{
					c.Dispose();
					pnlClips.Controls.Remove(c);
				}
			}
		}

		/// <summary>
		/// Moves the clip at index preMove to index postMove, shifting the ones in between by one,
		/// then rebuilds the panel in the new order. Indexes are zero-based child indexes of
		/// pnlClips.
		/// </summary>
		private void MoveClip(int preMove, int postMove)
		{
			Clip[] temp;
			if(preMove > postMove)
			{
				//get controls
				temp = new Clip[pnlClips.Controls.Count];
				foreach(Control c in pnlClips.Controls)
				{
					temp[pnlClips.Controls.GetChildIndex(c)] = ((ClipControl)c).Clip;
				}

				//move on temp array
				Clip moving = temp[preMove];
				// Moving up, e.g. preMove 3 to postMove 1 on [A,B,C,D]: slots 3 and 2 take their
				// left neighbours, then D goes into slot 1, giving [A,D,B,C].
				for(int i = preMove; i > postMove; i--)
				{
					temp[i] = temp[i-1];
				}
				temp[postMove] = moving;

				//clear colls
				ClearClips();

				//add move on temp array 
				for(int i = 0; i < temp.Length;i++)
				{
                    ClipControl ccActiveClip = new ClipControl();
					ccActiveClip.Clip = temp[i];
					ccActiveClip.LinkClicked = new LinkLabelLinkClickedEventHandler(Link_Clicked);
					ccActiveClip.MouseDown += new MouseEventHandler(Clip_MouseDown);
					ccActiveClip.Width = pnlClips.Width - 20;
					pnlClips.Controls.Add(ccActiveClip);
					ccActiveClip.Location = new Point(4, (i * (ccActiveClip.Height + 8)));			
				}			
			}
			else
			{
				//get controls
				temp = new Clip[pnlClips.Controls.Count];
				foreach(Control c in pnlClips.Controls)
				{
					temp[pnlClips.Controls.GetChildIndex(c)] = ((ClipControl)c).Clip;
				}

				//move on temp array
				Clip moving = temp[preMove];
				// Moving down, e.g. preMove 0 to postMove 2 on [A,B,C,D]: slots 0 and 1 take their
				// right neighbours, then A goes into slot 2, giving [B,C,A,D]. Equal indexes also
				// land here and leave the order unchanged.
				for(int i = preMove; i < postMove; i++)
				{
					temp[i] = temp[i+1];
				}
				temp[postMove] = moving;

				//clear colls
				ClearClips();

				//add move on temp array 
				for(int i = 0; i < temp.Length;i++)
				{
                    ClipControl ccActiveClip = new ClipControl();
					ccActiveClip.Clip = temp[i];
					ccActiveClip.LinkClicked = new LinkLabelLinkClickedEventHandler(Link_Clicked);
					ccActiveClip.MouseDown += new MouseEventHandler(Clip_MouseDown);
					ccActiveClip.Width = pnlClips.Width - 20;
					pnlClips.Controls.Add(ccActiveClip);
					ccActiveClip.Location = new Point(4, (i * (ccActiveClip.Height + 8)));			
				}			
			}
			//set msg
			lblMessages.Text = "Moved Clip " + (preMove+1) + " to position " + (postMove+1);
		}

		public void AddClip(Clip clip)
		{
			//ADD control
            ClipControl ccActiveClip = new ClipControl();
			ccActiveClip.Clip = clip;
			ccActiveClip.LinkClicked = new LinkLabelLinkClickedEventHandler(Link_Clicked);
			ccActiveClip.MouseDown += new MouseEventHandler(Clip_MouseDown);
			ccActiveClip.Width = pnlClips.Width - 20;
			pnlClips.Controls.Add(ccActiveClip);
			lblMessages.Text = "Added New Clip";
			
			// The new control is appended without a location; RefreshClips places it last and adds
			// its number.
			RefreshClips();
		}

		private void LoadClipInfo()
		{	
			// Runs in every mode, so new postings and replies start with an empty clip panel.
			pnlClips.Controls.Clear();

			//if this is an update, load the clip data
			if(intThisPostingID > 0)
			{
				AppSettingsReader configurationAppSettings = new AppSettingsReader();
				SqlConnection conn = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));

				//query for the clip ids
				string strCommand = "SELECT     *" 
					+ @"										FROM  Postings_Clips " 
					+ @"										INNER JOIN Clips " 
					+ @"										ON Postings_Clips.ClipID = Clips.ClipID " 
					+ "WHERE (PostingID=@postingid)";

				SqlCommand command = new SqlCommand(strCommand , conn);
				command.Parameters.Add("@postingid", intThisPostingID);

				conn.Open();

				SqlDataReader reader = command.ExecuteReader();
                
				while (reader.Read())
				{
                    ClipControl ccActiveClip = new ClipControl();
					int clipID = Convert.ToInt32(reader["clipID"]);
					string title = Convert.ToString(reader["title"]);
					string comment = Convert.ToString(reader["comment"]);
					int resourceID = Convert.ToInt32(reader["resourceID"]);

					string start = Convert.ToString(reader["PositionStart"]);
					string end = Convert.ToString(reader["PositionEnd"]);
					DateTime dtMod = Convert.ToDateTime(reader["DateModified"]);

					// Clips are rebuilt from the joined Postings_Clips and Clips rows in the order
					// the reader returns them; RefreshClips then lays them out and numbers them.
					Clip clip = new Clip(clipID, resourceID, title, comment,
						start, end, 0, dtMod);

					ccActiveClip.Clip = clip;
					ccActiveClip.LinkClicked = new LinkLabelLinkClickedEventHandler(Link_Clicked);
					ccActiveClip.MouseDown += new MouseEventHandler(Clip_MouseDown);
					ccActiveClip.Width = pnlClips.Width - 20;
					pnlClips.Controls.Add(ccActiveClip);
				}

				conn.Close();
				RefreshClips();
			}	
		}

		/// <summary>
		/// Edit mode loads the posting's own title and body into the editors; reply mode loads the
		/// parent's body into the read-only box and prefixes its title with "Re: ". If both IDs are
		/// set, the reply title overwrites the edit title.
		/// </summary>
		private void LoadPostingInfo()
		{
			//if this is an update, load the message data
			if(intThisPostingID > 0)
			{
				AppSettingsReader configurationAppSettings = new AppSettingsReader();
				SqlConnection conn = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));

				string strCommand = "SELECT Title, Body FROM Postings WHERE (PostingID=@postingid)";

				SqlCommand command = new SqlCommand(strCommand , conn);
				command.Parameters.Add("@postingid", intThisPostingID);

				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				while (reader.Read())
				{
					tbxPostingTitle.Text = reader["Title"].ToString();
					this.richTextBox1.Text = reader["Body"].ToString();							
					this.Text = "Edit Message";
				}
				conn.Close();
			}

			//if this is a reply, display the parents msg
			if(intParentPostingID > 0)
			{
				AppSettingsReader configurationAppSettings = new AppSettingsReader();
				SqlConnection conn = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));

				string strCommand = "SELECT Title, Body FROM Postings WHERE (PostingID=@postingid)";

				SqlCommand command = new SqlCommand(strCommand , conn);
				command.Parameters.Add("@postingid", intParentPostingID);

				conn.Open();
				SqlDataReader reader = command.ExecuteReader();
				while (reader.Read())
				{
					this.tbxPostingTitle.Text = "Re: " + reader["Title"].ToString();
					this.rtbParentMessage.Text = reader["Body"].ToString();							
				}
				conn.Close();
			}
		}

		protected void Link_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The clicked link's LinkData is cast to a Clip, so each ClipControl link must carry
			// its Clip there.
			FileUtility.ViewClip((Clip)e.Link.LinkData);
		}

		/// <summary>
		/// Removes a single posting-clip link, taking the clip ID from the clicked button's Tag,
		/// then reloads the posting text.
		/// </summary>
		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			Button btn = (Button)sender;
			
			AppSettingsReader configurationAppSettings = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));

			string strCommand = "DELETE FROM Postings_Clips WHERE (PostingID=@postingid) AND (ClipID = @clipid)";
			SqlCommand command = new SqlCommand(strCommand , conn);
			command.Parameters.Add("@postingid", intThisPostingID);
			command.Parameters.Add("@clipid", Convert.ToInt32(btn.Tag.ToString()));

			conn.Open();
			command.ExecuteNonQuery();
			conn.Close();

			LoadPostingInfo();
		}

		private void btnEdit_Click(object sender, System.EventArgs e)
		{
			Button btn = (Button)sender;
			LoadPostingInfo();
		}

		/// <summary>
		/// Saves in two phases. It first reads the posting's existing clip IDs on their own
		/// connection, then inserts or updates the posting and replaces all of its clips inside one
		/// transaction. Any SqlException in the second phase rolls back and leaves the dialog open.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{			
			AppSettingsReader configurationAppSettings = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)configurationAppSettings.GetValue("dbConn", typeof(System.String)));

			string strCommand;
			SqlCommand command;
			
			SqlTransaction transaction = null;			

			//get initial clip list and store it incase of deletion in the current trans
			ArrayList deletedClips = new ArrayList();
			bool failed = false;

			// The existing clip IDs are gathered before the transaction opens, so the old Clips
			// rows can be deleted once the links to them are gone.
			if(intThisPostingID != 0)
			{
				try
				{
					conn.Open();
					strCommand = "SELECT ClipID FROM Postings_Clips WHERE PostingID = @postingid";
					command = new SqlCommand(strCommand, conn);
					command.Parameters.Add("@postingid", intThisPostingID);
					SqlDataReader reader = command.ExecuteReader();
				
					while (reader.Read())
					{
						deletedClips.Add(reader["ClipID"]);
					}
					reader.Close();
				}
				catch(SqlException se)
				{
					System.Diagnostics.Trace.WriteLine(se);
					failed = true;
				}
				finally
				{
					if(conn != null)
						conn.Close();				
				}
			}

			// If the preliminary read failed, nothing is written and the else branch reports it.
			if(!failed)
			{		
				//1. create / update posting info returning posting id
				//3. delete posting_clips with any pid still left in thread list (well actually just all posting_clips where this is the postingid)
				//2. add postings_clips with all controls in pnlClips.
				try
				{
					if(intThisPostingID == 0)
					{
						int numEdit = 0;
						strCommand = "INSERT INTO Postings (UserID, DateModified, Title, Body, DiscussionID, " +
							"ReplyTo, NumberTimesEdited, OriginalMessage) VALUES (@userid,@datemodified,@title,@body,@discussionid, @replyto, @edited, @originalmessage) " 
							+ " SELECT @@IDENTITY AS 'Identity'";
						command = new SqlCommand(strCommand, conn);
						command.Parameters.Add("@userid", UserInfo.getCurrentUser().ID);
						command.Parameters.Add("@datemodified", DateTime.Now);
						command.Parameters.Add("@title", this.tbxPostingTitle.Text);
						command.Parameters.Add("@body", this.richTextBox1.Text);
						command.Parameters.Add("@discussionid", intDiscussionID);
						command.Parameters.Add("@edited", numEdit);
						command.Parameters.Add("@originalmessage", this.richTextBox1.Text);
															
						// A top-level posting stores a database null in ReplyTo.
						if(intParentPostingID == 0)
							command.Parameters.Add("@replyto", DBNull.Value);
						else
							command.Parameters.Add("@replyto", intParentPostingID);

						conn.Open();
						transaction = conn.BeginTransaction();
						command.Transaction = transaction;						
						SqlDataReader reader = command.ExecuteReader();
						
						while(reader.Read())
						{			
							intThisPostingID = Convert.ToInt32(reader.GetValue(0));
						}
						reader.Close();
					}
					else 
					{
						int numEdit = posting.edited;
						// Only a body change counts as an edit: with edited at 2, a changed body
						// saves 3, while a title-only change keeps 2.
						if(!posting.Body.Equals(this.richTextBox1.Text))
							numEdit = ++numEdit;

						strCommand = "UPDATE Postings SET DateModified = @datemodified, Title = @title, Body = "
							+ "@body, NumberTimesEdited = @edited WHERE (PostingID = @postingid)";
						command = new SqlCommand(strCommand, conn);
						command.Parameters.Add("@datemodified", DateTime.Now);
						command.Parameters.Add("@edited", numEdit);
						command.Parameters.Add("@title", this.tbxPostingTitle.Text);
						command.Parameters.Add("@body", this.richTextBox1.Text);
						command.Parameters.Add("@postingid", intThisPostingID);
						conn.Open();						
						transaction = conn.BeginTransaction();
						command.Transaction = transaction;						
						SqlDataReader reader = command.ExecuteReader();
						while(reader.Read())
						{			
							intThisPostingID = Convert.ToInt32(reader.GetValue(0));
						}
						reader.Close();						
					}

					//clear the current posting-clip combos
					strCommand = "DELETE FROM Postings_Clips WHERE (PostingID=@postingid)";
					// The same command object is reused by changing its text and clearing its
					// parameters, so it keeps the transaction assigned above and every later
					// statement runs inside it.
					command.CommandText = strCommand;
					command.Parameters.Clear();
					command.Parameters.Add("@postingid", intThisPostingID);
					command.ExecuteNonQuery();

					//delete any clips that are in the clips/postings_clips table that were removed by an edit
					foreach(int clipID in deletedClips)
					{
						// Each Clips row that had been linked before the save is deleted, since
						// every clip still in the panel is inserted again below.
						strCommand = "DELETE FROM Clips WHERE ClipID = @clipid";
						command.CommandText = strCommand;
						command.Parameters.Clear();
						command.Parameters.Add("@clipid", clipID);
						command.ExecuteNonQuery();
					}

					//add the current control collection clip-posting combos
					foreach(Control cc in pnlClips.Controls)
					{
						// Every clip in the panel gets a new Clips row, public perms and the
						// discussion user ID, and its ID is replaced with the new identity before
						// it is linked to the posting.
						Clip clip = ((ClipControl)cc).Clip;

						strCommand = "INSERT INTO dbo.Clips (PositionEnd, PositionStart, ResourceID, Comment, Title, DateModified, UserID, Perms) VALUES (@end, @start, @rid, @comment, @title, @dateMod, @userID, @perms) SELECT @@IDENTITY as 'id'";
						command.CommandText = strCommand;
						command.Parameters.Clear();
						command.Parameters.Add("@end", clip.End);
						command.Parameters.Add("@start", clip.Start);
						command.Parameters.Add("@rid", clip.ParentResource.ID);
						command.Parameters.Add("@comment", clip.Comment);
						command.Parameters.Add("@title", clip.Title);
						command.Parameters.Add("@dateMod", DateTime.Now);
						command.Parameters.Add("@userID", FileUtility.GetDiscussionUserID());
						command.Parameters.Add("@perms", "public");
						clip.ID = Convert.ToInt32(command.ExecuteScalar());

						
						strCommand = "INSERT INTO Postings_Clips (PostingID, ClipID) VALUES (@postingid,@clipid)";
						command.CommandText = strCommand;
						command.Parameters.Clear();
						command.Parameters.Add("@postingid", intThisPostingID);
						command.Parameters.Add("@clipid", clip.ID);
						command.Parameters.Add("@order", 
							(this.pnlClips.Controls.GetChildIndex(cc) + 1));
						command.ExecuteNonQuery();
					}

					// Nothing is visible to the database until this commit; the UI refresh follows
					// only once it succeeds.
					transaction.Commit();
					
					// After closing, the discussion view reloads its threads and selects and shows
					// the saved posting by its ID.
					this.Close();
					palDis.LoadThreads(this.intDiscussionID);
					palDis.ShowThreads();					
					TreeNode foundNode = TreeNodeSearch(palDis.trvThread.Nodes, intThisPostingID);
					palDis.trvThread.SelectedNode = foundNode;
					palDis.viewPosting(intThisPostingID);
				}
				catch(SqlException se)
				{
					System.Diagnostics.Trace.WriteLine(se);										
					// The transaction is null when the failure happened before BeginTransaction,
					// for example while opening the connection.
					if(transaction != null)
						transaction.Rollback();
					MessageBox.Show(this, "Transaction rolled back.", "Failed to complete operation", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				}
				finally
				{
					if(conn != null)
						conn.Close();				
				}				
			}
			else
			{
				MessageBox.Show(this, "An error occured connecting to the database prior to beginning this transaction.  Transaction aborted.", "Failed to complete operation", MessageBoxButtons.OK, MessageBoxIcon.Stop);
			}
		}		

		/// <summary>
		/// Searches the tree depth-first, checking each node's Posting tag against intThisPostingID
		/// before descending into its children, and returns null when no node matches. Every node's
		/// Tag must be a Posting.
		/// </summary>
		private TreeNode TreeNodeSearch(TreeNodeCollection col, int id)
		{
			foreach(TreeNode tn in col)
			{
				if(((Posting)tn.Tag).ID == intThisPostingID)
					return tn;
				else 
				{
					if(tn.Nodes.Count > 0)
					{
						TreeNode foundNode = TreeNodeSearch(tn.Nodes, id);
						if(foundNode != null)
							return foundNode;
					}
				}
			}
			return null;
		}

		private void menuItem1_Click(object sender, System.EventArgs e)
		{
			richTextBox1.SelectAll();
			// SelectionFont is null when the selected text mixes fonts, in which case nothing
			// changes; otherwise the whole text is toggled between bold and regular.
			if (this.richTextBox1.SelectionFont != null)
			{
				Font currentFont = richTextBox1.SelectionFont;
				FontStyle newFontStyle;

				if(this.richTextBox1.SelectionFont.Bold == true)
				{
					newFontStyle = FontStyle.Regular;
				}
				else
				{
					newFontStyle = FontStyle.Bold;
				}

				this.richTextBox1.SelectionFont = new Font(
					currentFont.FontFamily, currentFont.Size, newFontStyle);
			}
		}

		private void pnlClips_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Only Clip or ClipControl data gets the Copy effect; anything else keeps the default
			// None, so the drop is refused.
			if(e.Data.GetDataPresent(typeof(Clip)) || e.Data.GetDataPresent(typeof(ClipControl)))
				e.Effect = DragDropEffects.Copy;
		}

		private void pnlClips_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)	
		{	//check to see if that clip has been added already
			// A Clip from outside the form counts as a duplicate when its ID matches, or when its
			// title, start and end all match an existing clip.
			if(e.Data.GetDataPresent(typeof(Clip)))
			{			
				Clip clip = (Clip)e.Data.GetData(typeof(Clip));
				//check theres no duplicates and move it

				foreach(Control c in pnlClips.Controls)
				{
					ClipControl cc = (ClipControl)c;
					if(cc.Clip.ID == clip.ID || 
						cc.Clip.Title == clip.Title && cc.Clip.Start == clip.Start && cc.Clip.End == clip.End)
					{						
						// The event's X and Y are screen coordinates, so they are converted before
						// the hit test; a drop on empty panel space finds no child and moves
						// nothing.
						if(pnlClips.GetChildAtPoint(pnlClips.PointToClient(new Point(e.X, e.Y))) != null)
							this.MoveClip(this.pnlClips.Controls.GetChildIndex(cc), 
								pnlClips.Controls.
								GetChildIndex((ClipControl)pnlClips.GetChildAtPoint(pnlClips.PointToClient(new Point(e.X, e.Y)))));
						// The duplicate message is shown even when the drop also moved the
						// existing clip.
						MessageBox.Show(this, "This clip has already been added to this message.", "Duplicate Clip", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return;
					}
				}
				AddClip(clip);
			}
			else if(e.Data.GetDataPresent(typeof(ClipControl)))
			{
				// A ClipControl comes from a drag inside this panel, so a matching clip is only
				// moved to the drop target, with no message and no new clip.
				Clip clip = ((ClipControl)e.Data.GetData(typeof(ClipControl))).Clip;
				//check theres no duplicates and move it
				foreach(Control c in pnlClips.Controls)
				{
					ClipControl cc = (ClipControl)c;
					if(cc.Clip.ID == clip.ID || 
						cc.Clip.Title == clip.Title && cc.Clip.Start == clip.Start && cc.Clip.End == clip.End)
					{
						if(pnlClips.GetChildAtPoint(pnlClips.PointToClient(new Point(e.X, e.Y))) != null)
							this.MoveClip(this.pnlClips.Controls.GetChildIndex(cc), 
								pnlClips.Controls.GetChildIndex((ClipControl)pnlClips.GetChildAtPoint(pnlClips.PointToClient(new Point(e.X, e.Y)))));
						return;
					}
				}
			}
		}

		private void pnlClips_DragOver(object sender, System.Windows.Forms.DragEventArgs e)	
		{
		}

		private void btnClearClips_Click(object sender, System.EventArgs e)
		{
			// RefreshClips runs after clearing so the numbering column is emptied too.
			this.ClearClips();
			RefreshClips();
		}
	}
}
