using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace XMAS
{
    public class AppPreferences : PreferencesDialog
    {
        /// <summary>
        /// Designer variable used to keep track of non-visual components.
        /// </summary>
        private System.ComponentModel.Container components = null;
        
        public AppPreferences()
        {
            InitializeComponent();
            // Pages are added in this order, with startup first.
            AddPreferencePage(new StartupPreferences());
            AddPreferencePage(new UrlViewerPreferences());
            // Index 0 must already exist, since ListBox throws ArgumentOutOfRangeException for an
            // index past its items. This line therefore stays after the pages are added.
            this.listBox1.SelectedIndex = 0;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                // components is disposed only on the disposing path, where managed objects may
                // still be touched.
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
            this.SuspendLayout();
            // 
            // AppPreferences
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(594, 448);
            this.Name = "AppPreferences";
            this.Text = "AppPreferences";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
