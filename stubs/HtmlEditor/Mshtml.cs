// Stands in for the MSHTML document interfaces (namespace mshtml) that the essay editor uses,
// with only the members EssayForm3 calls. The objects behind them are the HtmlEditor
// stand-in's view of its HTML source text (stubs/HtmlEditor/HtmlEditor.cs).
using System;
using System.Collections;

namespace mshtml
{
	public interface IHTMLElement
	{
		/// <summary>The element's markup; setting it replaces the element in the document.</summary>
		string outerHTML { get; set; }
		/// <summary>The elements inside this one (an IHTMLElementCollection).</summary>
		object all { get; }
	}

	public interface IHTMLImgElement
	{
	}

	public interface HTMLAnchorElement : IHTMLElement
	{
		string href { get; }
		string name { get; }
	}

	public interface IHTMLElementCollection : IEnumerable
	{
	}

	public interface IHTMLTxtRange
	{
		/// <summary>Replaces the range (the selection, or the caret) with the markup.</summary>
		void pasteHTML(string html);
	}

	public interface IHTMLSelectionObject
	{
		/// <summary>"None" or "Text".</summary>
		string type { get; }
		object createRange();
	}

	public interface IHTMLDocument2
	{
		IHTMLSelectionObject selection { get; }
		/// <summary>The document's &lt;a href&gt; anchors in document order; the same object for the same anchor.</summary>
		IHTMLElementCollection links { get; }
	}

	public interface HTMLDocument : IHTMLDocument2
	{
	}
}

namespace onlyconnect
{
	using mshtml;

	/// <summary>
	/// An element of the editor's source: the text from its start tag to the end of its end tag.
	/// </summary>
	internal class DocElement : IHTMLElement
	{
		internal HtmlEditor editor;
		internal int start, end;

		internal DocElement(HtmlEditor editor, int start, int end)
		{
			this.editor = editor;
			this.start = start;
			this.end = end;
		}

		public string outerHTML
		{
			get { return start < 0 ? "" : editor.GetDocumentSource().Substring(start, end - start); }
			set
			{
				// An element no longer in the document changes nothing.
				if (start >= 0) editor.ReplaceSource(start, end, value);
			}
		}

		public object all
		{
			get { return new DocCollection(start < 0 ? new ArrayList() : editor.ElementsIn(start, end)); }
		}
	}

	internal class DocImage : DocElement, IHTMLImgElement
	{
		internal DocImage(HtmlEditor editor, int start, int end) : base(editor, start, end)
		{
		}
	}

	internal class DocAnchor : DocElement, HTMLAnchorElement
	{
		internal string hrefValue, nameValue;
		/// <summary>The markup at the last rendering, to find the same anchor again.</summary>
		internal string markup;

		internal DocAnchor(HtmlEditor editor, int start, int end) : base(editor, start, end)
		{
		}

		public string href
		{
			get { return hrefValue; }
		}

		public string name
		{
			get { return nameValue; }
		}
	}

	internal class DocCollection : IHTMLElementCollection
	{
		private ArrayList items;

		internal DocCollection(ArrayList items)
		{
			this.items = items;
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	internal class DocRange : IHTMLTxtRange
	{
		private HtmlEditor editor;

		internal DocRange(HtmlEditor editor)
		{
			this.editor = editor;
		}

		public void pasteHTML(string html)
		{
			editor.PasteHtml(html);
		}
	}

	internal class DocSelection : IHTMLSelectionObject
	{
		private HtmlEditor editor;

		internal DocSelection(HtmlEditor editor)
		{
			this.editor = editor;
		}

		public string type
		{
			get { return editor.HasSelection ? "Text" : "None"; }
		}

		public object createRange()
		{
			return new DocRange(editor);
		}
	}

	internal class DocDocument : HTMLDocument
	{
		private HtmlEditor editor;

		internal DocDocument(HtmlEditor editor)
		{
			this.editor = editor;
		}

		public IHTMLSelectionObject selection
		{
			get { return new DocSelection(editor); }
		}

		public IHTMLElementCollection links
		{
			get { return new DocCollection((ArrayList)editor.Links.Clone()); }
		}
	}
}
