/*
 * Describes one editing step that draws a rectangle outline on a copy of an image, and can write
 * itself out as XML. The constructor fixes the color, the rectangle, the pen width, the dash style
 * and the dash cap. PerformAction applies them to a new Bitmap, and writeDescription writes the
 * same values under an Action element whose cmd attribute is the shared command name.
 * ActionCommand exposes that name without needing an instance.
 */
using System;
using System.Xml;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace XMAS.Images
{
    public class DrawRectangleImageAction : ISelectableViewerAction, IImageViewerAction
    {
        public DrawRectangleImageAction(Color col, Rectangle r, float lineWidth, DashStyle dStyle, DashCap dCap)
        {
            color = col;
            rect = r;
            this.lineWidth = lineWidth;
            this.dStyle = dStyle;
            this.dCap = dCap;
        }

        public Rectangle Rect
        {
            get { return rect; }
        }

        #region ISelectableViewerAction Members

        public Image PerformAction(Image image)
        {
            // Drawing on a copy leaves the caller's image unchanged. The caller owns the returned
            // bitmap.
            Image img = new Bitmap(image);

            Graphics g = Graphics.FromImage(img);

            Pen p = new Pen(color, lineWidth);

            p.DashCap = dCap;
            p.DashStyle = dStyle;

            // The pen's stroke is centered on the rectangle's edge, so a width of 5 reaches about
            // 2.5 pixels inside and outside the edge.
            g.DrawRectangle(p, rect);

            p.Dispose();
            g.Dispose();
            
            return img;
        }

        public void writeDescription(XmlTextWriter writer)
        {
            writer.WriteStartElement("Action");
                writer.WriteAttributeString("cmd", cmd);
                writer.WriteStartElement("rect");
                    writer.WriteAttributeString("x", rect.X.ToString());
                    writer.WriteAttributeString("y", rect.Y.ToString());
                    writer.WriteAttributeString("width", rect.Width.ToString());
                    writer.WriteAttributeString("height", rect.Height.ToString());
                writer.WriteEndElement();
                // The color is written as one signed ARGB integer, so opaque red becomes -65536.
                // The line width is formatted with the current culture, and the dash values are
                // written as their enum names, such as Round.
                writer.WriteElementString("color", color.ToArgb().ToString());
                writer.WriteElementString("lineWidth", lineWidth.ToString());
                writer.WriteElementString("dashCap", dCap.ToString());
                writer.WriteElementString("dashStyle", dStyle.ToString());
            writer.WriteEndElement();
        }


        public static string ActionCommand
        {
            get { return cmd; }
        }


        #endregion		

        #region fields

        /// <summary>
        /// Every instance shares this name, and it is written as the cmd attribute of each Action
        /// element.
        /// </summary>
        private static readonly string cmd = "DrawRectangle";
        private Color color;
        private Rectangle rect;

        private float		lineWidth;
        private DashStyle	dStyle;
        private DashCap		dCap;


        #endregion

    }
}
