/*
 * Hosts an HTML editor for one essay and switches it between edit, view and restricted view, where
 * only edit mode leaves the editor in design mode. The CurrentEssay setter and the State setter
 * route through enterEditMode, enterViewMode and enterRestrictedViewMode, each of which reloads
 * the editor document, sets the loading flag and retitles the window. The bSaved flag, the essay's
 * stored text and the title's trailing asterisk are kept in step by editor_UpdateUI,
 * editor_ReadyStateChanged and the two save methods, all of which compare or store the editor
 * source from its first '<' onward. parseForClips rebuilds the side list of clips from the
 * document's anchors after loads, edits and mouse releases, and clipLinks holds those anchors in
 * list order so list commands can act on the matching element.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing.Text;
using System.ComponentModel;

using mshtml;
using XMAS.Util;
using onlyconnect;
using XMAS.NetworkAPI;
using XMAS.Plugins;
using XMAS.DatabaseAPI;
using XMAS.Util.CollectionsAPI;

namespace XMAS {
    /// <summary>
    /// This is an unusual collection of bits of Edit and View forms.
    /// They are being cobbled together as there is software that needs to get out the door.
    /// </summary>
    public class EssayForm3 : System.Windows.Forms.Form {
        /// <summary>
        /// Mode last entered; the State setter changes it only when the matching enter method
        /// returns true, and the clip list commands and editor_UpdateUI read it to decide what is
        /// allowed.
        /// </summary>
        private EssayFormState state;

        private bool CtrlDown = false;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitter3;
        private System.ComponentModel.IContainer components;

        Essay essay;
        private onlyconnect.HtmlEditor editor;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.FontDialog fontDialog1;
        /// <summary>
        /// True while the editor source matches the essay's stored text; false marks unsaved edits,
        /// adds the asterisk to the title and makes closing ask whether to save. With no essay,
        /// editor_UpdateUI turns it false in edit mode.
        /// </summary>
        bool bSaved;
        /// <summary>
        /// Set after each LoadDocument of a saved essay (false when edits are unsaved). The next
        /// "complete" ready state then re-reads the essay text from the editor and clears the
        /// dirty flag.
        /// </summary>
        bool loading = false;
        private System.Windows.Forms.ContextMenu clipListContextMenu;
        private System.Windows.Forms.MenuItem playClipMenuItem;
        private System.Windows.Forms.MenuItem duplicateClipMenuItem;
        private System.Windows.Forms.MenuItem deleteClipMenuItem;
        /// <summary>
        /// Anchor elements of the clips, kept in the same order as clipListBox items, so a list
        /// index finds the element to remove from the document.
        /// </summary>
        ArrayList clipLinks;
        private System.Windows.Forms.ImageList imageList2;
        private System.Windows.Forms.ColorDialog colorDialog1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.ImageList imageList4;
        /// <summary>
        /// Shown as "Untitled" followed by this number in the title while no essay is set.
        /// </summary>
        int number;
        private System.Windows.Forms.TabPage essayClips;
        private System.Windows.Forms.TabControl sidePanel;
        private System.Windows.Forms.ListBox clipListBox;
        private mshtml.IHTMLElement currentElement;
        System.Drawing.Text.FontCollection fontc=new InstalledFontCollection();

        /// <summary>
        /// Starts in edit mode with nothing to save; the designer code already puts the editor in
        /// design mode.
        /// </summary>
        public EssayForm3() {
            InitializeComponent();

            clipLinks = new ArrayList();

            bSaved = true;
            state = EssayFormState.editMode;

        }

        /// <summary>
        /// Stores the editor source from its first '&lt;' onward, dropping anything in front of the
        /// markup; if '&lt;' is at index 3, the first three characters go, and a source with no
        /// '&lt;' is stored whole. The old text is kept aside and restored when
        /// FileUtility.saveEssay returns false. With no essay yet, SaveAsEssay asks for one. The
        /// essay panel is reloaded either way.
        /// </summary>
        public void SaveEssay() {
            Trace.WriteLine("Entering save Essay");
            if (essay != null) {
                string saved = essay.Text;
                essay.Text = editor.GetDocumentSource();
                int i = essay.Text.IndexOf('<');
                if (i > -1) essay.Text = essay.Text.Substring(i);
                // A failed write keeps the stored text, so the essay stays unsaved.
                bSaved = FileUtility.saveEssay(essay);
                if (!bSaved) essay.Text = saved;
                setTitle(true);

            }
            else SaveAsEssay();
            FileUtility.EssayPanel.loadEssays(true);
            Trace.WriteLine("Leaving save Essay");
        }

        /// <summary>
        /// Replaces the current essay with the one the EssayDialog returns, then fills and saves it
        /// the same way SaveEssay does, restoring the dialog's text if the write fails.
        /// </summary>
        public void SaveAsEssay() {
            EssayDialog dlg = new EssayDialog();
            Trace.WriteLine("Entering saveas Essay");
            // On cancel, essay and bSaved stay as they were. enterViewMode reads an essay still
            // null as a cancelled save.
            if (DialogResult.OK == dlg.ShowDialog()) {
                Trace.WriteLine("Save Dialog returned ok");

                essay = dlg.Essay;
                string saved = essay.Text;
                essay.Text = editor.GetDocumentSource();
                int i = essay.Text.IndexOf('<');
                if (i > -1) essay.Text = essay.Text.Substring(i);
                bSaved = FileUtility.saveEssay(essay);
                if (!bSaved) essay.Text = saved;
                setTitle(true);

            }
            FileUtility.EssayPanel.loadEssays(true);
            Trace.WriteLine("Leaving saveas Essay");
        }





        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        public int InstanceNumber {
            get { return number; }
            set { number = value; }
        }

        /// <summary>
        /// Setting an essay marks it saved and picks the mode: null gives a blank edit document, an
        /// essay the current user can't both read and write opens in restricted view, and otherwise
        /// the editor's present design mode decides between view and edit. The clip list is then
        /// cleared and parsed again; editor_ReadyStateChanged parses once more when the load
        /// completes.
        /// </summary>
        public Essay CurrentEssay {
            get {
                return essay;
            }
            set {
                Trace.WriteLine("setting current essay to " + value);
                essay = value;
                // Set before the enter methods run, since they copy bSaved into loading; the
                // loaded text then becomes the essay's baseline when the document completes.
                bSaved = true;

                if (essay == null) {
                    enterEditMode();
                    state = EssayFormState.editMode;
                } else if (!essay.IsReadAndWriteAccessible(UserInfo.getCurrentUser())) {
                    enterRestrictedViewMode();
                    state = EssayFormState.restrictedMode;
                } else if (!editor.IsDesignMode) {
                    enterViewMode();
                    state = EssayFormState.viewMode;
                } else {
                    enterEditMode();
                    state = EssayFormState.editMode;
                }

                ClearClips();
                parseForClips();
                Trace.WriteLine("Leaving setCurrentEssay");
            }


        }

        public System.Windows.Forms.HorizontalAlignment Alignment {
            get {
                return editor.SelectionAlignment;
            }
            set {
                editor.SelectionAlignment = value;
            }
        }
        public System.Drawing.Font SelectionFont {
            get { return editor.SelectionFont; }
            set {
                editor.Focus();
                editor.SelectionFont = value;
                Trace.WriteLine("font set to " + value);
            }
        }

        public void Copy() {
            editor.Copy();
            return;
        }


        public void Paste() {
            editor.Paste();
            return;
        }

        public void Cut() {
            editor.Cut();
            return;
        }


        public void Bold() {
            editor.SetSelectionBold();
            return;
        }

        public void Italic() {
            editor.SetSelectionItalic();
            return;
        }

        public void UnderLine() {
            editor.SetSelectionUnderline();
            return;
        }

        public void Print() {
            editor.Print(true);
            return;
        }

        /// <summary>
        /// Runs the matching enter method and records the new mode only on success. View mode fails
        /// when a new essay's save is cancelled, restricted mode fails with no essay, and a value
        /// outside the three leaves the state as it was.
        /// </summary>
        public EssayFormState State {
            get { return state; }
            set {
                bool success=false;

                switch (value) {
                    case EssayFormState.editMode:
                        success=enterEditMode();
                        break;
                    case EssayFormState.restrictedMode:
                        success=enterRestrictedViewMode();
                        break;
                    case EssayFormState.viewMode:
                        success = enterViewMode();
                        break;

                }
                if(success)
                    state = value;
            }
        }

        /// <summary>
        /// Always succeeds. A null essay gets an empty HTML page to type into.
        /// </summary>
        private bool enterEditMode() {
            Trace.WriteLine("enter edit Mode");

            string doc=null;
            if (essay == null) {
                doc="<html><body></body></html>";
            } else {
                // Back from view mode, the shown source keeps the unsaved edits.
                doc=editor.IsDesignMode ? essay.Text : editor.GetDocumentSource();
            }
            editor.IsDesignMode = true;
            editor.LoadDocument(doc);
            // loading follows bSaved: after a reload that carries unsaved edits, the completed
            // document must not become the essay's stored text, or those edits would count as
            // saved.
            loading = bSaved;
            setTitle(true);

            parseForClips();
            Trace.WriteLine("leave edit Mode");
            return true;
        }

        /// <summary>
        /// The title is the essay's title, or "Untitled" plus InstanceNumber, e.g. "Untitled3" for
        /// instance 3, followed by "*" while unsaved.
        /// </summary>
        private void setTitle(bool editMode) {
            
                this.Text = String.Format("{0}", essay == null ? "Untitled"+InstanceNumber :
                            essay.Title);
            // Unsaved edits get the asterisk in every mode. In edit mode editor_UpdateUI then adds
            // and removes it.
            if (!this.bSaved) Text = Text+"*";

        }

        /// <summary>
        /// Always shows the essay's stored text, not the editor's source, so edits made in the
        /// editor do not carry over. loading is set true here regardless of bSaved, so the
        /// completed load resets bSaved to true.
        /// </summary>
        private bool enterRestrictedViewMode() {
            if (essay == null) return false;

            string doc = essay.Text;
            editor.IsDesignMode = false;
            editor.LoadDocument(doc);
            loading = true;
            setTitle(false);
            Trace.WriteLine("leaving view mode");

            return true;
        }

        private bool enterViewMode() {
            Trace.WriteLine("entering view mode");

            // The edited source is reloaded read-only, so edits carry over into view mode without
            // being written to disk; the essay keeps its stored text. bSaved is not touched. A new
            // essay is saved first, as view mode needs it.
            if (essay == null) {
                SaveEssay();
                if (essay == null) {
                    Trace.WriteLine("Save cancelled, should not be entering View mode.");
                    return false;

                }

            }
            // An editor already out of design mode shows the essay just set, not its own source.
            string doc = editor.IsDesignMode ? editor.GetDocumentSource() : essay.Text;
            editor.IsDesignMode = false;
            editor.LoadDocument(doc);
            // Same rule as in enterEditMode: only a saved essay lets the completed load overwrite
            // the essay text.
            loading = bSaved;
            setTitle(false);
            Trace.WriteLine("leaving view mode");

            return true;
        }

        /// <summary>
        /// Empties the anchor list and the list box together so their indexes stay matched.
        /// </summary>
        internal void ClearClips() {
            clipLinks.Clear();
            clipListBox.Items.Clear();
        }
        /// <summary>
        /// Keeps each anchor whose href Clip.isClip accepts and builds a Clip from its href and
        /// name. The list box is rebuilt only when the anchors differ from clipLinks: a different
        /// count, or an old anchor missing from the new set. The same anchors in another order
        /// count as unchanged, so with 2 old and 3 new anchors the list is rebuilt, but with 2 and
        /// the same 2 swapped it is not.
        /// </summary>
        internal void parseForClips() {
            System.Console.WriteLine("PARSING FOR CLIPS>>>>>>>>>>>>>>>>>>>>>>>>>>>");

            ArrayList newClipLinks = new ArrayList();
            String[] resourceTypes = Enum.GetNames(Resource.ResourceType.DVD.GetType());

            //switch to array of Clips
            ArrayList clips = new ArrayList();

            foreach (HTMLAnchorElement link in editor.Document.links) {
                if (Clip.isClip(link.href)) {
                    Clip c = Clip.FromEssayRepresentation(link.href, link.name);
                    clips.Add(c);
                    newClipLinks.Add(link);
                }
            }

            bool unchanged = true;
            if (clipLinks.Count != newClipLinks.Count)
                unchanged = false;
            if (unchanged) {
                foreach (Object l in clipLinks) {
                    if (!newClipLinks.Contains(l)) {
                        unchanged = false;
                        break;
                    }

                }

            }
            if (!unchanged) {
                ClearClips();
                clipLinks.AddRange(newClipLinks);
                ShowClips(clips);
            }
        }

        /// <summary>
        /// Rewrites the anchor as the clip's essay representation unless some element inside it is
        /// an image; anchors that hold an image are left as they are.
        /// </summary>
        public void CheckLink(HTMLAnchorElement link, Clip clip) {
            IHTMLElementCollection ic = link.all as IHTMLElementCollection;
            bool hasImage = false;
            foreach (IHTMLElement item in ic) {
                if (item is IHTMLImgElement) {
                    hasImage = true;
                    break;

                }

            }
            if (!hasImage)
                link.outerHTML = clip.EssayRepresentation;


        }

        /// <summary>
        /// BeginUpdate and EndUpdate bracket the refill so the owner-drawn list repaints once.
        /// clipLinks is not touched here; callers keep it matched with the items.
        /// </summary>
        public void ShowClips(ArrayList clips) {
            this.clipListBox.BeginUpdate();
            clipListBox.Items.Clear();
            clipListBox.Items.AddRange(clips.ToArray());
            this.clipListBox.EndUpdate();
        }


        /// <summary>
        /// Pastes the clip's markup over the current text selection and parses again, so the new
        /// anchor joins clipLinks and the list.
        /// </summary>
        public void InsertClip(Clip c) {
            IHTMLDocument2 doc = (IHTMLDocument2)editor.Document;
            IHTMLTxtRange r = doc.selection.createRange() as IHTMLTxtRange;
            // A selected control, such as an image, gives no text range to paste into.
            if (r == null) return;

            r.pasteHTML(c.EssayRepresentation);
            parseForClips();
        }

        /// <summary>
        /// Clip hrefs open through FileUtility.ViewClip. Other links open with xdg-open only when
        /// they parse as absolute http, https or mailto URIs; anything else is only traced.
        /// </summary>
        private void View(string strHref) {
            int i = strHref.IndexOf(":");
            string sType = strHref.Substring(0, i).ToLower().Trim();
            String[] resourceTypes = Enum.GetNames(Resource.ResourceType.DVD.GetType());
            if (Clip.isClip(strHref)) {
                Clip c = Clip.FromEssayRepresentation(strHref, null);
                if (c != null) {
                    FileUtility.ViewClip(c);
                }
            } else {
                Uri uri;
                if (Uri.TryCreate(strHref, UriKind.Absolute, out uri) &&
                    (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps ||
                     uri.Scheme == Uri.UriSchemeMailto)) {
                    Process.Start("xdg-open", uri.AbsoluteUri);
                } else {
                    Trace.WriteLine("Link not opened: " + strHref);
                }
            }
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(XMAS.EssayForm3));
            this.imageList2 = new System.Windows.Forms.ImageList(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.sidePanel = new System.Windows.Forms.TabControl();
            this.essayClips = new System.Windows.Forms.TabPage();
            this.clipListBox = new System.Windows.Forms.ListBox();
            this.clipListContextMenu = new System.Windows.Forms.ContextMenu();
            this.playClipMenuItem = new System.Windows.Forms.MenuItem();
            this.duplicateClipMenuItem = new System.Windows.Forms.MenuItem();
            this.deleteClipMenuItem = new System.Windows.Forms.MenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.editor = new onlyconnect.HtmlEditor();
            this.fontDialog1 = new System.Windows.Forms.FontDialog();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.imageList4 = new System.Windows.Forms.ImageList(this.components);
            this.panel1.SuspendLayout();
            this.sidePanel.SuspendLayout();
            this.essayClips.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList2
            // 
            this.imageList2.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList2.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList2.ImageStream")));
            this.imageList2.TransparentColor = System.Drawing.Color.Silver;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.sidePanel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(524, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(144, 574);
            this.panel1.TabIndex = 6;
            // 
            // sidePanel
            // 
            this.sidePanel.Controls.Add(this.essayClips);
            this.sidePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sidePanel.ItemSize = new System.Drawing.Size(42, 18);
            this.sidePanel.Location = new System.Drawing.Point(0, 0);
            this.sidePanel.Name = "sidePanel";
            this.sidePanel.SelectedIndex = 0;
            this.sidePanel.Size = new System.Drawing.Size(144, 574);
            this.sidePanel.TabIndex = 0;
            // 
            // essayClips
            // 
            this.essayClips.Controls.Add(this.clipListBox);
            this.essayClips.Location = new System.Drawing.Point(4, 22);
            this.essayClips.Name = "essayClips";
            this.essayClips.Size = new System.Drawing.Size(136, 548);
            this.essayClips.TabIndex = 1;
            this.essayClips.Text = "Essay Clips";
            // 
            // clipListBox
            // 
            this.clipListBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.clipListBox.ContextMenu = this.clipListContextMenu;
            this.clipListBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clipListBox.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.clipListBox.HorizontalExtent = 100;
            this.clipListBox.HorizontalScrollbar = true;
            this.clipListBox.IntegralHeight = false;
            this.clipListBox.ItemHeight = 40;
            this.clipListBox.Location = new System.Drawing.Point(0, 0);
            this.clipListBox.Name = "clipListBox";
            this.clipListBox.Size = new System.Drawing.Size(136, 548);
            this.clipListBox.TabIndex = 0;
            this.clipListBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.clipListBox_MouseDown);
            this.clipListBox.DoubleClick += new System.EventHandler(this.clipListBox_DoubleClick);
            this.clipListBox.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.clipListBox_MeasureItem);
            this.clipListBox.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.listBox1_DrawItem);
            this.clipListBox.SelectedIndexChanged += new System.EventHandler(this.clipListBox_SelectedIndexChanged);
            // 
            // clipListContextMenu
            // 
            this.clipListContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.playClipMenuItem,
            this.duplicateClipMenuItem,
            this.deleteClipMenuItem});
            this.clipListContextMenu.Popup += new System.EventHandler(this.clipListContextMenu_Popup);
            // 
            // playClipMenuItem
            // 
            this.playClipMenuItem.Index = 0;
            this.playClipMenuItem.Text = "Play";
            this.playClipMenuItem.Click += new System.EventHandler(this.playClipMenuItem_Click);
            // 
            // duplicateClipMenuItem
            // 
            this.duplicateClipMenuItem.Index = 1;
            this.duplicateClipMenuItem.Text = "Duplicate";
            this.duplicateClipMenuItem.Click += new System.EventHandler(this.duplicateClipMenuItem_Click);
            // 
            // deleteClipMenuItem
            // 
            this.deleteClipMenuItem.Index = 2;
            this.deleteClipMenuItem.Text = "Delete";
            this.deleteClipMenuItem.Click += new System.EventHandler(this.deleteClipMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splitter3
            // 
            this.splitter3.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter3.Location = new System.Drawing.Point(516, 0);
            this.splitter3.MinSize = 0;
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(8, 574);
            this.splitter3.TabIndex = 7;
            this.splitter3.TabStop = false;
            // 
            // editor
            // 
            this.editor.AllowDrop = true;
            this.editor.DefaultComposeSettings.BackColor = System.Drawing.Color.White;
            this.editor.DefaultComposeSettings.DefaultFont = new System.Drawing.Font("Arial", 10F);
            this.editor.DefaultComposeSettings.Enabled = false;
            this.editor.DefaultComposeSettings.ForeColor = System.Drawing.Color.Black;
            this.editor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.editor.DocumentEncoding = onlyconnect.EncodingType.Unicode;
            this.editor.IsContextMenuEnabled = false;
            this.editor.IsDesignMode = true;
            this.editor.Location = new System.Drawing.Point(0, 0);
            this.editor.Name = "editor";
            this.editor.OpenLinksInNewWindow = true;
            this.editor.SelectionAlignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.editor.SelectionBackColor = System.Drawing.Color.Empty;
            this.editor.SelectionBullets = false;
            this.editor.SelectionFont = null;
            this.editor.SelectionForeColor = System.Drawing.Color.Empty;
            this.editor.SelectionNumbering = false;
            this.editor.Size = new System.Drawing.Size(516, 574);
            this.editor.TabIndex = 0;
            this.editor.HtmlEvent += new onlyconnect.HtmlEventHandler(this.editor_HtmlEvent);
            this.editor.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.editor_KeyPress);
            this.editor.UpdateUI += new onlyconnect.UpdateUIHandler(this.editor_UpdateUI);
            this.editor.BeforeNavigate += new onlyconnect.BeforeNavigateEventHandler(this.editor_BeforeNavigate);
            this.editor.ReadyStateChanged += new onlyconnect.ReadyStateChangedHandler(this.editor_ReadyStateChanged);
            this.editor.MouseUp += new System.Windows.Forms.MouseEventHandler(this.editor_MouseUp);
            // 
            // imageList4
            // 
            this.imageList4.ImageSize = new System.Drawing.Size(24, 24);
            this.imageList4.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList4.ImageStream")));
            this.imageList4.TransparentColor = System.Drawing.Color.Silver;
            // 
            // EssayForm3
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(668, 574);
            this.Controls.Add(this.editor);
            this.Controls.Add(this.splitter3);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "EssayForm3";
            this.Text = "EssayForm3";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.EssayForm3_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EssayForm3_KeyDown);
            this.Closed += new System.EventHandler(this.EssayForm3_Closed);
            this.Load += new System.EventHandler(this.EssayForm3_Load);
            this.Activated += new System.EventHandler(this.EssayForm3_Activated);
            this.Enter += new System.EventHandler(this.EssayForm3_Enter);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EssayForm3_KeyUp);
            this.panel1.ResumeLayout(false);
            this.sidePanel.ResumeLayout(false);
            this.essayClips.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion




        #region ClipListBox

        /// <summary>
        /// A valid clip draws its icon at the item's corner, its title in blue to the right of the
        /// icon, and its parent resource's title in black one title height lower. An invalid clip
        /// draws "!" and its title in red italics, with "invalid resource" on the line below.
        /// </summary>
        private void listBox1_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e) {
            // Draw the background of the ListBox control for each item.
            if (e.Index < 0) return;
            Clip c = this.clipListBox.Items[e.Index] as Clip;
            // Draw the current item text
            if (c.Valid) {
                e.DrawBackground();
                e.DrawFocusRectangle();

                Graphics g = e.Graphics;
                PointF pt = e.Bounds.Location;

                g.DrawImage(getClipImage(c), pt);
                // The title's measured height sets how far down the resource title starts.
                SizeF size = e.Graphics.MeasureString(getTitle(c), clipListBox.Font);

                // The title starts 4 pixels past the icon; a 16-pixel-wide icon puts it 20 pixels
                // right of the item's left edge.
                pt.X += getClipImage(c).Width + 4;
                g.DrawString(getTitle(c), this.Font, Brushes.Blue, pt, Format);


                SizeF resSize = e.Graphics.MeasureString(c.ParentResource.Title, clipListBox.Font);
                pt.Y += size.Height;
                g.DrawString(c.ParentResource.Title, clipListBox.Font, Brushes.Black, pt, Format);
            } else {
                e.DrawBackground();
                e.DrawFocusRectangle();

                // A new italic font is made for each draw and disposed at the end of this branch.
                Font italic = new Font(clipListBox.Font, FontStyle.Italic);
                Graphics g = e.Graphics;
                PointF pt = e.Bounds.Location;
                SizeF size = e.Graphics.MeasureString("!" + getTitle(c), italic);

                g.DrawString("!" + getTitle(c), italic, Brushes.Red, pt, Format);

                string msg = "invalid resource";

                SizeF msgSize = e.Graphics.MeasureString(msg, italic);
                pt.Y += size.Height;

                g.DrawString(msg, italic, Brushes.Red, pt, Format);
                italic.Dispose();
            }
        }

        private Image getClipImage(Clip clip) {
            return FileUtility.GetImage16(clip);
        }

        /// <summary>
        /// Null, empty or whitespace-only titles show a placeholder instead, so the list never
        /// draws a blank line.
        /// </summary>
        private string getTitle(Clip clip) {
            if (clip.Title == null || clip.Title.Trim() == "")
                return "[untitled clip!!]";
            else
                return clip.Title;
        }

        private StringFormat Format {
            get {
                StringFormat format = StringFormat.GenericTypographic;
                format.Alignment = StringAlignment.Near;
                format.Trimming = StringTrimming.Word;

                return format;
            }
        }

        private void clipListBox_MeasureItem(object sender, System.Windows.Forms.MeasureItemEventArgs e) {
            object item = this.clipListBox.Items[e.Index];
            if (item == null || !(item is Clip))
                return;
            Clip clip = item as Clip;
            SizeF sizetitle = e.Graphics.MeasureString(getTitle(clip), clipListBox.Font);
            SizeF sizeres = e.Graphics.MeasureString(clip.ParentResource.Title, clipListBox.Font);
            e.ItemHeight = (int)(sizetitle.Height + sizeres.Height) + 5;
            e.ItemWidth = (int)Math.Max(sizetitle.Width, sizeres.Width) + getClipImage(clip).Width + 2;
        }

        /// <summary>
        /// Selects the item under the pointer, or clears the selection when the press is on empty
        /// space. In edit mode a left press on a valid clip starts a copy drag carrying both the
        /// Clip object and its essay HTML, so the editor can take it as markup.
        /// </summary>
        private void clipListBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            clipListBox.SelectedIndex = clipListBox.IndexFromPoint(e.X, e.Y);

            if (e.Button == System.Windows.Forms.MouseButtons.Left && state == EssayFormState.editMode) {
                //show drag & drop 
                if (clipListBox.SelectedIndex < 0 || clipListBox.SelectedIndex >= clipListBox.Items.Count) return;
                Clip clip = clipListBox.Items[clipListBox.SelectedIndex] as Clip;
                if (clip.Valid) {
                    System.Windows.Forms.DataObject data = new System.Windows.Forms.DataObject();
                    data.SetData(typeof(Clip), clip);
                    data.SetData(System.Windows.Forms.DataFormats.Html, clip.EssayRepresentation);
                    DragDropEffects eff = DoDragDrop(data, System.Windows.Forms.DragDropEffects.Copy);
                }
            }
            // The drag above swallows the list's own DoubleClick; in the other modes it comes by
            // itself.
            if (e.Clicks == 2 && state == EssayFormState.editMode) //i.e. a genuine double click, rather than 2 single clicks
                clipListBox_DoubleClick(this, new EventArgs());
        }

        /// <summary>
        /// All three items need a selection. Outside edit mode only Play stays enabled, because
        /// duplicating and deleting change the document.
        /// </summary>
        private void clipListContextMenu_Popup(object sender, System.EventArgs e) {
            bool bSelection = clipListBox.SelectedIndex > -1;
            playClipMenuItem.Enabled = duplicateClipMenuItem.Enabled =
                deleteClipMenuItem.Enabled = bSelection;
            if (state != EssayFormState.editMode)
                duplicateClipMenuItem.Enabled = deleteClipMenuItem.Enabled = false;
        }

        /// <summary>
        /// Invalid clips are ignored, as in the double-click handler.
        /// </summary>
        private void playClipMenuItem_Click(object sender, System.EventArgs e) {
            //get the selected clip
            if (clipListBox.SelectedIndex < 0) return;
            Clip clip = clipListBox.Items[clipListBox.SelectedIndex] as Clip;
            if (clip.Valid)
                FileUtility.ViewClip(clip);
        }

        /// <summary>
        /// Inserts a second copy of the clip's markup at the editor's selection; the popup disables
        /// this item outside edit mode.
        /// </summary>
        private void duplicateClipMenuItem_Click(object sender, System.EventArgs e) {
            if (clipListBox.SelectedIndex < 0) return;
            Clip clip = clipListBox.Items[clipListBox.SelectedIndex] as Clip;
            if (clip.Valid)
                InsertClip(clip);

        }

        /// <summary>
        /// Finds the anchor at the selected list index, since clipLinks and the list items share
        /// order. It removes the anchor from the document by clearing its outer HTML and drops it
        /// from both lists. The loop breaks right after RemoveAt, so the ArrayList is not
        /// enumerated again after the change.
        /// </summary>
        private void deleteClipMenuItem_Click(object sender, System.EventArgs e) {
            if (clipListBox.SelectedIndex < 0) return;
            int i = 0;

            foreach (HTMLAnchorElement link in clipLinks) {
                if (i == clipListBox.SelectedIndex) {
                    link.outerHTML = "";
                    clipLinks.RemoveAt(i);
                    clipListBox.Items.Remove(clipListBox.Items[clipListBox.SelectedIndex]);
                    clipListBox.Invalidate();
                    break;
                }
                i++;
            }

            // Called directly so the removal marks the essay unsaved and updates the title and the
            // desktop hints.
            editor_UpdateUI(this, null);

        }

        #endregion


        /// <summary>
        /// Every navigation inside the editor is cancelled and handed to View, so a link click
        /// never replaces the essay document.
        /// </summary>
        private void editor_BeforeNavigate(object s, onlyconnect.BeforeNavigateEventArgs e) {
            e.Cancel = true;
            Trace.WriteLine(e.Target);
            View(e.Target);
        }

        /// <summary>
        /// In edit mode, compares the trimmed source with the essay's stored text. The asterisk is
        /// added only on the step from saved to unsaved and removed only on the way back, so
        /// repeated updates don't stack asterisks. Outside edit mode bSaved is left alone.
        /// </summary>
        private void editor_UpdateUI(object sender, onlyconnect.HtmlUpdateUIEventArgs e) {
            

            // Trimmed the same way as in the save methods, so an unchanged document compares equal
            // to the stored text.
            string doc=editor.GetDocumentSource();
            {
                int i = doc.IndexOf('<');
                if (i > -1) doc = doc.Substring(i);
            }
            if (state == EssayFormState.editMode) {
                if (essay != null) {
                    if (!doc.Equals(essay.Text)) {
                        if (bSaved)
                            Text = String.Format("{0}", essay == null ? "Untitled" + InstanceNumber :
                            essay.Title) + "*";
                        bSaved = false;
                    } else {
                        if (!bSaved)
                            Text = String.Format("{0}", essay == null ? "Untitled" + InstanceNumber :
                            essay.Title);
                        bSaved = true;
                    }
                } else bSaved = false;
            }
            if (clipLinks == null)
                return;
            FileUtility.Desktop.updateVisualHints();
        }

        private void EssayForm3_Load(object sender, System.EventArgs e) {

        }




        /// <summary>
        /// Releases the editor's document and control when the form has closed.
        /// </summary>
        private void EssayForm3_Closed(object sender, System.EventArgs e) {
            //dispose of the DOM and html control
            editor.CleanupControl(); 
            editor.Dispose();
        }

        private void EssayForm3_Activated(object sender, System.EventArgs e) {
            Trace.WriteLine("Activated");

        }

        private void EssayForm3_Enter(object sender, System.EventArgs e) {
            Trace.WriteLine("Got focus");
            FileUtility.Desktop.updateVisualHints();
        }

        /// <summary>
        /// Flags the essay unsaved and appends "*" only in design mode and only when it is
        /// currently marked saved, so the asterisk is not doubled.
        /// </summary>
        private void editor_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
            if (bSaved && !editor.Focused && editor.IsDesignMode) {
                bSaved = false;
                Text = Text + "*";
            }
        }

        /// <summary>
        /// Runs only when there are unsaved changes; a saved essay closes without a prompt.
        /// </summary>
        private void EssayForm3_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            if (!bSaved) {
                DialogResult dr = MessageBox.Show(this, "Do you want the save the current essay",
                    "Save work?", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1);
                // Yes saves, No closes without saving, and Cancel, or a save that did not happen,
                // keeps the form open.
                if (dr == DialogResult.Yes) {
                    SaveEssay();
                    e.Cancel = !bSaved;
                } else if (dr == DialogResult.No)
                    return;
                else if (dr == DialogResult.Cancel) {
                    e.Cancel = true;
                    return;
                }
            }


        }

        private void editor_ReadyStateChanged(object sender, onlyconnect.ReadyStateChangedEventArgs e) {

            // Only the "complete" state is acted on; clips are parsed again because the document
            // has just finished loading.
            if (e.ReadyState == "complete") {
                parseForClips();
                if (loading && essay != null) {
                        // After a load of the saved essay, the editor's own serialisation becomes
                        // the baseline, so the next UI update does not flag it as changed.
                        essay.Text = editor.GetDocumentSource();
                        int i=essay.Text.IndexOf('<');
                        if (i > -1) essay.Text = essay.Text.Substring(i);
                        bSaved = true;
                        loading = false;
                        setTitle(state==EssayFormState.editMode);
                }
                FileUtility.Desktop.updateVisualHints();
            }
        }

        private void clipListBox_SelectedIndexChanged(object sender, System.EventArgs e) {

        }

        private void editor_HtmlEvent(object s, onlyconnect.HtmlEventArgs e) {

        }


        /// <summary>
        /// Ctrl+Shift+S saves under a new essay and Ctrl+S saves the current one. Ctrl+M toggles
        /// view and edit through the State setter, so restricted mode ignores it and going to view
        /// mode with a new essay first asks to save it. KeyPreview lets the form see these keys
        /// before the editor does.
        /// </summary>
        private void EssayForm3_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {

            if (e.KeyCode == Keys.S && e.Control && e.Shift) {

                SaveAsEssay();
            }
            if (e.KeyCode == Keys.S && e.Control && !e.Shift) {
                SaveEssay();
            }
            if (e.KeyCode == Keys.M && e.Control) {
                if (State == EssayFormState.viewMode)
                    State = EssayFormState.editMode;
                else if (State == EssayFormState.editMode)
                    State = EssayFormState.viewMode;
            }
        }

        /// <summary>
        /// Plays the selected clip if it is valid. In edit mode clipListBox_MouseDown calls this
        /// itself on a double click.
        /// </summary>
        private void clipListBox_DoubleClick(object sender, System.EventArgs e) {
            if (clipListBox.SelectedIndex < 0) return;
            Clip clip = clipListBox.Items[clipListBox.SelectedIndex] as Clip;
            if (clip.Valid)
                FileUtility.ViewClip(clip);
        }

        private void editor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.Control && State == EssayFormState.editMode)
                enterViewMode();
        }

        private void editor_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.Control && State == EssayFormState.viewMode)
                enterEditMode();

        }

        /// <summary>
        /// Delete and Backspace can remove clip anchors, so the list is checked again after either
        /// key.
        /// </summary>
        private void EssayForm3_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e) {
            if (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back)
                parseForClips();
        }

        /// <summary>
        /// Parses again after each mouse release in the editor; parseForClips leaves the list alone
        /// when the anchors are unchanged.
        /// </summary>
        private void editor_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
            System.Console.WriteLine("MOUSE UP>>>>>>>>>>>>>> SELECTION: " + editor.Document.selection.type);
            parseForClips();


        }

    }
}
