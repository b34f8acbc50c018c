// Stand-in for the TD.SandBar menu and toolbar library (the manager, the dock containers, the
// menu bar and the toolbars). Only the members XMAS calls, built on Windows Forms' ToolStrip.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>
	/// Where a toolbar button's text sits beside its image.
	/// </summary>
	public enum ToolBarTextAlign
	{
		Right,
		Underneath
	}

	/// <summary>
	/// Names the toolbar item that was clicked.
	/// </summary>
	public class ToolBarItemEventArgs : EventArgs
	{
		private ToolbarItemBase item;

		public ToolBarItemEventArgs(ToolbarItemBase item)
		{
			this.item = item;
		}

		public ToolbarItemBase Item
		{
			get { return item; }
		}
	}

	/// <summary>
	/// Argument of a menu's popup event.
	/// </summary>
	public class MenuPopupEventArgs : EventArgs
	{
	}

	/// <summary>
	/// Keeps track of the four dock containers of a form, and saves and restores which bars are
	/// shown and where they are docked.
	/// </summary>
	public class SandBarManager : Component
	{
		private ToolBarContainer topContainer;
		private ToolBarContainer bottomContainer;
		private ToolBarContainer leftContainer;
		private ToolBarContainer rightContainer;
		private Form ownerForm;
		private ContextMenuStrip barsMenu = new ContextMenuStrip();

		public ToolBarContainer TopContainer
		{
			get { return topContainer; }
			set { topContainer = value; }
		}

		public ToolBarContainer BottomContainer
		{
			get { return bottomContainer; }
			set { bottomContainer = value; }
		}

		public ToolBarContainer LeftContainer
		{
			get { return leftContainer; }
			set { leftContainer = value; }
		}

		public ToolBarContainer RightContainer
		{
			get { return rightContainer; }
			set { rightContainer = value; }
		}

		public Form OwnerForm
		{
			get { return ownerForm; }
			set { ownerForm = value; }
		}

		private ToolBarContainer[] Containers()
		{
			return new ToolBarContainer[] {topContainer, bottomContainer, leftContainer, rightContainer};
		}

		/// <summary>
		/// One "guid,dock,line,shown;" entry per bar docked in the containers.
		/// </summary>
		public string GetLayout()
		{
			StringBuilder layout = new StringBuilder();

			foreach (ToolBarContainer c in Containers())
			{
				if (c == null)
					continue;
				foreach (Control ctl in c.Controls)
				{
					ToolBar bar = ctl as ToolBar;
					if (bar != null)
						layout.Append(bar.Guid + "," + c.Dock + "," + bar.DockLine + "," + bar.Shown + ";");
				}
			}
			return layout.ToString();
		}

		/// <summary>
		/// Applies a string made by GetLayout. A string that can't be read changes nothing, and
		/// bars it doesn't name stay where they are.
		/// </summary>
		public void SetLayout(string layout)
		{
			if (layout == null)
				return;

			ArrayList entries = new ArrayList();
			try
			{
				foreach (string entry in layout.Trim().Split(';'))
				{
					if (entry.Length == 0)
						continue;
					string[] f = entry.Split(',');
					if (f.Length != 4)
						return;
					ToolBar bar = FindBar(new Guid(f[0]));
					ToolBarContainer c = FindContainer((DockStyle)Enum.Parse(typeof(DockStyle), f[1]));
					int line = int.Parse(f[2]);
					bool shown = bool.Parse(f[3]);
					if (c == null)
						return;
					if (bar != null)
						entries.Add(new object[] {bar, c, line, shown});
				}
			}
			catch (Exception)
			{
				return;
			}

			foreach (object[] e in entries)
			{
				ToolBar bar = (ToolBar)e[0];
				ToolBarContainer c = (ToolBarContainer)e[1];
				if (bar.Parent != c)
					c.Controls.Add(bar);
				bar.DockLine = (int)e[2];
				bar.Shown = (bool)e[3];
			}
		}

		private ToolBar FindBar(Guid guid)
		{
			foreach (ToolBarContainer c in Containers())
			{
				if (c == null)
					continue;
				foreach (Control ctl in c.Controls)
					if (ctl is ToolBar && ((ToolBar)ctl).Guid == guid)
						return (ToolBar)ctl;
			}
			return null;
		}

		private ToolBarContainer FindContainer(DockStyle dock)
		{
			foreach (ToolBarContainer c in Containers())
				if (c != null && c.Dock == dock)
					return c;
			return null;
		}

		/// <summary>
		/// The right-click menu of the docks: one checked entry per toolbar, which shows or hides it.
		/// The menu bar is always shown.
		/// </summary>
		internal void ShowBarsMenu(Control control, Point location)
		{
			barsMenu.Items.Clear();
			foreach (ToolBarContainer c in Containers())
			{
				if (c == null)
					continue;
				foreach (Control ctl in c.Controls)
				{
					ToolBar bar = ctl as ToolBar;
					if (bar == null || bar is MenuBar)
						continue;
					ToolStripMenuItem item = new ToolStripMenuItem(bar.Text.Length > 0 ? bar.Text : bar.Name);
					item.Checked = bar.Shown;
					item.Tag = bar;
					item.Click += new EventHandler(barItem_Click);
					barsMenu.Items.Add(item);
				}
			}
			if (barsMenu.Items.Count > 0)
				barsMenu.Show(control, location);
		}

		private void barItem_Click(object sender, EventArgs e)
		{
			ToolBar bar = (ToolBar)((ToolStripMenuItem)sender).Tag;
			bar.Shown = !bar.Shown;
		}
	}

	/// <summary>
	/// A dock strip at one edge of the form. It stacks its bars in lines by DockLine (rows in the
	/// top and bottom docks, columns in the side docks) and sizes itself to them.
	/// </summary>
	public class ToolBarContainer : Control
	{
		private SandBarManager manager;

		public SandBarManager Manager
		{
			get { return manager; }
			set { manager = value; }
		}

		private bool Vertical
		{
			get { return Dock == DockStyle.Left || Dock == DockStyle.Right; }
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			base.OnControlAdded(e);
			PerformLayout();
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			base.OnControlRemoved(e);
			PerformLayout();
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);

			// Shown bars in DockLine order, keeping the order of Controls within a line.
			ArrayList list = new ArrayList();
			foreach (Control ctl in Controls)
				if (ctl is ToolBar && ((ToolBar)ctl).Shown)
					list.Add(ctl);
			ToolBar[] bars = (ToolBar[])list.ToArray(typeof(ToolBar));
			long[] keys = new long[bars.Length];
			for (int i = 0; i < bars.Length; i++)
				keys[i] = (long)bars[i].DockLine * 10000 + i;
			Array.Sort(keys, bars);

			int depth = 0, along = 0, lineSize = 0;
			for (int i = 0; i < bars.Length; i++)
			{
				ToolBar bar = bars[i];
				if (i > 0 && bar.DockLine != bars[i - 1].DockLine)
				{
					depth += lineSize;
					along = 0;
					lineSize = 0;
				}
				ToolStripLayoutStyle style = Vertical ? ToolStripLayoutStyle.VerticalStackWithOverflow : ToolStripLayoutStyle.HorizontalStackWithOverflow;
				if (bar.LayoutStyle != style)
				{
					// A horizontal bar keeps the height it was given; it gets it back from a side dock.
					if (Vertical)
						bar.rowHeight = bar.Height;
					bar.LayoutStyle = style;
					if (!Vertical && bar.rowHeight > 0)
						bar.Height = bar.rowHeight;
				}
				Size size = bar.GetPreferredSize(Size.Empty);
				if (Vertical)
				{
					bar.Bounds = new Rectangle(depth, along, size.Width, bar.Stretch ? Math.Max(size.Height, Height - along) : size.Height);
					along += bar.Height;
					lineSize = Math.Max(lineSize, size.Width);
				}
				else
				{
					bar.Bounds = new Rectangle(along, depth, bar.Stretch ? Math.Max(size.Width, Width - along) : size.Width, size.Height);
					along += bar.Width;
					lineSize = Math.Max(lineSize, size.Height);
				}
			}
			depth += lineSize;

			if (Vertical && Width != depth)
				Width = depth;
			else if (!Vertical && Height != depth)
				Height = depth;
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (e.Button == MouseButtons.Right && manager != null)
				manager.ShowBarsMenu(this, e.Location);
		}
	}

	/// <summary>
	/// A toolbar. Its Buttons are ButtonItems and ComboBoxItems. A click on a ButtonItem raises
	/// ButtonClick here and then Activate on the button's BuddyMenu.
	/// </summary>
	public class ToolBar : ToolStrip
	{
		public delegate void ButtonClickEventHandler(object sender, ToolBarItemEventArgs e);

		public event ButtonClickEventHandler ButtonClick;

		private ToolbarItemCollection buttons;
		private int dockLine;
		private Guid guid = Guid.Empty;
		private bool addRemoveButtonsVisible = true;
		private ToolBarTextAlign textAlign = ToolBarTextAlign.Right;
		private bool shown = true;
		internal int rowHeight;

		public ToolBar()
		{
			buttons = new ToolbarItemCollection(Items);
			Dock = DockStyle.None;
			GripStyle = ToolStripGripStyle.Hidden;
		}

		/// <summary>
		/// Access keys answer only with Alt held, so typed letters stay with the focused control.
		/// </summary>
		protected override bool ProcessMnemonic(char charCode)
		{
			return (Control.ModifierKeys & Keys.Alt) == Keys.Alt && base.ProcessMnemonic(charCode);
		}

		public ToolbarItemCollection Buttons
		{
			get { return buttons; }
		}

		/// <summary>
		/// The line of its container the bar sits on; lower lines are nearer the form's edge.
		/// </summary>
		public int DockLine
		{
			get { return dockLine; }
			set
			{
				dockLine = value;
				if (Parent != null)
					Parent.PerformLayout();
			}
		}

		/// <summary>
		/// Names the bar in the saved layout.
		/// </summary>
		public Guid Guid
		{
			get { return guid; }
			set { guid = value; }
		}

		/// <summary>
		/// Kept for the designer; this stand-in has no customize menu.
		/// </summary>
		public bool AddRemoveButtonsVisible
		{
			get { return addRemoveButtonsVisible; }
			set { addRemoveButtonsVisible = value; }
		}

		/// <summary>
		/// The chevron that lists the buttons that don't fit.
		/// </summary>
		public bool DrawActionsButton
		{
			get { return CanOverflow; }
			set { CanOverflow = value; }
		}

		public ToolBarTextAlign TextAlign
		{
			get { return textAlign; }
			set
			{
				textAlign = value;
				foreach (ToolStripItem item in Items)
					item.TextImageRelation = TextRelation();
			}
		}

		/// <summary>
		/// Whether the user (or a layout) shows the bar.
		/// </summary>
		internal bool Shown
		{
			get { return shown; }
			set
			{
				shown = value;
				Visible = value;
				if (Parent != null)
					Parent.PerformLayout();
			}
		}

		private TextImageRelation TextRelation()
		{
			return textAlign == ToolBarTextAlign.Right ? TextImageRelation.ImageBeforeText : TextImageRelation.ImageAboveText;
		}

		protected override void OnItemAdded(ToolStripItemEventArgs e)
		{
			base.OnItemAdded(e);
			e.Item.TextImageRelation = TextRelation();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			ToolBarContainer c = Parent as ToolBarContainer;
			if (e.Button == MouseButtons.Right && c != null && c.Manager != null)
				c.Manager.ShowBarsMenu(this, e.Location);
		}

		internal void OnButtonClick(ToolBarItemEventArgs e)
		{
			if (ButtonClick != null)
				ButtonClick(this, e);
		}
	}

	/// <summary>
	/// The menu bar: a toolbar whose Buttons are MenuBarItems.
	/// </summary>
	public class MenuBar : ToolBar
	{
		public MenuBar()
		{
			Stretch = true;
		}
	}
}
