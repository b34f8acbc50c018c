/*
 * Declares the image viewer's interaction modes, with Selection set to zero, and the delegate for
 * zoom events.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace XMAS.Images
{
    public enum Mode
    {
        Selection = 0,
        Annotate,
        None,
        DrawRectangle
    }

    public delegate void ZoomEventHandler(object sender, System.EventArgs args);
}
