using System;
using System.Drawing;
using System.Windows.Forms;

namespace XMAS.Images
{
	/// <summary>
	/// The editor's Mode.None handler: it shows the edited image and takes no mouse or key input.
	/// The editor builds it before its SubEditor exists, so the constructor must not read the
	/// image.
	/// </summary>
	public class DefaultUIHandler : ImageEditorUIHandler
	{
		public DefaultUIHandler(ImageEditor editor) : base(editor)
		{
			// The other modes set a cross; this one gives the plain pointer back.
			editor.Cursor = Cursors.Default;
		}

		public override void Render(Graphics g)
		{
			editor.RenderDefault(g);
		}

		/// <summary>
		/// Turns the edited image a quarter turn clockwise. The editor resizes itself afterwards.
		/// </summary>
		public void rotate()
		{
			editor.AddAction(new RotateImageAction(RotateFlipType.Rotate90FlipNone));
		}
	}
}
