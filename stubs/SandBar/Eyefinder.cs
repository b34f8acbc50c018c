// Stand-in for the TD.Eyefinder navigation bar (a side bar of panes, one button each). Only the
// members XMAS calls, built from Windows Forms panels and buttons.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TD.Eyefinder
{
	/// <summary>
	/// One page of a NavigationBar. Its controls show while it is the selected pane; a Listed
	/// pane also gets a button in the bar.
	/// </summary>
	public class NavigationPane : Panel
	{
		internal Button button = new Button();
		private Image largeImage;
		private Image smallImage;
		private bool listed = true;

		public NavigationPane()
		{
			button.FlatStyle = FlatStyle.Flat;
			button.TextAlign = ContentAlignment.MiddleLeft;
			button.ImageAlign = ContentAlignment.MiddleLeft;
			button.TextImageRelation = TextImageRelation.ImageBeforeText;
			button.Click += new EventHandler(button_Click);
		}

		public Image LargeImage
		{
			get { return largeImage; }
			set
			{
				largeImage = value;
				if (Parent != null)
					Parent.PerformLayout();
			}
		}

		public Image SmallImage
		{
			get { return smallImage; }
			set
			{
				smallImage = value;
				if (Parent != null)
					Parent.PerformLayout();
			}
		}

		/// <summary>
		/// Whether the bar offers a button for the pane.
		/// </summary>
		public bool Listed
		{
			get { return listed; }
			set
			{
				listed = value;
				button.Visible = value;
				if (Parent != null)
					Parent.PerformLayout();
			}
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (Parent != null)
			{
				Parent.PerformLayout();
				Parent.Invalidate();
			}
		}

		private void button_Click(object sender, EventArgs e)
		{
			NavigationBar bar = Parent as NavigationBar;
			if (bar != null)
				bar.SelectedPane = this;
		}
	}

	/// <summary>
	/// The side bar: a header with the selected pane's Text, the selected pane below it, and at
	/// the bottom a large button for each of the first ShowPanes listed panes. The other listed
	/// panes get small buttons in the last row, beside the options button (more or fewer
	/// buttons, and which panes are listed).
	/// </summary>
	public class NavigationBar : Control
	{
		private const int ButtonHeight = 32;
		private const int SmallButtonWidth = 28;

		public event EventHandler SelectedPaneChanged;

		private NavigationPane selectedPane;
		private int showPanes = 6;
		private Font headerFont = new Font("Tahoma", 12F, FontStyle.Bold);
		private Font paneFont = new Font("Tahoma", 8.25F, FontStyle.Bold);
		private string addRemoveButtonsText = "&Add or Remove Buttons";
		private string fewerButtonsText = "Show &Fewer Buttons";
		private string moreButtonsText = "Show &More Buttons";
		private string paneOptionsText = "Na&vigation Pane Options...";
		private Button optionsButton = new Button();
		private ContextMenuStrip optionsMenu = new ContextMenuStrip();
		private ToolTip tips = new ToolTip();

		public NavigationBar()
		{
			optionsButton.FlatStyle = FlatStyle.Flat;
			optionsButton.Text = ">>";
			optionsButton.Click += new EventHandler(optionsButton_Click);
			Controls.Add(optionsButton);
			ResizeRedraw = true;
		}

		public NavigationPane SelectedPane
		{
			get { return selectedPane; }
			set
			{
				if (value == selectedPane)
					return;
				selectedPane = value;
				foreach (NavigationPane pane in Panes())
					pane.Visible = pane == selectedPane;
				PerformLayout();
				Invalidate();
				if (SelectedPaneChanged != null)
					SelectedPaneChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// How many listed panes get a large button.
		/// </summary>
		public int ShowPanes
		{
			get { return showPanes; }
			set
			{
				showPanes = Math.Max(0, value);
				PerformLayout();
			}
		}

		public Font HeaderFont
		{
			get { return headerFont; }
			set
			{
				headerFont = value;
				PerformLayout();
			}
		}

		public Font PaneFont
		{
			get { return paneFont; }
			set
			{
				paneFont = value;
				PerformLayout();
			}
		}

		public string AddRemoveButtonsText
		{
			get { return addRemoveButtonsText; }
			set { addRemoveButtonsText = value; }
		}

		public string FewerButtonsText
		{
			get { return fewerButtonsText; }
			set { fewerButtonsText = value; }
		}

		public string MoreButtonsText
		{
			get { return moreButtonsText; }
			set { moreButtonsText = value; }
		}

		/// <summary>
		/// Kept for the designer; this stand-in has no pane options dialog.
		/// </summary>
		public string PaneOptionsText
		{
			get { return paneOptionsText; }
			set { paneOptionsText = value; }
		}

		private int HeaderHeight
		{
			get { return headerFont.Height + 8; }
		}

		private int ListedCount()
		{
			int listed = 0;
			foreach (NavigationPane pane in Panes())
				if (pane.Listed)
					listed++;
			return listed;
		}

		private NavigationPane[] Panes()
		{
			ArrayList panes = new ArrayList();
			foreach (Control c in Controls)
				if (c is NavigationPane)
					panes.Add(c);
			return (NavigationPane[])panes.ToArray(typeof(NavigationPane));
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			NavigationPane pane = e.Control as NavigationPane;
			if (pane != null)
			{
				pane.Visible = pane == selectedPane;
				Controls.Add(pane.button);
				PerformLayout();
			}
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			NavigationPane pane = e.Control as NavigationPane;
			if (pane != null)
			{
				Controls.Remove(pane.button);
				if (pane == selectedPane)
					SelectedPane = null;
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int width = ClientSize.Width;
			int bottom = ClientSize.Height - ButtonHeight;
			optionsButton.Bounds = new Rectangle(width - SmallButtonWidth, bottom, SmallButtonWidth, ButtonHeight);

			int large = Math.Min(showPanes, ListedCount());
			int top = bottom - large * ButtonHeight;
			int small = 0;
			int n = 0;
			foreach (NavigationPane pane in Panes())
			{
				Button b = pane.button;
				b.BackColor = pane == selectedPane ? SystemColors.ControlDark : SystemColors.Control;
				if (pane.Listed && n < large)
				{
					b.Text = pane.Text;
					b.Image = pane.LargeImage;
					b.Bounds = new Rectangle(0, top + n * ButtonHeight, width, ButtonHeight);
					tips.SetToolTip(b, null);
					n++;
				}
				else if (pane.Listed)
				{
					Image image = pane.SmallImage != null ? pane.SmallImage : pane.LargeImage;
					b.Text = image == null ? pane.Text.Substring(0, Math.Min(1, pane.Text.Length)) : "";
					b.Image = image;
					b.Bounds = new Rectangle(small * SmallButtonWidth, bottom, SmallButtonWidth, ButtonHeight);
					tips.SetToolTip(b, pane.Text);
					small++;
				}
				b.Font = paneFont;
				pane.Bounds = new Rectangle(0, HeaderHeight, width, Math.Max(0, top - HeaderHeight));
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Rectangle header = new Rectangle(0, 0, ClientSize.Width, HeaderHeight);
			e.Graphics.FillRectangle(SystemBrushes.ControlDark, header);
			if (selectedPane != null)
				TextRenderer.DrawText(e.Graphics, selectedPane.Text, headerFont, header, SystemColors.ControlLightLight, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
		}

		private void optionsButton_Click(object sender, EventArgs e)
		{
			optionsMenu.Items.Clear();
			int listed = ListedCount();
			ToolStripItem more = optionsMenu.Items.Add(moreButtonsText, null, new EventHandler(moreItem_Click));
			more.Enabled = showPanes < listed;
			ToolStripItem fewer = optionsMenu.Items.Add(fewerButtonsText, null, new EventHandler(fewerItem_Click));
			fewer.Enabled = showPanes > 0 && listed > 0;
			ToolStripMenuItem addRemove = new ToolStripMenuItem(addRemoveButtonsText);
			foreach (NavigationPane pane in Panes())
			{
				ToolStripMenuItem item = new ToolStripMenuItem(pane.Text);
				item.Checked = pane.Listed;
				item.Tag = pane;
				item.Click += new EventHandler(paneItem_Click);
				addRemove.DropDownItems.Add(item);
			}
			optionsMenu.Items.Add(addRemove);
			optionsMenu.Show(optionsButton, new Point(0, 0), ToolStripDropDownDirection.AboveRight);
		}

		private void moreItem_Click(object sender, EventArgs e)
		{
			ShowPanes = showPanes + 1;
		}

		private void fewerItem_Click(object sender, EventArgs e)
		{
			ShowPanes = Math.Min(showPanes, ListedCount()) - 1;
		}

		private void paneItem_Click(object sender, EventArgs e)
		{
			NavigationPane pane = (NavigationPane)((ToolStripMenuItem)sender).Tag;
			pane.Listed = !pane.Listed;
		}
	}
}
