/*
 * Lets the user drag a crop rectangle over the image editor's canvas and apply it by adding a
 * CropImageAction to the editor. Mouse down starts a selection in canvas coordinates, mouse move
 * tracks the opposite corner, and mouse up fixes the rectangle and starts a 100 ms timer that
 * makes the border's dashes appear to march. crop() acts only once a rectangle with positive width
 * and height exists, which CanCrop reports. crop and reset clear the selection state and stop the
 * timer.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Timers;

namespace XMAS.Images
{
    /// <summary>
    /// Summary description for CropImageUIHandler.
    /// </summary>
    public class CropImageUIHandler : ImageEditorUIHandler
    {
        #region Fields

        /// <summary>
        /// True while the button is held and a selection is being dragged.
        /// </summary>
        private bool bSel = false;
        /// <summary>
        /// True once a rectangle with positive width and height has been fixed on mouse up.
        /// </summary>
        private bool bRect = false;
        private System.Drawing.Point start;
        private System.Drawing.Point end;
        private Rectangle rect;
        private System.Timers.Timer timer;
        /// <summary>
        /// Alternates between 0 and 2 on each tick; with the 2-on, 2-off dash pattern this shifts
        /// the border by one dash.
        /// </summary>
        private float offset = 0.0f;

        #endregion Fields

        #region Ctors

        public CropImageUIHandler(ImageEditor editor)
            : base(editor)
        {
            editor.Cursor = Cursors.Cross;
            bSel = false;
            // The timer starts disabled, and only a mouse up turns it on.
            timer = new System.Timers.Timer(100);
            timer.SynchronizingObject = editor;
            timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_elapsed);
        }

        #endregion Ctors

        #region Properties

        #endregion Properties

        #region Methods

        /// <summary>
        /// The timer raises Elapsed on the editor's thread, which owns the control it invalidates.
        /// </summary>
        private void timer_elapsed(object sender, ElapsedEventArgs args)
        {
            if (offset == 0.0f)
                offset = 2.0f;
            else
                offset = 0.0f;
            editor.Invalidate();
        }

        public override void Render(Graphics g)
        {
            editor.RenderDefault(g);

            if (bSel)
            {
                // The union of two empty rectangles spans both corners whatever the drag
                // direction. For example, start (50,40) and end (10,90) give X=10, Y=40, Width 40,
                // Height 50.
                Rectangle r = Rectangle.Union(new Rectangle(start, Size.Empty), new Rectangle(end, Size.Empty));
                Pen p = new Pen(Color.Black, 2);
                p.DashStyle = DashStyle.Dash;
                p.DashCap = DashCap.Round;
                g.DrawRectangle(p, r);
                p.Dispose();
            }

            if (bRect)
            {
                Pen p = new Pen(Color.Black, 2.0F);
                p.DashStyle = DashStyle.Dash;
                p.DashPattern = new float[] { 2.0F, 2.0F };
                p.DashCap = DashCap.Round;
                p.DashOffset = offset;
                g.DrawRectangle(p, rect);
                p.Dispose();
            }
        }

        protected override void Editor_MouseUp(object sender, MouseEventArgs args)
        {
            if (bSel)
            {
                end = editor.toCanvasCoordinate(new Point(args.X, args.Y));
                rect = Rectangle.Union(new Rectangle(start, Size.Empty), new Rectangle(end, Size.Empty));
                start = end = Point.Empty;
                bSel = false;
                // A click without dragging gives zero width or height, so nothing can be cropped.
                bRect = rect.Width > 0 && rect.Height > 0;
                timer.Enabled = true;
                editor.Invalidate();
                editor.update();
            }
        }

        protected override void Editor_MouseMove(object sender, MouseEventArgs args)
        {
            if (bSel)
            {
                end = editor.toCanvasCoordinate(new Point(args.X, args.Y));
                editor.Invalidate();
            }
        }

        public void crop()
        {
            if (bRect)
            {
                // rect is in canvas coordinates because both corners were converted with
                // toCanvasCoordinate.
                CropImageAction cia = new CropImageAction(rect);
                editor.AddAction(cia);
                bSel = false;
                bRect = false;
                timer.Enabled = false;
                editor.Invalidate(true);
                editor.update();
            }
        }

        public bool CanCrop()
        {
            return bRect;
        }

        protected override void Editor_Zoomed(object sender, EventArgs args) { }

        protected override void Editor_MouseDown(object sender, MouseEventArgs args)
        {
            // Both corners start at the press point, so the first render draws a zero-size box.
            end = start = editor.toCanvasCoordinate(new Point(args.X, args.Y));
            bSel = true;
            bRect = false;
            // Stops the marching border of any earlier rectangle, which is discarded by setting
            // bRect to false.
            timer.Enabled = false;
            editor.Invalidate();
        }

        public override void reset()
        {
            base.reset();
            bSel = false;
            bRect = false;
            timer.Enabled = false;
            start = end = Point.Empty;
            editor.Invalidate();
        }

        /// <summary>
        /// The border animation stops with the handler.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            timer.Dispose();
        }

        #endregion Methods
    }
}
