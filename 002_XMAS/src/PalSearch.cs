using System;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// Search window (File > Search, which is hidden). FileUtility.ViewSearch shows it as an MDI
	/// child; it has no search of its own yet.
	/// </summary>
	public class PalSearch : System.Windows.Forms.Form
	{
		public PalSearch()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// PalSearch
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.WhiteSmoke;
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.Name = "PalSearch";
			this.Text = "Search";
		}
		#endregion
	}
}
