// Stands in for the MSHTML-based HTML editor control (namespace onlyconnect): the control, its
// compose settings, events and event classes, with only the members EssayForm3 uses.
// The HTML source text is the document. A RichTextBox shows it rendered (bold, italic,
// underline, font, size, alignment, links, line breaks); every shown character keeps the place
// of its source text, and each edit is made on the source, which is then shown again.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using mshtml;

namespace onlyconnect
{
	public enum EncodingType
	{
		Unicode
	}

	public class ComposeSettings
	{
		private Color backColor = Color.White;
		private Color foreColor = Color.Black;
		private Font defaultFont = null;
		private bool enabled = false;

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; }
		}

		/// <summary>The font of text with no font markup.</summary>
		public Font DefaultFont
		{
			get { return defaultFont; }
			set { defaultFont = value; }
		}

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
	}

	public class HtmlEventArgs : EventArgs
	{
	}

	public class HtmlUpdateUIEventArgs : EventArgs
	{
	}

	public class BeforeNavigateEventArgs : EventArgs
	{
		private string target;
		private bool cancel = false;

		public BeforeNavigateEventArgs(string target)
		{
			this.target = target;
		}

		public string Target
		{
			get { return target; }
		}

		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}
	}

	public class ReadyStateChangedEventArgs : EventArgs
	{
		private string readyState;

		public ReadyStateChangedEventArgs(string readyState)
		{
			this.readyState = readyState;
		}

		public string ReadyState
		{
			get { return readyState; }
		}
	}

	public delegate void HtmlEventHandler(object sender, HtmlEventArgs e);
	public delegate void UpdateUIHandler(object sender, HtmlUpdateUIEventArgs e);
	public delegate void BeforeNavigateEventHandler(object sender, BeforeNavigateEventArgs e);
	public delegate void ReadyStateChangedHandler(object sender, ReadyStateChangedEventArgs e);

	/// <summary>
	/// Edits an HTML document. In design mode the text can be edited; otherwise it is read-only
	/// and a click on a link raises BeforeNavigate.
	/// </summary>
	public class HtmlEditor : System.Windows.Forms.Control
	{
		/// <summary>
		/// The formatting of a shown character.
		/// </summary>
		private class Fmt
		{
			public bool Bold, Italic, Underline;
			public string Face;
			public float Size;
			public HorizontalAlignment Align;
			public DocAnchor Link;
		}

		private static Regex tagName = new Regex(@"^<(/?)([a-zA-Z][a-zA-Z0-9]*)");
		private static Regex attribute = new Regex(@"([\w:-]+)\s*=\s*(""[^""]*""|'[^']*'|[^\s>]+)");
		private static Regex entity = new Regex(@"\G&(#[0-9]+|#[xX][0-9a-fA-F]+|[a-zA-Z][a-zA-Z0-9]*);");
		private static Regex emptyPair = new Regex(@"<(a|b|i|u|em|strong|font|span|div)\b[^>]*></\1>", RegexOptions.IgnoreCase);
		private const string blockTags = " p div center h1 h2 h3 h4 h5 h6 ul ol li blockquote table tr pre hr ";
		private static float[] htmlSizes = { 8, 10, 12, 14, 18, 24, 36 };

		private RichTextBox box;
		private DocDocument document;
		private ComposeSettings composeSettings = new ComposeSettings();
		private EncodingType documentEncoding = EncodingType.Unicode;
		private bool contextMenuEnabled = false, designMode = true, openLinksInNewWindow = false;
		private bool selectionBullets = false, selectionNumbering = false;
		private Color selectionBackColor = Color.Empty, selectionForeColor = Color.Empty;

		/// <summary>The document.</summary>
		private string source = "";
		/// <summary>The text shown; for each of its characters, its source text and formatting.</summary>
		private string display = "";
		private List<int> spanStart = new List<int>();
		private List<int> spanLen = new List<int>();
		private List<Fmt> fmts = new List<Fmt>();
		/// <summary>The &lt;a href&gt; anchors, in document order.</summary>
		private ArrayList anchors = new ArrayList();
		/// <summary>Where text typed into an empty document goes.</summary>
		private int bodyPos = 0;
		/// <summary>After a format command with no selection: where text typed at pendingCaret goes.</summary>
		private int pendingPos = -1, pendingCaret = -1;
		private bool rendering = false, readyPending = false, changePending = false;

		public event HtmlEventHandler HtmlEvent;
		public event UpdateUIHandler UpdateUI;
		public event BeforeNavigateEventHandler BeforeNavigate;
		public event ReadyStateChangedHandler ReadyStateChanged;

		public HtmlEditor()
		{
			document = new DocDocument(this);
			box = new RichTextBox();
			box.Dock = DockStyle.Fill;
			box.BorderStyle = BorderStyle.None;
			box.HideSelection = false;
			box.AllowDrop = true;
			box.TextChanged += new EventHandler(box_TextChanged);
			box.SelectionChanged += new EventHandler(box_SelectionChanged);
			box.KeyDown += new KeyEventHandler(box_KeyDown);
			box.KeyPress += new KeyPressEventHandler(box_KeyPress);
			box.MouseUp += new MouseEventHandler(box_MouseUp);
			box.DragEnter += new DragEventHandler(box_DragOver);
			box.DragOver += new DragEventHandler(box_DragOver);
			box.DragDrop += new DragEventHandler(box_DragDrop);
			box.HandleCreated += new EventHandler(box_HandleCreated);
			Controls.Add(box);
		}

		#region Properties

		public ComposeSettings DefaultComposeSettings
		{
			get { return composeSettings; }
		}

		public EncodingType DocumentEncoding
		{
			get { return documentEncoding; }
			set { documentEncoding = value; }
		}

		public bool IsContextMenuEnabled
		{
			get { return contextMenuEnabled; }
			set { contextMenuEnabled = value; }
		}

		public bool OpenLinksInNewWindow
		{
			get { return openLinksInNewWindow; }
			set { openLinksInNewWindow = value; }
		}

		/// <summary>
		/// True: the document can be edited. False: read-only, and links can be clicked.
		/// </summary>
		public bool IsDesignMode
		{
			get { return designMode; }
			set
			{
				designMode = value;
				box.ReadOnly = !value;
			}
		}

		public Color SelectionBackColor
		{
			get { return selectionBackColor; }
			set { selectionBackColor = value; }
		}

		public Color SelectionForeColor
		{
			get { return selectionForeColor; }
			set { selectionForeColor = value; }
		}

		public bool SelectionBullets
		{
			get { return selectionBullets; }
			set { selectionBullets = value; }
		}

		public bool SelectionNumbering
		{
			get { return selectionNumbering; }
			set { selectionNumbering = value; }
		}

		/// <summary>
		/// The font at the selection (or before the caret). Setting it puts the selection in a
		/// span of that family and size; null is ignored.
		/// </summary>
		public Font SelectionFont
		{
			get
			{
				int k = FormatIndex();
				if (k < 0) return BaseFont;
				Fmt f = fmts[k];
				FontStyle style = FontStyle.Regular;
				if (f.Bold) style |= FontStyle.Bold;
				if (f.Italic) style |= FontStyle.Italic;
				if (f.Underline) style |= FontStyle.Underline;
				return new Font(f.Face, f.Size, style);
			}
			set
			{
				if (value == null) return;
				Wrap("<span style=\"font-family:" + value.Name + ";font-size:"
					+ value.SizeInPoints.ToString(CultureInfo.InvariantCulture) + "pt\">", "</span>");
			}
		}

		/// <summary>
		/// The alignment of the selection's line. Setting it puts the selected lines in a div
		/// with that alignment.
		/// </summary>
		public HorizontalAlignment SelectionAlignment
		{
			get
			{
				int k = FormatIndex();
				return k < 0 ? HorizontalAlignment.Left : fmts[k].Align;
			}
			set
			{
				Sync();
				if (!designMode || value == SelectionAlignment) return;
				int p = box.SelectionStart, q = p + box.SelectionLength, n = display.Length;
				int a = p, b = q;
				while (a > 0 && display[a - 1] != '\n') a--;
				while (b < n && display[b] != '\n') b++;
				if (b < n && spanLen[b] > 0) b++;
				string open = "<div align=\"" + value.ToString().ToLower() + "\">";
				if (a == b)
				{
					Wrap(open, "</div>");
					return;
				}
				source = source.Insert(spanStart[b - 1] + spanLen[b - 1], "</div>").Insert(InsertPoint(a), open);
				pendingPos = -1;
				Render(p, q - p);
				OnUpdateUI();
			}
		}

		/// <summary>
		/// The document, as the MSHTML interfaces.
		/// </summary>
		public HTMLDocument Document
		{
			get { return document; }
		}

		#endregion

		#region Document

		public void LoadDocument(string html)
		{
			source = html == null ? "" : html;
			// A new document has new elements.
			foreach (DocAnchor a in anchors)
				a.start = -1;
			anchors = new ArrayList();
			pendingPos = -1;
			Render(0, 0);
			// MSHTML loads asynchronously: "complete" comes after this returns.
			if (box.IsHandleCreated)
				box.BeginInvoke(new MethodInvoker(RaiseReady));
			else
				readyPending = true;
		}

		/// <summary>
		/// The document as loaded, with the edits made since.
		/// </summary>
		public string GetDocumentSource()
		{
			Sync();
			return source;
		}

		/// <summary>
		/// Nothing to release: there is no COM document behind this control.
		/// </summary>
		public void CleanupControl()
		{
		}

		internal ArrayList Links
		{
			get
			{
				Sync();
				return anchors;
			}
		}

		internal bool HasSelection
		{
			get { return box.SelectionLength > 0; }
		}

		/// <summary>
		/// Replaces the selection, or inserts at the caret.
		/// </summary>
		internal void PasteHtml(string html)
		{
			Sync();
			int p = box.SelectionStart;
			ApplyEdit(p, p + box.SelectionLength, html);
		}

		internal void ReplaceSource(int start, int end, string html)
		{
			Sync();
			source = source.Substring(0, start) + html + source.Substring(end);
			pendingPos = -1;
			Render(box.SelectionStart, 0);
			OnUpdateUI();
		}

		/// <summary>
		/// The elements whose start tags lie inside the element from start to end.
		/// </summary>
		internal ArrayList ElementsIn(int start, int end)
		{
			ArrayList list = new ArrayList();
			int i = TagEnd(start);
			while (i > 0 && i < end)
			{
				int lt = source.IndexOf('<', i, end - i);
				if (lt < 0) break;
				int e = TagEnd(lt);
				if (e < 0)
				{
					i = lt + 1;
					continue;
				}
				Match m = tagName.Match(source.Substring(lt, e - lt));
				if (m.Success && m.Groups[1].Value == "")
				{
					int elementEnd = Math.Min(ElementEnd(lt), end);
					if (m.Groups[2].Value.ToLower() == "img")
						list.Add(new DocImage(this, lt, elementEnd));
					else
						list.Add(new DocElement(this, lt, elementEnd));
				}
				i = e;
			}
			return list;
		}

		#endregion

		#region Commands

		public void Copy()
		{
			box.Copy();
		}

		public void Cut()
		{
			Sync();
			if (!designMode || box.SelectionLength == 0) return;
			box.Copy();
			ApplyEdit(box.SelectionStart, box.SelectionStart + box.SelectionLength, "");
		}

		/// <summary>
		/// Pastes HTML from the clipboard, or else its text.
		/// </summary>
		public void Paste()
		{
			Sync();
			IDataObject data = Clipboard.GetDataObject();
			if (!designMode || data == null) return;
			int p = box.SelectionStart, q = p + box.SelectionLength;
			if (data.GetDataPresent(DataFormats.Html))
				ApplyEdit(p, q, (string)data.GetData(DataFormats.Html));
			else if (data.GetDataPresent(DataFormats.Text))
				ApplyEdit(p, q, Encode((string)data.GetData(DataFormats.Text), p, q));
		}

		public void SetSelectionBold()
		{
			Toggle("b", FontStyle.Bold);
		}

		public void SetSelectionItalic()
		{
			Toggle("i", FontStyle.Italic);
		}

		public void SetSelectionUnderline()
		{
			Toggle("u", FontStyle.Underline);
		}

		/// <summary>
		/// Prints the document's text, after the print dialog when showDialog is true.
		/// </summary>
		public void Print(bool showDialog)
		{
			PrintDocument doc = new PrintDocument();
			int printed = 0;
			doc.PrintPage += delegate(object sender, PrintPageEventArgs e)
			{
				string rest = display.Substring(printed);
				int chars, lines;
				e.Graphics.MeasureString(rest, BaseFont, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
				e.Graphics.DrawString(rest, BaseFont, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
				printed += chars;
				e.HasMorePages = chars > 0 && printed < display.Length;
			};
			if (showDialog)
			{
				PrintDialog dialog = new PrintDialog();
				dialog.Document = doc;
				if (dialog.ShowDialog(this) != DialogResult.OK) return;
			}
			// Like the control, it tells the user when printing fails (no printer, for one) and
			// goes on.
			try
			{
				doc.Print();
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, "Printing failed: " + ex.Message, "Print", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Turns a style on or off for the selection: off when every selected character has it.
		/// With no selection, it applies to the text typed next at the caret.
		/// </summary>
		private void Toggle(string tag, FontStyle style)
		{
			Sync();
			int p = box.SelectionStart, q = p + box.SelectionLength;
			bool on = q > p || (p > 0 && HasStyle(fmts[p - 1], style));
			for (int k = p; k < q; k++)
				if (display[k] != '\n' && !HasStyle(fmts[k], style)) on = false;
			if (on)
				Wrap("</" + tag + ">", "<" + tag + ">");
			else
				Wrap("<" + tag + ">", "</" + tag + ">");
		}

		private static bool HasStyle(Fmt f, FontStyle style)
		{
			return style == FontStyle.Bold ? f.Bold : style == FontStyle.Italic ? f.Italic : f.Underline;
		}

		/// <summary>
		/// Puts open before the selection and close after it. With no selection both go at the
		/// caret, and text typed there next goes between them.
		/// </summary>
		private void Wrap(string open, string close)
		{
			Sync();
			if (!designMode) return;
			int p = box.SelectionStart, q = p + box.SelectionLength;
			if (q == p)
			{
				int ins = (p == pendingCaret && pendingPos >= 0) ? pendingPos : InsertPoint(p);
				source = source.Insert(ins, open + close);
				Render(p, 0);
				pendingCaret = p;
				pendingPos = ins + open.Length;
			}
			else
			{
				source = source.Insert(spanStart[q - 1] + spanLen[q - 1], close).Insert(spanStart[p], open);
				pendingPos = -1;
				Render(p, q - p);
			}
			OnUpdateUI();
		}

		#endregion

		#region Editing

		/// <summary>
		/// Replaces the shown characters p to q with the markup html, in the source.
		/// </summary>
		private void ApplyEdit(int p, int q, string html)
		{
			if (p == q && html.Length == 0) return;
			int ins;
			if (q > p)
				ins = spanStart[p];
			else if (p == pendingCaret && pendingPos >= 0)
				ins = pendingPos;
			else
				ins = InsertPoint(p);
			pendingPos = -1;
			int end = q > p ? spanStart[q - 1] + spanLen[q - 1] : ins, removed = 0;
			for (int k = q - 1; k >= p; k--)
			{
				source = source.Remove(spanStart[k], spanLen[k]);
				removed += spanLen[k];
			}
			if (html.Length > 0)
			{
				source = source.Insert(ins, html);
				Parse();
				Show(CaretAfter(ins + html.Length), 0);
			}
			else
			{
				RemoveEmptyElements(ins, end - removed);
				Render(p, 0);
			}
			OnUpdateUI();
		}

		/// <summary>
		/// Where text typed at shown position p goes: after the character before it, so it takes
		/// that character's formatting.
		/// </summary>
		private int InsertPoint(int p)
		{
			if (p > 0 && p <= display.Length) return spanStart[p - 1] + spanLen[p - 1];
			if (display.Length > 0) return spanStart[0];
			return bodyPos;
		}

		private int CaretAfter(int pos)
		{
			for (int k = 0; k < display.Length; k++)
				if (spanStart[k] >= pos) return k;
			return display.Length;
		}

		/// <summary>
		/// After a deletion from start to end: removes inline elements left empty there, such as
		/// a link whose text was deleted.
		/// </summary>
		private void RemoveEmptyElements(int start, int end)
		{
			while (start > 0 && source[start - 1] == '>')
			{
				int lt = source.LastIndexOf('<', start - 1);
				if (lt < 0) break;
				start = lt;
			}
			while (end < source.Length && source[end] == '<')
			{
				int e = TagEnd(end);
				if (e < 0) break;
				end = e;
			}
			string middle = source.Substring(start, end - start), before;
			do
			{
				before = middle;
				middle = emptyPair.Replace(middle, "");
			} while (middle != before);
			source = source.Substring(0, start) + middle + source.Substring(end);
		}

		/// <summary>
		/// Text typed or pasted between shown positions p and q, as HTML.
		/// </summary>
		private string Encode(string text, int p, int q)
		{
			char prev = p > 0 ? display[p - 1] : '\n';
			char next = q < display.Length ? display[q] : '\n';
			StringBuilder html = new StringBuilder();
			for (int k = 0; k < text.Length; k++)
			{
				char c = text[k];
				if (c == '\r') continue;
				if (c == '\n')
					html.Append("<br>");
				// Spaces that HTML would fold away are kept as non-breaking spaces.
				else if (c == ' ' && (prev == ' ' || prev == '\n' || (k == text.Length - 1 && next == ' ')))
					html.Append("&nbsp;");
				else
					html.Append(WebUtility.HtmlEncode(c.ToString()));
				prev = c;
			}
			return html.ToString();
		}

		/// <summary>
		/// Typing, deleting and pasting in the box. The box is shown again only after it has
		/// finished handling the key, so this waits for Sync.
		/// </summary>
		private void box_TextChanged(object sender, EventArgs e)
		{
			if (rendering || changePending) return;
			changePending = true;
			box.BeginInvoke(new MethodInvoker(Sync));
		}

		/// <summary>
		/// Makes the change typed into the box since it was last shown in the source, and shows
		/// the source again.
		/// </summary>
		private void Sync()
		{
			changePending = false;
			string now = box.Text;
			if (rendering || now == display) return;
			int caret = box.SelectionStart, n = display.Length, m = now.Length;
			int s = 0, a = 0;
			while (s < n && s < m - caret && display[n - 1 - s] == now[m - 1 - s]) s++;
			while (a < n - s && a < m - s && display[a] == now[a]) a++;
			ApplyEdit(a, n - s, Encode(now.Substring(a, m - s - a), a, n - s));
		}

		private void box_SelectionChanged(object sender, EventArgs e)
		{
			// While a typed change waits for Sync, Sync raises UpdateUI.
			if (!rendering && !changePending) OnUpdateUI();
		}

		/// <summary>
		/// Ctrl+M comes to the box as a carriage return, which it would type as a line break; the
		/// control types nothing for it. Ctrl+V pastes as Paste does: the box's own paste of the
		/// copied rich text adds a line break after it.
		/// </summary>
		private void box_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.M && e.Control) e.SuppressKeyPress = true;
			if (e.KeyCode == Keys.V && e.Control)
			{
				e.SuppressKeyPress = true;
				Paste();
			}
		}

		private void box_KeyPress(object sender, KeyPressEventArgs e)
		{
			// The same carriage return, when a dialog opened for Ctrl+M (Save As for a new essay)
			// let it through before box_KeyDown could stop it.
			if (e.KeyChar == '\r' && (ModifierKeys & Keys.Control) != 0)
				e.Handled = true;
			// The control raises KeyPress only for what is typed into the document: not for
			// Escape or a Ctrl+letter's control character (Ctrl+S after the form has saved).
			else if (!char.IsControl(e.KeyChar) || "\b\r\t".IndexOf(e.KeyChar) >= 0)
				OnKeyPress(e);
		}

		private void box_MouseUp(object sender, MouseEventArgs e)
		{
			OnMouseUp(e);
			if (HtmlEvent != null) HtmlEvent(this, new HtmlEventArgs());
			if (designMode || e.Button != MouseButtons.Left || box.SelectionLength > 0) return;
			int k = CharAt(e.X, e.Y);
			if (k >= 0 && fmts[k].Link != null && BeforeNavigate != null)
				BeforeNavigate(this, new BeforeNavigateEventArgs(fmts[k].Link.href));
		}

		private void box_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = designMode && e.Data.GetDataPresent(DataFormats.Html) ? DragDropEffects.Copy : DragDropEffects.None;
		}

		/// <summary>
		/// Inserts dropped HTML where it is dropped.
		/// </summary>
		private void box_DragDrop(object sender, DragEventArgs e)
		{
			Sync();
			if (!designMode || !e.Data.GetDataPresent(DataFormats.Html)) return;
			Point pt = box.PointToClient(new Point(e.X, e.Y));
			int k = 0, n = display.Length;
			if (n > 0)
			{
				k = box.GetCharIndexFromPosition(pt);
				Point a = box.GetPositionFromCharIndex(k), b = box.GetPositionFromCharIndex(k + 1);
				if (k < n && display[k] != '\n' && b.Y == a.Y && pt.X > (a.X + b.X) / 2) k++;
			}
			ApplyEdit(k, k, (string)e.Data.GetData(DataFormats.Html));
			// The button is released over the editor.
			OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
		}

		/// <summary>
		/// The shown character under the point, or -1.
		/// </summary>
		private int CharAt(int x, int y)
		{
			if (display.Length == 0) return -1;
			int k = box.GetCharIndexFromPosition(new Point(x, y));
			if (k < 0 || k >= display.Length) return -1;
			Point a = box.GetPositionFromCharIndex(k), b = box.GetPositionFromCharIndex(k + 1);
			if (x < a.X || y < a.Y || (b.Y == a.Y && x > b.X)) return -1;
			return k;
		}

		/// <summary>
		/// The character whose formatting the selection has: the first selected one, or the one
		/// before the caret.
		/// </summary>
		private int FormatIndex()
		{
			Sync();
			int k = box.SelectionStart;
			if (box.SelectionLength == 0 && k > 0) k--;
			return Math.Min(k, display.Length - 1);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			box.Focus();
		}

		private void OnUpdateUI()
		{
			if (UpdateUI != null) UpdateUI(this, new HtmlUpdateUIEventArgs());
		}

		private void RaiseReady()
		{
			if (!IsDisposed && ReadyStateChanged != null)
				ReadyStateChanged(this, new ReadyStateChangedEventArgs("complete"));
		}

		private void box_HandleCreated(object sender, EventArgs e)
		{
			// Formatting given to the box before it has a window, or while it gets one, is lost;
			// it is shown again once the window is made.
			box.BeginInvoke(new MethodInvoker(ShowAgain));
		}

		private void ShowAgain()
		{
			Render(box.SelectionStart, box.SelectionLength);
			if (readyPending)
			{
				readyPending = false;
				RaiseReady();
			}
		}

		#endregion

		#region Rendering

		private Font BaseFont
		{
			get { return composeSettings.DefaultFont != null ? composeSettings.DefaultFont : Font; }
		}

		/// <summary>
		/// Where the tag starting at i ends, or -1 when no tag starts there.
		/// </summary>
		private int TagEnd(int i)
		{
			if (i + 1 >= source.Length) return -1;
			if (string.CompareOrdinal(source, i, "<!--", 0, 4) == 0)
			{
				int close = source.IndexOf("-->", i + 4);
				return close < 0 ? source.Length : close + 3;
			}
			char c = source[i + 1];
			if (!char.IsLetter(c) && c != '/' && c != '!' && c != '?') return -1;
			char quote = '\0', last = '\0';
			for (int j = i + 1; j < source.Length; j++)
			{
				c = source[j];
				if (quote != '\0')
				{
					if (c == quote) quote = '\0';
				}
				else if ((c == '"' || c == '\'') && last == '=')
					quote = c;
				else if (c == '>')
					return j + 1;
				if (!char.IsWhiteSpace(c)) last = c;
			}
			return -1;
		}

		/// <summary>
		/// Where the element whose start tag is at start ends (after its end tag).
		/// </summary>
		private int ElementEnd(int start)
		{
			int i = TagEnd(start);
			string name = tagName.Match(source.Substring(start, i - start)).Groups[2].Value.ToLower();
			if (name == "br" || name == "img" || name == "hr") return i;
			int depth = 1;
			while (i < source.Length)
			{
				int lt = source.IndexOf('<', i);
				if (lt < 0) break;
				int e = TagEnd(lt);
				if (e < 0)
				{
					i = lt + 1;
					continue;
				}
				Match m = tagName.Match(source.Substring(lt, e - lt));
				if (m.Success && m.Groups[2].Value.ToLower() == name)
				{
					depth += m.Groups[1].Value == "/" ? -1 : 1;
					if (depth == 0) return e;
				}
				i = e;
			}
			return source.Length;
		}

		private static Hashtable Attributes(string tag)
		{
			Hashtable values = new Hashtable();
			foreach (Match m in attribute.Matches(tag))
			{
				string name = m.Groups[1].Value.ToLower(), v = m.Groups[2].Value;
				if (v[0] == '"' || v[0] == '\'') v = v.Substring(1, v.Length - 2);
				if (!values.Contains(name)) values[name] = WebUtility.HtmlDecode(v);
			}
			return values;
		}

		private Fmt MakeFmt(int bold, int italic, int underline, ArrayList fonts, ArrayList aligns, DocAnchor link)
		{
			Fmt f = new Fmt();
			f.Bold = bold > 0;
			f.Italic = italic > 0;
			f.Underline = underline > 0;
			f.Face = BaseFont.Name;
			f.Size = BaseFont.SizeInPoints;
			foreach (object[] font in fonts)
			{
				if (font[1] != null) f.Face = (string)font[1];
				if ((float)font[2] > 0) f.Size = (float)font[2];
			}
			f.Align = HorizontalAlignment.Left;
			foreach (object[] align in aligns)
				if (align[1] != null) f.Align = (HorizontalAlignment)align[1];
			f.Link = link;
			return f;
		}

		private static void Pop(ArrayList stack, string name)
		{
			for (int k = stack.Count - 1; k >= 0; k--)
			{
				if ((string)((object[])stack[k])[0] == name)
				{
					stack.RemoveAt(k);
					return;
				}
			}
		}

		private void Add(StringBuilder text, char c, int start, int length, Fmt f)
		{
			text.Append(c);
			spanStart.Add(start);
			spanLen.Add(length);
			fmts.Add(f);
		}

		/// <summary>
		/// Shows the source with the given selection.
		/// </summary>
		private void Render(int selStart, int selLength)
		{
			Parse();
			Show(selStart, selLength);
		}

		/// <summary>
		/// Reads the source into the shown text, its spans and formatting, and the anchors.
		/// </summary>
		private void Parse()
		{
			StringBuilder text = new StringBuilder();
			spanStart.Clear();
			spanLen.Clear();
			fmts.Clear();
			ArrayList old = anchors;
			anchors = new ArrayList();
			bodyPos = -1;
			int bold = 0, italic = 0, underline = 0, hidden = 0;
			ArrayList fonts = new ArrayList(), aligns = new ArrayList();
			DocAnchor link = null;
			Fmt fmt = null;
			int i = 0;
			while (i < source.Length)
			{
				if (fmt == null) fmt = MakeFmt(bold, italic, underline, fonts, aligns, link);
				char c = source[i];
				bool lineStart = text.Length == 0 || text[text.Length - 1] == '\n';
				int tagEnd = c == '<' ? TagEnd(i) : -1;
				if (tagEnd > 0)
				{
					string tag = source.Substring(i, tagEnd - i);
					Match m = tagName.Match(tag);
					string name = m.Groups[2].Value.ToLower();
					bool close = m.Groups[1].Value == "/";
					int d = close ? -1 : 1;
					Hashtable at = close ? new Hashtable() : Attributes(tag);
					switch (m.Success ? name : "")
					{
						case "b": case "strong": bold = Math.Max(0, bold + d); break;
						case "i": case "em": italic = Math.Max(0, italic + d); break;
						case "u": underline = Math.Max(0, underline + d); break;
						case "head": case "title": case "style": case "script": hidden = Math.Max(0, hidden + d); break;
						case "body":
							if (!close) bodyPos = tagEnd;
							break;
						case "br":
							if (hidden == 0) Add(text, '\n', i, tagEnd - i, fmt);
							break;
						case "a":
							link = null;
							if (!close && at["href"] != null)
							{
								link = FindAnchor(old, i);
								string href = (string)at["href"];
								link.hrefValue = href.IndexOf(':') < 0 ? "about:blank" + href : href;
								link.nameValue = (string)at["name"];
								anchors.Add(link);
							}
							break;
						case "font": case "span":
							if (close)
								Pop(fonts, name);
							else
								fonts.Add(FontEntry(name, at));
							break;
						default:
							if (blockTags.IndexOf(" " + name + " ") < 0) break;
							if (hidden == 0 && !lineStart) Add(text, '\n', tagEnd, 0, fmt);
							if (close)
								Pop(aligns, name);
							else if (name != "hr")
							{
								string align = name == "center" ? "center" : (string)at["align"];
								object value = null;
								if (align == "center") value = HorizontalAlignment.Center;
								else if (align == "right") value = HorizontalAlignment.Right;
								else if (align != null) value = HorizontalAlignment.Left;
								aligns.Add(new object[] { name, value });
							}
							break;
					}
					fmt = null;
					i = tagEnd;
				}
				else if (c == ' ' || c == '\t' || c == '\r' || c == '\n')
				{
					// A run of white space shows as one space, and not at the start of a line.
					int j = i;
					while (j < source.Length && " \t\r\n".IndexOf(source[j]) >= 0) j++;
					if (hidden == 0 && !lineStart && text[text.Length - 1] != ' ')
						Add(text, ' ', i, j - i, fmt);
					i = j;
				}
				else
				{
					string s = c.ToString();
					int length = 1;
					Match m = c == '&' ? entity.Match(source, i) : null;
					if (m != null && m.Success && WebUtility.HtmlDecode(m.Value) != m.Value)
					{
						s = WebUtility.HtmlDecode(m.Value);
						length = m.Length;
					}
					if (hidden == 0)
					{
						Add(text, s[0], i, length, fmt);
						for (int k = 1; k < s.Length; k++)
							Add(text, s[k], i + length, 0, fmt);
					}
					i += length;
				}
			}
			display = text.ToString();
			if (bodyPos < 0) bodyPos = source.Length;
			// Anchors no longer in the document are left detached.
			foreach (DocAnchor a in old)
				a.start = -1;
		}

		private void Show(int selStart, int selLength)
		{
			rendering = true;
			box.ReadOnly = !designMode;
			box.BackColor = composeSettings.BackColor;
			// Before the box has a window, Mono drops formatting and can fail measuring it when the
			// window is made: plain text is shown until then (see ShowAgain).
			if (box.IsHandleCreated)
				box.Rtf = ToRtf();
			else
				box.Text = display;
			selStart = Math.Min(selStart, display.Length);
			box.Select(selStart, Math.Min(selLength, display.Length - selStart));
			if (designMode) box.ScrollToCaret();
			rendering = false;
		}

		/// <summary>
		/// The anchor object of the previous rendering with the same markup, or a new one.
		/// </summary>
		private DocAnchor FindAnchor(ArrayList old, int start)
		{
			int end = ElementEnd(start);
			string markup = source.Substring(start, end - start);
			DocAnchor anchor = null;
			for (int k = 0; k < old.Count && anchor == null; k++)
			{
				if (((DocAnchor)old[k]).markup == markup)
				{
					anchor = (DocAnchor)old[k];
					old.RemoveAt(k);
				}
			}
			if (anchor == null) anchor = new DocAnchor(this, start, end);
			anchor.start = start;
			anchor.end = end;
			anchor.markup = markup;
			return anchor;
		}

		/// <summary>
		/// { tag, face or null, size in points or 0 } from a font or span tag.
		/// </summary>
		private static object[] FontEntry(string name, Hashtable at)
		{
			string face = (string)at["face"], style = (string)at["style"], size = (string)at["size"];
			float points = 0;
			if (style != null)
			{
				Match m = Regex.Match(style, @"font-family\s*:\s*([^;]+)");
				if (m.Success) face = m.Groups[1].Value;
				m = Regex.Match(style, @"font-size\s*:\s*([0-9.]+)\s*(pt|px)?");
				if (m.Success)
					points = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) * (m.Groups[2].Value == "px" ? 0.75f : 1f);
			}
			int n;
			if (size != null && int.TryParse(size, out n))
			{
				if (size[0] == '+' || size[0] == '-') n += 3;
				points = htmlSizes[Math.Min(7, Math.Max(1, n)) - 1];
			}
			if (face != null) face = face.Split(',')[0].Trim().Trim('"', '\'');
			return new object[] { name, face, points };
		}

		private string ToRtf()
		{
			ArrayList faces = new ArrayList();
			StringBuilder body = new StringBuilder();
			Fmt last = null;
			for (int k = 0; k < display.Length; k++)
			{
				Fmt f = fmts[k];
				bool paragraph = k == 0 || display[k - 1] == '\n';
				if (paragraph)
					body.Append(f.Align == HorizontalAlignment.Center ? @"\pard\qc" : f.Align == HorizontalAlignment.Right ? @"\pard\qr" : @"\pard\ql");
				if (paragraph || f != last)
				{
					int face = faces.IndexOf(f.Face);
					if (face < 0) face = faces.Add(f.Face);
					body.AppendFormat(@"\plain\f{0}\fs{1}\cf{2}", face, (int)Math.Round(f.Size * 2), f.Link != null ? 2 : 1);
					if (f.Bold) body.Append(@"\b");
					if (f.Italic) body.Append(@"\i");
					if (f.Underline || f.Link != null) body.Append(@"\ul");
					body.Append(' ');
					last = f;
				}
				char c = display[k];
				if (c == '\n') body.Append("\\par\n");
				else if (c == '\\' || c == '{' || c == '}') body.Append('\\').Append(c);
				else if (c > 127) body.Append(@"\u").Append((short)c).Append('?');
				else body.Append(c);
			}
			if (faces.Count == 0) faces.Add(BaseFont.Name);
			StringBuilder rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl");
			for (int k = 0; k < faces.Count; k++)
				rtf.AppendFormat(@"{{\f{0} {1};}}", k, faces[k]);
			Color fore = composeSettings.ForeColor;
			rtf.AppendFormat(@"}}{{\colortbl;\red{0}\green{1}\blue{2};\red0\green0\blue255;}}", fore.R, fore.G, fore.B);
			return rtf.Append(body).Append('}').ToString();
		}

		#endregion
	}
}
