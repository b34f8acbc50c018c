/*
 * Holds the application's shared colors and fonts as public static fields, so any code can read or
 * reassign them at run time. The read-only properties return those same fields, and btnStyle
 * copies the current button values onto a given Button. Values are read at the moment they are
 * used, so changing a field affects only controls that are styled or painted afterwards.
 */
using System.Drawing;
using System.Windows.Forms;

namespace XMAS
{
    public class XMASColorScheme
    {

        public static System.Drawing.Color DesktopBackgroundColor = System.Drawing.Color.Gray; 
        public static System.Drawing.Color MDIWindowBackgroundColor = System.Drawing.Color.WhiteSmoke;

        public static System.Drawing.Color LabelColor = System.Drawing.Color.WhiteSmoke;
        

        public static System.Drawing.Color ButtonBackground = System.Drawing.Color.LightGray;
        public static System.Drawing.Color ButtonForeground = System.Drawing.Color.Black;


        public static System.Drawing.Color LabelForeground = System.Drawing.Color.Black;

        public static System.Drawing.Color TimeStampBoxBack = System.Drawing.Color.Black;
        public static System.Drawing.Color TimeStampBoxFore = System.Drawing.Color.Lime;

        /// <summary>
        /// InfoFont is sized in points while lblFont below is sized in pixels, so its 16f cannot be
        /// compared directly with the 8f here.
        /// </summary>
        public static System.Drawing.Font InfoFont = new System.Drawing.Font("Verdana", 8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        public static System.Drawing.Color InfoBackColor = System.Drawing.Color.Gainsboro;
        public static System.Drawing.Color InfoForeColor = System.Drawing.Color.Black;

        public static System.Drawing.Font btnFont = new System.Drawing.Font("Times New Roman", 12f, System.Drawing.FontStyle.Bold);
        public static System.Drawing.Font lblFont = new System.Drawing.Font("Verdana", 16f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));


        /// <summary>
        /// These properties read the field on each call, so reassigning ButtonBackground changes
        /// what btnBack returns from then on.
        /// </summary>
        public static System.Drawing.Color btnBack
        {
            get
            {
                return ButtonBackground;
            }
        }

        public static System.Drawing.Color btnFore
        {
            get
            {
                return ButtonForeground;
            }
        }

        public static System.Drawing.Color Desktop
        {
            get
            {
                return DesktopBackgroundColor;
            }
        }

        public static System.Drawing.Color MDIWindow
        {
            get
            {
                return MDIWindowBackgroundColor;
            }
        }

        public static System.Drawing.Color Label
        {
            get
            {
                return LabelColor;
            }
        }

        /// <summary>
        /// Sets only the back color, fore color, font and flat style, and leaves size and text
        /// unchanged. Every button styled here receives the same btnFont instance.
        /// </summary>
        public static void btnStyle(Button btn)
        {
            btn.BackColor = ButtonBackground;
            btn.ForeColor = ButtonForeground;
            btn.Font = btnFont;
            btn.FlatStyle = FlatStyle.Flat;
        }
    }
}
