/*
 * Main MDI window of the application: a menu bar, two toolbars and a right-docked navigation bar
 * of resource panels, all built in InitializeComponent. On load it registers itself and its panels
 * with FileUtility, fills the font and size choosers, applies the saved toolbar layout, hides the
 * admin menu from non-admins and opens any startup windows. The essay toolbar sends each click to
 * the active EssayForm3 child. updateVisualHints copies that child's state back into the buttons,
 * and the updating flag keeps that copy from being applied to the essay again through changeFont.
 * On close the toolbar layout is stored as a user preference and the idle handler is removed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using System.Resources;
using System.Diagnostics;

namespace XMAS
{
    /// <summary>
    /// The form is an MDI container (IsMdiContainer is set in InitializeComponent), so essays and
    /// other windows open as its children, and ActiveMdiChild decides what the essay toolbar acts
    /// on.
    /// </summary>
    public class StyledDesktop : System.Windows.Forms.Form
    {
        private TD.SandBar.SandBarManager sandBarManager1;
        private TD.SandBar.ToolBarContainer leftSandBarDock;
        private TD.SandBar.ToolBarContainer rightSandBarDock;
        private TD.SandBar.ToolBarContainer bottomSandBarDock;
        private TD.SandBar.ToolBarContainer topSandBarDock;
        private TD.SandBar.MenuBar menuBar1;
        private TD.SandBar.MenuBarItem menuBarItem4;
        private TD.SandBar.MenuBarItem menuBarItem5;
        private TD.SandBar.ToolBar toolBar1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ImageList imageList2;
        private TD.Eyefinder.NavigationBar navigationBar1;
        private TD.Eyefinder.NavigationPane navigationPane9;
        private TD.Eyefinder.NavigationPane navigationPane2;
        private TD.SandBar.MenuButtonItem menuButtonItem12;
        private TD.SandBar.MenuButtonItem optionsMenu;
        private TD.Eyefinder.NavigationPane dvdPane;
        private TD.Eyefinder.NavigationPane videoPane;
        private TD.Eyefinder.NavigationPane textPane;
        private TD.Eyefinder.NavigationPane imagePane;
        private TD.SandBar.ButtonItem newEssayButton;
        private TD.SandBar.ButtonItem newDiscussionButton;
        private TD.SandBar.ButtonItem searchButton;
        private ImageResourcePanel imageResourcePanel1;
        private TextResourcePanel textResourcePanel1;
        private VideoResourcePanel videoResourcePanel1;
        private DVDResourcePanel dvdResourcePanel1;
        private ClipPanel clipPanel1;
        private EssayPanel essayPanel1;
        private System.Windows.Forms.ImageList imageList4;
        private TD.SandBar.ToolBar essayToolBar;
        private TD.SandBar.ComboBoxItem fontChooser;
        private TD.SandBar.ComboBoxItem sizeChooser;
        private TD.SandBar.ButtonItem saveItem;
        private TD.SandBar.ButtonItem saveAsItem;
        private TD.SandBar.ButtonItem printItem;
        private TD.SandBar.ButtonItem cutItem;
        private TD.SandBar.ButtonItem copyItem;
        private TD.SandBar.ButtonItem pasteItem;
        private TD.SandBar.ButtonItem boldItem;
        private TD.SandBar.ButtonItem italicItem;
        private TD.SandBar.ButtonItem underLineItem;
        private TD.SandBar.ButtonItem leftItem;
        private TD.SandBar.ButtonItem centerItem;
        private TD.SandBar.ButtonItem rightItem;
        private TD.SandBar.ButtonItem designItem;
        private TD.SandBar.MenuBarItem startMenu;
        private TD.SandBar.MenuButtonItem newEssayMenu;
        private TD.SandBar.MenuButtonItem viewDiscussionsMenu;
        private TD.SandBar.MenuButtonItem searchMenu;
        private TD.SandBar.MenuButtonItem exitMenu;
        private TD.SandBar.MenuButtonItem menuButtonItem1;
        private TD.SandBar.MenuButtonItem menuButtonItem2;
        private TD.SandBar.MenuBarItem adminMenu;
        private TD.Eyefinder.NavigationPane navigationPane1;
        private PublicEssayPanel publicEssayPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter1;
        private TD.SandBar.ToolBar toolBar2;
        private TD.SandBar.MenuButtonItem helpMenuAboutUs;
        private TD.SandBar.MenuButtonItem helpMenuContact;
        private TD.SandBar.MenuButtonItem adminMenuGroups;
        /// <summary>
        /// Owns the three ImageLists, which are created with it, so they are disposed along with it
        /// in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by updateVisualHints just before it selects a chooser entry in code; the next
        /// changeFont call clears it instead of changing the essay font.
        /// </summary>
        private bool updating = false;

        public StyledDesktop()
        {
            InitializeComponent();
            // Both combo boxes share one handler, so changing either the family or the size
            // rebuilds the selection font from both current selections.
            this.fontChooser.ComboBox.SelectedIndexChanged += new System.EventHandler(this.fontChooser_Click);
            this.sizeChooser.ComboBox.SelectedIndexChanged += new System.EventHandler(this.fontChooser_Click);
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer-generated layout. The menu bar and toolbar1 share the top dock, with
        /// essayToolBar on DockLine 2. The navigation bar sits in panel1, docked right beside
        /// splitter1, and starts on the My Clips pane. The Search menu item and its button start
        /// hidden. The three toolbar1 buttons have no handlers of their own; each is tied through
        /// BuddyMenu to a File menu item.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StyledDesktop));
            this.sandBarManager1 = new TD.SandBar.SandBarManager();
            this.bottomSandBarDock = new TD.SandBar.ToolBarContainer();
            this.leftSandBarDock = new TD.SandBar.ToolBarContainer();
            this.rightSandBarDock = new TD.SandBar.ToolBarContainer();
            this.topSandBarDock = new TD.SandBar.ToolBarContainer();
            this.menuBar1 = new TD.SandBar.MenuBar();
            this.startMenu = new TD.SandBar.MenuBarItem();
            this.newEssayMenu = new TD.SandBar.MenuButtonItem();
            this.viewDiscussionsMenu = new TD.SandBar.MenuButtonItem();
            this.searchMenu = new TD.SandBar.MenuButtonItem();
            this.exitMenu = new TD.SandBar.MenuButtonItem();
            this.optionsMenu = new TD.SandBar.MenuButtonItem();
            this.adminMenu = new TD.SandBar.MenuBarItem();
            this.menuButtonItem1 = new TD.SandBar.MenuButtonItem();
            this.menuButtonItem2 = new TD.SandBar.MenuButtonItem();
            this.adminMenuGroups = new TD.SandBar.MenuButtonItem();
            this.menuBarItem4 = new TD.SandBar.MenuBarItem();
            this.menuButtonItem12 = new TD.SandBar.MenuButtonItem();
            this.menuBarItem5 = new TD.SandBar.MenuBarItem();
            this.helpMenuAboutUs = new TD.SandBar.MenuButtonItem();
            this.helpMenuContact = new TD.SandBar.MenuButtonItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolBar1 = new TD.SandBar.ToolBar();
            this.newEssayButton = new TD.SandBar.ButtonItem();
            this.newDiscussionButton = new TD.SandBar.ButtonItem();
            this.searchButton = new TD.SandBar.ButtonItem();
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.essayToolBar = new TD.SandBar.ToolBar();
            this.saveItem = new TD.SandBar.ButtonItem();
            this.saveAsItem = new TD.SandBar.ButtonItem();
            this.printItem = new TD.SandBar.ButtonItem();
            this.cutItem = new TD.SandBar.ButtonItem();
            this.copyItem = new TD.SandBar.ButtonItem();
            this.pasteItem = new TD.SandBar.ButtonItem();
            this.boldItem = new TD.SandBar.ButtonItem();
            this.italicItem = new TD.SandBar.ButtonItem();
            this.underLineItem = new TD.SandBar.ButtonItem();
            this.leftItem = new TD.SandBar.ButtonItem();
            this.centerItem = new TD.SandBar.ButtonItem();
            this.rightItem = new TD.SandBar.ButtonItem();
            this.designItem = new TD.SandBar.ButtonItem();
            this.fontChooser = new TD.SandBar.ComboBoxItem();
            this.sizeChooser = new TD.SandBar.ComboBoxItem();
            this.imageList4 = new System.Windows.Forms.ImageList(this.components);
            this.navigationBar1 = new TD.Eyefinder.NavigationBar();
            this.navigationPane1 = new TD.Eyefinder.NavigationPane();
            this.publicEssayPanel1 = new PublicEssayPanel();
            this.textPane = new TD.Eyefinder.NavigationPane();
            this.textResourcePanel1 = new TextResourcePanel();
            this.videoPane = new TD.Eyefinder.NavigationPane();
            this.videoResourcePanel1 = new VideoResourcePanel();
            this.imagePane = new TD.Eyefinder.NavigationPane();
            this.imageResourcePanel1 = new ImageResourcePanel();
            this.dvdPane = new TD.Eyefinder.NavigationPane();
            this.dvdResourcePanel1 = new DVDResourcePanel();
            this.navigationPane2 = new TD.Eyefinder.NavigationPane();
            this.essayPanel1 = new EssayPanel();
            this.navigationPane9 = new TD.Eyefinder.NavigationPane();
            this.clipPanel1 = new ClipPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.toolBar2 = new TD.SandBar.ToolBar();
            this.topSandBarDock.SuspendLayout();
            this.navigationBar1.SuspendLayout();
            this.navigationPane1.SuspendLayout();
            this.textPane.SuspendLayout();
            this.videoPane.SuspendLayout();
            this.imagePane.SuspendLayout();
            this.dvdPane.SuspendLayout();
            this.navigationPane2.SuspendLayout();
            this.navigationPane9.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // sandBarManager1
            // 
            this.sandBarManager1.BottomContainer = this.bottomSandBarDock;
            this.sandBarManager1.LeftContainer = this.leftSandBarDock;
            this.sandBarManager1.OwnerForm = this;
            this.sandBarManager1.RightContainer = this.rightSandBarDock;
            this.sandBarManager1.TopContainer = this.topSandBarDock;
            // 
            // bottomSandBarDock
            // 
            this.bottomSandBarDock.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomSandBarDock.Location = new System.Drawing.Point(0, 562);
            this.bottomSandBarDock.Manager = this.sandBarManager1;
            this.bottomSandBarDock.Name = "bottomSandBarDock";
            this.bottomSandBarDock.Size = new System.Drawing.Size(585, 0);
            this.bottomSandBarDock.TabIndex = 3;
            // 
            // leftSandBarDock
            // 
            this.leftSandBarDock.Dock = System.Windows.Forms.DockStyle.Left;
            this.leftSandBarDock.Location = new System.Drawing.Point(0, 93);
            this.leftSandBarDock.Manager = this.sandBarManager1;
            this.leftSandBarDock.Name = "leftSandBarDock";
            this.leftSandBarDock.Size = new System.Drawing.Size(0, 469);
            this.leftSandBarDock.TabIndex = 1;
            // 
            // rightSandBarDock
            // 
            this.rightSandBarDock.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightSandBarDock.Location = new System.Drawing.Point(585, 93);
            this.rightSandBarDock.Manager = this.sandBarManager1;
            this.rightSandBarDock.Name = "rightSandBarDock";
            this.rightSandBarDock.Size = new System.Drawing.Size(0, 469);
            this.rightSandBarDock.TabIndex = 2;
            // 
            // topSandBarDock
            // 
            this.topSandBarDock.Controls.Add(this.menuBar1);
            this.topSandBarDock.Controls.Add(this.toolBar1);
            this.topSandBarDock.Controls.Add(this.essayToolBar);
            this.topSandBarDock.Dock = System.Windows.Forms.DockStyle.Top;
            this.topSandBarDock.Location = new System.Drawing.Point(0, 0);
            this.topSandBarDock.Manager = this.sandBarManager1;
            this.topSandBarDock.Name = "topSandBarDock";
            this.topSandBarDock.Size = new System.Drawing.Size(585, 93);
            this.topSandBarDock.TabIndex = 4;
            // 
            // menuBar1
            // 
            this.menuBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
                                                                                this.startMenu,
                                                                                this.adminMenu,
                                                                                this.menuBarItem4,
                                                                                this.menuBarItem5});
            this.menuBar1.Guid = new System.Guid("d55a5707-098b-4aea-8394-b8bfcdb68ef6");
            this.menuBar1.ImageList = this.imageList1;
            this.menuBar1.Location = new System.Drawing.Point(2, 0);
            this.menuBar1.Name = "menuBar1";
            this.menuBar1.Size = new System.Drawing.Size(187, 24);
            this.menuBar1.Stretch = false;
            this.menuBar1.TabIndex = 0;
            // 
            // startMenu
            // 
            this.startMenu.Icon = null;
            this.startMenu.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
                                                                                  this.newEssayMenu,
                                                                                  this.viewDiscussionsMenu,
                                                                                  this.searchMenu,
                                                                                  this.optionsMenu,
                                                                                  this.exitMenu});
            this.startMenu.Tag = null;
            this.startMenu.Text = "&File";
            // 
            // newEssayMenu
            // 
            this.newEssayMenu.Icon = null;
            this.newEssayMenu.ImageIndex = 2;
            this.newEssayMenu.Shortcut = System.Windows.Forms.Shortcut.None;
            this.newEssayMenu.Tag = null;
            this.newEssayMenu.Text = "New Essay";
            this.newEssayMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem2_Activate);
            // 
            // viewDiscussionsMenu
            // 
            this.viewDiscussionsMenu.Icon = null;
            this.viewDiscussionsMenu.ImageIndex = 7;
            this.viewDiscussionsMenu.Shortcut = System.Windows.Forms.Shortcut.None;
            this.viewDiscussionsMenu.Tag = null;
            this.viewDiscussionsMenu.Text = "Discussion";
            this.viewDiscussionsMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem5_Activate);
            // 
            // searchMenu
            // 
            this.searchMenu.BeginGroup = true;
            this.searchMenu.Icon = null;
            this.searchMenu.ImageIndex = 1;
            this.searchMenu.Shortcut = System.Windows.Forms.Shortcut.None;
            this.searchMenu.Tag = null;
            this.searchMenu.Text = "Search";
            this.searchMenu.Visible = false;
            this.searchMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem10_Activate);
            // 
            // optionsMenu
            // 
            this.optionsMenu.BeginGroup = true;
            this.optionsMenu.Icon = null;
            this.optionsMenu.Shortcut = System.Windows.Forms.Shortcut.None;
            this.optionsMenu.Tag = null;
            this.optionsMenu.Text = "Options...";
            this.optionsMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.optionsMenu_Activate);
            // 
            // exitMenu
            // 
            this.exitMenu.BeginGroup = true;
            this.exitMenu.Icon = null;
            this.exitMenu.ImageIndex = 0;
            this.exitMenu.Shortcut = System.Windows.Forms.Shortcut.None;
            this.exitMenu.Tag = null;
            this.exitMenu.Text = "Exit";
            this.exitMenu.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem11_Activate);
            // 
            // adminMenu
            // 
            this.adminMenu.Icon = null;
            this.adminMenu.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
                                                                                  this.menuButtonItem1,
                                                                                  this.menuButtonItem2,
                                                                                  this.adminMenuGroups});
            this.adminMenu.Tag = null;
            this.adminMenu.Text = "&Admin";
            // 
            // menuButtonItem1
            // 
            this.menuButtonItem1.Icon = null;
            this.menuButtonItem1.Shortcut = System.Windows.Forms.Shortcut.None;
            this.menuButtonItem1.Tag = null;
            this.menuButtonItem1.Text = "User Management";
            this.menuButtonItem1.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem1_Activate);
            // 
            // menuButtonItem2
            // 
            this.menuButtonItem2.Icon = null;
            this.menuButtonItem2.Shortcut = System.Windows.Forms.Shortcut.None;
            this.menuButtonItem2.Tag = null;
            this.menuButtonItem2.Text = "Resource Management";
            this.menuButtonItem2.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem2_Activate_1);
            // 
            // adminMenuGroups
            // 
            this.adminMenuGroups.Icon = null;
            this.adminMenuGroups.Shortcut = System.Windows.Forms.Shortcut.None;
            this.adminMenuGroups.Tag = null;
            this.adminMenuGroups.Text = "Group Management";
            this.adminMenuGroups.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.adminMenuGroups_Activate);
            // 
            // menuBarItem4
            // 
            this.menuBarItem4.Icon = null;
            this.menuBarItem4.MdiWindowList = true;
            this.menuBarItem4.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
                                                                                     this.menuButtonItem12});
            this.menuBarItem4.Tag = null;
            this.menuBarItem4.Text = "&Window";
            // 
            // menuButtonItem12
            // 
            this.menuButtonItem12.Checked = true;
            this.menuButtonItem12.Icon = null;
            this.menuButtonItem12.Shortcut = System.Windows.Forms.Shortcut.None;
            this.menuButtonItem12.Tag = null;
            this.menuButtonItem12.Text = "SideBar";
            this.menuButtonItem12.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.menuButtonItem12_Activate);
            // 
            // menuBarItem5
            // 
            this.menuBarItem5.Icon = null;
            this.menuBarItem5.MenuItems.AddRange(new TD.SandBar.MenuButtonItem[] {
                                                                                     this.helpMenuAboutUs,
                                                                                     this.helpMenuContact});
            this.menuBarItem5.Tag = null;
            this.menuBarItem5.Text = "&Help";
            // 
            // helpMenuAboutUs
            // 
            this.helpMenuAboutUs.Icon = null;
            this.helpMenuAboutUs.Shortcut = System.Windows.Forms.Shortcut.None;
            this.helpMenuAboutUs.Tag = null;
            this.helpMenuAboutUs.Text = "About XMAS...";
            this.helpMenuAboutUs.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.helpMenuAboutUs_Activate);
            // 
            // helpMenuContact
            // 
            this.helpMenuContact.Icon = null;
            this.helpMenuContact.Shortcut = System.Windows.Forms.Shortcut.None;
            this.helpMenuContact.Tag = null;
            this.helpMenuContact.Text = "Contact Us...";
            this.helpMenuContact.Activate += new TD.SandBar.MenuButtonItem.ActivateEventHandler(this.helpMenuContact_Activate);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolBar1
            // 
            this.toolBar1.AddRemoveButtonsVisible = false;
            this.toolBar1.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
                                                                                this.newEssayButton,
                                                                                this.newDiscussionButton,
                                                                                this.searchButton});
            this.toolBar1.DockLine = 1;
            this.toolBar1.DrawActionsButton = false;
            this.toolBar1.Guid = new System.Guid("cb673f8e-b886-4f03-913d-94eb0b61111b");
            this.toolBar1.ImageList = this.imageList2;
            this.toolBar1.Location = new System.Drawing.Point(2, 24);
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.Size = new System.Drawing.Size(128, 42);
            this.toolBar1.TabIndex = 1;
            this.toolBar1.TextAlign = TD.SandBar.ToolBarTextAlign.Right;
            // 
            // newEssayButton
            // 
            this.newEssayButton.BuddyMenu = this.newEssayMenu;
            this.newEssayButton.Icon = null;
            this.newEssayButton.ImageIndex = 11;
            this.newEssayButton.Tag = null;
            this.newEssayButton.ToolTipText = "New Essay";
            // 
            // newDiscussionButton
            // 
            this.newDiscussionButton.BuddyMenu = this.viewDiscussionsMenu;
            this.newDiscussionButton.Icon = null;
            this.newDiscussionButton.ImageIndex = 8;
            this.newDiscussionButton.Tag = null;
            this.newDiscussionButton.ToolTipText = "Discussion";
            // 
            // searchButton
            // 
            this.searchButton.BuddyMenu = this.searchMenu;
            this.searchButton.Icon = null;
            this.searchButton.ImageIndex = 6;
            this.searchButton.Tag = null;
            this.searchButton.ToolTipText = "Search";
            this.searchButton.Visible = false;
            // 
            // imageList2
            // 
            this.imageList2.ImageSize = new System.Drawing.Size(32, 32);
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // essayToolBar
            // 
            this.essayToolBar.Buttons.AddRange(new TD.SandBar.ToolbarItemBase[] {
                                                                                    this.saveItem,
                                                                                    this.saveAsItem,
                                                                                    this.printItem,
                                                                                    this.cutItem,
                                                                                    this.copyItem,
                                                                                    this.pasteItem,
                                                                                    this.boldItem,
                                                                                    this.italicItem,
                                                                                    this.underLineItem,
                                                                                    this.leftItem,
                                                                                    this.centerItem,
                                                                                    this.rightItem,
                                                                                    this.designItem,
                                                                                    this.fontChooser,
                                                                                    this.sizeChooser});
            this.essayToolBar.DockLine = 2;
            this.essayToolBar.Guid = new System.Guid("b42c56b9-067d-4c10-b022-467d3674ffbc");
            this.essayToolBar.ImageList = this.imageList4;
            this.essayToolBar.Location = new System.Drawing.Point(2, 66);
            this.essayToolBar.Name = "essayToolBar";
            this.essayToolBar.Size = new System.Drawing.Size(657, 27);
            this.essayToolBar.TabIndex = 2;
            this.essayToolBar.ButtonClick += new TD.SandBar.ToolBar.ButtonClickEventHandler(this.essayToolBar_ButtonClick);
            // 
            // saveItem
            // 
            this.saveItem.BuddyMenu = null;
            this.saveItem.Icon = null;
            this.saveItem.ImageIndex = 2;
            this.saveItem.Tag = null;
            this.saveItem.ToolTipText = "Save";
            // 
            // saveAsItem
            // 
            this.saveAsItem.BuddyMenu = null;
            this.saveAsItem.Icon = null;
            this.saveAsItem.ImageIndex = 14;
            this.saveAsItem.Tag = null;
            this.saveAsItem.ToolTipText = "Save As";
            // 
            // printItem
            // 
            this.printItem.BeginGroup = true;
            this.printItem.BuddyMenu = null;
            this.printItem.Icon = null;
            this.printItem.ImageIndex = 3;
            this.printItem.Tag = null;
            this.printItem.ToolTipText = "Print";
            // 
            // cutItem
            // 
            this.cutItem.BeginGroup = true;
            this.cutItem.BuddyMenu = null;
            this.cutItem.Icon = null;
            this.cutItem.ImageIndex = 5;
            this.cutItem.Tag = null;
            this.cutItem.ToolTipText = "Cut";
            // 
            // copyItem
            // 
            this.copyItem.BuddyMenu = null;
            this.copyItem.Icon = null;
            this.copyItem.ImageIndex = 6;
            this.copyItem.Tag = null;
            this.copyItem.ToolTipText = "Copy";
            // 
            // pasteItem
            // 
            this.pasteItem.BuddyMenu = null;
            this.pasteItem.Icon = null;
            this.pasteItem.ImageIndex = 7;
            this.pasteItem.Tag = null;
            this.pasteItem.ToolTipText = "Paste";
            // 
            // boldItem
            // 
            this.boldItem.BeginGroup = true;
            this.boldItem.BuddyMenu = null;
            this.boldItem.Icon = null;
            this.boldItem.ImageIndex = 8;
            this.boldItem.Tag = null;
            this.boldItem.ToolTipText = "Bold";
            // 
            // italicItem
            // 
            this.italicItem.BuddyMenu = null;
            this.italicItem.Icon = null;
            this.italicItem.ImageIndex = 9;
            this.italicItem.Tag = null;
            this.italicItem.ToolTipText = "Italic";
            // 
            // underLineItem
            // 
            this.underLineItem.BuddyMenu = null;
            this.underLineItem.Icon = null;
            this.underLineItem.ImageIndex = 10;
            this.underLineItem.Tag = null;
            this.underLineItem.ToolTipText = "Underline";
            // 
            // leftItem
            // 
            this.leftItem.BeginGroup = true;
            this.leftItem.BuddyMenu = null;
            this.leftItem.Icon = null;
            this.leftItem.ImageIndex = 11;
            this.leftItem.Tag = null;
            this.leftItem.ToolTipText = "Align Left";
            // 
            // centerItem
            // 
            this.centerItem.BuddyMenu = null;
            this.centerItem.Icon = null;
            this.centerItem.ImageIndex = 12;
            this.centerItem.Tag = null;
            this.centerItem.ToolTipText = "Center";
            // 
            // rightItem
            // 
            this.rightItem.BuddyMenu = null;
            this.rightItem.Icon = null;
            this.rightItem.ImageIndex = 13;
            this.rightItem.Tag = null;
            this.rightItem.ToolTipText = "Align Right";
            // 
            // designItem
            // 
            this.designItem.BeginGroup = true;
            this.designItem.BuddyMenu = null;
            this.designItem.Icon = null;
            this.designItem.ImageIndex = 4;
            this.designItem.Tag = null;
            this.designItem.Text = "Edit Mode";
            this.designItem.ToolTipText = "Toggle Essay Edit Mode (Ctrl-M)";
            // 
            // fontChooser
            // 
            this.fontChooser.BeginGroup = true;
            this.fontChooser.ControlWidth = 121;
            this.fontChooser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.fontChooser.Padding.Left = 1;
            this.fontChooser.Padding.Right = 1;
            this.fontChooser.Tag = null;
            this.fontChooser.Text = "Font";
            this.fontChooser.ToolTipText = "Font Family";
            // 
            // sizeChooser
            // 
            this.sizeChooser.ControlWidth = 50;
            this.sizeChooser.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sizeChooser.Padding.Left = 1;
            this.sizeChooser.Padding.Right = 1;
            this.sizeChooser.Tag = null;
            this.sizeChooser.Text = "Size";
            this.sizeChooser.ToolTipText = "Font Size";
            // 
            // imageList4
            // 
            this.imageList4.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
            this.imageList4.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // navigationBar1
            // 
            this.navigationBar1.AddRemoveButtonsText = "&Add or Remove Buttons";
            this.navigationBar1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left);
            this.navigationBar1.Controls.Add(this.navigationPane1);
            this.navigationBar1.Controls.Add(this.textPane);
            this.navigationBar1.Controls.Add(this.videoPane);
            this.navigationBar1.Controls.Add(this.imagePane);
            this.navigationBar1.Controls.Add(this.dvdPane);
            this.navigationBar1.Controls.Add(this.navigationPane2);
            this.navigationBar1.Controls.Add(this.navigationPane9);
            this.navigationBar1.Dock = System.Windows.Forms.DockStyle.None;
            this.navigationBar1.FewerButtonsText = "Show &Fewer Buttons";
            this.navigationBar1.HeaderFont = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold);
            this.navigationBar1.Location = new System.Drawing.Point(0, 0);
            this.navigationBar1.MoreButtonsText = "Show &More Buttons";
            this.navigationBar1.Name = "navigationBar1";
            this.navigationBar1.PaneFont = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.navigationBar1.PaneOptionsText = "Na&vigation Pane Options...";
            this.navigationBar1.SelectedPane = this.navigationPane9;
            this.navigationBar1.ShowPanes = 6;
            this.navigationBar1.Size = new System.Drawing.Size(200, 562);
            this.navigationBar1.TabIndex = 5;
            this.navigationBar1.Text = "My Essays";
            this.navigationBar1.SelectedPaneChanged += new System.EventHandler(this.navigationBar1_SelectedPaneChanged);
            // 
            // navigationPane1
            // 
            this.navigationPane1.Controls.Add(this.publicEssayPanel1);
            this.navigationPane1.LargeImage = ((System.Drawing.Image)(resources.GetObject("navigationPane1.LargeImage")));
            this.navigationPane1.Location = new System.Drawing.Point(1, 26);
            this.navigationPane1.Name = "navigationPane1";
            this.navigationPane1.Size = new System.Drawing.Size(198, 305);
            this.navigationPane1.SmallImage = null;
            this.navigationPane1.TabIndex = 10;
            this.navigationPane1.Text = "Public Essays";
            // 
            // publicEssayPanel1
            // 
            this.publicEssayPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.publicEssayPanel1.Location = new System.Drawing.Point(0, 0);
            this.publicEssayPanel1.Name = "publicEssayPanel1";
            this.publicEssayPanel1.Size = new System.Drawing.Size(198, 305);
            this.publicEssayPanel1.TabIndex = 0;
            // 
            // textPane
            // 
            this.textPane.Controls.Add(this.textResourcePanel1);
            this.textPane.LargeImage = ((System.Drawing.Image)(resources.GetObject("textPane.LargeImage")));
            this.textPane.Location = new System.Drawing.Point(1, 26);
            this.textPane.Name = "textPane";
            this.textPane.Size = new System.Drawing.Size(198, 305);
            this.textPane.SmallImage = null;
            this.textPane.TabIndex = 5;
            this.textPane.Text = "Text Resources";
            // 
            // textResourcePanel1
            // 
            this.textResourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textResourcePanel1.Location = new System.Drawing.Point(0, 0);
            this.textResourcePanel1.Name = "textResourcePanel1";
            this.textResourcePanel1.Size = new System.Drawing.Size(198, 305);
            this.textResourcePanel1.TabIndex = 0;
            // 
            // videoPane
            // 
            this.videoPane.Controls.Add(this.videoResourcePanel1);
            this.videoPane.LargeImage = ((System.Drawing.Image)(resources.GetObject("videoPane.LargeImage")));
            this.videoPane.Listed = false;
            this.videoPane.Location = new System.Drawing.Point(1, 26);
            this.videoPane.Name = "videoPane";
            this.videoPane.Size = new System.Drawing.Size(198, 305);
            this.videoPane.SmallImage = null;
            this.videoPane.TabIndex = 6;
            this.videoPane.Text = "Video Streams";
            // 
            // videoResourcePanel1
            // 
            this.videoResourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.videoResourcePanel1.Location = new System.Drawing.Point(0, 0);
            this.videoResourcePanel1.Name = "videoResourcePanel1";
            this.videoResourcePanel1.Size = new System.Drawing.Size(198, 305);
            this.videoResourcePanel1.TabIndex = 0;
            // 
            // imagePane
            // 
            this.imagePane.Controls.Add(this.imageResourcePanel1);
            this.imagePane.LargeImage = ((System.Drawing.Image)(resources.GetObject("imagePane.LargeImage")));
            this.imagePane.Location = new System.Drawing.Point(1, 26);
            this.imagePane.Name = "imagePane";
            this.imagePane.Size = new System.Drawing.Size(198, 305);
            this.imagePane.SmallImage = null;
            this.imagePane.TabIndex = 0;
            this.imagePane.Text = "Image Resources";
            // 
            // imageResourcePanel1
            // 
            this.imageResourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageResourcePanel1.Location = new System.Drawing.Point(0, 0);
            this.imageResourcePanel1.Name = "imageResourcePanel1";
            this.imageResourcePanel1.Size = new System.Drawing.Size(198, 305);
            this.imageResourcePanel1.TabIndex = 0;
            // 
            // dvdPane
            // 
            this.dvdPane.Controls.Add(this.dvdResourcePanel1);
            this.dvdPane.LargeImage = ((System.Drawing.Image)(resources.GetObject("dvdPane.LargeImage")));
            this.dvdPane.Location = new System.Drawing.Point(1, 26);
            this.dvdPane.Name = "dvdPane";
            this.dvdPane.Size = new System.Drawing.Size(198, 305);
            this.dvdPane.SmallImage = null;
            this.dvdPane.TabIndex = 7;
            this.dvdPane.Text = "DVD Resources";
            // 
            // dvdResourcePanel1
            // 
            this.dvdResourcePanel1.AllowDrop = true;
            this.dvdResourcePanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dvdResourcePanel1.Location = new System.Drawing.Point(0, 0);
            this.dvdResourcePanel1.Name = "dvdResourcePanel1";
            this.dvdResourcePanel1.Size = new System.Drawing.Size(198, 305);
            this.dvdResourcePanel1.TabIndex = 0;
            // 
            // navigationPane2
            // 
            this.navigationPane2.Controls.Add(this.essayPanel1);
            this.navigationPane2.LargeImage = ((System.Drawing.Image)(resources.GetObject("navigationPane2.LargeImage")));
            this.navigationPane2.Location = new System.Drawing.Point(1, 26);
            this.navigationPane2.Name = "navigationPane2";
            this.navigationPane2.Size = new System.Drawing.Size(198, 305);
            this.navigationPane2.SmallImage = null;
            this.navigationPane2.TabIndex = 9;
            this.navigationPane2.Text = "My Essays";
            // 
            // essayPanel1
            // 
            this.essayPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.essayPanel1.Location = new System.Drawing.Point(0, 0);
            this.essayPanel1.Name = "essayPanel1";
            this.essayPanel1.Size = new System.Drawing.Size(198, 305);
            this.essayPanel1.TabIndex = 0;
            // 
            // navigationPane9
            // 
            this.navigationPane9.Controls.Add(this.clipPanel1);
            this.navigationPane9.LargeImage = ((System.Drawing.Image)(resources.GetObject("navigationPane9.LargeImage")));
            this.navigationPane9.Location = new System.Drawing.Point(1, 26);
            this.navigationPane9.Name = "navigationPane9";
            this.navigationPane9.Size = new System.Drawing.Size(198, 305);
            this.navigationPane9.SmallImage = null;
            this.navigationPane9.TabIndex = 8;
            this.navigationPane9.Text = "My Clips";
            // 
            // clipPanel1
            // 
            this.clipPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clipPanel1.Location = new System.Drawing.Point(0, 0);
            this.clipPanel1.Name = "clipPanel1";
            this.clipPanel1.Size = new System.Drawing.Size(198, 305);
            this.clipPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.navigationBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(588, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(200, 562);
            this.panel1.TabIndex = 9;
            // 
            // splitter1
            // 
            this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter1.Location = new System.Drawing.Point(585, 0);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 562);
            this.splitter1.TabIndex = 10;
            this.splitter1.TabStop = false;
            // 
            // toolBar2
            // 
            this.toolBar2.DockLine = 3;
            this.toolBar2.Guid = new System.Guid("4346a7ba-0cc1-4cd8-95a0-efdb4167e390");
            this.toolBar2.ImageList = null;
            this.toolBar2.Location = new System.Drawing.Point(2, 93);
            this.toolBar2.Name = "toolBar2";
            this.toolBar2.Size = new System.Drawing.Size(23, 23);
            this.toolBar2.TabIndex = 3;
            // 
            // StyledDesktop
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(788, 562);
            this.Controls.Add(this.leftSandBarDock);
            this.Controls.Add(this.rightSandBarDock);
            this.Controls.Add(this.bottomSandBarDock);
            this.Controls.Add(this.topSandBarDock);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.Name = "StyledDesktop";
            this.Text = "XMAS";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.MdiChildActivate += new System.EventHandler(this.StyledDesktop_MdiChildActivate);
            this.Load += new System.EventHandler(this.StyledDesktop_Load);
            this.Closed += new System.EventHandler(this.StyledDesktop_Closed);
            this.topSandBarDock.ResumeLayout(false);
            this.navigationBar1.ResumeLayout(false);
            this.navigationPane1.ResumeLayout(false);
            this.textPane.ResumeLayout(false);
            this.videoPane.ResumeLayout(false);
            this.imagePane.ResumeLayout(false);
            this.dvdPane.ResumeLayout(false);
            this.navigationPane2.ResumeLayout(false);
            this.navigationPane9.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        
        
       #region SandBar Event Handlers
        private void navigationBar1_SelectedPaneChanged(object sender, System.EventArgs e)
        {
           
        }

        #endregion
        
        #region Default Window Methods (Button Handlers Next)
        /// <summary>
        /// Runs once when the form loads. Other code reaches this window and its panels through
        /// these FileUtility statics, so they are set before the startup handlers at the end of
        /// this method run.
        /// </summary>
        private void StyledDesktop_Load(object sender, System.EventArgs e)
        {
            FileUtility.Desktop = this;
            FileUtility.EssayPanel = essayPanel1;
            FileUtility.ClipPanel = clipPanel1;
            FileUtility.PublicEssayPanel = publicEssayPanel1;
            loadEssayFontProperties ();
            // Stays disabled until an EssayForm3 becomes the active child;
            // StyledDesktop_MdiChildActivate then re-enables it.
            this.essayToolBar.Enabled = false;
            // Under Mono, MdiChildActivate comes only when a child is shown or activated in code:
            // the child in front (the active one) changes with no event on a click, a close or
            // BringToFront. So the toolbar is also set whenever the program goes idle.
            Application.Idle += new System.EventHandler(this.StyledDesktop_MdiChildActivate);
            
            if (!UserInfo.getCurrentUser().isAdmin)
                adminMenu.Visible = false;

            string layout = UserInfo.getInstance().GetPreference("layout");

            // A missing preference returns null, as on a first run, and then the designer layout
            // is kept. Otherwise the string is the one StyledDesktop_Closed stored from GetLayout.
            if (layout != null)
                this.sandBarManager1.SetLayout (layout);

            // The windows ticked on the Startup preferences page open as their File menu items do.
            if (Convert.ToBoolean(UserInfo.getInstance().GetPreference("newessay")))
                menuButtonItem2_Activate(this, e);
            // Convert.ToBoolean treats a null preference as false. A value that is neither "true"
            // nor "false" makes it throw a FormatException.
            if (Convert.ToBoolean(UserInfo.getInstance().GetPreference("discussion")))
                menuButtonItem5_Activate(this, e);
        }

        /// <summary>
        /// Fills the family chooser with every installed family name. It fills the size chooser
        /// with boxed ints, which is why updateVisualHints selects a size as an int: a 10.5 pt
        /// selection truncates to 10 and matches the 10 entry.
        /// </summary>
        private void loadEssayFontProperties ()
        {
            System.Drawing.Text.FontCollection fc = new System.Drawing.Text.InstalledFontCollection();

            foreach (FontFamily f in fc.Families)
                this.fontChooser.Items.Add (f.Name);

            sizeChooser.Items.AddRange (new object[] {8,10,12,18,24,36,48});
        }
        #endregion

        #region Main Method Handlers
        /// <summary>
        /// Handles the New Essay menu item and, through BuddyMenu, its toolbar button. The essay
        /// argument is null.
        /// </summary>
        private void menuButtonItem2_Activate(object sender, System.EventArgs e)
        {
            FileUtility.ViewEssay(null);
        }

        private void menuButtonItem5_Activate(object sender, System.EventArgs e)
        {
            FileUtility.ViewDisscussions();
            FileUtility.Discussion.OpenDiscussionSelect();
        }

        private void menuButtonItem10_Activate(object sender, System.EventArgs e)
        {
            FileUtility.ViewSearch ();
        }

        /// <summary>
        /// Closing the form raises Closed, which saves the toolbar layout.
        /// </summary>
        private void menuButtonItem11_Activate(object sender, System.EventArgs e)
        {
            Close();
        }

        private void toolBar3_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
        {
        
        }

        #endregion
        
        #region SandBar Event Handlers

        private void dropDownMenuItem1_BeforePopup(object sender, TD.SandBar.MenuPopupEventArgs e)
        {
        
        }
        #endregion
    
        #region Essay methods

        /// <summary>
        /// Also attached to Application.Idle. The toolbar is enabled only while the active child is
        /// an EssayForm3; with no active child, ActiveMdiChild is null and the test gives false.
        /// </summary>
        private void StyledDesktop_MdiChildActivate(object sender, System.EventArgs e)
        { 
            essayToolBar.Enabled = ActiveMdiChild is EssayForm3;      

        }	

        /// <summary>
        /// Identifies the clicked button by reference. It expects an active EssayForm3, since the
        /// toolbar is enabled only while one is active.
        /// </summary>
        private void essayToolBar_ButtonClick(object sender, TD.SandBar.ToolBarItemEventArgs e)
        {
            EssayForm3 ef = ActiveMdiChild as EssayForm3;

            if (e.Item.Equals (saveItem))
                ef.SaveEssay ();
            else if (e.Item.Equals (saveAsItem))
                ef.SaveAsEssay ();
            else if (e.Item.Equals (printItem))
                ef.Print ();
            else if (e.Item.Equals (cutItem))
                ef.Cut ();
            else if (e.Item.Equals (copyItem))
                ef.Copy ();
            else if (e.Item.Equals (pasteItem))
                ef.Paste ();
            else if (e.Item.Equals (leftItem))
                ef.Alignment = System.Windows.Forms.HorizontalAlignment.Left;
            else if (e.Item.Equals (rightItem))
                ef.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            else if (e.Item.Equals (centerItem))
                ef.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            else if (e.Item.Equals (designItem))
            {
                // Edit Mode toggles between edit and view. A restricted essay stays restricted.
                switch (ef.State)
                {  
                    case EssayFormState.editMode:
                        ef.State = EssayFormState.viewMode;
                        break;
                    case EssayFormState.restrictedMode:
                        break;
                    case EssayFormState.viewMode:
                        ef.State = EssayFormState.editMode;
                        break;
                }
            }
            else if (e.Item.Equals (boldItem))
                ef.Bold ();
            else if (e.Item.Equals (italicItem))
                ef.Italic ();
            else if (e.Item.Equals (underLineItem))
                ef.UnderLine ();
        }

        /// <summary>
        /// Brings the essay toolbar in line with the active essay's state. View mode enables only
        /// the design and print buttons. Edit mode enables all buttons and reflects the selection's
        /// font and alignment. Restricted mode disables everything but print, leaving print's
        /// Enabled state as it was. It does nothing when the active child is not an EssayForm3.
        /// </summary>
        public void updateVisualHints ()
        {
            if (! (ActiveMdiChild is EssayForm3))
                return;

            EssayForm3 ef = ActiveMdiChild as EssayForm3;

            designItem.Checked = (ef.State == EssayFormState.editMode);

            if (ef.State == EssayFormState.viewMode)
            {
                foreach (TD.SandBar.ToolbarItemBase tb in essayToolBar.Buttons)
                {
                    tb.Enabled = (tb == designItem || tb == printItem);
                }
            }
            else if (ef.State == EssayFormState.editMode)
            {
                foreach (TD.SandBar.ToolbarItemBase tb in essayToolBar.Buttons)
                     tb.Enabled = true;
    
                Font selectedFont = ef.SelectionFont;

                // With no selection font, the style buttons are cleared and both choosers keep
                // their previous entries.
                if (selectedFont != null)
                {
                    boldItem.Checked = selectedFont.Bold;
                    italicItem.Checked = selectedFont.Italic;
                    underLineItem.Checked = selectedFont.Underline;

                    string fontname = selectedFont.FontFamily.Name;
                    // The flag is set before each selection because changeFont clears it when the
                    // font change raises SelectedIndexChanged. Setting it again arms it for the
                    // size change, and the final reset covers the case where a selection already
                    // matched and no event fired.
                    updating = true;
                    fontChooser.ComboBox.SelectedItem = fontname;
                    updating = true;
                    sizeChooser.ComboBox.SelectedItem = (int)selectedFont.SizeInPoints;
                    updating = false;
                }
                else
                {
                    boldItem.Checked = false;
                    italicItem.Checked = false;
                    underLineItem.Checked = false;
                }

                // Exactly one of the three alignment buttons ends up checked for each of the three
                // alignments.
                switch (ef.Alignment)
                {
                    case HorizontalAlignment.Left:
                        leftItem.Checked = true;
                        rightItem.Checked = false;
                        centerItem.Checked = false;
                        break;
                    case HorizontalAlignment.Center:
                        leftItem.Checked = false;
                        rightItem.Checked = false;
                        centerItem.Checked = true;
                        break;
                    case HorizontalAlignment.Right:
                        leftItem.Checked = false;
                        rightItem.Checked = true;
                        centerItem.Checked = false;
                        break;
                }
            }
            else /* ef.State == restrictedMode */
            {
                foreach (TD.SandBar.ToolbarItemBase tb in essayToolBar.Buttons)
                    if (tb != printItem)
                        tb.Enabled = false;
            }
        }

        private void fontChooser_Click(object sender, EventArgs e)
        {
            Console.WriteLine(sender);
            changeFont ();
        }

        /// <summary>
        /// When updating is set, it clears the flag and returns, so a chooser change made by
        /// updateVisualHints is not applied back to the essay. Otherwise it builds a font from the
        /// chosen family and size and keeps the current selection's style, bold for example.
        /// </summary>
        private void changeFont ()
        {
            if (updating)
                updating = false;
            else
            {
                EssayForm3 ef = ActiveMdiChild as EssayForm3;
                string fontname = fontChooser.ComboBox.SelectedItem as string;
                Console.WriteLine(fontname);

                // Convert.ToInt32 of a null SelectedItem gives 0, which is the result when no size
                // has been chosen yet.
                int size = System.Convert.ToInt32(this.sizeChooser.ComboBox.SelectedItem);

                // Any exception leaves the selection font unchanged. This covers a size of 0,
                // which the Font constructor rejects, and a null selection font.
                try
                {
                    Font fromFont = ef.SelectionFont;
                    Font toFont = new Font(fontname,size,fromFont.Style);

                    Console.WriteLine(toFont);
                    ef.SelectionFont = toFont;
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Menu Handlers

        /// <summary>
        /// Shown modally over this form. The startup preferences it edits are read the next time
        /// the form loads.
        /// </summary>
        private void optionsMenu_Activate(object sender, System.EventArgs e)
        {
            AppPreferences dlg = new AppPreferences();
            if (DialogResult.OK == dlg.ShowDialog(this))
            {
            }
        }
        #endregion

        private void menuButtonItem12_Activate(object sender, System.EventArgs e)
        {
            // Hides or shows the sidebar panel and mirrors its visibility into the menu check
            // mark. The item starts checked because the panel starts visible.
            menuButtonItem12.Checked = panel1.Visible = ! panel1.Visible;
        }

        private void menuButtonItem1_Activate(object sender, System.EventArgs e)
        {
            UserAccounts dlg = new UserAccounts();

            dlg.ShowDialog(this);
        }

        private void menuButtonItem2_Activate_1(object sender, System.EventArgs e)
        {
            PalResourcesAddEdit dlg = new PalResourcesAddEdit();

            dlg.ShowDialog(this);
        }

        /// <summary>
        /// Saves the current toolbar layout for the next StyledDesktop_Load. The idle handler is
        /// removed with a fresh delegate, which works because delegates compare equal when target
        /// and method match.
        /// </summary>
        private void StyledDesktop_Closed(object sender, System.EventArgs e)
        {
            string layout = sandBarManager1.GetLayout();
            UserInfo.getInstance().AddPreference ("layout", layout);
            Application.Idle -= new System.EventHandler(this.StyledDesktop_MdiChildActivate);
        }

        private void propertyGrid1_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {}

        private void propertyGrid1_Click(object sender, System.EventArgs e)
        {}

        private void Shared_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {}

        private void helpMenuAboutUs_Activate(object sender, System.EventArgs e)
        {
            AboutUsWindow dlg = new AboutUsWindow();

            dlg.ShowDialog();
        }

        private void helpMenuContact_Activate(object sender, System.EventArgs e)
        {
            // Hands the page to xdg-open, the desktop's default opener, so that command must be
            // available.
            Process.Start ("xdg-open", "http://feedback.example/comments.html");
        }

        private void adminMenuGroups_Activate(object sender, System.EventArgs e)
        {
            GroupManagementWindow dlg = new GroupManagementWindow ();

            dlg.ShowDialog (this);
        }
        /// <summary>
        /// Gives other code access to the image resource panel; it is not one of the panels
        /// registered with FileUtility on load.
        /// </summary>
        public ImageResourcePanel ImagesPanel
        {
            get
            {
                return this.imageResourcePanel1;
            }
        }

        /// <summary>
        /// Gives access to the DVD resource panel, the only panel set to accept drops in
        /// InitializeComponent.
        /// </summary>
        public DVDResourcePanel DVDPanel
        {
            get
            {
                return this.dvdResourcePanel1;
            }
        }

        /// <summary>
        /// Gives access to the text resource panel shown in the Text Resources pane.
        /// </summary>
        public TextResourcePanel TextPanel
        {
            get
            {
                return this.textResourcePanel1;
            }
        }
	}
}
