/*
 * Lets the current user view and change a home-page address stored in the UserHomePages table. The
 * constructor builds the controls, then fills the text box from loadHomePage. OkButton_Pressed
 * writes the text box back with an UPDATE. Both open a new SqlConnection from the dbConn app
 * setting and select the row by the current user's ID, so the page reads once when it is created
 * and writes only when OK is pressed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Configuration;


namespace XMAS
{
	/// <summary>
	/// Summary description for UrlViewerPreferences.
	/// </summary>
	public class UrlViewerPreferences : PreferencePage
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TextBox tbxHomePage;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblHomeInfo;
		/// <summary>
		/// loadHomePage returns this when the user has no row, only NULL values, or the query
		/// throws a SqlException.
		/// </summary>
		private string DEFAULT_HOME_PAGE = "http://homepage.example";

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public UrlViewerPreferences()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// This must follow InitializeComponent, because tbxHomePage exists only after that
			// call creates it.
			tbxHomePage.Text = loadHomePage();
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UrlViewerPreferences));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tbxHomePage = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.lblHomeInfo = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.tbxHomePage,
																					this.label2,
																					this.lblHomeInfo});
			this.groupBox1.Location = new System.Drawing.Point(24, 24);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(392, 104);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Home Page";
			// 
			// tbxHomePage
			// 
			this.tbxHomePage.Location = new System.Drawing.Point(72, 49);
			this.tbxHomePage.Name = "tbxHomePage";
			this.tbxHomePage.Size = new System.Drawing.Size(288, 20);
			this.tbxHomePage.TabIndex = 6;
			this.tbxHomePage.Text = "";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(16, 49);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 23);
			this.label2.TabIndex = 5;
			this.label2.Text = "Address:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblHomeInfo
			// 
			this.lblHomeInfo.Location = new System.Drawing.Point(16, 17);
			this.lblHomeInfo.Name = "lblHomeInfo";
			this.lblHomeInfo.Size = new System.Drawing.Size(304, 23);
			this.lblHomeInfo.TabIndex = 4;
			this.lblHomeInfo.Text = "You can change which page to use as your HomePage";
			this.lblHomeInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// UrlViewerPreferences
			// 
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.groupBox1});
			this.Image = ((System.Drawing.Bitmap)(resources.GetObject("$this.Image")));
			this.Name = "UrlViewerPreferences";
			this.Size = new System.Drawing.Size(456, 336);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		//load the user's home page from the database, or the default one.
		private string loadHomePage()
		{
			string homePage = DEFAULT_HOME_PAGE;
           
			AppSettingsReader appSettings = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)appSettings.GetValue("dbConn",typeof(string)));
			try
			{
				string query = "SELECT HomePage FROM UserHomePages WHERE(UserID = @userid)";
				SqlCommand cmd = new SqlCommand(query, conn);				
				cmd.Parameters.Add("@userid", UserInfo.getCurrentUser().ID);
				conn.Open();

				SqlDataReader dataReader = cmd.ExecuteReader();
				while (dataReader.Read()) 
				{					
					// NULL rows are skipped; if several rows match, the last non-null value read
					// wins.
					if(dataReader["HomePage"] == DBNull.Value) 
						continue;

					homePage = dataReader["HomePage"].ToString();
				}

				//close connection
				conn.Close();
				conn.Dispose();
			}
			catch(SqlException sqle)
			{	
				// The error is only traced, so the page falls back to the default or to a value
				// read before the failure.
				System.Diagnostics.Trace.WriteLine(sqle.ToString() );                
			}
			finally
			{
				conn.Dispose();
			}
			return homePage;
		}

		//save the home page to the database.
		public override void OkButton_Pressed()
		{            
			AppSettingsReader appSettings = new AppSettingsReader();
			SqlConnection conn = new SqlConnection((string)appSettings.GetValue("dbConn",typeof(string)));
			try 
			{
				string query = "UPDATE UserHomePages SET HomePage = @homepage WHERE(UserID = @userid)";
				SqlCommand cmd = new SqlCommand(query, conn);				
				cmd.Parameters.Add("@userid", UserInfo.getCurrentUser().ID);
				cmd.Parameters.Add("@homepage", tbxHomePage.Text);
				conn.Open();

				// The UPDATE changes nothing when the user has no UserHomePages row, so nothing is
				// saved and no message is shown.
				cmd.ExecuteNonQuery();
				conn.Close();
			}
			catch(SqlException sqle)
			{	
				System.Diagnostics.Trace.WriteLine(sqle.ToString() );                
				MessageBox.Show(this, "Could not save the home page", "Failed operation", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Dispose();
			}
		}
	}
}
