using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Xml;

namespace XMAS.Images
{
	/// <summary>
	/// Factory class for generating action buffers.
	/// </summary>
	internal class ActionBufferBuilder
	{
		
		#region Public static methods
		
		public static ActionBuffer FromDescription(string desc)
		{
			ActionBuffer buff = new ActionBuffer();
			XmlDocument doc = new XmlDocument();
			// Leaves DTDs and external entities named in the description unresolved, so loading
			// never fetches anything outside the string.
			doc.XmlResolver = null;
			doc.LoadXml(desc);
			XmlNode root = doc.DocumentElement;
			// Any zoom that is absent or fails to parse is ignored, and Zoom stays at its default
			// of 1.0.
			try
			{
				if(root.Attributes.Count > 0)
				{
					double zoom = Convert.ToDouble(root.Attributes["zoom"].Value);
					buff.Zoom = zoom;
				}
			}
			catch {}
			string cmd;
			// Actions are added in document order, which is the order they are replayed in.
			// Rotating then cropping gives a different picture than cropping then rotating.
			foreach(XmlNode n in root.ChildNodes)
			{
				// Every child of the root must carry a cmd attribute. Commands that match none of
				// the four known strings are skipped silently.
				cmd = n.Attributes["cmd"].Value;
				if(cmd == AnnotateImageAction.ActionCommand)
				{
					AnnotateImageAction a = ToAnnotateImageAction(n);
					if(a != null)
						buff.Add(a);
				}// Draw Rectangle
				else if(cmd == DrawRectangleImageAction.ActionCommand)
				{
					DrawRectangleImageAction dr = ToDrawRectangleImageAction(n);
					if(dr != null)
						buff.Add(dr);

				}// Crop Image
				else if(cmd == CropImageAction.ActionCommand )
				{
					CropImageAction ca = ToCropImageAction(n);
					if(ca != null)
						buff.Add(ca);
				}// Rotate Image
				else if(cmd == RotateImageAction.ActionCommand )
				{
					RotateImageAction ra = ToRotateImageAction(n);
					if(ra != null)
						buff.Add(ra);
				}
			}
			return buff;
		}
		
		public static RotateImageAction ToRotateImageAction(XmlNode node)
		{
			foreach(XmlNode c in node.ChildNodes)
			{
				if(c.Name == "RotateType")
				{
					string typ = c.InnerText;
					// The parse ignores case and takes the enum name written by
					// RotateImageAction.writeDescription. Only the first RotateType child is used.
					RotateFlipType rotType = (RotateFlipType)RotateFlipType.Parse(typeof(RotateFlipType),typ,true);
					return new RotateImageAction(rotType);
				}
			}
			return null;
		}

		public static CropImageAction ToCropImageAction(XmlNode node)
		{
			foreach(XmlNode c in node.ChildNodes)
			{
				if(c.Name == "rect")
				{
					Rectangle cropArea = ToRectangle(c);
					return new CropImageAction(cropArea);
				}
			}
			return null;
		}

		public static DrawRectangleImageAction ToDrawRectangleImageAction(XmlNode node)
		{
			// These defaults apply for any child element that is absent, so a node with no
			// children still yields a rectangle action.
			Rectangle rect = Rectangle.Empty;
			float lineWidth = 0;
			Color col = Color.Empty;
			DashCap dashCap = DashCap.Round;
			DashStyle dashStyle = DashStyle.Solid;
			foreach(XmlNode c in node.ChildNodes)
			{
				if(c.Name == "rect")
					rect = ToRectangle(c);
				if(c.Name == "lineWidth")
					lineWidth = (float)Convert.ToDouble(c.InnerText);
				if(c.Name == "color")
					col = Color.FromArgb(Convert.ToInt32(c.InnerText));
				if(c.Name == "dashCap")
					dashCap = (DashCap)DashCap.Parse(typeof(DashCap), c.InnerText, true);
				if(c.Name == "dashStyle")
					dashStyle = (DashStyle)DashStyle.Parse(typeof(DashStyle), c.InnerText, true);
			}
			return new DrawRectangleImageAction(col,rect,lineWidth,dashStyle,dashCap);
		}

