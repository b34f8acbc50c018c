/*
 * Shows a options window where the current user can view and save a home page address, kept in a
 * database table keyed by user ID. The constructor builds the controls and then fills the address
 * box with the stored value, or with a built-in default. Clicking the button writes the box's text
 * back as that user's home page, opens a display window as an MDI child and closes this form. Both
 * database paths read the connection string from the "dbConn" app setting and send SQL errors to
 * trace output.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Configuration;

namespace XMAS
{
	/// <summary>
	/// URL Options Menu Form
	/// </summary>
	public class URLOptionsMenu : System.Windows.Forms.Form
	{
        private System.Windows.Forms.TabControl tbctrlURLOptions;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label lblHomeInfo;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox tbxHomePage;
		private System.Windows.Forms.Button btnSetHome;
        private String DEFAULT_HOME_PAGE = "http://homepage.example";
        
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Create a new URLOptionsMenu
		/// </summary>
		public URLOptionsMenu()
		{
            InitializeComponent();
			// Must follow InitializeComponent, because the text box is created there.
			tbxHomePage.Text = loadHomePage();
		}

		/// <summary>
		/// Get the homepage from the database
		/// </summary>
		private string loadHomePage()
		{
			// The default is returned when no row matches, when the stored value is null, or when
			// a SqlException is caught.
			string homePage = DEFAULT_HOME_PAGE;
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection belberelDBConn = new SqlConnection((string)reader.GetValue("dbConn", typeof(System.String)));
   	
			try
			{
				String query = "SELECT HomePage FROM UserHomePages WHERE(UserID = @userid)";
				SqlCommand sqlCom = new SqlCommand(query, belberelDBConn);
				sqlCom.Parameters.Add("@userid", UserInfo.getCurrentUser().ID);
				belberelDBConn.Open();
				SqlDataReader dr = sqlCom.ExecuteReader();
				// If several rows match, the last non-null value read wins.
				while(dr.Read())
				{
					// A null column leaves the current value unchanged.
					if(dr["HomePage"] == System.DBNull.Value)
					{}
					else
						homePage = dr["HomePage"].ToString();
				}
				belberelDBConn.Close();
				belberelDBConn.Dispose();
			}
			catch(SqlException sqle)
			{
				Trace.WriteLine(sqle.ToString());
			}
			finally
			{
				belberelDBConn.Dispose();
			}
			return homePage;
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
			this.tbctrlURLOptions = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.lblHomeInfo = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.tbxHomePage = new System.Windows.Forms.TextBox();
			this.btnSetHome = new System.Windows.Forms.Button();
			this.tbctrlURLOptions.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbctrlURLOptions
			// 
			this.tbctrlURLOptions.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.tabPage1});
			this.tbctrlURLOptions.Location = new System.Drawing.Point(8, 8);
			this.tbctrlURLOptions.Name = "tbctrlURLOptions";
			this.tbctrlURLOptions.SelectedIndex = 0;
			this.tbctrlURLOptions.Size = new System.Drawing.Size(472, 224);
			this.tbctrlURLOptions.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.Color.White;
			this.tabPage1.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.btnSetHome,
				this.tbxHomePage,
				this.label2,
				this.lblHomeInfo});
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(464, 198);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "General";
			// 
			// lblHomeInfo
			// 
			this.lblHomeInfo.Location = new System.Drawing.Point(8, 8);
			this.lblHomeInfo.Name = "lblHomeInfo";
			this.lblHomeInfo.Size = new System.Drawing.Size(448, 23);
			this.lblHomeInfo.TabIndex = 0;
			this.lblHomeInfo.Text = "You can change which page to use as your HomePage";
			this.lblHomeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 1;
			this.label2.Text = "Address:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tbxHomePage
			// 
			this.tbxHomePage.Location = new System.Drawing.Point(64, 40);
			this.tbxHomePage.Name = "tbxHomePage";
			this.tbxHomePage.Size = new System.Drawing.Size(392, 20);
			this.tbxHomePage.TabIndex = 2;
			this.tbxHomePage.Text = "";
			// 
			// btnSetHome
			// 
			this.btnSetHome.BackColor = System.Drawing.Color.Gainsboro;
			this.btnSetHome.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnSetHome.Location = new System.Drawing.Point(376, 72);
			this.btnSetHome.Name = "btnSetHome";
			this.btnSetHome.TabIndex = 3;
			this.btnSetHome.Text = "Use Current";
			this.btnSetHome.Click += new System.EventHandler(this.btnSetHome_Click);
			// 
			// URLOptionsMenu
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Window;
			this.ClientSize = new System.Drawing.Size(488, 238);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
				this.tbctrlURLOptions});
			this.Name = "URLOptionsMenu";
			this.Text = "URL Viewer Options";
			this.tbctrlURLOptions.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Sets the default home page.
        /// </summary>
		private void btnSetHome_Click(object sender, System.EventArgs e)
		{
			AppSettingsReader reader = new AppSettingsReader();
			SqlConnection belberelDBConn = new SqlConnection((string)reader.GetValue("dbConn", typeof(System.String)));
			try
			{
				// UPDATE only changes an existing row: if the user has none, zero rows are
				// affected, yet the window below still opens and this form closes.
				String query = "UPDATE UserHomePages SET HomePage = @homepage WHERE(UserID = @userid)";
				SqlCommand sqlCom = new SqlCommand(query, belberelDBConn);
				sqlCom.Parameters.Add("@userid", UserInfo.getCurrentUser().ID);
				sqlCom.Parameters.Add("@homepage", tbxHomePage.Text);
				belberelDBConn.Open();
				sqlCom.ExecuteNonQuery();
				belberelDBConn.Close();
				//after successfully setting the home, display the URL
				PalDisplayURL newWindow = new PalDisplayURL();
				newWindow.MdiParent = FileUtility.Desktop;
				newWindow.Show();
				this.Close();
			}
			catch(SqlException sqle)
			{
				// On a SQL failure nothing is shown to the user, and the form stays open with the
				// entered text.
				Trace.WriteLine(sqle.ToString());
			}
			finally
			{
				belberelDBConn.Dispose();
			}
		}
	}
}
