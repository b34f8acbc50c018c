using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Configuration;
using System.Diagnostics;
using System.Net;

namespace XMAS
{
	/// <summary>
	/// Plain viewer of a URL resource: the address, and below it the text the address returns.
	/// Opened with nothing loaded, it shows the user's home page.
	/// </summary>
	public class PalDisplayURL : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label lblAddress;
		private System.Windows.Forms.TextBox tbxAddress;
		private System.Windows.Forms.Button btnGo;
		private System.Windows.Forms.TextBox tbxPage;
		/// <summary>
		/// The download in progress. Only its answer is shown, so a page asked for later always
		/// wins over an earlier one.
		/// </summary>
		private WebClient client;
		private bool loaded = false;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public PalDisplayURL()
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
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblAddress = new System.Windows.Forms.Label();
			this.tbxAddress = new System.Windows.Forms.TextBox();
			this.btnGo = new System.Windows.Forms.Button();
			this.tbxPage = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lblAddress);
			this.panel1.Controls.Add(this.tbxAddress);
			this.panel1.Controls.Add(this.btnGo);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(592, 36);
			this.panel1.TabIndex = 0;
			// 
			// lblAddress
			// 
			this.lblAddress.Location = new System.Drawing.Point(8, 8);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(56, 20);
			this.lblAddress.TabIndex = 0;
			this.lblAddress.Text = "Address:";
			this.lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tbxAddress
			// 
			this.tbxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tbxAddress.Location = new System.Drawing.Point(72, 8);
			this.tbxAddress.Name = "tbxAddress";
			this.tbxAddress.Size = new System.Drawing.Size(456, 20);
			this.tbxAddress.TabIndex = 1;
			this.tbxAddress.Text = "";
			this.tbxAddress.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbxAddress_KeyDown);
			// 
			// btnGo
			// 
			this.btnGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnGo.Location = new System.Drawing.Point(536, 6);
			this.btnGo.Name = "btnGo";
			this.btnGo.Size = new System.Drawing.Size(48, 24);
			this.btnGo.TabIndex = 2;
			this.btnGo.Text = "Go";
			this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
			// 
			// tbxPage
			// 
			this.tbxPage.BackColor = System.Drawing.SystemColors.Window;
			this.tbxPage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tbxPage.Location = new System.Drawing.Point(0, 36);
			this.tbxPage.Multiline = true;
			this.tbxPage.Name = "tbxPage";
			this.tbxPage.ReadOnly = true;
			this.tbxPage.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.tbxPage.Size = new System.Drawing.Size(592, 410);
			this.tbxPage.TabIndex = 3;
			this.tbxPage.Text = "";
			this.tbxPage.WordWrap = false;
			// 
			// PalDisplayURL
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 446);
			this.Controls.Add(this.tbxPage);
			this.Controls.Add(this.panel1);
			this.Name = "PalDisplayURL";
			this.Text = "URL Viewer";
			this.Load += new System.EventHandler(this.PalDisplayURL_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		public void LoadData(Resource res)
		{
			ResourceURL ru = new ResourceURL(res);
			this.Text = ru.Title;
			go(ru.URL);
		}

		/// <summary>
		/// A URL clip shows its whole resource.
		/// </summary>
		public void LoadData(Clip clip)
		{
			LoadData(clip.ParentResource);
		}

		/// <summary>
		/// Shows the address and fetches its text in the background. A failure is shown in place
		/// of the page.
		/// </summary>
		public void go(string url)
		{
			loaded = true;
			tbxAddress.Text = url;
			tbxPage.Text = "Loading " + url + " ...";
			try
			{
				client = new WebClient();
				client.DownloadStringCompleted += new DownloadStringCompletedEventHandler(client_DownloadStringCompleted);
				client.DownloadStringAsync(new Uri(url));
			}
			catch (Exception e)
			{
				client = null;
				tbxPage.Text = "Could not open " + url + ": " + e.Message;
			}
		}

		private void client_DownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
		{
			if (sender != client || IsDisposed)
				return;
			if (e.Error != null)
				tbxPage.Text = "Could not open " + tbxAddress.Text + ": " + e.Error.Message;
			else
				tbxPage.Text = e.Result;
		}

		/// <summary>
		/// The user's home page from UserHomePages, or null when there is none.
		/// </summary>
		private string homePage()
		{
			string page = null;
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)reader.GetValue("dbConn", typeof(string)));
			SqlCommand cmd = new SqlCommand("SELECT HomePage FROM UserHomePages WHERE (UserID = @userid)", conn);
			cmd.Parameters.Add("@userid", UserInfo.getInstance().CurrentUser.ID);
			try
			{
				conn.Open();
				SqlDataReader dr = cmd.ExecuteReader();
				while (dr.Read())
				{
					if (dr["HomePage"] != DBNull.Value && dr["HomePage"].ToString().Trim() != "")
						page = dr["HomePage"].ToString();
				}
			}
			catch (SqlException e)
			{
				Trace.WriteLine(e.ToString(), "EXCEPTION");
			}
			finally
			{
				conn.Close();
			}
			return page;
		}

		private void PalDisplayURL_Load(object sender, System.EventArgs e)
		{
			if (loaded)
				return;
			string page = homePage();
			if (page != null)
				go(page);
		}

		private void btnGo_Click(object sender, System.EventArgs e)
		{
			go(tbxAddress.Text);
		}

		private void tbxAddress_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				go(tbxAddress.Text);
				e.Handled = true;
			}
		}
	}
}
