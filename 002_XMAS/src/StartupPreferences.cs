/*
 * Shows four checkboxes that choose which windows open at startup. The constructor fills each box
 * from the shared UserInfo instance by preference key, and OkButton_Pressed writes each box back
 * under the same key as a string.
 */
using System;
using System.Drawing;
using System.Windows.Forms;//Use windows library

namespace XMAS{
	public class StartupPreferences: PreferencePage
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chbNewEssay;
		private System.Windows.Forms.CheckBox chbResources;
		private System.Windows.Forms.CheckBox chbDiscussions;
		private System.Windows.Forms.CheckBox chbMyStuff;
        
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public StartupPreferences()
		{
			// Must run before the loads below, since it creates the checkboxes they set.
			InitializeComponent();
			// Convert.ToBoolean reads a null preference as false, so an unset window starts
			// unchecked.
			chbResources.Checked      =Convert.ToBoolean(UserInfo.getInstance().GetPreference("resource"));
			chbMyStuff.Checked        =Convert.ToBoolean(UserInfo.getInstance().GetPreference("mystuff"));
			chbDiscussions.Checked    =Convert.ToBoolean(UserInfo.getInstance().GetPreference("discussion"));
			chbNewEssay.Checked       =Convert.ToBoolean(UserInfo.getInstance().GetPreference("newessay"));
		}
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StartupPreferences));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chbNewEssay = new System.Windows.Forms.CheckBox();
			this.chbResources = new System.Windows.Forms.CheckBox();
			this.chbDiscussions = new System.Windows.Forms.CheckBox();
			this.chbMyStuff = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.chbNewEssay,
																					this.chbResources,
																					this.chbDiscussions,
																					this.chbMyStuff});
			this.groupBox1.Location = new System.Drawing.Point(16, 16);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(360, 104);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Show these windows on Startup";
			// 
			// chbNewEssay
			// 
			this.chbNewEssay.Location = new System.Drawing.Point(192, 72);
			this.chbNewEssay.Name = "chbNewEssay";
			this.chbNewEssay.Size = new System.Drawing.Size(112, 16);
			this.chbNewEssay.TabIndex = 3;
			this.chbNewEssay.Text = "New Essay";
			// 
			// chbResources
			// 
			this.chbResources.Location = new System.Drawing.Point(40, 72);
			this.chbResources.Name = "chbResources";
			this.chbResources.Size = new System.Drawing.Size(112, 16);
			this.chbResources.TabIndex = 2;
			this.chbResources.Text = "Resources";
			// 
			// chbDiscussions
			// 
			this.chbDiscussions.Location = new System.Drawing.Point(192, 24);
			this.chbDiscussions.Name = "chbDiscussions";
			this.chbDiscussions.Size = new System.Drawing.Size(112, 16);
			this.chbDiscussions.TabIndex = 1;
			this.chbDiscussions.Text = "Discussions";
			// 
			// chbMyStuff
			// 
			this.chbMyStuff.Location = new System.Drawing.Point(40, 24);
			this.chbMyStuff.Name = "chbMyStuff";
			this.chbMyStuff.Size = new System.Drawing.Size(112, 16);
			this.chbMyStuff.TabIndex = 0;
			this.chbMyStuff.Text = "MyStuff";
			// 
			// StartupPreferences
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox1});
			this.Image = ((System.Drawing.Bitmap)(resources.GetObject("$this.Image")));
			this.Name = "StartupPreferences";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public override void OkButton_Pressed(){
			// bool.ToString gives "True" or "False", which the constructor's Convert.ToBoolean
			// reads back; these keys must match the ones loaded there.
			UserInfo.getInstance().AddPreference("mystuff",chbMyStuff.Checked.ToString());
			UserInfo.getInstance().AddPreference("discussion",chbDiscussions.Checked.ToString());
			UserInfo.getInstance().AddPreference("resource",chbResources.Checked.ToString());
			UserInfo.getInstance().AddPreference("newessay",chbNewEssay.Checked.ToString());
		}
	}
}
