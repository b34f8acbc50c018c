/*
 * Shows a message in a label with a white background, then clears the text and resets the back
 * color DisplayTime milliseconds later. Each Text set restarts a timer that stops after one tick,
 * so every new message gets the full display time. Resizing keeps the inner label the same size as
 * the control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// Summary description for LabelFlashMessage.
	/// </summary>
	public class LabelFlashMessage : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.Timer tmrFlash;
		/// <summary>
		/// Display time in milliseconds. It is read only when Text is set, so changing it does not
		/// affect a message already showing.
		/// </summary>
		private int intTime = 2000;

		private System.ComponentModel.IContainer components;

		public LabelFlashMessage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			tmrFlash.Interval = 1000;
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


		[
			Category("Misc"),
		]
		public override string Text
		{
			get
			{
				return lblMessage.Text;
			}
			set
			{
				// Stopping before starting restarts the countdown, so a quick second message is
				// not cleared early by the first one's timer.
				tmrFlash.Stop();
				lblMessage.Text = value;
				lblMessage.BackColor = Color.White;
				tmrFlash.Interval = intTime;
				tmrFlash.Start();
			}
		}

		[
			Category("Behavior")
		]
		public int DisplayTime
		{
			get
			{
				return intTime;
			}
			set
			{
				intTime = value;
			}
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblMessage = new System.Windows.Forms.Label();
			this.tmrFlash = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(352, 23);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tmrFlash
			// 
			this.tmrFlash.Tick += new System.EventHandler(this.tmrFlash_Tick);
			// 
			// LabelFlashMessage
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.lblMessage});
			this.Font = new System.Drawing.Font("Verdana", 8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "LabelFlashMessage";
			this.Size = new System.Drawing.Size(352, 24);
			this.Resize += new System.EventHandler(this.LabelFlashMessage_Resize);
			this.SizeChanged += new System.EventHandler(this.LabelFlashMessage_Resize);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.LabelFlashMessage_Paint);
			this.ResumeLayout(false);

		}
		#endregion		
		private void tmrFlash_Tick(object sender, System.EventArgs e)
		{
			lblMessage.Text = "";
			lblMessage.BackColor = Color.Empty;
			// One tick only: the message clears once, DisplayTime after the last Text set.
			tmrFlash.Stop();
		}

		private void LabelFlashMessage_Resize(object sender, System.EventArgs e)
		{
			lblMessage.Size = this.Size;
		}

		private void LabelFlashMessage_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			lblMessage.Refresh();
		}
	}
}
