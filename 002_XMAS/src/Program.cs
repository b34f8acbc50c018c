using System;
using System.Windows.Forms;

namespace XMAS
{
    /// <summary>
    /// application's entry point
    /// </summary>
    public class XmasApplication
    {
        /// <summary>
        /// asks the user for login
        /// and shows than initial form
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Application.Run starts only on OK. Any other dialog result ends Main, and the
            // process exits without showing the desktop.
            LoginForm loginForm = new LoginForm();
            if (loginForm.ShowDialog() == DialogResult.OK)
                Application.Run(new StyledDesktop());
        }        
    }
}
