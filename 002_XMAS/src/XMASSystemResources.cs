/*
 * Exposes one shared SaveClipForm that is created when the class is first initialized and returned
 * on every SaveClipDialog access.
 */
using System.Windows.Forms;
using onlyconnect;

namespace XMAS
{
    public class XMASSystemResources
    {
        private XMASSystemResources() { }

        static SaveClipForm saveClipForm = new SaveClipForm();

        public static SaveClipForm SaveClipDialog
        {
            get
            {
                return saveClipForm;
            }
        }

    }
    
}
