using System;
using System.Drawing;
using System.Windows.Forms;

namespace XMAS.Images
{
    /// <summary>
    /// this class handles and forwards all events specific to the editor.
    /// It's the base class for all sub classes which render the specific,
    /// e.g. drawing, annotation UI handlers.
    /// </summary>
    public abstract class ImageEditorUIHandler
    {
        #region fields
        /// <summary>
        /// the editor that is connected to
        /// </summary>
        protected ImageEditor editor;
        #endregion

        /// <summary>
        /// Each handler draws the whole editor view. AnnotationUIHandler calls editor.RenderDefault
        /// before drawing its overlay.
        /// </summary>
        public abstract void Render(Graphics g);

        /// <summary>
        /// Constructor, it will register events to handle
        /// </summary>
        /// <param name="editor">the editor that has to be connected with</param>
        public ImageEditorUIHandler(ImageEditor editor)
        {
            // Subscribing to the editor events keeps this handler reachable from the editor until
            // Dispose removes them. An instance that is never disposed keeps receiving input
            // alongside the handler that replaces it.
            this.editor = editor;
            // register events
            editor.MouseDown += new MouseEventHandler(this.Editor_MouseDown);
            editor.MouseUp += new MouseEventHandler(this.Editor_MouseUp);
            editor.MouseMove += new MouseEventHandler(this.Editor_MouseMove);
            // Zoomed is an event of the editor itself; the other eight are standard Control
            // events.
            editor.Zoomed += new ZoomEventHandler(this.Editor_Zoomed);
            editor.KeyDown += new KeyEventHandler(this.Editor_KeyDown);
            editor.KeyUp += new KeyEventHandler(this.Editor_KeyUp);
            editor.KeyPress += new KeyPressEventHandler(this.Editor_KeyPressed);
            editor.LostFocus += new EventHandler(this.Editor_LostFocus);
            editor.GotFocus += new EventHandler(this.Editor_GotFocus);
        }

        /// <summary>
        /// disposes the editor UI handler
        /// </summary>
        public virtual void Dispose()
        {
            // unregister events
            editor.MouseDown -= new MouseEventHandler(this.Editor_MouseDown);
            // Removing with a new delegate works because delegates compare equal by target and
            // method, so it matches the one added in the constructor. Removing an absent delegate
            // does nothing, so a second Dispose has no effect.
            editor.MouseUp -= new MouseEventHandler(this.Editor_MouseUp);
            editor.MouseMove -= new MouseEventHandler(this.Editor_MouseMove);
            editor.Zoomed -= new ZoomEventHandler(this.Editor_Zoomed);
            editor.KeyDown -= new KeyEventHandler(this.Editor_KeyDown);
            editor.KeyUp -= new KeyEventHandler(this.Editor_KeyUp);
            editor.KeyPress -= new KeyPressEventHandler(this.Editor_KeyPressed);
            editor.LostFocus -= new EventHandler(this.Editor_LostFocus);
            editor.GotFocus -= new EventHandler(this.Editor_GotFocus);
        }

        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void reset()
        {
        }

        #region event handlers
        /// <summary>
        /// event handler, if a key has been pressed
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected virtual void Editor_KeyPressed(Object sender, KeyPressEventArgs args)
        {
        }

        /// <summary>
        /// are we listening to Editor_KeyUp events
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected virtual void Editor_KeyUp(Object sender, KeyEventArgs args)
        {
        }

        /// <summary>
        /// event handler, if a key is pressed
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected virtual void Editor_KeyDown(Object sender, KeyEventArgs args)
        {
        }

        /// <summary>
        /// event handler, if the left mouse button is pressed
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected virtual void Editor_MouseDown(Object sender, MouseEventArgs args)
        {
        }

        /// <summary>
        /// event handler, if the left mouse button is released
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected virtual void Editor_MouseUp(Object sender, MouseEventArgs args)
        {
        }

        /// <summary>
        /// event handler, if the mouse cursor is moved
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected virtual void Editor_MouseMove(Object sender, MouseEventArgs args)
        {
        }

        /// <summary>
        /// event handler, if the zoom has changed
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected virtual void Editor_Zoomed(Object sender, EventArgs args)
        {
        }

        /// <summary>
        /// event handler, if the editor has gained the focus
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected virtual void Editor_GotFocus(Object sender, EventArgs args)
        {
        }

        /// <summary>
        /// event handler, if the editor has lost the focus
        /// </summary>
        /// <param name="sender">the sender of the event</param>
        /// <param name="args">the event args</param>
        protected virtual void Editor_LostFocus(Object sender, EventArgs args)
        {
        }
        #endregion
    }
}
