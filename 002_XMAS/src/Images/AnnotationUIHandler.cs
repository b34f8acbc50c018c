using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Timers;
using System.Windows.Forms;

namespace XMAS.Images
{
    /// <summary>
    /// this class handles the annotation tasks
    /// </summary>
    public class AnnotationUIHandler : ImageEditorUIHandler
    {
        #region fields
        /// <summary>
        /// the annotation active?
        /// </summary>
        private bool bActive;

        /// <summary>
        /// the text of the annotation
        /// </summary>
        private string strText = "";

        /// <summary>
        /// the insert point
        /// </summary>
        private int iInsert;

        /// <summary>
        /// selection active?
        /// </summary>
        private bool bSel;

        /// <summary>
        /// the offset for border animation
        /// </summary>
        private float offset = 0;

        /// <summary>
        /// the start position of the selection
        /// </summary>
        private Point start;

        /// <summary>
        /// the end position of the selection
        /// </summary>
        private Point end;

        /// <summary>
        /// the annotation's rectangle
        /// </summary>
        private Rectangle rect;

        /// <summary>
        /// the timer for border animation
        /// </summary>
        private System.Timers.Timer timer;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="editor">the editor that has to be connected with</param>
        public AnnotationUIHandler(ImageEditor editor)
            : base(editor)
        {
            bActive = false;
            editor.Cursor = Cursors.Cross;
            bSel = false;
            // The timer starts disabled and is enabled only once a rectangle is committed in
            // Editor_MouseUp. Elapsed is raised every 100 ms on the editor's thread, which owns
            // the control it invalidates.
            timer = new System.Timers.Timer(100);
            timer.SynchronizingObject = editor;
            timer.Elapsed += new ElapsedEventHandler(timer_elapsed);
        }

        /// <summary>
        /// event handler for the timer
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        private void timer_elapsed(Object sender, ElapsedEventArgs args)
        {
            // The dash pattern in Render is 2 on, 2 off. Toggling the offset between 0 and 2 swaps
            // dashes and gaps on each tick, so the border appears to march.
            if (offset == 0)
                offset = 2;
            else
                offset = 0;
            editor.Invalidate();
        }

        /// <summary>
        /// the text entry has been ended,
        /// make text permanent
        /// </summary>
        private void TextEntered()
        {
            // The action is built from rect and strText before they are reset below. bActive is
            // cleared first so Render stops drawing the uncommitted text.
            bActive = false;
            Caret.DestroyCaret();
            AnnotateImageAction annotation = new AnnotateImageAction(editor.Font, editor.ForeColor, rect, strText);
            editor.AddAction(annotation);
            rect = Rectangle.Empty;
            strText = "";
            iInsert = 0;
        }

        /// <summary>
        /// determines if the current annotation is filled completely
        /// </summary>
        /// <returns>true if the annotation is filled completely, otherwise false</returns>
        public bool isRectFilled()
        {
            // avoid text appending if annotation is filled
            Graphics g = editor.CreateGraphics();
            Rectangle r = this.rect;

            int cp;
            int ln;

            string strPaintedText = strText;
            // In this overload the first out argument receives the characters fitted and the
            // second the lines filled, so cp counts the characters that fit in rect.
            SizeF sizef = g.MeasureString(strPaintedText, editor.Font, r.Size, StringFormat.GenericTypographic, out cp, out ln);
            g.Dispose();

            // Returns true when some characters do not fit. Empty text always fits, so the result
            // is false. The test looks at the text before a new character is added.
            return (cp != strPaintedText.Length);
        }

