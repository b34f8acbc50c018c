/*
 * Declares the delegate signature for activate events: a sender plus EventArgs.
 */
using System;

namespace XMAS
{
    public delegate void ActivateEventHandler(object sender, System.EventArgs e);

}
