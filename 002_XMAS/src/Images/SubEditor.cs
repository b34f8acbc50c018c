using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;

namespace XMAS.Images {
    /// <summary>
    /// Holds the original image, a working copy and the list of actions applied to it. The working
    /// copy is always the original with each buffered action replayed in order.
    /// </summary>
    public class SubEditor : IEnumerable {
        private Image im;
        private Image editedIm;
        private ActionBuffer buffer;

        public SubEditor() {
            buffer = new ActionBuffer();
        }

        public Image Image {
            get {
                return im;
            }
            set {
                // The old pair is disposed only when both images exist, the original only when it
                // is not the one set again. Setting an image also clears the action list, because
                // old actions belong to the old image.
                if (im != null && editedIm != null) {
                    if (im != value)
                        im.Dispose();
                    editedIm.Dispose();
                }
                im = value;
                if (im != null)
                    editedIm = new Bitmap(im);
                else
                    editedIm = null;
                buffer.Clear();
            }
        }

        public Image EditedImage {
            get {
                return editedIm;
            }
        }

        public void AddAction(IImageViewerAction action) {
            if (im == null || action == null)
                return;
            // Each action returns a new image. The old working copy is disposed only after the
            // action has read it.
            Image after = action.PerformAction(editedIm);
            editedIm.Dispose();
            editedIm = after;
            buffer.Add(action);
            Trace.WriteLine(buffer.GetDescription());
        }

        /// <summary>
        /// Each action is applied and copied into this editor's own list. Nothing happens when no
        /// image is set.
        /// </summary>
        public void AddAllActions(ActionBuffer buffer) {
            foreach (IImageViewerAction action in buffer)
                AddAction(action);
        }

        public void RemoveAction(IImageViewerAction action) {
            buffer.Remove(action);
            // Rebuilding from the original is what makes the removal visible.
            Refresh();
        }

        /// <summary>
        /// Discards all editing done so far.
        /// </summary>
        public void Revert() {
            buffer.Clear();
            Refresh();
        }

        /// <summary>
        /// Returns the last action that was done in the image that includes the a specific
        /// point.
        /// 
        /// This may be used to get a selected square when the user clicks on an image.
        /// </summary>
        /// <param name="x">X coord of the point</param>
        /// <param name="y">Y coord of the point</param>
        /// <returns>The last action that included that point, if any</returns>
        public ISelectableViewerAction LastActionAtPoint(int x, int y) {
            // Walks from the newest action back, so the most recent one wins where rectangles
            // overlap.
            for (int i = buffer.Count - 1; i >= 0; i--) {
                IImageViewerAction action = buffer[i];
                if (action is ISelectableViewerAction) {
                    ISelectableViewerAction a = action as ISelectableViewerAction;
                    if (a.Rect.Contains(x, y))
                        return a;
                }
            }
            return null;
        }

        public IEnumerator GetEnumerator() {
            return buffer.GetEnumerator();
        }

        public void Refresh() {
            if (im == null)
                return;
            editedIm.Dispose();
            // Starts again from a fresh copy of the original, so removed actions leave no trace.
            editedIm = new Bitmap(im);
            foreach (IImageViewerAction action in buffer) {
                Image after = action.PerformAction(editedIm);
                editedIm.Dispose();
                editedIm = after;
            }
        }

        public string GetEditImageDescription() {
            return buffer.GetDescription();
        }

        public void SetZoom(double scale) {
            // Only stores the scale. The edited image is not redrawn here.
            buffer.Zoom = scale;
        }
    }
}