        /// <summary>
        /// positions the caret according to the current insert point
        /// </summary>
        private void PositionCaret()
        {
            if (bActive)
            {
                // iInsert must stay between 0 and strText.Length. Every change to it in this class
                // keeps it inside that range.
                string strSub = strText.Substring(0, iInsert);
                if (strSub.Length == 0)
                    Caret.SetCaretPos(editor.toWorldCoordinate(rect.X), editor.toWorldCoordinate(rect.Y));
                else
                {
                    Graphics g = editor.CreateGraphics();
                    StringFormat format = StringFormat.GenericTypographic;
                    // Trailing spaces must be measured, or a caret placed after a space would sit
                    // to the left of it.
                    format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                    int iFontHeight = editor.Font.Height;
                    Rectangle r = this.rect;
                    // The layout area is one line high, so each MeasureString in the loop fits at
                    // most one line.
                    Size S = new Size(r.Width, iFontHeight);
                    // find out the right x,y values of the string
                    bool bFinished = false;
                    int cp;
                    int ln;
                    int iStart = 0; // the start offset
                    SizeF sizef = SizeF.Empty;
                    while (!bFinished)
                    {
                        // Each pass skips the characters that fit on one line. The loop
                        // ends when the rest fits, which leaves sizef as the width of the last
                        // line. Example: 23 characters at 10 per line fit 10, 10, then 3, and
                        // sizef measures those 3.
                        sizef = g.MeasureString(strSub.Substring(iStart), editor.Font, S, format, out cp, out ln);
                        if (cp == strSub.Substring(iStart).Length)
                            bFinished = true;
                        iStart += cp;
                    }
                    // with using the final iStart, we can determine right y values
                    SizeF size = g.MeasureString(strSub, editor.Font, r.Size, format, out cp, out ln);
                    g.Dispose();
                    // if annotation is filled up, nothing will ever be placed
                    // so the are is filled up nice
                    if (cp < strSub.Length)
                        return;
                    // okay, go on...
                    Point pt = new Point(r.X + (int)sizef.Width, r.Y + (int)size.Height - iFontHeight);
                    // x is the width of the last line and y is the top of the last line, which is
                    // the full text height minus one font height. rect is in canvas space, so the
                    // point is converted for the caret.
                    pt = editor.toWorldCoordinate(pt);
                    Caret.SetCaretPos(pt.X, pt.Y);
                }
            }
        }

        /// <summary>
        /// renders this edit mode
        /// </summary>
        /// <param name="g">the graphics object to be used</param>
        public override void Render(Graphics g)
        {
            // Default rendering comes first so the selection band and the annotation draw on top
            // of the image.
            editor.RenderDefault(g);
            if (bSel)
            {
                // The union of two empty rectangles normalizes a drag in any direction. Example:
                // start (50,40) and end (10,20) give X 10, Y 20, width 40, height 20.
                Rectangle r = Rectangle.Union(new Rectangle(start, Size.Empty), new Rectangle(end, Size.Empty));
                Pen p = new Pen(Color.Black, 2);
                p.DashStyle = DashStyle.Dash;
                p.DashCap = DashCap.Round;
                g.DrawRectangle(p, r);
                p.Dispose();
            }
            if (bActive)
            {
                Pen p = new Pen(Color.Black, 2);
                p.DashStyle = DashStyle.Dash;
                p.DashPattern = new float[] { 2, 2 };
                p.DashCap = DashCap.Round;
                p.DashOffset = offset;
                g.DrawRectangle(p, rect);
                p.Dispose();
                // This uses the same GenericTypographic format as isRectFilled, so the drawn
                // wrapping matches the fullness test.
                SolidBrush brush = new SolidBrush(editor.ForeColor);
                g.DrawString(strText, editor.Font,
                    brush, rect, StringFormat.GenericTypographic);
                brush.Dispose();
            }
        }

        #region event handlers
        /// <summary>
        /// event handler for key down
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected override void Editor_KeyDown(object sender, KeyEventArgs e)
        {
            // we can not respond to these events with Win32.EM_XXXX, because
            // the appropriate flag is not set to request an WM_KEYDOWN event
            switch (e.KeyData)
            {
                // Home and End jump to the start and end of the whole text, not of the current
                // line.
                case Keys.Home:
                    iInsert = 0;
                    break;
                case Keys.End:
                    iInsert = strText.Length;
                    break;
                default:
                    return;
            }
            PositionCaret();
        }

        /// <summary>
        /// event handler, if a key has been pressed
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected override void Editor_KeyPressed(object sender, KeyPressEventArgs e)
        {
            if (bActive)
            {
                // The caret is hidden while the text changes and shown again after the repaint.
                // Enter returns before ShowCaret because TextEntered has already destroyed the
                // caret.
                Caret.HideCaret(editor.Handle);
                switch (e.KeyChar)
                {
                    case (char)Keys.Back:
                        if (iInsert > 0)
                        {
                            strText = strText.Substring(0, iInsert - 1) + strText.Substring(iInsert);
                            iInsert--;
                        }
                        break;
                    // Both line feed and carriage return commit the annotation; (char)Keys.Enter
                    // is the carriage return.
                    case '\n':
                    case (char)Keys.Enter:
                        TextEntered();
                        return;
                    default:
                        // Once the text no longer fits, further characters are dropped.
                        if (!isRectFilled())
                        {
                            if (iInsert == strText.Length)
                                strText = strText + e.KeyChar;
                            else
                                strText = strText.Substring(0, iInsert) + e.KeyChar + strText.Substring(iInsert);
                            iInsert++;
                        }
                        break;
                }
                PositionCaret();
                editor.Invalidate();
                Caret.ShowCaret(editor.Handle);
            }
        }