		public static AnnotateImageAction ToAnnotateImageAction(XmlNode node)
		{
			Rectangle rect = Rectangle.Empty;
			Font font = null;
			Color col = Color.Empty;
			string annot = null;
			foreach(XmlNode c in node.ChildNodes)
			{
				if(c.Name == "rect")
					rect = ToRectangle(c);
				if(c.Name == "font")
					font = ToFont(c);
				if(c.Name == "color")
					col = Color.FromArgb(Convert.ToInt32(c.InnerText));
				if(c.Name == "annotation")
					annot = c.InnerText;
			}
			// Without both a font and text no action is made. A missing rect leaves
			// Rectangle.Empty.
			if(font != null && annot != null)
				return new AnnotateImageAction(font,col,rect,annot);

			return null;
		}

		public static Rectangle ToRectangle(XmlNode node)
		{
			int x = Convert.ToInt32(node.Attributes["x"].Value);
			int y = Convert.ToInt32(node.Attributes["y"].Value);
			int w = Convert.ToInt32(node.Attributes["width"].Value);
			int h = Convert.ToInt32(node.Attributes["height"].Value);
			return new Rectangle(x,y,w,h);
		}

		public static Font ToFont(XmlNode node)
		{
			string face = node.Attributes["fontFamily"].Value;
			// Convert uses the current culture, as does Size.ToString when writing, so a
			// description reads back only under a culture with the same decimal separator, e.g.
			// 10.5 is written "10,5" in some cultures.
			float size = (float)Convert.ToDouble(node.Attributes["fontSize"].Value);
			// Accepts the "True"/"False" strings that bool.ToString writes.
			bool bold = Convert.ToBoolean(node.Attributes["bold"].Value);
			bool italic = Convert.ToBoolean(node.Attributes["italic"].Value);
			bool underline = Convert.ToBoolean(node.Attributes["underline"].Value);
			FontStyle fs = FontStyle.Regular;
			if(bold) fs |= FontStyle.Bold;
			if(italic) fs |= FontStyle.Italic;
			if(underline) fs |= FontStyle.Underline;
			Font f = new Font(face,size,fs,GraphicsUnit.Point);
			return f;
		}
		#endregion
	}
	/// <summary>
	/// Container class for images actions and can apply all the actions
	/// to the image.
	/// </summary>
	public class ActionBuffer:IEnumerable
	{
		#region Constructors
		/// <summary>
		/// Default constructor returns an empty action.
		/// </summary>
		public ActionBuffer()
		{
			actions = new ArrayList();
		}
		
		/// <summary>
		/// Constructs a new ActionBuffer from the xml representation
		/// as return by the methods <see cref="GetDescription"/>.
		/// </summary>
		/// <param name="xmlRep"></param>
		public ActionBuffer(string xmlRep)
		{
			// Takes over the list and zoom of a temporary buffer parsed from the XML.
			ActionBuffer buf = ActionBufferBuilder.FromDescription(xmlRep);
			this.actions = buf.actions;
			this.zoom = buf.zoom;
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Gets the current zoom
		/// </summary>
		public double Zoom
		{
			get
			{
				return zoom;
			}
			set
			{
				zoom = value;
			}
		}
		
		/// <summary>
		/// Adds the specified action to the buffer.
		/// </summary>
		/// <param name="action">Must implement IImageViewerAction.</param>
		public void Add(IImageViewerAction action)
		{
			actions.Add(action);
		}

		/// <summary>
		/// Clear the action buffer.
		/// </summary>
		public void Clear()
		{
			actions.Clear();
		}
		
		/// <summary>
		/// Gets the number of action that are in the buffer.
		/// </summary>
		public int Count
		{
			get
			{
				return actions.Count;
			}
		}

		/// <summary>
		/// Tells whether this ActionBuffer contains no actions.
		/// </summary>
		public bool Empty
		{
			get
			{
				return actions.Count == 0;
			}
		}
		
		/// <summary>
		/// Removes the specified action from the buffer.
		/// </summary>
		/// <param name="action"></param>
		public void Remove(IImageViewerAction action)
		{
			// Removes the first item equal to action and does nothing if there is none.
			actions.Remove(action);
		}

		/// <summary>
		/// Removes the action at the specified position.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			actions.RemoveAt(index);
		}

