/*
 * Handles mouse input for drawing a rectangle in an ImageEditor. Pressing the button records the
 * start point in canvas coordinates, moving updates the end point and repaints, and Render draws a
 * dashed preview on top of the editor's default rendering. Releasing the button adds a
 * DrawRectangleImageAction with the editor's ForeColor, width 5, a solid line and round caps, then
 * clears the drag state.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace XMAS.Images
{
    public class DrawRectangleUIHandler:ImageEditorUIHandler
    {
        private Point start;
        private Point end;
        /// <summary>
        /// This is true from mouse down until mouse up. It controls both the preview and the
        /// tracking of mouse movement.
        /// </summary>
        private bool bSel;

        public DrawRectangleUIHandler(ImageEditor editor):base(editor)
        {
            // The cross cursor is set when the handler is created.
            editor.Cursor = Cursors.Cross;
            bSel = false;
        }

        public override void Render(Graphics g)
        {
            editor.RenderDefault(g);

            if(bSel)
            {

                // The union of two zero-size rectangles gives a rectangle that spans both points,
                // whichever way the user drags. For example, start (50,40) and end (10,20) give X
                // 10, Y 20, width 40 and height 20.
                Rectangle rect = Rectangle.Union(new Rectangle(start,Size.Empty),
                    new Rectangle(end, Size.Empty));

                Pen p = new Pen(Color.Black, 1.0f);
                p.DashStyle = DashStyle.Dash;
                p.DashCap = DashCap.Round;

                g.DrawRectangle(p,rect);
                p.Dispose();

            }
        }

        protected override void Editor_MouseUp(object sender, System.Windows.Forms.MouseEventArgs args)
        {
            end = editor.toCanvasCoordinate(new Point(args.X, args.Y));

            // The final rectangle is built the same way as the preview, so the added action
            // matches the outline the user last saw.
            Rectangle rect = Rectangle.Union(new Rectangle(start,Size.Empty),
                new Rectangle(end, Size.Empty));

            DrawRectangleImageAction act = new DrawRectangleImageAction(
                editor.ForeColor, rect, 5, 
                DashStyle.Solid, DashCap.Round);

            editor.AddAction(act);

            // Resetting the points and the flag stops the next Render from drawing a stale
            // preview.
            start = end = Point.Empty;
            bSel = false;

            editor.Invalidate();
        }


        protected override void Editor_MouseMove(object sender, System.Windows.Forms.MouseEventArgs args)
        {
            if(bSel)
            {
                end = editor.toCanvasCoordinate(new Point(args.X, args.Y));
                editor.Invalidate();
            }

        }

        protected override void Editor_Zoomed(object sender, EventArgs args)
        {
           
        }

        protected override void Editor_MouseDown(object sender, System.Windows.Forms.MouseEventArgs args)
        {
            // Both points start at the press, so the preview has zero size until the mouse moves.
            end = start = editor.toCanvasCoordinate(new Point(args.X, args.Y));
            bSel = true;
            editor.Invalidate();
        }
    }
}
