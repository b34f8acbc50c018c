using System.Drawing;
using System.Xml;

namespace XMAS.Images
{
    /// <summary>
    /// All possible image transformations should at the end
    /// of the day, return an action. The action should be execute
    /// to save memory and to make it possible to track histories
    /// of image viewer actions
    /// </summary>
    public interface IImageViewerAction
    {
        /// <summary>
        /// Returns the resulting image, so callers use the return value.
        /// </summary>
        System.Drawing.Image PerformAction(System.Drawing.Image image);

        /// <summary>
        /// Writes this action to XML, so a history of actions can be recorded.
        /// </summary>
        void writeDescription(XmlTextWriter writer);
    }

    public interface ISelectableViewerAction : IImageViewerAction
    {
        /// <summary>
        /// The area of the image this action works on.
        /// </summary>
        Rectangle Rect
        {
            get;
        }
    }
}