		/// <summary>
		/// Returns a string containing an xml description of all the actions
		/// in this buffer.
		/// </summary>
		/// <returns></returns>
		public string GetDescription()
		{
			XmlTextWriter writer = null;
			StringWriter sw = null;
			string desc = null;
			try
			{
				sw = new StringWriter();
				writer = new XmlTextWriter(sw);
				writer.Formatting = System.Xml.Formatting.Indented;
				// The true argument writes standalone="yes" in the XML declaration.
				writer.WriteStartDocument(true);
				writer.WriteStartElement("Actions");
				// Written with the current culture; FromDescription reads it back the same way.
				writer.WriteAttributeString("","zoom","",Convert.ToString(this.zoom));
				foreach(IImageViewerAction action in actions)
				{
					action.writeDescription(writer);
				}
				writer.WriteEndElement();
				desc = sw.ToString();
			}
			finally
			{
				if(writer != null)
					writer.Close();
				if(sw != null)
					sw.Close();
			}
			return desc;
				
		}
		#endregion

		#region overridden methods
		/// <summary>
		/// Tells whether two ActionBuffers are equals.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public override bool Equals(object other)
		{
			if(other is ActionBuffer)
			{
				ActionBuffer ab = other as ActionBuffer;
				// ArrayList.Equals compares references, so two buffers are equal only when they
				// share one list instance. Equal contents are not enough.
				return ab.actions.Equals(actions);
			}
			else
				return false;
		}
		
		/// <summary>
		/// Returns a hash code for this ActionBuffer object.
		/// </summary>
		public override int GetHashCode()
		{
			// Matches Equals by hashing the list reference.
			return actions.GetHashCode();
		}
		#endregion
		 
		#region Properties
		public IImageViewerAction this[int index]
		{
			get
			{
				return (IImageViewerAction)actions[index];
			}
		}
		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
        {
            return actions.GetEnumerator();
        }

        #endregion

		#region Private members
		private ArrayList actions;
		private double zoom = 1.0;
		#endregion
	}
	/// <summary>
	/// An image action that rotate an image.
	/// </summary>
	public class RotateImageAction : IImageViewerAction
	{
		/// <summary>
		/// The command string.
		/// </summary>
		private readonly static string cmd = "ROTATE";
		
		/// <summary>
		/// Creates a new RotateImageAction.
		/// </summary>
		public RotateImageAction(RotateFlipType rtype)
		{
			this.rotateType = rtype;
		}
		#region IImageViewerAction Members

		public Image PerformAction(Image image)
		{
			// Works on a copy, so the caller's image is left unchanged and a new image is returned
			// each time.
			Image i = new Bitmap(image);
			i.RotateFlip(rotateType);
			return i;
		}

		/// <summary>
		/// Writes the description fo this in xml format.
		/// </summary>
		public void writeDescription(XmlTextWriter writer)
		{
			writer.WriteStartElement("Action");
			writer.WriteAttributeString("cmd",cmd);
			// The enum name written here is what ToRotateImageAction parses back.
			writer.WriteElementString("RotateType",rotateType.ToString());
			writer.WriteEndElement();
		}
		/// <summary>
		/// FromDescription compares this string with the cmd attribute, so it must not change while
		/// saved descriptions exist.
		/// </summary>
		public static string ActionCommand
		{
			get{ return cmd; }
		}
		#endregion

		#region Private members
		private RotateFlipType rotateType;
		#endregion
	}
	/// <summary>
	/// An IImageViewerAction that can crop an image.
	/// </summary>
	public class CropImageAction:IImageViewerAction
	{
		/// <summary>
		/// The ActionCommand string.
		/// </summary>
		private readonly static string cmd = "CROP";
		/// <summary>
		/// Constructs a new CropImageAction.
		/// </summary>
		/// <param name="cropArea"></param>
		public CropImageAction(Rectangle cropArea)
		{
			rect = cropArea;
		}
		#region IImageViewerAction Members