        /// <summary>
        /// event handler, if the left mouse button is pressed
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected override void Editor_MouseDown(object sender, MouseEventArgs args)
        {
            // Clicks are ignored while an annotation is active. A new rectangle can start only
            // after Enter commits the current one.
            if (!bActive)
            {
                end = start = editor.toCanvasCoordinate(new Point(args.X, args.Y));
                bSel = true;

                bActive = false;
                Caret.DestroyCaret();
                timer.Enabled = false;
                editor.Invalidate();
            }
        }

        /// <summary>
        /// event handler, if the mouse cursor is moved
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected override void Editor_MouseMove(object sender, MouseEventArgs args)
        {
            if (bSel)
            {
                end = editor.toCanvasCoordinate(new Point(args.X, args.Y));
                editor.Invalidate();
            }
        }

        /// <summary>
        /// the event handler, if the left mouse button is released
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected override void Editor_MouseUp(object sender, MouseEventArgs args)
        {
            if (bSel)
            {
                end = editor.toCanvasCoordinate(new Point(args.X, args.Y));
                rect = Rectangle.Union(new Rectangle(start, Size.Empty), new Rectangle(end, Size.Empty));
                start = end = Point.Empty;
                bSel = false;
                bActive = true;
                // The caret is the font height scaled by toWorldCoordinate and 2 pixels wide. It
                // is solid because no bitmap is given. It must be created before it is positioned
                // and shown.
                Caret.CreateCaret(editor.Handle, IntPtr.Zero, 2, editor.toWorldCoordinate(editor.Font.Height));
                Caret.SetCaretPos(editor.toWorldCoordinate(rect.X), editor.toWorldCoordinate(rect.Y));
                strText = "";
                iInsert = 0;
                Caret.ShowCaret(editor.Handle);
                timer.Enabled = true;
                editor.Invalidate();
                editor.update();
            }
        }

        /// <summary>
        /// event handler, if the key is released
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected override void Editor_KeyUp(Object sender, KeyEventArgs e)
        {
            switch (e.KeyData)
            {
                // Left and Right act on key release, so holding the key down moves the caret one
                // step.
                case Keys.Left:
                    if (iInsert > 0)
                        iInsert--;
                    this.PositionCaret();
                    break;
                case Keys.Right:
                    if (iInsert < strText.Length)
                        iInsert++;
                    this.PositionCaret();
                    break;
                case Keys.Delete:
                    if (iInsert < strText.Length)
                    {
                        // Delete is done as a step right followed by Backspace. Example: "abc"
                        // with iInsert 1 goes to iInsert 2, then Backspace removes 'b', leaving
                        // "ac" and iInsert 1.
                        iInsert++;
                        this.Editor_KeyPressed(this, new KeyPressEventArgs((char)Keys.Back));
                    }
                    break;
                case Keys.Up:
                    break;
            }
        }

        /// <summary>
        /// event handler, if the editor gets focus
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected override void Editor_GotFocus(Object sender, EventArgs args)
        {
            if (bActive)
            {
                // The caret belongs to one window at a time. It is destroyed on focus loss and
                // created again here.
                Caret.CreateCaret(editor.Handle, IntPtr.Zero, 2, editor.toWorldCoordinate(editor.Font.Height));
                this.PositionCaret();
                Caret.ShowCaret(editor.Handle);
            }
        }

        /// <summary>
        /// event handler, if the editor lost focus
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected override void Editor_LostFocus(Object sender, EventArgs args)
        {
            if (bActive)
            {
                Caret.HideCaret(editor.Handle);
                Caret.DestroyCaret();
            }
        }
        #endregion

        /// <summary>
        /// disposes the annotation handler
        /// </summary>
        public override void Dispose()
        {
            // Base Dispose first unsubscribes the editor events, so no handler runs while the
            // state is cleared. The border animation stops with the handler.
            base.Dispose();
            timer.Dispose();
            bActive = false;
            Caret.DestroyCaret();
            rect = Rectangle.Empty;
            strText = "";
            iInsert = 0;
        }
    }
}
