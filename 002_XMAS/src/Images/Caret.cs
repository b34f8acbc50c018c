using System;
using System.Drawing;
using System.Windows.Forms;

namespace XMAS.Images
{
	/// <summary>
	/// The text caret of the annotation tool, in managed code. Like the system caret there is one
	/// per thread: a small black bar laid over the window given to CreateCaret, at a position in
	/// that window's client pixels, blinking while shown.
	/// </summary>
	public class Caret
	{
		private static CaretBar bar;
		private static Timer blink;

		private Caret()
		{
		}

		/// <summary>
		/// Makes a new caret of width x height for the window, replacing any earlier one. It starts
		/// hidden. hBitmap is not used: the caret is always solid.
		/// </summary>
		public static void CreateCaret(IntPtr hWnd, IntPtr hBitmap, int width, int height)
		{
			DestroyCaret();
			Control owner = Control.FromHandle(hWnd);
			if (owner == null)
				return;
			bar = new CaretBar();
			bar.Size = new Size(width, height);
			bar.Visible = false;
			owner.Controls.Add(bar);
		}

		public static void SetCaretPos(int x, int y)
		{
			if (bar != null)
				bar.Location = new Point(x, y);
		}

		public static void ShowCaret(IntPtr hWnd)
		{
			if (bar == null)
				return;
			bar.Visible = true;
			if (blink == null)
			{
				blink = new Timer();
				blink.Interval = 500;
				blink.Tick += new EventHandler(blink_Tick);
			}
			blink.Start();
		}

		public static void HideCaret(IntPtr hWnd)
		{
			if (blink != null)
				blink.Stop();
			if (bar != null)
				bar.Visible = false;
		}

		public static void DestroyCaret()
		{
			if (blink != null)
				blink.Stop();
			if (bar != null)
			{
				if (bar.Parent != null)
					bar.Parent.Controls.Remove(bar);
				bar.Dispose();
				bar = null;
			}
		}

		private static void blink_Tick(object sender, EventArgs e)
		{
			if (bar != null)
				bar.Visible = !bar.Visible;
		}

		/// <summary>
		/// The bar itself: it never takes the focus, so typing stays with the window it lies on.
		/// </summary>
		private class CaretBar : Control
		{
			public CaretBar()
			{
				SetStyle(ControlStyles.Selectable, false);
				TabStop = false;
				BackColor = Color.Black;
			}
		}
	}
}