		public Image PerformAction(Image image)
		{
			// The result has the size of the crop area. A width or height of zero makes the Bitmap
			// constructor throw.
			Image i = new Bitmap(rect.Width,rect.Height);
			Graphics g = Graphics.FromImage(i);
			Rectangle destRect = new Rectangle(Point.Empty,rect.Size);
			// Maps the source region onto the origin, e.g. rect (10,20,100,50) gives a 100x50
			// image whose pixel (0,0) is source pixel (10,20). Parts of rect outside the source
			// stay unpainted.
			g.DrawImage(image,destRect,rect,GraphicsUnit.Pixel);
			g.Dispose();
			return i;
		}

		/// <summary>
		/// Writes the description fo this in xml format.
		/// </summary>
		public void writeDescription(XmlTextWriter writer)
		{
			writer.WriteStartElement("Action");
			writer.WriteAttributeString("cmd",cmd);
			writer.WriteStartElement("rect");
			writer.WriteAttributeString("x",rect.X.ToString());
			writer.WriteAttributeString("y",rect.Y.ToString());
			writer.WriteAttributeString("width",rect.Width.ToString());
			writer.WriteAttributeString("height",rect.Height.ToString());
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		public static string ActionCommand
		{
			get{ return cmd; }
		}
		#endregion
		#region Private Members
		private Rectangle rect;
		#endregion
	}
	/// <summary>
	/// An action that can can write text to an image.
	/// </summary>
	public class AnnotateImageAction:ISelectableViewerAction
	{
		/// <summary>
		/// The command string.
		/// </summary>
		private readonly static string cmd = "ANNOTATE";

		/// <summary>
		/// Constructs a new AnnoateImageAction object.
		/// </summary>
		/// <param name="font">The Font to use.</param>
		/// <param name="col">The color of the text.</param>
		/// <param name="bounds">The rectangle that circumscribes the annotation.</param>
		/// <param name="annot">The text of the annotation.</param>
		public AnnotateImageAction(Font font, Color col, Rectangle bounds, string annot)
		{
			this.font = font;
			this.color = col;
			this.rect = bounds;
			this.annotation = annot;
		}

		#region ISelectableViewerAction Members

		public Rectangle Rect
		{
			get{ return rect; }
		}

		#endregion

		#region IImageViewerAction Members

		public Image PerformAction(Image image)
		{
			// Draws onto a fresh image of the same size so the source stays untouched.
			Image img = new Bitmap(image.Width,image.Height);
			Graphics g = Graphics.FromImage(img);
			g.DrawImage(image,PointF.Empty);
			Brush brush = new SolidBrush(color);
			// The text is laid out and wrapped inside rect. GenericTypographic adds no extra
			// padding around the glyphs.
			g.DrawString(annotation, font, brush,rect,StringFormat.GenericTypographic);
			brush.Dispose();
			g.Dispose();
			return img;
		}

		/// <summary>
		/// Writes the description fo this in xml format.
		/// </summary>
		public void writeDescription(XmlTextWriter writer)
		{
			writer.WriteStartElement("Action");
			writer.WriteAttributeString("cmd",cmd);
			writer.WriteStartElement("rect");
			writer.WriteAttributeString("x",rect.X.ToString());
			writer.WriteAttributeString("y",rect.Y.ToString());
			writer.WriteAttributeString("width",rect.Width.ToString());
			writer.WriteAttributeString("height",rect.Height.ToString());
			writer.WriteEndElement();
			// Saved as the signed ARGB int that ToDrawRectangleImageAction and
			// ToAnnotateImageAction read with Color.FromArgb.
			writer.WriteElementString("color",color.ToArgb().ToString());
			writer.WriteStartElement("font");
			writer.WriteAttributeString("fontFamily",font.FontFamily.Name);
			writer.WriteAttributeString("fontSize",font.Size.ToString());
			writer.WriteAttributeString("bold",font.Bold.ToString());
			writer.WriteAttributeString("italic",font.Italic.ToString());
			writer.WriteAttributeString("underline",font.Underline.ToString());
			writer.WriteEndElement();
			writer.WriteElementString("annotation",annotation);
			writer.WriteEndElement();
		}
		public static string ActionCommand
		{
			get{ return cmd; }
		}
		#endregion

		#region Private members
		private Font font;
		private Color color;
		private Rectangle rect;
		private string annotation;
		#endregion
	}
}
