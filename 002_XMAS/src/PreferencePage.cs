using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XMAS
{
	/// <summary>
	/// preference-page for use in (or not in) preference dialog
	///
	/// designer should create subclasses of this
	/// </summary>
	public class PreferencePage : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Designer container. It stays null unless the designer adds components, so Dispose checks
		/// for null first.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Drawing.Image image = null;

		/// <summary>
		/// default constructor
		/// </summary>
		public PreferencePage()
		{
			InitializeComponent();			
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			// 
			// PreferencePage
			// 
			this.Name="PreferencePage";
			this.Size=new System.Drawing.Size(408, 320);

		}
		#endregion
		/// <summary>
		/// cleans up the mess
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
			// Base Dispose runs whether disposing is true or false, so the control's own handle
			// cleanup is never skipped.
			base.Dispose( disposing );
		}

		/// <summary>
		/// is shown in listview-display in prefs-dialog
		/// </summary>
		[System.ComponentModel.Browsable(true)]
		public System.Drawing.Image Image
		{
			set { image = value;}
			get { return image;}
		}

		/// <summary>
		/// override this if you need to do something when the
		/// OK-Button in the prefs-dialog is pressed
		/// </summary>
		public virtual void OkButton_Pressed(){}
		/// <summary>
		/// override this if you need to do something when the
		/// Cancel-Button in the prefs-dialog is pressed
		/// </summary>
		public virtual void CancelButton_Pressed(){}
	}
}
