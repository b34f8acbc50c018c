/*
 * Declares the delegate signature for update-UI events: a sender plus EventArgs.
 */
using System;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Drawing.Drawing2D;

namespace XMAS.Images
{
    public delegate void UpdateUIEventHandler(object sender, System.EventArgs args);
}
