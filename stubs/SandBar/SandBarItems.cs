// Stand-in for the TD.SandBar library's toolbar and menu items (buttons, combo boxes, menus and
// menu entries). Only the members XMAS calls, each item backed by a Windows Forms ToolStripItem.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace TD.SandBar
{
	/// <summary>
	/// The items of a toolbar, or the entries of a menu.
	/// </summary>
	public class ToolbarItemCollection : CollectionBase
	{
		private ToolStripItemCollection target;

		internal ToolbarItemCollection(ToolStripItemCollection target)
		{
			this.target = target;
		}

		public void AddRange(ToolbarItemBase[] items)
		{
			foreach (ToolbarItemBase item in items)
			{
				List.Add(item);
				target.Add(item.separator);
				if (item.label != null)
					target.Add(item.label);
				target.Add(item.item);
			}
		}
	}

	/// <summary>
	/// Base of every toolbar and menu item. The item shows as a ToolStripItem, after a separator
	/// when BeginGroup is set.
	/// </summary>
	public abstract class ToolbarItemBase
	{
		internal ToolStripItem item;
		internal ToolStripSeparator separator = new ToolStripSeparator();
		internal ToolStripLabel label;
		private bool visible = true;
		private bool beginGroup;
		private object tag;
		private Icon icon;

		protected ToolbarItemBase(ToolStripItem item)
		{
			this.item = item;
			item.ImageScaling = ToolStripItemImageScaling.None;
			separator.Visible = false;
		}

		public bool Enabled
		{
			get { return item.Enabled; }
			set
			{
				item.Enabled = value;
				if (label != null)
					label.Enabled = value;
			}
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				item.Visible = value;
				if (label != null)
					label.Visible = value;
				separator.Visible = visible && beginGroup;
			}
		}

		/// <summary>
		/// Puts a separator before the item.
		/// </summary>
		public bool BeginGroup
		{
			get { return beginGroup; }
			set
			{
				beginGroup = value;
				separator.Visible = visible && beginGroup;
			}
		}

		public string Text
		{
			get { return label != null ? label.Text : item.Text; }
			set
			{
				if (label != null)
					label.Text = value;
				else
					item.Text = value;
			}
		}

		public string ToolTipText
		{
			get { return item.ToolTipText; }
			set
			{
				item.ToolTipText = value;
				if (label != null)
					label.ToolTipText = value;
			}
		}

		/// <summary>
		/// Index into the ImageList of the bar (for a menu entry, of the menu bar).
		/// </summary>
		public int ImageIndex
		{
			get { return item.ImageIndex; }
			set { item.ImageIndex = value; }
		}

		public Icon Icon
		{
			get { return icon; }
			set
			{
				icon = value;
				if (value != null)
					item.Image = value.ToBitmap();
			}
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}
	}

	/// <summary>
	/// A toolbar button. A click raises its ToolBar's ButtonClick, then its BuddyMenu's Activate.
	/// </summary>
	public class ButtonItem : ToolbarItemBase
	{
		private MenuButtonItem buddyMenu;

		public ButtonItem() : base(new ToolStripButton())
		{
			item.Click += new EventHandler(item_Click);
		}

		public MenuButtonItem BuddyMenu
		{
			get { return buddyMenu; }
			set { buddyMenu = value; }
		}

		public bool Checked
		{
			get { return ((ToolStripButton)item).Checked; }
			set { ((ToolStripButton)item).Checked = value; }
		}

		private void item_Click(object sender, EventArgs e)
		{
			ToolBar bar = item.Owner as ToolBar;
			if (bar != null)
				bar.OnButtonClick(new ToolBarItemEventArgs(this));
			if (buddyMenu != null)
				buddyMenu.OnActivate(EventArgs.Empty);
		}
	}

	/// <summary>
	/// Left and right margins of a toolbar combo box.
	/// </summary>
	public class ItemPadding
	{
		private ToolStripItem item;

		internal ItemPadding(ToolStripItem item)
		{
			this.item = item;
		}

		public int Left
		{
			get { return item.Margin.Left; }
			set
			{
				Padding p = item.Margin;
				p.Left = value;
				item.Margin = p;
			}
		}

		public int Right
		{
			get { return item.Margin.Right; }
			set
			{
				Padding p = item.Margin;
				p.Right = value;
				item.Margin = p;
			}
		}
	}

	/// <summary>
	/// A combo box hosted in a toolbar, with its Text as a label before it.
	/// </summary>
	public class ComboBoxItem : ToolbarItemBase
	{
		private ItemPadding padding;

		public ComboBoxItem() : base(new ToolStripComboBox())
		{
			label = new ToolStripLabel();
			padding = new ItemPadding(item);
		}

		public ComboBox ComboBox
		{
			get { return ((ToolStripComboBox)item).ComboBox; }
		}

		public ComboBox.ObjectCollection Items
		{
			get { return ComboBox.Items; }
		}

		public int ControlWidth
		{
			get { return item.Width; }
			set { item.Width = value; }
		}

		public ComboBoxStyle DropDownStyle
		{
			get { return ((ToolStripComboBox)item).DropDownStyle; }
			set { ((ToolStripComboBox)item).DropDownStyle = value; }
		}

		public ItemPadding Padding
		{
			get { return padding; }
		}
	}

	/// <summary>
	/// A top-level menu of a MenuBar. With MdiWindowList set, it lists the open MDI children of
	/// the form under its own entries, and choosing one activates it.
	/// </summary>
	public class MenuBarItem : ToolbarItemBase
	{
		private ToolbarItemCollection menuItems;
		private bool mdiWindowList;
		private ArrayList windowItems = new ArrayList();

		public MenuBarItem() : base(new ToolStripMenuItem())
		{
			menuItems = new ToolbarItemCollection(((ToolStripMenuItem)item).DropDownItems);
			((ToolStripMenuItem)item).DropDownOpening += new EventHandler(item_DropDownOpening);
		}

		public ToolbarItemCollection MenuItems
		{
			get { return menuItems; }
		}

		public bool MdiWindowList
		{
			get { return mdiWindowList; }
			set { mdiWindowList = value; }
		}

		private void item_DropDownOpening(object sender, EventArgs e)
		{
			ToolStripDropDown menu = ((ToolStripMenuItem)item).DropDown;
			if (item.Owner != null)
				menu.ImageList = item.Owner.ImageList;

			foreach (ToolStripItem w in windowItems)
				menu.Items.Remove(w);
			windowItems.Clear();

			Form form = item.Owner == null ? null : item.Owner.FindForm();
			if (!mdiWindowList || form == null || !form.IsMdiContainer)
				return;
			foreach (Form child in form.MdiChildren)
			{
				if (!child.Visible)
					continue;
				if (windowItems.Count == 0)
					windowItems.Add(new ToolStripSeparator());
				ToolStripMenuItem w = new ToolStripMenuItem("&" + windowItems.Count + " " + child.Text);
				w.Checked = child == form.ActiveMdiChild;
				w.Tag = child;
				w.Click += new EventHandler(windowItem_Click);
				windowItems.Add(w);
			}
			foreach (ToolStripItem w in windowItems)
				menu.Items.Add(w);
		}

		private void windowItem_Click(object sender, EventArgs e)
		{
			Form child = (Form)((ToolStripMenuItem)sender).Tag;
			if (child.WindowState == FormWindowState.Minimized)
				child.WindowState = FormWindowState.Normal;
			child.Activate();
		}
	}

	/// <summary>
	/// An entry of a menu. Choosing it (or clicking a button whose BuddyMenu it is) raises Activate.
	/// </summary>
	public class MenuButtonItem : ToolbarItemBase
	{
		public delegate void ActivateEventHandler(object sender, EventArgs e);

		public event ActivateEventHandler Activate;

		public MenuButtonItem() : base(new ToolStripMenuItem())
		{
			item.Click += new EventHandler(item_Click);
		}

		public bool Checked
		{
			get { return ((ToolStripMenuItem)item).Checked; }
			set { ((ToolStripMenuItem)item).Checked = value; }
		}

		public Shortcut Shortcut
		{
			get { return (Shortcut)((ToolStripMenuItem)item).ShortcutKeys; }
			set { ((ToolStripMenuItem)item).ShortcutKeys = (Keys)value; }
		}

		private void item_Click(object sender, EventArgs e)
		{
			OnActivate(EventArgs.Empty);
		}

		internal void OnActivate(EventArgs e)
		{
			if (Activate != null)
				Activate(this, e);
		}
	}
}
