/*
 * Opens a freshly made PNG as an image resource in PalDisplayImage and drives its ImageEditor the
 * way a user would: named buttons are pressed or radio buttons checked, and mouse, key and paint
 * events are raised through reflection. The tests then check the edited bitmap, the control size,
 * the zoom label and the clip description, which ActionBuffer parses back to give its action
 * count, zoom and rectangles. SetUp gives each test its own PNG, its own Resources and
 * ResourcesImage rows and its own logged-in user. TearDown closes any viewer or save form still
 * open, logs out and deletes the PNG.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using XMAS.Images;

namespace XMAS.Tests
{
	/// <summary>
	/// The image viewer and editor (PalDisplayImage holding an ImageEditor) on an image resource,
	/// image clips saved through SaveClipForm and opened again, and the rules under them: the
	/// ActionBuffer description of each action, crop and rotate geometry.
	/// </summary>
	[TestFixture]
	public class ImageTests
	{
		/// <summary>
		/// Pure blue marks the single pixel at (0,0), so the tests can trace where that corner
		/// lands after a rotate or crop.
		/// </summary>
		static readonly Color Mark = Color.FromArgb(0, 0, 255);
		string png;
		Resource res;
		User user;

		/// <summary>
		/// A white 40x30 PNG with one blue pixel at (0,0), as an image resource of its own, and a
		/// user of its own logged in, whose clip list is loaded as at log-in.
		/// </summary>
		[SetUp]
		public void SetUp()
		{
			// The GUID keeps the file name, resource title and user name unique, so the lookups by
			// title and user name below find only this test's rows.
			string name = "img" + Guid.NewGuid().ToString("N");
			png = Path.Combine(TestContext.CurrentContext.TestDirectory, name + ".png");
			using (Bitmap b = new Bitmap(40, 30))
			{
				// The bitmap is cleared to white before the mark is set, so every pixel but (0,0)
				// is white; the rectangle test relies on this when it checks an untouched pixel.
				using (Graphics g = Graphics.FromImage(b))
					g.Clear(Color.White);
				b.SetPixel(0, 0, Mark);
				b.Save(png, ImageFormat.Png);
			}
			DatabaseTests.Sql("INSERT INTO Resources (Type, Title) VALUES ('image', @p0)", name);
			// The insert returns no id, so the new ResourceID is read back by the unique title.
			int rid = Convert.ToInt32(DatabaseTests.Sql("SELECT ResourceID FROM Resources WHERE Title = @p0", name));
			DatabaseTests.Sql("INSERT INTO ResourcesImage (ResourceID, url) VALUES (@p0, @p1)", rid, png);
			res = new Resource(rid);

			DatabaseTests.Sql("INSERT INTO Users (UserName, Password) VALUES (@p0, 'pw')", name);
			user = User.Verify(name, "pw");
			UserInfo.getInstance().CurrentUser = user;
			// The save test later finds its clip in this panel's clipTree, so a fresh panel is set
			// before this user's clip list is loaded.
			FileUtility.ClipPanel = new ClipPanel();
			ClipCache.GetClips(user, true);
		}

		[TearDown]
		public void TearDown()
		{
			// Application.OpenForms is copied first, because closing a form removes it from that
			// collection while the loop is still walking it.
			foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
				if (f is PalDisplayImage || f is SaveClipForm)
					f.Close();
			UserInfo.getInstance().CurrentUser = null;
			File.Delete(png);
		}

		/// <summary>
		/// LoadData runs before Show, so the form opens already holding the resource.
		/// </summary>
		static PalDisplayImage Open(Resource r)
		{
			PalDisplayImage f = new PalDisplayImage();
			f.LoadData(r);
			f.Show();
			return f;
		}

		/// <summary>
		/// Every descendant is searched and the first match is returned; a name that matches
		/// nothing throws IndexOutOfRangeException.
		/// </summary>
		static Control Find(Control parent, string name)
		{
			return parent.Controls.Find(name, true)[0];
		}

		static ImageEditor Editor(Form f)
		{
			return (ImageEditor)Find(f, "imageEditor");
		}

		/// <summary>
		/// Tools are radio buttons and get checked; anything else is cast to Button and clicked, so
		/// a control of another type throws InvalidCastException.
		/// </summary>
		static void Press(Form f, string button)
		{
			Control c = Find(f, button);
			if (c is RadioButton)
				((RadioButton)c).Checked = true;
			else
				((Button)c).PerformClick();
		}

		/// <summary>
		/// The On* handlers are protected members of Control, so each one is found by name and by
		/// the exact argument type; a name with no such overload gives null and fails at Invoke.
		/// </summary>
		static void Raise(Control c, string on, EventArgs e)
		{
			typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] {e.GetType()}, null).Invoke(c, new object[] {e});
		}

		/// <summary>
		/// Only one move is sent between down and up, so the editor sees just the two end points,
		/// given in control pixels, which differ from image pixels once zoomed.
		/// </summary>
		static void Drag(Control c, int x0, int y0, int x1, int y1)
		{
			Raise(c, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x0, y0, 0));
			Raise(c, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, x1, y1, 0));
			Raise(c, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, x1, y1, 0));
		}

		/// <summary>
		/// Each character is sent as its own KeyPress; "\r" acts as Enter and "\b" as Backspace.
		/// </summary>
		static void TypeKeys(Control c, string text)
		{
			foreach (char ch in text)
				Raise(c, "OnKeyPress", new KeyPressEventArgs(ch));
		}

		/// <summary>
		/// The pixel is read from the edited bitmap, not from the control's display.
		/// </summary>
		static Color Pixel(ImageEditor e, int x, int y)
		{
			return ((Bitmap)e.EditedImage).GetPixel(x, y);
		}

		[Test]
		public void OpeningAnImageResourceShowsItsImage()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);

			Assert.AreEqual(res.Title, f.Text);
			Assert.AreEqual(new Size(40, 30), e.EditedImage.Size);
			Assert.AreEqual(new Size(40, 30), e.Size);
			Assert.AreEqual(Mark.ToArgb(), Pixel(e, 0, 0).ToArgb());
			Assert.IsTrue(Find(f, "btnRotate").Enabled);
			// Crop stays disabled until a selection exists.
			Assert.IsFalse(Find(f, "btnCrop").Enabled);
		}

		[Test]
		public void RotateTurnsTheImageAQuarterClockwise()
		{
			PalDisplayImage f = Open(res);
			Press(f, "btnRotate");
			ImageEditor e = Editor(f);

			// Turning 40x30 a quarter clockwise gives 30x40, and the top-left corner moves to the
			// top-right pixel (29,0).
			Assert.AreEqual(new Size(30, 40), e.EditedImage.Size);
			Assert.AreEqual(new Size(30, 40), e.Size);
			Assert.AreEqual(Mark.ToArgb(), Pixel(e, 29, 0).ToArgb());
		}

		[Test]
		public void CropKeepsTheDraggedRectangle()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);
			Press(f, "rbSelect");
			// The drag runs from bottom-right to top-left; |30-10| by |25-5| gives a 20x20 crop,
			// so the rectangle does not depend on the drag's direction.
			Drag(e, 30, 25, 10, 5);
			Assert.IsTrue(Find(f, "btnCrop").Enabled);
			Press(f, "btnCrop");

			Assert.AreEqual(new Size(20, 20), e.EditedImage.Size);
			Assert.AreEqual(new Size(20, 20), e.Size);
			Assert.IsFalse(Find(f, "btnCrop").Enabled);
		}

		[Test]
		public void TypedAnnotationIsAddedOnEnter()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);
			Press(f, "rbAnnotate");
			Drag(e, 2, 2, 38, 28);
			TypeKeys(e, "Hi");
			// Text typed before Enter is not yet part of the description.
			StringAssert.DoesNotContain("ANNOTATE", e.GetClipDescription());
			TypeKeys(e, "\r");

			StringAssert.Contains("<annotation>Hi</annotation>", e.GetClipDescription());
			Assert.AreEqual(0, e.Controls.Count, "the caret is gone");
		}

		[Test]
		public void RectangleIsDrawnWhereDragged()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);
			Press(f, "rbRectangle");
			Drag(e, 5, 5, 30, 25);

			// width 25 = 30-5 and height 20 = 25-5; pixel (5,15) lies on the left edge in
			// ForeColor, while (17,15) inside stays white, so the rectangle is outlined, not
			// filled.
			StringAssert.Contains("<rect x=\"5\" y=\"5\" width=\"25\" height=\"20\" />", e.GetClipDescription());
			Assert.AreEqual(e.ForeColor.ToArgb(), Pixel(e, 5, 15).ToArgb());
			Assert.AreEqual(Color.White.ToArgb(), Pixel(e, 17, 15).ToArgb());
		}

		[Test]
		public void ZoomScalesTheViewAndIsKept()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);
			Press(f, "btnZoomIn");

			// Zoom in takes 40x30 to 80x60 (200%); the two zoom-outs below go 200% to 100% to 50%,
			// giving 20x15, while the bitmap stays 40x30.
			Assert.AreEqual(new Size(80, 60), e.Size);
			Assert.AreEqual("200%", Find(f, "lblZoom").Text);
			Assert.AreEqual(2.0, new ActionBuffer(e.GetClipDescription()).Zoom);
			Press(f, "btnZoomOut");
			Press(f, "btnZoomOut");
			Assert.AreEqual(new Size(20, 15), e.Size);
			Assert.AreEqual(new Size(40, 30), e.EditedImage.Size);
		}

		[Test]
		public void RevertDropsEveryEdit()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);
			Press(f, "btnRotate");
			Press(f, "btnZoomIn");
			Press(f, "rbRectangle");
			Drag(e, 5, 5, 30, 25);
			// Revert undoes the rotate, the zoom and the rectangle together, and sets the tool
			// back to rbView.
			Press(f, "btnRevert");

			Assert.AreEqual(new Size(40, 30), e.EditedImage.Size);
			Assert.AreEqual(new Size(40, 30), e.Size);
			Assert.AreEqual(0, new ActionBuffer(e.GetClipDescription()).Count);
			Assert.IsTrue(((RadioButton)Find(f, "rbView")).Checked);
		}

		[Test]
		public void SavingAnImageClipWritesClipsAndClipImageData()
		{
			PalDisplayImage f = Open(res);
			Press(f, "btnRotate");
			string desc = Editor(f).GetClipDescription();
			string title = "clip" + Guid.NewGuid().ToString("N");

			SaveClipForm s = new SaveClipForm();
			s.Resource = res;
			s.Desc = desc;
			s.Show();
			Find(s, "tbxTitle").Text = title;
			Find(s, "tbxComment").Text = "turned";
			Press(s, "bttnSave");

			Assert.AreEqual(DialogResult.OK, s.DialogResult);
			Assert.AreEqual(res.ID, Convert.ToInt32(DatabaseTests.Sql("SELECT ResourceID FROM Clips WHERE Title = @p0", title)));
			Assert.AreEqual("turned", DatabaseTests.Sql("SELECT Comment FROM Clips WHERE Title = @p0", title));
			// For an image clip, PositionEnd holds the text "no end", and PositionStart holds the
			// id of the ClipImageData row that keeps the description.
			Assert.AreEqual("no end", DatabaseTests.Sql("SELECT PositionEnd FROM Clips WHERE Title = @p0", title));
			object dataId = DatabaseTests.Sql("SELECT PositionStart FROM Clips WHERE Title = @p0", title);
			Assert.AreEqual(desc, DatabaseTests.Sql("SELECT ClipData FROM ClipImageData WHERE ID = @p0", Convert.ToInt32(dataId)));
			TreeView myClips = (TreeView)Find(FileUtility.ClipPanel, "clipTree");
			// The user is new, so this clip is the only one under the first node of the tree.
			Assert.AreEqual(title, myClips.Nodes[0].Nodes[0].Text, "My Clips lists it");
		}

		/// <summary>
		/// A clip of the resource rotated, cropped to 20x10 at (5,5) and zoomed to 2.
		/// </summary>
		Clip NewClip()
		{
			// The rotate turns 40x30 into 30x40, and the crop then takes 20x10 at (5,5) from that;
			// at zoom 2 the control is 40x20.
			ActionBuffer b = new ActionBuffer();
			b.Add(new RotateImageAction(RotateFlipType.Rotate90FlipNone));
			b.Add(new CropImageAction(new Rectangle(5, 5, 20, 10)));
			b.Zoom = 2;
			return ImageClip.CreateImageClip(res, "clip" + Guid.NewGuid().ToString("N"), "", b.GetDescription());
		}

		[Test]
		public void OpeningAClipReplaysItsEdits()
		{
			Clip clip = NewClip();
			PalDisplayImage f = new PalDisplayImage();
			f.LoadData(clip);
			f.Show();
			ImageEditor e = Editor(f);

			Assert.AreEqual(clip.Title + " - " + res.Title, f.Text);
			Assert.AreEqual(new Size(20, 10), e.EditedImage.Size);
			Assert.AreEqual(2.0, e.ZoomFactor);
			Assert.AreEqual(new Size(40, 20), e.Size);
		}

		[Test]
		public void SavingAChangedClipUpdatesIt()
		{
			Clip clip = NewClip();
			PalDisplayImage f = new PalDisplayImage();
			f.LoadData(clip);
			f.Show();
			ImageEditor e = Editor(f);
			Press(f, "rbRectangle");
			// At zoom 2 this drag maps to image pixels (4/2, 4/2, (20-4)/2, (16-4)/2) = (2,2,8,6),
			// the rectangle checked below.
			Drag(e, 4, 4, 20, 16);

			// What SaveClipForm(clip, desc) saves once its question is answered Yes.
			Assert.IsTrue(FileUtility.saveImageClip(clip, e.GetClipDescription()));
			ActionBuffer saved = new ActionBuffer(new ImageClip(clip).Description);
			Assert.AreEqual(3, saved.Count);
			Assert.IsInstanceOf(typeof(DrawRectangleImageAction), saved[2]);
			Assert.AreEqual(new Rectangle(2, 2, 8, 6), ((DrawRectangleImageAction)saved[2]).Rect);
		}

		[Test]
		public void DescriptionReadsBackEachAction()
		{
			ActionBuffer b = new ActionBuffer();
			b.Add(new RotateImageAction(RotateFlipType.Rotate180FlipNone));
			b.Add(new CropImageAction(new Rectangle(1, 2, 30, 20)));
			// The annotation text holds '<', '>' and '&' so the round trip proves the description
			// escapes and restores them.
			b.Add(new AnnotateImageAction(new Font(FontFamily.GenericSansSerif, 10.5f, FontStyle.Bold), Color.Green, new Rectangle(3, 4, 25, 12), "a <b> & c"));
			b.Add(new DrawRectangleImageAction(Color.FromArgb(128, 1, 2, 3), new Rectangle(5, 6, 7, 8), 2.5f, DashStyle.Dot, DashCap.Triangle));
			b.Zoom = 0.5;
			string desc = b.GetDescription();

			ActionBuffer read = new ActionBuffer(desc);
			Assert.AreEqual(4, read.Count);
			Assert.AreEqual(0.5, read.Zoom);
			// Writing the parsed buffer out again gives the same text, so no action or setting is
			// lost on reading.
			Assert.AreEqual(desc, read.GetDescription());
			Assert.IsInstanceOf(typeof(RotateImageAction), read[0]);
			Assert.IsInstanceOf(typeof(CropImageAction), read[1]);
			Assert.AreEqual(new Rectangle(3, 4, 25, 12), ((AnnotateImageAction)read[2]).Rect);
			Assert.AreEqual(new Rectangle(5, 6, 7, 8), ((DrawRectangleImageAction)read[3]).Rect);
		}

		[Test]
		public void CropAndRotateGeometry()
		{
			Image src = Image.FromFile(png);
			// Each action takes its input image and returns a new Bitmap.
			Bitmap cropped = (Bitmap)new CropImageAction(new Rectangle(0, 0, 12, 7)).PerformAction(src);
			Assert.AreEqual(new Size(12, 7), cropped.Size);
			Assert.AreEqual(Mark.ToArgb(), cropped.GetPixel(0, 0).ToArgb());
			// Shifting the crop one pixel right leaves the mark out, showing the rectangle's
			// origin is used as given.
			Bitmap shifted = (Bitmap)new CropImageAction(new Rectangle(1, 0, 12, 7)).PerformAction(src);
			Assert.AreNotEqual(Mark.ToArgb(), shifted.GetPixel(0, 0).ToArgb());

			Bitmap turned = (Bitmap)new RotateImageAction(RotateFlipType.Rotate90FlipNone).PerformAction(src);
			Assert.AreEqual(new Size(30, 40), turned.Size);
			Assert.AreEqual(Mark.ToArgb(), turned.GetPixel(29, 0).ToArgb());
			Assert.AreEqual(new Size(40, 30), src.Size, "the source is left as it was");
			src.Dispose();
		}

		[Test]
		public void SelectionIsTakenInImagePixelsAndAClickSelectsNothing()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);
			Press(f, "btnZoomIn");
			Press(f, "rbSelect");
			// A zero-size drag makes no selection, so Crop stays disabled, and calling Crop
			// directly leaves the image as it was.
			Drag(e, 10, 10, 10, 10);
			Assert.IsFalse(Find(f, "btnCrop").Enabled, "a click without a drag");
			e.Crop();
			Assert.AreEqual(new Size(40, 30), e.EditedImage.Size);

			// At zoom 2 the drag (10,10)-(50,30) becomes image rectangle (5,5,20,10), giving a
			// 20x10 image shown at 40x20.
			Drag(e, 10, 10, 50, 30);
			Press(f, "btnCrop");
			Assert.AreEqual(new Size(20, 10), e.EditedImage.Size);
			Assert.AreEqual(new Size(40, 20), e.Size);
		}

		[Test]
		public void CaretFollowsTheZoomAndRevertNeedsNoImage()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);
			Press(f, "btnZoomIn");
			Press(f, "rbAnnotate");
			// At zoom 2 the drag starts at image pixel (10,5), so the caret sits at control point
			// (20,10); typing "a" and then Backspace leaves it there.
			Drag(e, 20, 10, 70, 50);
			TypeKeys(e, "a\b");
			Assert.AreEqual(new Point(20, 10), e.Controls[0].Location);

			// An editor that never got an image can still Revert without throwing.
			ImageEditor empty = new ImageEditor();
			empty.Revert();
			Assert.IsNull(empty.EditedImage);
		}

		[Test]
		public void SettingTheImageAgainStartsOverAndNoImageLeavesNone()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);
			Press(f, "btnRotate");
			// Assigning the same image again drops the rotation and shows the original 40x30 with
			// the mark back at (0,0).
			e.Image = e.Image;
			Assert.AreEqual(new Size(40, 30), e.EditedImage.Size);
			Assert.AreEqual(Mark.ToArgb(), Pixel(e, 0, 0).ToArgb());

			e.Image = null;
			Assert.IsNull(e.EditedImage);
			// Painting with no image must not throw.
			using (Bitmap b = new Bitmap(300, 300))
			using (Graphics g = Graphics.FromImage(b))
				Raise(e, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 300, 300)));
		}

		[Test]
		public void LeavingTheTextAndSelectToolsStopsTheirBorderAnimation()
		{
			PalDisplayImage f = Open(res);
			ImageEditor e = Editor(f);
			Press(f, "rbAnnotate");
			Drag(e, 2, 2, 38, 28);
			Press(f, "rbSelect");
			Drag(e, 2, 2, 38, 28);
			Press(f, "rbView");
			// The counter is attached only after switching to rbView, so it sees only redraws that
			// come after the text and select tools were left.
			int invalidated = 0;
			e.Invalidated += delegate { invalidated++; };
			// About half a second of pumped messages (25 x 20 ms) gives any timer still running
			// the chance to invalidate.
			for (int i = 0; i < 25; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}

			Assert.AreEqual(0, invalidated);
		}
	}
}
