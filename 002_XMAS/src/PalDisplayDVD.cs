/*
 * Plays a DVD through the MSWebDVD ActiveX control and lets the user mark, replay and save clips
 * of it. A Resource or Clip arrives by drag-and-drop, by selection in the DVD list or through a
 * public LoadData call. LoadData checks the disc in the drive against the resource's unique ID,
 * repeating a Retry/Cancel prompt until they match, then fills the DVD Info tab and enables the
 * clip buttons. Clip bounds are kept as text in four boxes, a title number and a timecode for each
 * of start and end; PlayClip parses them into TimeStamps, and PlaySegment seeks to the start and
 * starts tmrPlayingClip, which pauses the player once the current time passes clipEnd. Player
 * events enable or disable the transport buttons, and DVDNotify reacts to disc eject and insert
 * and refreshes the time display; most player errors are caught and shown in lblErrors rather than
 * thrown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Timers;
using System.Windows.Forms;
using System.Diagnostics;

namespace XMAS
{
    /// <summary>
    /// Summary description for PalDisplayDVD.
    /// </summary>
    public class PalDisplayDVD : System.Windows.Forms.Form
    {
		/// <summary>
		/// DVD event codes compared with the lEventCode of each DVDNotify event; they run
		/// consecutively upward from EC_DVDBASE, and seven of them are matched in
		/// axMSWebDVD1_DVDNotify.
		/// </summary>
		private const int EC_DVDBASE  =               0x0100;
	    private const int EC_DVD_DOMAIN_CHANGE=       0x0101;
		private const int EC_DVD_TITLE_CHANGE=        0x0102;
		private const int EC_DVD_CHAPTER_START=       0x0103;
		private const int EC_DVD_AUDIO_STREAM_CHANGE= 0x0104;
		private const int EC_DVD_SUBPICTURE_STREAM_CHANGE= 0x0105;
		private const int EC_DVD_ANGLE_CHANGE=        0x0106;
		private const int EC_DVD_BUTTON_CHANGE=       0x0107;
		private const int EC_DVD_VALID_UOPS_CHANGE=   0x0108;
		private const int EC_DVD_STILL_ON=            0x0109;
		private const int EC_DVD_STILL_OFF=           0x010A;
		private const int EC_DVD_CURRENT_TIME=        0x010B;
		private const int EC_DVD_ERROR=               0x010C;
		private const int EC_DVD_WARNING=             0x010D;
		private const int EC_DVD_CHAPTER_AUTOSTOP=    0x010E;
		private const int EC_DVD_NO_FP_PGC=           0x010F;
		private const int EC_DVD_PLAYBACK_RATE_CHANGE= 0x0110;
		private const int EC_DVD_PARENTAL_LEVEL_CHANGE= 0x0111;
		private const int EC_DVD_PLAYBACK_STOPPED=    0x0112;
		private const int EC_DVD_ANGLES_AVAILABLE=    0x0113;
		private const int EC_DVD_PLAYPERIOD_AUTOSTOP= 0x0114;
		private const int EC_DVD_BUTTON_AUTO_ACTIVATED= 0x0115;
		private const int EC_DVD_CMD_START=           0x0116;
		private const int EC_DVD_CMD_END=             0x0117;
		private const int EC_DVD_DISC_EJECTED=        0x0118;
		private const int EC_DVD_DISC_INSERTED=       0x0119;
		private const int EC_DVD_CURRENT_HMSF_TIME=   0x011A;
		private const int EC_DVD_KARAOKE_MODE=        0x011B;

        /// <summary>
        /// The ActiveX player. Every playback command goes through it, and its CurrentTime,
        /// CurrentTitle, CurrentDomain and PlayState properties are read to drive the buttons,
        /// labels and timers.
        /// </summary>
        private AxMSWEBDVDLib.AxMSWebDVD axMSWebDVD1;
        private System.Windows.Forms.Button btnExpand;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Drives the player through disc menus toward domain 4 once PlayFeature starts it.
        /// SynchronizingObject is the form, so Elapsed runs on the UI thread. Interval is never
        /// set, so it keeps the System.Timers default of 100 ms.
        /// </summary>
        private System.Timers.Timer tmrLoadFeature;
        /// <summary>
        /// Polls the playback position against clipEnd while a clip plays. Like tmrLoadFeature, it
        /// raises Elapsed on the UI thread every 100 ms by default.
        /// </summary>
        private System.Timers.Timer tmrPlayingClip;
        /// <summary>
        /// End timecode of the segment being played. PlaySegment sets it and tmrPlayingClip_Elapsed
        /// reads it; it holds no title number, only the time.
        /// </summary>
        private TimeCode clipEnd;
        /// <summary>
        /// The resource whose disc passed the unique-ID check in LoadData; null means no DVD is
        /// accepted, and PlayClip and SaveNewClip then refuse to act.
        /// </summary>
        private Resource LoadedResource;
        /// <summary>
        /// The clip shown in the Clip Info tab; btnSave_Click checks it to decide between updating
        /// an existing clip and creating a new one.
        /// </summary>
        private Clip LoadedClip;
        /// <summary>
        /// Filled in PalDisplayDVD_Load with the current user.
        /// </summary>
        private User usrLogin;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.ImageList imlControls;
        private System.Windows.Forms.TextBox tbxStart;
        private System.Windows.Forms.TextBox tbxEnd;
        private System.Windows.Forms.ContextMenu cmuFastRate;
        private System.Windows.Forms.ImageList imlControlsOther;
        private System.Windows.Forms.Label lblSet;
        private System.Windows.Forms.Label lblGoto;
        private System.Windows.Forms.ContextMenu cmuChapters;
        private System.Windows.Forms.Label lblTimeCode;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.TextBox tbxStartTitle;
        private System.Windows.Forms.TextBox tbxEndTitle;
        private System.Windows.Forms.ContextMenu cmuMenus;
        private System.Windows.Forms.MenuItem mitMainMenu;
        private System.Windows.Forms.MenuItem mitChapterMenu;
        private System.Windows.Forms.ContextMenu cmuAudio;
        private System.Windows.Forms.ImageList imlLongButtons;
        private System.Windows.Forms.MenuItem mitFastRate2x;
        private System.Windows.Forms.MenuItem mitFastRate4x;
        private System.Windows.Forms.MenuItem mitFastRate8x;
        private System.Windows.Forms.ContextMenu cmuStepRate;
        private XMAS.LabelFlashMessage lblErrors;
        private System.Windows.Forms.MenuItem mitStepRate1f;
        private System.Windows.Forms.MenuItem mitStepRate5f;
        private System.Windows.Forms.MenuItem mitStepRate15f;
        private System.Windows.Forms.MenuItem mitStepRate1s;
        private System.Windows.Forms.MenuItem mitStepRate10s;
        private System.Windows.Forms.MenuItem mitStepRate30s;
        private System.Windows.Forms.ImageList longCntrls;
        private System.Windows.Forms.ImageList ShortCntrls;
        private System.Windows.Forms.ImageList WordList;
        /// <summary>
        /// Cleared in the constructor and again when tmrLoadFeature reaches domain 4.
        /// </summary>
        private bool boolCmdPending;
        private System.Windows.Forms.ToolTip playToolTip;
        private System.Windows.Forms.GroupBox gbClipControls;
        private System.Windows.Forms.Label lblTimeDisplay;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.ImageList dvdControls;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.Button btnFFD;
        private System.Windows.Forms.Button btnRWD;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.Button btnChapter;
        private System.Windows.Forms.Button btnStepFwd;
        private System.Windows.Forms.Button btnMenu;
        private System.Windows.Forms.Button btnAudio;
        private System.Windows.Forms.Button btnEject;
        private System.Windows.Forms.Button btnReload;
        private System.Windows.Forms.Button btnFullscreen;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnStartSet;
        private System.Windows.Forms.Button btnEndSet;
        private System.Windows.Forms.Button btnStartGoto;
        private System.Windows.Forms.Button btnEndGoto;
        private System.Windows.Forms.Button btnPlayClip;
        private System.Windows.Forms.Button btnSaveClip;
        private System.Windows.Forms.Button btnSave;
        /// <summary>
        /// Windows Forms timer, ticking every 1000 ms. It retries PlayClip when a clip was loaded
        /// before the player was ready.
        /// </summary>
        private System.Windows.Forms.Timer tmrAutoPlay;
        private System.Windows.Forms.Button btnSubtitles;
        private System.Windows.Forms.ContextMenu cmuSubtitles;
        /// <summary>
        /// Ticks waited so far by tmrAutoPlay. It is reset to 0 on success and on timeout, so each
        /// wait starts from zero.
        /// </summary>
        private int autoPlayCounter = 0;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageClips;
        private System.Windows.Forms.Label lblNoClipLoaded;
        private System.Windows.Forms.RichTextBox rtbClipTitle;
        private System.Windows.Forms.Label lblClipTitle;
        private System.Windows.Forms.RichTextBox rtbClipInfo;
        private System.Windows.Forms.Label lblClipComment;
        private System.Windows.Forms.TabPage tabPageDVD;
        private System.Windows.Forms.Label lblNoDVDLoaded;
        private System.Windows.Forms.RichTextBox rtbDVDDirector;
        private System.Windows.Forms.Label lblDVDDirector;
        private System.Windows.Forms.RichTextBox rtbDVDTitle;
        private System.Windows.Forms.Label lblDVDTitle;
        private System.Windows.Forms.RichTextBox rtbDVDInfo;
        private System.Windows.Forms.Label lblDVDCast;
        private System.Windows.Forms.TabPage tabPageDVDList;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.Panel pnlInfo;
        /// <summary>
        /// Frames advanced per Step call: 1, 5 or 15, or one, ten or thirty seconds' worth computed
        /// from FramesPerSecond when chosen.
        /// </summary>
        private int intStepRate = 1;
        /// <summary>
        /// Speed multiplier passed to PlayForwards and PlayBackwards; cmuFastRate sets it to 2, 4
        /// or 8.
        /// </summary>
        private int intFastRate = 2;
        private FileUtility util = new FileUtility();
	

        public PalDisplayDVD()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            boolCmdPending = false;
            // The designer sets Enabled = true on both System.Timers timers, so they would begin
            // firing as soon as the form is built; stopping them here keeps them idle until
            // PlayFeature or PlaySegment starts them.
            tmrLoadFeature.Stop();
            tmrPlayingClip.Stop();
            clipEnd = null;
            this.axMSWebDVD1.EnableResetOnStop = false;
            // In a freshly built form LoadedResource is still null, so this always runs and the
            // list and sidebar start out visible.
            if (LoadedResource == null) this.showResources();
        }
        private void showResources()
        {
            listView1.Visible = true;
            pnlInfo.Visible = true;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only managed components are released, and only when called from Dispose();
            // components owns the image lists, the tooltip and tmrAutoPlay, which were created
            // with it.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void PalDisplayDVD_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Resource is tested before Clip, so data offering both formats loads only the
            // Resource.
            if(e.Data.GetDataPresent(typeof(Resource)))
            {
                Resource r = (Resource)e.Data.GetData(typeof(Resource));
                LoadData(r);
            }
            else if(e.Data.GetDataPresent(typeof(Clip)))
            {
                Clip c = (Clip)e.Data.GetData(typeof(Clip));
                LoadData(c);
            }
        }

        private void PalDisplayDVD_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Only Resource or Clip data gets the Copy effect; for anything else Effect keeps its
            // default and the drop is refused.
            if(e.Data.GetDataPresent(typeof(Resource)) || e.Data.GetDataPresent(typeof(Clip)))
                e.Effect = DragDropEffects.Copy;
        }
        private void SetLoadedClip(Clip c)
        {
            // A null clip is ignored, leaving the previous clip and the panel contents as they
            // were.
            if(c != null)
            {
                LoadedClip = c;
                rtbClipTitle.Text = c.Title;
                rtbClipInfo.Text = c.Comment;
                lblNoClipLoaded.Visible = false;
                rtbClipInfo.Visible = true;
                rtbClipTitle.Visible = true;
                lblClipComment.Visible = true;
                lblClipTitle.Visible = true;
            }
        }
        private void ClearLoadedClip()
        {
            LoadedClip = null;
            // The start and end boxes get whatever TimeCode makes of an empty string; the two
            // title boxes are left with their current values.
            tbxStart.Text = new TimeCode("").ToString();
            tbxEnd.Text = new TimeCode("").ToString();
            lblNoClipLoaded.Visible = true;
            rtbClipInfo.Visible = false;
            rtbClipTitle.Visible = false;
            lblClipComment.Visible = false;
            lblClipTitle.Visible = false;
            rtbClipInfo.Text = "";
            rtbClipTitle.Text = "";
        }
        private void ClearLoadedResource()
        {
            // The clip is cleared first so the Clip Info tab is reset too. The clip buttons keep
            // their enabled state, because EnableButtons is not called here.
            ClearLoadedClip();
            LoadedResource = null;
            rtbDVDTitle.Visible = false;
            rtbDVDDirector.Visible = false;
            rtbDVDInfo.Visible = false;
            lblDVDTitle.Visible = false;
            lblDVDDirector.Visible = false;
            lblDVDCast.Visible = false;
            lblNoDVDLoaded.Visible = true;
        }
        public void LoadData(Clip c)
        {
            // The parent resource is loaded first, which may block on the disc prompts; the clip
            // fields are filled only if that load ended with the same resource ID in place, so a
            // cancelled prompt leaves the clip unloaded.
            LoadData(c.ParentResource);
            if(LoadedResource != null && LoadedResource.ID == c.ParentResource.ID)
            {
                // Clip start and end strings are read back through TimeStamp, whose Title and
                // TimeCode fill the matching boxes; SaveNewClip writes them as the title, a comma
                // and the timecode.
                tbxStart.Text = new TimeStamp(c.Start).TimeCode.ToString();
                tbxStartTitle.Text = new TimeStamp(c.Start).Title.ToString();
                tbxEnd.Text = new TimeStamp(c.End).TimeCode.ToString();
                tbxEndTitle.Text = new TimeStamp(c.End).Title.ToString();
                SetLoadedClip(c);
                try
                {
                    // With a ReadyState below 5 the player is not taken as ready, so playback is
                    // deferred to tmrAutoPlay, which retries once a second; otherwise the clip
                    // plays at once. Any exception here is swallowed, leaving the clip loaded but
                    // not playing.
                    if(axMSWebDVD1.ReadyState < 5)
                        tmrAutoPlay.Start();
                    else
                        PlayClip();
                }
                catch{}
            }
        }
        public void LoadData(Resource r)
        {
            // A null resource does nothing; a non-null one always clears the loaded clip, even
            // when it is the resource already loaded.
            if(r != null)
            {
                ClearLoadedClip();
                // Built only to read the expected DVDUniqueID for comparison with the disc in the
                // drive.
                ResourceDVD rd = new ResourceDVD(r);
                // This is a reference comparison, so passing the same Resource object again skips
                // the disc check, while a new object for the same disc runs it again.
                if(r != LoadedResource)
                {
                    bool discMatches = false;
                    // The loop ends only on a disc match (discMatches) or on Cancel. Retry goes
                    // round the loop, which checks the disc once more.
                    while(!discMatches)
                    {
                        try
                        {
                            // Reading either DVDUniqueID can throw; that goes to the catch below,
                            // which asks for the disc by its resource title instead of reporting a
                            // mismatch.
                            if(!rd.DVDUniqueID.Equals(axMSWebDVD1.DVDUniqueID))
                            {
                                // should only end up here if the DVD loaded is wrong
                                axMSWebDVD1.Stop();
                                // RetryCancel puts Retry first, so Button2 makes Cancel the
                                // default answer to Enter.
                                DialogResult answer = MessageBox.Show(this,"The DVD in the drive is different from the one requested. Please check that the correct DVD is in the drive, then Retry.","Error Wrong DVD",MessageBoxButtons.RetryCancel,MessageBoxIcon.Error,MessageBoxDefaultButton.Button2);
                                if(answer == DialogResult.Cancel)
                                {
                                    // After a wrong-disc Cancel, only the clip buttons are
                                    // disabled; LoadedResource keeps its previous value, unlike
                                    // the catch path, which clears it.
                                    this.EnableButtons(false);
                                    break;
                                }
                            }
                            else
                            {
                                // Set only after a match, so LoadedResource always names the disc
                                // that was actually verified.
                                LoadedResource = r;
                                discMatches = true;
                                ShowInfo(new ResourceDVD(r));
                                EnableButtons(true);

                            }
                        }
                        catch(Exception)
                        {
                            // Cancel here clears the resource and clip panels; Retry goes round
                            // the loop and reads the disc IDs again.
                            DialogResult answer = MessageBox.Show(this,"Please load " + r.Title + " into the DVD drive and retry","No DVD Loaded",MessageBoxButtons.RetryCancel,MessageBoxIcon.Error,MessageBoxDefaultButton.Button2);
                            if(answer == DialogResult.Cancel)
                            {
                                ClearLoadedResource();
                                break;
                            }
                        }
                    }
                }
            }
        }
        private void EnableButtons(bool enabled)
        {
            // Only the Play Clip and Save As buttons follow the disc check; the transport buttons
            // are driven by player events instead.
            btnPlayClip.Enabled = btnSaveClip.Enabled = enabled;
        }
        #region Clip Controls
        private void btnExpand_Click(object sender, System.EventArgs e)
        {
            // The sidebar state is read from the button text, so this string must match the text
            // set below and in the designer exactly.
            if(btnExpand.Text.Equals("Hide Sidebar <<"))
            {
                // Anchoring is cut to Top|Left while the width changes, then restored so the
                // player stretches with the form again.
                axMSWebDVD1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                // Sidebar hidden: the player fills the width less its left margin on each side;
                // with a 632-pixel client area and X = 8, that is 632 - 16 = 616.
                axMSWebDVD1.Size = new Size(this.ClientSize.Width-axMSWebDVD1.Location.X*2,axMSWebDVD1.Height);
                axMSWebDVD1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                btnExpand.Text = "Show Sidebar >>";
                pnlInfo.Visible = false;
            }
            else
            {
                axMSWebDVD1.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                // Sidebar shown: the sidebar width and a third margin are also taken off; 632 -
                // 208 - 24 = 400, the designer's player width.
                axMSWebDVD1.Size = new Size(this.ClientSize.Width-pnlInfo.Width-axMSWebDVD1.Location.X*3,axMSWebDVD1.Height);
                axMSWebDVD1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                pnlInfo.Visible = true;

                btnExpand.Text = "Hide Sidebar <<";
            }

            
        }

        private void btnStart_Click(object sender, System.EventArgs e)
        {
            // Copies the player's current time and title into the start boxes; any failure is
            // shown in lblErrors and leaves the boxes unchanged.
            try
            {
                tbxStart.Text = axMSWebDVD1.CurrentTime;
                tbxStartTitle.Text = axMSWebDVD1.CurrentTitle.ToString();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnEnd_Click(object sender, System.EventArgs e)
        {
            // Same as the start handler above but fills the end boxes.
            try
            {
                tbxEnd.Text = axMSWebDVD1.CurrentTime;
                tbxEndTitle.Text = axMSWebDVD1.CurrentTitle.ToString();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnPlay_Click(object sender, System.EventArgs e)
        {
            // Player errors such as an unavailable operation are shown as the exception message
            // instead of being thrown.
            try
            {
                axMSWebDVD1.Play();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnPause_Click(object sender, System.EventArgs e)
        {
            try
            {
                axMSWebDVD1.Pause();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnStop_Click(object sender, System.EventArgs e)
        {
            // Unlike its neighbours this call has no try, so a player exception reaches the
            // caller.
            axMSWebDVD1.Stop();
        }

        private void btnChapterBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Steps back one chapter; on failure the message appears in lblErrors.
                axMSWebDVD1.PlayPrevChapter();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnChapterForward_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Steps forward one chapter; on failure the message appears in lblErrors.
                axMSWebDVD1.PlayNextChapter();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnFastForward_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The rate comes from intFastRate, so the speed picked in cmuFastRate applies to
                // the next press.
                axMSWebDVD1.PlayForwards(intFastRate, true);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnFastBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Rewinds at the same intFastRate as fast-forward.
                axMSWebDVD1.PlayBackwards(intFastRate, true);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnStepBack_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Switches to backward play at rate 1 before taking a single step.
                axMSWebDVD1.PlayBackwards(1, false);
                axMSWebDVD1.Step(1);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnStepForward_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Advances intStepRate frames, for example 25 after choosing 1s on a 25 fps disc.
                axMSWebDVD1.Step(intStepRate);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnFullScreen_Click(object sender, System.EventArgs e)
        {
            DoFullscreen();
        }

        private void btnEject_Click(object sender, System.EventArgs e)
        {
            // Playback is stopped before the tray opens; neither call is guarded, so errors reach
            // the caller.
            axMSWebDVD1.Stop();
            axMSWebDVD1.Eject();
        }

        private void btnJumpToStart_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Pausing first means the seek lands while paused. The title box is parsed with
                // Convert.ToInt32, so non-numeric text throws and its message lands in lblErrors.
                axMSWebDVD1.Pause();
                axMSWebDVD1.PlayAtTimeInTitle(Convert.ToInt32(tbxStartTitle.Text),tbxStart.Text);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnJumpToEnd_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same as the jump to start, but with the end title and timecode.
                axMSWebDVD1.Pause();
                axMSWebDVD1.PlayAtTimeInTitle(Convert.ToInt32(tbxEndTitle.Text),tbxEnd.Text);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }
        #endregion


        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PalDisplayDVD));
            this.axMSWebDVD1 = new AxMSWEBDVDLib.AxMSWebDVD();
            this.imlControls = new System.Windows.Forms.ImageList(this.components);
            this.btnExpand = new System.Windows.Forms.Button();
            this.imlControlsOther = new System.Windows.Forms.ImageList(this.components);
            this.tmrLoadFeature = new System.Timers.Timer();
            this.tmrPlayingClip = new System.Timers.Timer();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.imlLongButtons = new System.Windows.Forms.ImageList(this.components);
            this.tbxStart = new System.Windows.Forms.TextBox();
            this.tbxEnd = new System.Windows.Forms.TextBox();
            this.lblSet = new System.Windows.Forms.Label();
            this.lblGoto = new System.Windows.Forms.Label();
            this.cmuFastRate = new System.Windows.Forms.ContextMenu();
            this.mitFastRate2x = new System.Windows.Forms.MenuItem();
            this.mitFastRate4x = new System.Windows.Forms.MenuItem();
            this.mitFastRate8x = new System.Windows.Forms.MenuItem();
            this.cmuChapters = new System.Windows.Forms.ContextMenu();
            this.lblTimeCode = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.tbxStartTitle = new System.Windows.Forms.TextBox();
            this.tbxEndTitle = new System.Windows.Forms.TextBox();
            this.cmuMenus = new System.Windows.Forms.ContextMenu();
            this.mitMainMenu = new System.Windows.Forms.MenuItem();
            this.mitChapterMenu = new System.Windows.Forms.MenuItem();
            this.cmuAudio = new System.Windows.Forms.ContextMenu();
            this.cmuStepRate = new System.Windows.Forms.ContextMenu();
            this.mitStepRate1f = new System.Windows.Forms.MenuItem();
            this.mitStepRate5f = new System.Windows.Forms.MenuItem();
            this.mitStepRate15f = new System.Windows.Forms.MenuItem();
            this.mitStepRate1s = new System.Windows.Forms.MenuItem();
            this.mitStepRate10s = new System.Windows.Forms.MenuItem();
            this.mitStepRate30s = new System.Windows.Forms.MenuItem();
            this.lblErrors = new XMAS.LabelFlashMessage();
            this.longCntrls = new System.Windows.Forms.ImageList(this.components);
            this.ShortCntrls = new System.Windows.Forms.ImageList(this.components);
            this.WordList = new System.Windows.Forms.ImageList(this.components);
            this.btnEndGoto = new System.Windows.Forms.Button();
            this.btnStartGoto = new System.Windows.Forms.Button();
            this.btnEndSet = new System.Windows.Forms.Button();
            this.btnStartSet = new System.Windows.Forms.Button();
            this.btnPlayClip = new System.Windows.Forms.Button();
            this.btnSaveClip = new System.Windows.Forms.Button();
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageClips = new System.Windows.Forms.TabPage();
            this.lblNoClipLoaded = new System.Windows.Forms.Label();
            this.rtbClipTitle = new System.Windows.Forms.RichTextBox();
            this.lblClipTitle = new System.Windows.Forms.Label();
            this.rtbClipInfo = new System.Windows.Forms.RichTextBox();
            this.lblClipComment = new System.Windows.Forms.Label();
            this.tabPageDVD = new System.Windows.Forms.TabPage();
            this.lblNoDVDLoaded = new System.Windows.Forms.Label();
            this.rtbDVDDirector = new System.Windows.Forms.RichTextBox();
            this.lblDVDDirector = new System.Windows.Forms.Label();
            this.rtbDVDTitle = new System.Windows.Forms.RichTextBox();
            this.lblDVDTitle = new System.Windows.Forms.Label();
            this.rtbDVDInfo = new System.Windows.Forms.RichTextBox();
            this.lblDVDCast = new System.Windows.Forms.Label();
            this.tabPageDVDList = new System.Windows.Forms.TabPage();
            this.listView1 = new System.Windows.Forms.ListView();
            this.playToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.btnReload = new System.Windows.Forms.Button();
            this.dvdControls = new System.Windows.Forms.ImageList(this.components);
            this.btnEject = new System.Windows.Forms.Button();
            this.btnStepFwd = new System.Windows.Forms.Button();
            this.btnChapter = new System.Windows.Forms.Button();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnRWD = new System.Windows.Forms.Button();
            this.btnFFD = new System.Windows.Forms.Button();
            this.btnStop = new System.Windows.Forms.Button();
            this.btnPlay = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnSubtitles = new System.Windows.Forms.Button();
            this.btnFullscreen = new System.Windows.Forms.Button();
            this.btnAudio = new System.Windows.Forms.Button();
            this.btnMenu = new System.Windows.Forms.Button();
            this.gbClipControls = new System.Windows.Forms.GroupBox();
            this.lblTimeDisplay = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tmrAutoPlay = new System.Windows.Forms.Timer(this.components);
            this.cmuSubtitles = new System.Windows.Forms.ContextMenu();
            ((System.ComponentModel.ISupportInitialize)(this.axMSWebDVD1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmrLoadFeature)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmrPlayingClip)).BeginInit();
            this.pnlInfo.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageClips.SuspendLayout();
            this.tabPageDVD.SuspendLayout();
            this.tabPageDVDList.SuspendLayout();
            this.gbClipControls.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // axMSWebDVD1
            // 
            this.axMSWebDVD1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.axMSWebDVD1.Enabled = true;
            this.axMSWebDVD1.Location = new System.Drawing.Point(8, 8);
            this.axMSWebDVD1.Name = "axMSWebDVD1";
            this.axMSWebDVD1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axMSWebDVD1.OcxState")));
            this.axMSWebDVD1.Size = new System.Drawing.Size(400, 300);
            this.axMSWebDVD1.TabIndex = 10;
            this.axMSWebDVD1.PlayPrevChapterEvent += new AxMSWEBDVDLib._IMSWebDVD_PlayPrevChapterEventHandler(this.axMSWebDVD1_PlayPrevChapterEvent);
            this.axMSWebDVD1.ShowMenuEvent += new AxMSWEBDVDLib._IMSWebDVD_ShowMenuEventHandler(this.axMSWebDVD1_ShowMenuEvent);
            this.axMSWebDVD1.PlayNextChapterEvent += new AxMSWEBDVDLib._IMSWebDVD_PlayNextChapterEventHandler(this.axMSWebDVD1_PlayNextChapterEvent);
            this.axMSWebDVD1.PlayBackwardsEvent += new AxMSWEBDVDLib._IMSWebDVD_PlayBackwardsEventHandler(this.axMSWebDVD1_PlayBackwardsEvent);
            this.axMSWebDVD1.PlayForwardsEvent += new AxMSWEBDVDLib._IMSWebDVD_PlayForwardsEventHandler(this.axMSWebDVD1_PlayForwardsEvent);
            this.axMSWebDVD1.PauseOn += new AxMSWEBDVDLib._IMSWebDVD_PauseOnEventHandler(this.axMSWebDVD1_PauseOn);
            this.axMSWebDVD1.StopEvent += new AxMSWEBDVDLib._IMSWebDVD_StopEventHandler(this.axMSWebDVD1_StopEvent);
            this.axMSWebDVD1.DVDNotify += new AxMSWEBDVDLib._IMSWebDVD_DVDNotifyEventHandler(this.axMSWebDVD1_DVDNotify);
            // 
            // imlControls
            // 
            this.imlControls.ImageSize = new System.Drawing.Size(16, 16);
            this.imlControls.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlControls.ImageStream")));
            this.imlControls.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnExpand
            // 
            this.btnExpand.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpand.BackColor = System.Drawing.Color.LightGray;
            this.btnExpand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExpand.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((System.Byte)(0)));
            this.btnExpand.ForeColor = System.Drawing.Color.Black;
            this.btnExpand.Location = new System.Drawing.Point(504, 472);
            this.btnExpand.Name = "btnExpand";
            this.btnExpand.Size = new System.Drawing.Size(120, 23);
            this.btnExpand.TabIndex = 25;
            this.btnExpand.Text = "Hide Sidebar <<";
            this.btnExpand.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnExpand.Click += new System.EventHandler(this.btnExpand_Click);
            // 
            // imlControlsOther
            // 
            this.imlControlsOther.ImageSize = new System.Drawing.Size(24, 24);
            this.imlControlsOther.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlControlsOther.ImageStream")));
            this.imlControlsOther.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tmrLoadFeature
            // 
            this.tmrLoadFeature.Enabled = true;
            this.tmrLoadFeature.SynchronizingObject = this;
            this.tmrLoadFeature.Elapsed += new System.Timers.ElapsedEventHandler(this.tmrLoadFeature_Elapsed);
            // 
            // tmrPlayingClip
            // 
            this.tmrPlayingClip.Enabled = true;
            this.tmrPlayingClip.SynchronizingObject = this;
            this.tmrPlayingClip.Elapsed += new System.Timers.ElapsedEventHandler(this.tmrPlayingClip_Elapsed);
            // 
            // label13
            // 
            this.label13.BackColor = System.Drawing.SystemColors.Control;
            this.label13.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.Black;
            this.label13.Location = new System.Drawing.Point(14, 34);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(40, 16);
            this.label13.TabIndex = 30;
            this.label13.Text = "Start:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label14
            // 
            this.label14.BackColor = System.Drawing.SystemColors.Control;
            this.label14.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.Black;
            this.label14.Location = new System.Drawing.Point(14, 58);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(40, 16);
            this.label14.TabIndex = 31;
            this.label14.Text = "End:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // imlLongButtons
            // 
            this.imlLongButtons.ImageSize = new System.Drawing.Size(61, 16);
            this.imlLongButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlLongButtons.ImageStream")));
            this.imlLongButtons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tbxStart
            // 
            this.tbxStart.BackColor = System.Drawing.Color.PowderBlue;
            this.tbxStart.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxStart.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tbxStart.ForeColor = System.Drawing.Color.Black;
            this.tbxStart.Location = new System.Drawing.Point(80, 32);
            this.tbxStart.Name = "tbxStart";
            this.tbxStart.Size = new System.Drawing.Size(80, 20);
            this.tbxStart.TabIndex = 48;
            this.tbxStart.Text = "00:00:00:00";
            this.tbxStart.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbxEnd
            // 
            this.tbxEnd.BackColor = System.Drawing.Color.PowderBlue;
            this.tbxEnd.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxEnd.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tbxEnd.ForeColor = System.Drawing.Color.Black;
            this.tbxEnd.Location = new System.Drawing.Point(80, 56);
            this.tbxEnd.Name = "tbxEnd";
            this.tbxEnd.Size = new System.Drawing.Size(80, 20);
            this.tbxEnd.TabIndex = 49;
            this.tbxEnd.Text = "00:00:00:00";
            this.tbxEnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // lblSet
            // 
            this.lblSet.BackColor = System.Drawing.SystemColors.Control;
            this.lblSet.Enabled = false;
            this.lblSet.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblSet.ForeColor = System.Drawing.Color.Black;
            this.lblSet.Location = new System.Drawing.Point(166, 16);
            this.lblSet.Name = "lblSet";
            this.lblSet.Size = new System.Drawing.Size(24, 16);
            this.lblSet.TabIndex = 52;
            this.lblSet.Text = "Set";
            // 
            // lblGoto
            // 
            this.lblGoto.BackColor = System.Drawing.SystemColors.Control;
            this.lblGoto.Enabled = false;
            this.lblGoto.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblGoto.ForeColor = System.Drawing.Color.Black;
            this.lblGoto.Location = new System.Drawing.Point(192, 16);
            this.lblGoto.Name = "lblGoto";
            this.lblGoto.Size = new System.Drawing.Size(32, 16);
            this.lblGoto.TabIndex = 53;
            this.lblGoto.Text = "Goto";
            // 
            // cmuFastRate
            // 
            this.cmuFastRate.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.mitFastRate2x,
                                                                                         this.mitFastRate4x,
                                                                                         this.mitFastRate8x});
            this.cmuFastRate.Popup += new System.EventHandler(this.cmuFastRate_Popup);
            // 
            // mitFastRate2x
            // 
            this.mitFastRate2x.Index = 0;
            this.mitFastRate2x.Text = "2x";
            this.mitFastRate2x.Click += new System.EventHandler(this.mitFastRate2x_Click);
            // 
            // mitFastRate4x
            // 
            this.mitFastRate4x.Index = 1;
            this.mitFastRate4x.Text = "4x";
            this.mitFastRate4x.Click += new System.EventHandler(this.mitFastRate4x_Click);
            // 
            // mitFastRate8x
            // 
            this.mitFastRate8x.Index = 2;
            this.mitFastRate8x.Text = "8x";
            this.mitFastRate8x.Visible = false;
            this.mitFastRate8x.Click += new System.EventHandler(this.mitFastRate8x_Click);
            // 
            // cmuChapters
            // 
            this.cmuChapters.Popup += new System.EventHandler(this.cmuChapters_Popup);
            // 
            // lblTimeCode
            // 
            this.lblTimeCode.BackColor = System.Drawing.SystemColors.Control;
            this.lblTimeCode.Enabled = false;
            this.lblTimeCode.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTimeCode.ForeColor = System.Drawing.Color.Black;
            this.lblTimeCode.Location = new System.Drawing.Point(89, 16);
            this.lblTimeCode.Name = "lblTimeCode";
            this.lblTimeCode.Size = new System.Drawing.Size(60, 16);
            this.lblTimeCode.TabIndex = 60;
            this.lblTimeCode.Text = "TimeCode";
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.SystemColors.Control;
            this.lblTitle.Enabled = false;
            this.lblTitle.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTitle.ForeColor = System.Drawing.Color.Black;
            this.lblTitle.Location = new System.Drawing.Point(53, 16);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(32, 16);
            this.lblTitle.TabIndex = 59;
            this.lblTitle.Text = "Title";
            // 
            // tbxStartTitle
            // 
            this.tbxStartTitle.BackColor = System.Drawing.Color.PowderBlue;
            this.tbxStartTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxStartTitle.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tbxStartTitle.ForeColor = System.Drawing.Color.Black;
            this.tbxStartTitle.Location = new System.Drawing.Point(56, 32);
            this.tbxStartTitle.Name = "tbxStartTitle";
            this.tbxStartTitle.Size = new System.Drawing.Size(20, 20);
            this.tbxStartTitle.TabIndex = 61;
            this.tbxStartTitle.Text = "0";
            this.tbxStartTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tbxEndTitle
            // 
            this.tbxEndTitle.BackColor = System.Drawing.Color.PowderBlue;
            this.tbxEndTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxEndTitle.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.tbxEndTitle.ForeColor = System.Drawing.Color.Black;
            this.tbxEndTitle.Location = new System.Drawing.Point(56, 56);
            this.tbxEndTitle.Name = "tbxEndTitle";
            this.tbxEndTitle.Size = new System.Drawing.Size(20, 20);
            this.tbxEndTitle.TabIndex = 62;
            this.tbxEndTitle.Text = "0";
            this.tbxEndTitle.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // cmuMenus
            // 
            this.cmuMenus.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.mitMainMenu,
                                                                                      this.mitChapterMenu});
            // 
            // mitMainMenu
            // 
            this.mitMainMenu.Index = 0;
            this.mitMainMenu.Text = "Main Menu";
            this.mitMainMenu.Click += new System.EventHandler(this.mitMainMenu_Click);
            // 
            // mitChapterMenu
            // 
            this.mitChapterMenu.Index = 1;
            this.mitChapterMenu.Text = "Chapter Menu";
            this.mitChapterMenu.Click += new System.EventHandler(this.mitChapterMenu_Click);
            // 
            // cmuAudio
            // 
            this.cmuAudio.Popup += new System.EventHandler(this.cmuAudio_Popup);
            // 
            // cmuStepRate
            // 
            this.cmuStepRate.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                        this.mitStepRate1f,
                                                                                        this.mitStepRate5f,
                                                                                        this.mitStepRate15f,
                                                                                        this.mitStepRate1s,
                                                                                        this.mitStepRate10s,
                                                                                        this.mitStepRate30s});
            this.cmuStepRate.Popup += new System.EventHandler(this.cmuStepRate_Popup);
            // 
            // mitStepRate1f
            // 
            this.mitStepRate1f.Index = 0;
            this.mitStepRate1f.Text = "1f";
            this.mitStepRate1f.Click += new System.EventHandler(this.mitStepRate1f_Click);
            // 
            // mitStepRate5f
            // 
            this.mitStepRate5f.Index = 1;
            this.mitStepRate5f.Text = "5f";
            this.mitStepRate5f.Click += new System.EventHandler(this.mitStepRate5f_Click);
            // 
            // mitStepRate15f
            // 
            this.mitStepRate15f.Index = 2;
            this.mitStepRate15f.Text = "15f";
            this.mitStepRate15f.Click += new System.EventHandler(this.mitStepRate15f_Click);
            // 
            // mitStepRate1s
            // 
            this.mitStepRate1s.Index = 3;
            this.mitStepRate1s.Text = "1s";
            this.mitStepRate1s.Click += new System.EventHandler(this.mitStepRate1s_Click);
            // 
            // mitStepRate10s
            // 
            this.mitStepRate10s.Index = 4;
            this.mitStepRate10s.Text = "10s";
            this.mitStepRate10s.Click += new System.EventHandler(this.mitStepRate10s_Click);
            // 
            // mitStepRate30s
            // 
            this.mitStepRate30s.Index = 5;
            this.mitStepRate30s.Text = "30s";
            this.mitStepRate30s.Click += new System.EventHandler(this.mitStepRate30s_Click);
            // 
            // lblErrors
            // 
            this.lblErrors.BackColor = System.Drawing.SystemColors.Control;
            this.lblErrors.DisplayTime = 10000;
            this.lblErrors.Font = new System.Drawing.Font("Verdana", 8F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblErrors.ForeColor = System.Drawing.Color.Black;
            this.lblErrors.Location = new System.Drawing.Point(8, 80);
            this.lblErrors.Name = "lblErrors";
            this.lblErrors.Size = new System.Drawing.Size(384, 16);
            this.lblErrors.TabIndex = 69;
            // 
            // longCntrls
            // 
            this.longCntrls.ImageSize = new System.Drawing.Size(32, 16);
            this.longCntrls.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("longCntrls.ImageStream")));
            this.longCntrls.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ShortCntrls
            // 
            this.ShortCntrls.ImageSize = new System.Drawing.Size(16, 16);
            this.ShortCntrls.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ShortCntrls.ImageStream")));
            this.ShortCntrls.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // WordList
            // 
            this.WordList.ImageSize = new System.Drawing.Size(59, 15);
            this.WordList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("WordList.ImageStream")));
            this.WordList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnEndGoto
            // 
            this.btnEndGoto.ImageIndex = 2;
            this.btnEndGoto.ImageList = this.ShortCntrls;
            this.btnEndGoto.Location = new System.Drawing.Point(198, 57);
            this.btnEndGoto.Name = "btnEndGoto";
            this.btnEndGoto.Size = new System.Drawing.Size(17, 17);
            this.btnEndGoto.TabIndex = 88;
            this.playToolTip.SetToolTip(this.btnEndGoto, "Go to Clip End Time");
            this.btnEndGoto.Click += new System.EventHandler(this.btnEndGoto_Click);
            // 
            // btnStartGoto
            // 
            this.btnStartGoto.ImageIndex = 2;
            this.btnStartGoto.ImageList = this.ShortCntrls;
            this.btnStartGoto.Location = new System.Drawing.Point(198, 33);
            this.btnStartGoto.Name = "btnStartGoto";
            this.btnStartGoto.Size = new System.Drawing.Size(17, 17);
            this.btnStartGoto.TabIndex = 89;
            this.playToolTip.SetToolTip(this.btnStartGoto, "Go to Clip Start Time");
            this.btnStartGoto.Click += new System.EventHandler(this.btnStartGoto_Click);
            // 
            // btnEndSet
            // 
            this.btnEndSet.ImageIndex = 2;
            this.btnEndSet.ImageList = this.ShortCntrls;
            this.btnEndSet.Location = new System.Drawing.Point(168, 57);
            this.btnEndSet.Name = "btnEndSet";
            this.btnEndSet.Size = new System.Drawing.Size(17, 17);
            this.btnEndSet.TabIndex = 90;
            this.playToolTip.SetToolTip(this.btnEndSet, "Set Clip End Time");
            this.btnEndSet.Click += new System.EventHandler(this.btnEndSet_Click);
            // 
            // btnStartSet
            // 
            this.btnStartSet.ImageIndex = 2;
            this.btnStartSet.ImageList = this.ShortCntrls;
            this.btnStartSet.Location = new System.Drawing.Point(168, 33);
            this.btnStartSet.Name = "btnStartSet";
            this.btnStartSet.Size = new System.Drawing.Size(17, 17);
            this.btnStartSet.TabIndex = 91;
            this.playToolTip.SetToolTip(this.btnStartSet, "Set Clip Start Time");
            this.btnStartSet.Click += new System.EventHandler(this.btnStartSet_Click);
            // 
            // btnPlayClip
            // 
            this.btnPlayClip.BackColor = System.Drawing.Color.Gainsboro;
            this.btnPlayClip.Enabled = false;
            this.btnPlayClip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlayClip.Location = new System.Drawing.Point(232, 30);
            this.btnPlayClip.Name = "btnPlayClip";
            this.btnPlayClip.Size = new System.Drawing.Size(75, 22);
            this.btnPlayClip.TabIndex = 92;
            this.btnPlayClip.Text = "Play Clip";
            this.playToolTip.SetToolTip(this.btnPlayClip, "Play Clip");
            this.btnPlayClip.Click += new System.EventHandler(this.btnPlayClip_Click);
            // 
            // btnSaveClip
            // 
            this.btnSaveClip.BackColor = System.Drawing.Color.Gainsboro;
            this.btnSaveClip.Enabled = false;
            this.btnSaveClip.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSaveClip.Location = new System.Drawing.Point(312, 30);
            this.btnSaveClip.Name = "btnSaveClip";
            this.btnSaveClip.Size = new System.Drawing.Size(75, 22);
            this.btnSaveClip.TabIndex = 93;
            this.btnSaveClip.Text = "Save As";
            this.playToolTip.SetToolTip(this.btnSaveClip, "Save New Clip As...");
            this.btnSaveClip.Click += new System.EventHandler(this.btnSaveClip_Click);
            // 
            // pnlInfo
            // 
            this.pnlInfo.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.pnlInfo.AutoScroll = true;
            this.pnlInfo.Controls.Add(this.tabControl1);
            this.pnlInfo.Location = new System.Drawing.Point(416, 8);
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.Size = new System.Drawing.Size(208, 300);
            this.pnlInfo.TabIndex = 95;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageClips);
            this.tabControl1.Controls.Add(this.tabPageDVD);
            this.tabControl1.Controls.Add(this.tabPageDVDList);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.HotTrack = true;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(208, 300);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPageClips
            // 
            this.tabPageClips.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageClips.Controls.Add(this.lblNoClipLoaded);
            this.tabPageClips.Controls.Add(this.rtbClipTitle);
            this.tabPageClips.Controls.Add(this.lblClipTitle);
            this.tabPageClips.Controls.Add(this.rtbClipInfo);
            this.tabPageClips.Controls.Add(this.lblClipComment);
            this.tabPageClips.Location = new System.Drawing.Point(4, 22);
            this.tabPageClips.Name = "tabPageClips";
            this.tabPageClips.Size = new System.Drawing.Size(200, 274);
            this.tabPageClips.TabIndex = 0;
            this.tabPageClips.Text = "Clip Info";
            // 
            // lblNoClipLoaded
            // 
            this.lblNoClipLoaded.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblNoClipLoaded.Location = new System.Drawing.Point(43, 11);
            this.lblNoClipLoaded.Name = "lblNoClipLoaded";
            this.lblNoClipLoaded.Size = new System.Drawing.Size(114, 16);
            this.lblNoClipLoaded.TabIndex = 6;
            this.lblNoClipLoaded.Text = "[No Clip Loaded]";
            this.lblNoClipLoaded.Visible = false;
            // 
            // rtbClipTitle
            // 
            this.rtbClipTitle.BackColor = System.Drawing.SystemColors.Control;
            this.rtbClipTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbClipTitle.Location = new System.Drawing.Point(3, 25);
            this.rtbClipTitle.Name = "rtbClipTitle";
            this.rtbClipTitle.ReadOnly = true;
            this.rtbClipTitle.Size = new System.Drawing.Size(194, 35);
            this.rtbClipTitle.TabIndex = 4;
            this.rtbClipTitle.Text = "Clip Title";
            // 
            // lblClipTitle
            // 
            this.lblClipTitle.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblClipTitle.Location = new System.Drawing.Point(2, 11);
            this.lblClipTitle.Name = "lblClipTitle";
            this.lblClipTitle.Size = new System.Drawing.Size(43, 16);
            this.lblClipTitle.TabIndex = 3;
            this.lblClipTitle.Text = "Title:";
            // 
            // rtbClipInfo
            // 
            this.rtbClipInfo.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left));
            this.rtbClipInfo.BackColor = System.Drawing.SystemColors.Control;
            this.rtbClipInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbClipInfo.Location = new System.Drawing.Point(4, 82);
            this.rtbClipInfo.Name = "rtbClipInfo";
            this.rtbClipInfo.ReadOnly = true;
            this.rtbClipInfo.Size = new System.Drawing.Size(192, 184);
            this.rtbClipInfo.TabIndex = 0;
            this.rtbClipInfo.Text = "Clip Info";
            this.rtbClipInfo.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.rtbClipInfo_LinkClicked);
            // 
            // lblClipComment
            // 
            this.lblClipComment.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblClipComment.Location = new System.Drawing.Point(3, 68);
            this.lblClipComment.Name = "lblClipComment";
            this.lblClipComment.Size = new System.Drawing.Size(75, 16);
            this.lblClipComment.TabIndex = 5;
            this.lblClipComment.Text = "Comment:";
            // 
            // tabPageDVD
            // 
            this.tabPageDVD.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageDVD.Controls.Add(this.lblNoDVDLoaded);
            this.tabPageDVD.Controls.Add(this.rtbDVDDirector);
            this.tabPageDVD.Controls.Add(this.lblDVDDirector);
            this.tabPageDVD.Controls.Add(this.rtbDVDTitle);
            this.tabPageDVD.Controls.Add(this.lblDVDTitle);
            this.tabPageDVD.Controls.Add(this.rtbDVDInfo);
            this.tabPageDVD.Controls.Add(this.lblDVDCast);
            this.tabPageDVD.Location = new System.Drawing.Point(4, 22);
            this.tabPageDVD.Name = "tabPageDVD";
            this.tabPageDVD.Size = new System.Drawing.Size(200, 274);
            this.tabPageDVD.TabIndex = 1;
            this.tabPageDVD.Text = "DVD Info";
            this.tabPageDVD.Visible = false;
            // 
            // lblNoDVDLoaded
            // 
            this.lblNoDVDLoaded.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblNoDVDLoaded.Location = new System.Drawing.Point(42, 11);
            this.lblNoDVDLoaded.Name = "lblNoDVDLoaded";
            this.lblNoDVDLoaded.Size = new System.Drawing.Size(119, 16);
            this.lblNoDVDLoaded.TabIndex = 7;
            this.lblNoDVDLoaded.Text = "[No DVD Loaded]";
            this.lblNoDVDLoaded.Visible = false;
            // 
            // rtbDVDDirector
            // 
            this.rtbDVDDirector.BackColor = System.Drawing.SystemColors.Control;
            this.rtbDVDDirector.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbDVDDirector.Location = new System.Drawing.Point(4, 81);
            this.rtbDVDDirector.Name = "rtbDVDDirector";
            this.rtbDVDDirector.ReadOnly = true;
            this.rtbDVDDirector.Size = new System.Drawing.Size(194, 35);
            this.rtbDVDDirector.TabIndex = 4;
            this.rtbDVDDirector.Text = "DVD Director";
            // 
            // lblDVDDirector
            // 
            this.lblDVDDirector.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDVDDirector.Location = new System.Drawing.Point(3, 67);
            this.lblDVDDirector.Name = "lblDVDDirector";
            this.lblDVDDirector.Size = new System.Drawing.Size(64, 16);
            this.lblDVDDirector.TabIndex = 3;
            this.lblDVDDirector.Text = "Director:";
            // 
            // rtbDVDTitle
            // 
            this.rtbDVDTitle.BackColor = System.Drawing.SystemColors.Control;
            this.rtbDVDTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbDVDTitle.Location = new System.Drawing.Point(3, 25);
            this.rtbDVDTitle.Name = "rtbDVDTitle";
            this.rtbDVDTitle.ReadOnly = true;
            this.rtbDVDTitle.Size = new System.Drawing.Size(194, 35);
            this.rtbDVDTitle.TabIndex = 2;
            this.rtbDVDTitle.Text = "DVD Title";
            // 
            // lblDVDTitle
            // 
            this.lblDVDTitle.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDVDTitle.Location = new System.Drawing.Point(2, 11);
            this.lblDVDTitle.Name = "lblDVDTitle";
            this.lblDVDTitle.Size = new System.Drawing.Size(43, 16);
            this.lblDVDTitle.TabIndex = 1;
            this.lblDVDTitle.Text = "Title:";
            // 
            // rtbDVDInfo
            // 
            this.rtbDVDInfo.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left));
            this.rtbDVDInfo.BackColor = System.Drawing.SystemColors.Control;
            this.rtbDVDInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbDVDInfo.Location = new System.Drawing.Point(4, 138);
            this.rtbDVDInfo.Name = "rtbDVDInfo";
            this.rtbDVDInfo.ReadOnly = true;
            this.rtbDVDInfo.Size = new System.Drawing.Size(193, 134);
            this.rtbDVDInfo.TabIndex = 0;
            this.rtbDVDInfo.Text = "DVD Info";
            // 
            // lblDVDCast
            // 
            this.lblDVDCast.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblDVDCast.Location = new System.Drawing.Point(3, 123);
            this.lblDVDCast.Name = "lblDVDCast";
            this.lblDVDCast.Size = new System.Drawing.Size(64, 16);
            this.lblDVDCast.TabIndex = 5;
            this.lblDVDCast.Text = "Cast:";
            // 
            // tabPageDVDList
            // 
            this.tabPageDVDList.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageDVDList.Controls.Add(this.listView1);
            this.tabPageDVDList.Location = new System.Drawing.Point(4, 22);
            this.tabPageDVDList.Name = "tabPageDVDList";
            this.tabPageDVDList.Size = new System.Drawing.Size(200, 274);
            this.tabPageDVDList.TabIndex = 2;
            this.tabPageDVDList.Text = "DVD List";
            this.tabPageDVDList.Visible = false;
            // 
            // listView1
            // 
            this.listView1.Anchor = (System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(200, 272);
            this.listView1.TabIndex = 1;
            this.listView1.View = System.Windows.Forms.View.SmallIcon;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // btnReload
            // 
            this.btnReload.BackColor = System.Drawing.Color.Gainsboro;
            this.btnReload.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnReload.ImageList = this.dvdControls;
            this.btnReload.Location = new System.Drawing.Point(67, 50);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(52, 21);
            this.btnReload.TabIndex = 12;
            this.btnReload.Text = "reload";
            this.playToolTip.SetToolTip(this.btnReload, "Reload DVD");
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // dvdControls
            // 
            this.dvdControls.ImageSize = new System.Drawing.Size(16, 16);
            this.dvdControls.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("dvdControls.ImageStream")));
            this.dvdControls.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnEject
            // 
            this.btnEject.BackColor = System.Drawing.Color.Gainsboro;
            this.btnEject.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnEject.ImageList = this.dvdControls;
            this.btnEject.Location = new System.Drawing.Point(4, 50);
            this.btnEject.Name = "btnEject";
            this.btnEject.Size = new System.Drawing.Size(60, 21);
            this.btnEject.TabIndex = 11;
            this.btnEject.Text = "eject";
            this.playToolTip.SetToolTip(this.btnEject, "Eject DVD");
            this.btnEject.Click += new System.EventHandler(this.btnEject_Click);
            // 
            // btnStepFwd
            // 
            this.btnStepFwd.BackColor = System.Drawing.Color.Gainsboro;
            this.btnStepFwd.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStepFwd.ImageIndex = 7;
            this.btnStepFwd.ImageList = this.dvdControls;
            this.btnStepFwd.Location = new System.Drawing.Point(123, 50);
            this.btnStepFwd.Name = "btnStepFwd";
            this.btnStepFwd.Size = new System.Drawing.Size(32, 21);
            this.btnStepFwd.TabIndex = 8;
            this.playToolTip.SetToolTip(this.btnStepFwd, "Step Forwards (1 frame)");
            this.btnStepFwd.Click += new System.EventHandler(this.btnStepForward_Click);
            // 
            // btnChapter
            // 
            this.btnChapter.BackColor = System.Drawing.Color.Gainsboro;
            this.btnChapter.ContextMenu = this.cmuChapters;
            this.btnChapter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnChapter.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.btnChapter.Location = new System.Drawing.Point(39, 27);
            this.btnChapter.Name = "btnChapter";
            this.btnChapter.Size = new System.Drawing.Size(80, 21);
            this.btnChapter.TabIndex = 6;
            this.btnChapter.Text = "Chapter";
            this.playToolTip.SetToolTip(this.btnChapter, "Chapter Select");
            this.btnChapter.Click += new System.EventHandler(this.btnChapter_Click);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.Gainsboro;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNext.ImageIndex = 5;
            this.btnNext.ImageList = this.dvdControls;
            this.btnNext.Location = new System.Drawing.Point(123, 27);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(32, 21);
            this.btnNext.TabIndex = 5;
            this.playToolTip.SetToolTip(this.btnNext, "Next Chapter");
            this.btnNext.Click += new System.EventHandler(this.btnChapterForward_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.BackColor = System.Drawing.Color.Gainsboro;
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPrev.ImageIndex = 6;
            this.btnPrev.ImageList = this.dvdControls;
            this.btnPrev.Location = new System.Drawing.Point(4, 27);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(32, 21);
            this.btnPrev.TabIndex = 4;
            this.playToolTip.SetToolTip(this.btnPrev, "Previous Chapter");
            this.btnPrev.Click += new System.EventHandler(this.btnChapterBack_Click);
            // 
            // btnRWD
            // 
            this.btnRWD.BackColor = System.Drawing.Color.Gainsboro;
            this.btnRWD.ContextMenu = this.cmuFastRate;
            this.btnRWD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnRWD.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnRWD.ImageIndex = 4;
            this.btnRWD.ImageList = this.dvdControls;
            this.btnRWD.Location = new System.Drawing.Point(4, 1);
            this.btnRWD.Name = "btnRWD";
            this.btnRWD.Size = new System.Drawing.Size(32, 24);
            this.btnRWD.TabIndex = 3;
            this.playToolTip.SetToolTip(this.btnRWD, "Rewind (Right-click for speed)");
            this.btnRWD.Click += new System.EventHandler(this.fback_Click);
            // 
            // btnFFD
            // 
            this.btnFFD.BackColor = System.Drawing.Color.Gainsboro;
            this.btnFFD.ContextMenu = this.cmuFastRate;
            this.btnFFD.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFFD.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnFFD.ImageIndex = 3;
            this.btnFFD.ImageList = this.dvdControls;
            this.btnFFD.Location = new System.Drawing.Point(123, 1);
            this.btnFFD.Name = "btnFFD";
            this.btnFFD.Size = new System.Drawing.Size(32, 24);
            this.btnFFD.TabIndex = 2;
            this.playToolTip.SetToolTip(this.btnFFD, "Fast Forward (Right-click for speed)");
            this.btnFFD.Click += new System.EventHandler(this.btnFastForward_Click);
            // 
            // btnStop
            // 
            this.btnStop.BackColor = System.Drawing.Color.Gainsboro;
            this.btnStop.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnStop.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnStop.ImageIndex = 2;
            this.btnStop.ImageList = this.dvdControls;
            this.btnStop.Location = new System.Drawing.Point(166, 44);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(32, 24);
            this.btnStop.TabIndex = 1;
            this.playToolTip.SetToolTip(this.btnStop, "Stop");
            this.btnStop.Visible = false;
            this.btnStop.Click += new System.EventHandler(this.stop_Click);
            // 
            // btnPlay
            // 
            this.btnPlay.BackColor = System.Drawing.Color.Gainsboro;
            this.btnPlay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnPlay.ImageAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.btnPlay.ImageIndex = 0;
            this.btnPlay.ImageList = this.dvdControls;
            this.btnPlay.Location = new System.Drawing.Point(39, 1);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(80, 24);
            this.btnPlay.TabIndex = 0;
            this.playToolTip.SetToolTip(this.btnPlay, "Play / Pause");
            this.btnPlay.Click += new System.EventHandler(this.play_Click);
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.Gainsboro;
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.Location = new System.Drawing.Point(312, 55);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 22);
            this.btnSave.TabIndex = 94;
            this.btnSave.Text = "Save";
            this.playToolTip.SetToolTip(this.btnSave, "Save Current Clip");
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSubtitles
            // 
            this.btnSubtitles.BackColor = System.Drawing.Color.Gainsboro;
            this.btnSubtitles.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSubtitles.Location = new System.Drawing.Point(308, 20);
            this.btnSubtitles.Name = "btnSubtitles";
            this.btnSubtitles.Size = new System.Drawing.Size(74, 20);
            this.btnSubtitles.TabIndex = 89;
            this.btnSubtitles.Text = "subtitles";
            this.playToolTip.SetToolTip(this.btnSubtitles, "Subtitle Options");
            this.btnSubtitles.Click += new System.EventHandler(this.btnSubtitles_Click);
            // 
            // btnFullscreen
            // 
            this.btnFullscreen.BackColor = System.Drawing.Color.Gainsboro;
            this.btnFullscreen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFullscreen.ImageList = this.dvdControls;
            this.btnFullscreen.Location = new System.Drawing.Point(206, 43);
            this.btnFullscreen.Name = "btnFullscreen";
            this.btnFullscreen.Size = new System.Drawing.Size(176, 20);
            this.btnFullscreen.TabIndex = 13;
            this.btnFullscreen.Text = "fullscreen";
            this.playToolTip.SetToolTip(this.btnFullscreen, "Fullscreen Mode (Alt-Enter)");
            this.btnFullscreen.Click += new System.EventHandler(this.btnFullScreen_Click);
            // 
            // btnAudio
            // 
            this.btnAudio.BackColor = System.Drawing.Color.Gainsboro;
            this.btnAudio.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAudio.Location = new System.Drawing.Point(259, 20);
            this.btnAudio.Name = "btnAudio";
            this.btnAudio.Size = new System.Drawing.Size(44, 20);
            this.btnAudio.TabIndex = 10;
            this.btnAudio.Text = "audio";
            this.playToolTip.SetToolTip(this.btnAudio, "Audio Options");
            this.btnAudio.Click += new System.EventHandler(this.btnAudio_Click);
            // 
            // btnMenu
            // 
            this.btnMenu.BackColor = System.Drawing.Color.Gainsboro;
            this.btnMenu.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnMenu.Location = new System.Drawing.Point(206, 20);
            this.btnMenu.Name = "btnMenu";
            this.btnMenu.Size = new System.Drawing.Size(48, 20);
            this.btnMenu.TabIndex = 9;
            this.btnMenu.Text = "menu";
            this.playToolTip.SetToolTip(this.btnMenu, "Menu Options");
            this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
            // 
            // gbClipControls
            // 
            this.gbClipControls.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.gbClipControls.Controls.Add(this.btnSave);
            this.gbClipControls.Controls.Add(this.lblErrors);
            this.gbClipControls.Controls.Add(this.label14);
            this.gbClipControls.Controls.Add(this.lblGoto);
            this.gbClipControls.Controls.Add(this.btnEndGoto);
            this.gbClipControls.Controls.Add(this.btnStartGoto);
            this.gbClipControls.Controls.Add(this.tbxStart);
            this.gbClipControls.Controls.Add(this.btnEndSet);
            this.gbClipControls.Controls.Add(this.btnStartSet);
            this.gbClipControls.Controls.Add(this.btnPlayClip);
            this.gbClipControls.Controls.Add(this.btnSaveClip);
            this.gbClipControls.Controls.Add(this.tbxEnd);
            this.gbClipControls.Controls.Add(this.lblSet);
            this.gbClipControls.Controls.Add(this.lblTimeCode);
            this.gbClipControls.Controls.Add(this.lblTitle);
            this.gbClipControls.Controls.Add(this.tbxStartTitle);
            this.gbClipControls.Controls.Add(this.tbxEndTitle);
            this.gbClipControls.Controls.Add(this.label13);
            this.gbClipControls.Location = new System.Drawing.Point(8, 403);
            this.gbClipControls.Name = "gbClipControls";
            this.gbClipControls.Size = new System.Drawing.Size(400, 98);
            this.gbClipControls.TabIndex = 96;
            this.gbClipControls.TabStop = false;
            this.gbClipControls.Text = "Clip Controls";
            // 
            // lblTimeDisplay
            // 
            this.lblTimeDisplay.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.lblTimeDisplay.BackColor = System.Drawing.Color.PowderBlue;
            this.lblTimeDisplay.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTimeDisplay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblTimeDisplay.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.lblTimeDisplay.ForeColor = System.Drawing.Color.Black;
            this.lblTimeDisplay.Location = new System.Drawing.Point(206, 1);
            this.lblTimeDisplay.Name = "lblTimeDisplay";
            this.lblTimeDisplay.Size = new System.Drawing.Size(176, 16);
            this.lblTimeDisplay.TabIndex = 88;
            this.lblTimeDisplay.Text = "00:00:00:00/00:00:00:00";
            this.lblTimeDisplay.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel3
            // 
            this.panel3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel3.Controls.Add(this.btnSubtitles);
            this.panel3.Controls.Add(this.btnFullscreen);
            this.panel3.Controls.Add(this.btnReload);
            this.panel3.Controls.Add(this.btnEject);
            this.panel3.Controls.Add(this.btnAudio);
            this.panel3.Controls.Add(this.btnMenu);
            this.panel3.Controls.Add(this.btnStepFwd);
            this.panel3.Controls.Add(this.btnChapter);
            this.panel3.Controls.Add(this.btnNext);
            this.panel3.Controls.Add(this.btnPrev);
            this.panel3.Controls.Add(this.btnRWD);
            this.panel3.Controls.Add(this.btnFFD);
            this.panel3.Controls.Add(this.btnStop);
            this.panel3.Controls.Add(this.btnPlay);
            this.panel3.Controls.Add(this.lblTimeDisplay);
            this.panel3.Location = new System.Drawing.Point(12, 321);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(393, 77);
            this.panel3.TabIndex = 98;
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBox1.Location = new System.Drawing.Point(9, 308);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(400, 95);
            this.groupBox1.TabIndex = 99;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "DVD Controls";
            // 
            // tmrAutoPlay
            // 
            this.tmrAutoPlay.Interval = 1000;
            this.tmrAutoPlay.Tick += new System.EventHandler(this.tmrAutoPlay_Tick);
            // 
            // cmuSubtitles
            // 
            this.cmuSubtitles.Popup += new System.EventHandler(this.cmuSubtitles_Popup);
            // 
            // PalDisplayDVD
            // 
            this.AllowDrop = true;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(632, 502);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.pnlInfo);
            this.Controls.Add(this.btnExpand);
            this.Controls.Add(this.axMSWebDVD1);
            this.Controls.Add(this.gbClipControls);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Verdana", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(640, 536);
            this.Name = "PalDisplayDVD";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "DVD Viewer";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PalDisplayDVD_KeyDown);
            this.Click += new System.EventHandler(this.PalDisplayDVD_Click);
            this.Load += new System.EventHandler(this.PalDisplayDVD_Load);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.PalDisplayDVD_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.PalDisplayDVD_DragEnter);
            ((System.ComponentModel.ISupportInitialize)(this.axMSWebDVD1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmrLoadFeature)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tmrPlayingClip)).EndInit();
            this.pnlInfo.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageClips.ResumeLayout(false);
            this.tabPageDVD.ResumeLayout(false);
            this.tabPageDVDList.ResumeLayout(false);
            this.gbClipControls.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public void PlaySegment(TimeStamp startstamp, TimeStamp endstamp)
        {

            // Only an ordered pair plays; otherwise lblErrors gets the rule message and the player
            // is left alone.
            if(startstamp.isLessThan(endstamp))
            {
                try
                {
                    // Only the end timecode is kept, without its title, so the polling timer
                    // compares times alone.
                    clipEnd = endstamp.TimeCode;
                    axMSWebDVD1.PlayAtTimeInTitle(startstamp.Title,startstamp.TimeCode.ToString());
                    // Polling starts only after the seek succeeds; if PlayAtTimeInTitle throws,
                    // the timer stays stopped but clipEnd already holds the new end.
                    tmrPlayingClip.Start();
                    lblErrors.Text = "Now Playing Clip: [" + startstamp.ToString() + "] to [" + endstamp.ToString() + "]";
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e, "EXCEPTION AT PLAYCLIP");
                    lblErrors.Text = e.Message;
                }
            }
            else
            {
                lblErrors.Text = "Starting TimeStamp MUST Be Less Than Ending TimeStamp, And In The Same Title.";
            }
        }

        public void PlayDVD()
        {
            try
            {
                // Errors are shown in lblErrors and also traced, so a failed Play leaves the form
                // usable.
                axMSWebDVD1.Play();
            }
            catch(Exception e)
            {
                lblErrors.Text = e.Message;
                Trace.WriteLine(e, "EXCEPTION");
            }
            try
            {
            }
            catch(Exception e)
            {
                Trace.WriteLine(e, "EXCEPTION");
            }
        }
        #region Timer Event Handlers
        private void tmrPlayingClip_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            try
            {
                // Times are compared only while the player reports domain 4; in any other domain
                // the timer keeps polling without acting.
                if(axMSWebDVD1.CurrentDomain == 4)
                {
                    TimeCode time = new TimeCode(axMSWebDVD1.CurrentTime);
                    // Example: with clipEnd 00:10:30:00 and a current time of 00:10:30:05, the
                    // test passes, so playback pauses on the first tick past the end, up to one
                    // interval late.
                    if(time.IsGreaterThan(clipEnd))
                    {
                        lblErrors.Text = "Clip Playback Completed.";
                        tmrPlayingClip.Stop();
                        axMSWebDVD1.Pause();
                        showTime();
                        // Image 0 marks the Play/Pause button as showing play, matching the paused
                        // player.
                        btnPlay.ImageIndex = 0;
                    }
                }
            }
            catch(Exception)
            {
                // Any read or compare failure stops polling and reports it, but leaves the player
                // running past the clip end.
                tmrPlayingClip.Stop();
                lblErrors.Text ="Error Playing Clip.";
            }
        }
        #endregion

        private void btnSaveClip_Click(object sender, System.EventArgs e)
        {
            SaveNewClip();
        }
        private void SaveNewClip()
        {
            // A clip can only be saved against a verified disc.
            if(LoadedResource == null)
            {
                MessageBox.Show(this,"A DVD resource needs to be loaded first to perform this action","Load a DVD resource",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
            else
            {

                // The title boxes are parsed with Convert.ToInt32 and no try, so non-numeric text
                // throws out to the click handler.
                int intStartTitle = Convert.ToInt32(tbxStartTitle.Text);
                int intEndTitle = Convert.ToInt32(tbxEndTitle.Text);
                TimeCode startTimeCode = new TimeCode(tbxStart.Text);
                TimeCode endTimeCode = new TimeCode(tbxEnd.Text);

                TimeStamp startStamp = new TimeStamp(intStartTitle,startTimeCode); //title,(timecode)
                TimeStamp endStamp = new TimeStamp(intEndTitle,endTimeCode);

                if(startStamp.isLessThan(endStamp))
                {
                    // Start and end are saved as the title, a comma and the timecode, for example
                    // "1,00:12:00:00", which LoadData later reads back through TimeStamp.
                    String startString = tbxStartTitle.Text + "," + tbxStart.Text;
                    String endString = tbxEndTitle.Text + "," + tbxEnd.Text;
                    SaveClipForm sClip = new SaveClipForm();
                    sClip.Resource = this.LoadedResource;
                    sClip.Start = startString;
                    sClip.End = endString;
                    // Title and comment come from the loaded clip when there is one, otherwise
                    // from the panel texts, which ClearLoadedClip empties.
                    sClip.Title = LoadedClip != null ? LoadedClip.Title : rtbClipTitle.Text;
                    sClip.Comment = LoadedClip != null ? LoadedClip.Comment: rtbClipInfo.Text;
                    // The dialog is modal, so Dispose runs only after it closes.
                    sClip.ShowDialog(this);
                    sClip.Dispose();
                }
                else
                {
                    lblErrors.Text = "Starting TimeStamp MUST Be Less Than Ending TimeStamp, And In The Same Title.";
                }
            }
        }

        private void PalDisplayDVD_Load(object sender, System.EventArgs e)
        {
            // The current user is stored when the form loads.
            usrLogin = UserInfo.getCurrentUser();
            // Under Mono, a disc prompt shown before the first Show leaves the group box above the
            // DVD buttons; moving them back and forth restacks the controls.
            panel3.SendToBack();
            panel3.BringToFront();
            // DVD resources are fetched from the cache to fill the DVD List tab.
            ArrayList list = ResourceCache.GetResources(Resource.ResourceType.DVD, false);

            listView1.SmallImageList = FileUtility.GetImageList16();

            int i = 0;
            foreach(Resource r in list)
            {

                // An item is added only if no equal resource appears earlier in the list. Example:
                // for [A, B, A], at i = 2 IndexOf(A, 0, 2) returns 0, so the second A is skipped.
                if(i == 0 || (i > 0 && list.IndexOf(r,0,i) == -1) )
                {
                    ListViewItem item = new ListViewItem(r.Title);
                    item.ImageIndex = XMAS.FileUtility.GetImageIndex(r);
                    listView1.Items.Add(item);
                    // The Resource rides on the item's Tag so selection and reload can hand it
                    // back to LoadData.
                    item.Tag = r;
                }
                i++;
            }
        }

        private void btnLoadFeature_Click(object sender, System.EventArgs e)
        {
        }
        public void PlayFeature()
        {
            // The timer then walks the disc menus on each tick until playback reaches domain 4.
            this.tmrLoadFeature.Start();
        }
        private void tmrLoadFeature_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // The caption stays "loading feature" until ShowInfo or a disc eject sets it again.
            this.Text = "loading feature";
            lblErrors.Text = "state = "+ axMSWebDVD1.CurrentDomain;
            // These are separate ifs, not else-ifs, so a domain change caused by an earlier branch
            // can be acted on later in the same tick.
            if(this.axMSWebDVD1.CurrentDomain == 5)
            {
                axMSWebDVD1.Play();
                
                
            }
            if(this.axMSWebDVD1.CurrentDomain == 1)
            {
                // In domain 1 the Title menu is requested.
                axMSWebDVD1.ShowMenu(MSWEBDVDLib.DVDMenuIDConstants.dvdMenu_Title);
            }
            if(this.axMSWebDVD1.CurrentDomain == 3)
            {
                // In domain 3 the first button is activated, but only if the menu reports any
                // buttons.
                if(axMSWebDVD1.ButtonsAvailable > 0)
                {
                    axMSWebDVD1.SelectAndActivateButton(1);
                }
            }
            // Reaching domain 4 ends the sequence: playback pauses and the timer stops for good.
            if(this.axMSWebDVD1.CurrentDomain == 4)
            {
                this.axMSWebDVD1.Pause();
                tmrLoadFeature.Stop();
                boolCmdPending = false;

            }
        }
        #region Load Data Helper Methods
        private void ShowInfo(ResourceDVD r)
        {
            // The caption shows the parent resource's title, while the Title box shows the DVD
            // record's own title.
            this.Text = "DVD Viewer : " + r.ParentResource.Title;
            rtbDVDTitle.Text = r.Title;
            rtbDVDDirector.Text = r.Director;
            // The Cast label heads this box, so the cast text is what rtbDVDInfo holds.
            rtbDVDInfo.Text = r.Cast;
            rtbDVDTitle.Visible = true;
            rtbDVDDirector.Visible = true;
            rtbDVDInfo.Visible = true;
            lblDVDTitle.Visible = true;
            lblDVDDirector.Visible = true;
            lblDVDCast.Visible = true;
            lblNoDVDLoaded.Visible = false;

        }
        #endregion
        private void cmuChapters_Popup(object sender, System.EventArgs e)
        {
            try
            {
                // The menu is rebuilt on every popup so it always reflects the current title's
                // chapter count.
                this.cmuChapters.MenuItems.Clear();

                // The count is queried again on every loop pass; items are added in order from an
                // empty menu, so chapter i sits at index i - 1, which the check mark relies on.
                for(int i = 1; i <= axMSWebDVD1.GetNumberOfChapters(axMSWebDVD1.CurrentTitle); i++)
                {
                    this.cmuChapters.MenuItems.Add(i.ToString(),new EventHandler(mitChapter_Click));
                    if(i == axMSWebDVD1.CurrentChapter)
                        cmuChapters.MenuItems[i-1].Checked = true;
                }
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void mitMainMenu_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the disc's root menu; failures go to lblErrors.
                axMSWebDVD1.ShowMenu(MSWEBDVDLib.DVDMenuIDConstants.dvdMenu_Root);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void mitChapterMenu_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Opens the chapter menu; failures go to lblErrors.
                axMSWebDVD1.ShowMenu(MSWEBDVDLib.DVDMenuIDConstants.dvdMenu_Chapter);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void mitAudio_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The menu item's index is used as the stream number, which holds because
                // cmuAudio_Popup adds streams 0 to n-1 in order.
                axMSWebDVD1.CurrentAudioStream = ((MenuItem)sender).Index;
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void cmuAudio_Popup(object sender, System.EventArgs e)
        {
            try
            {
                // Rebuilt on each popup, so languages follow the current disc and title.
                this.cmuAudio.MenuItems.Clear();

                for(int i = 0; i < axMSWebDVD1.AudioStreamsAvailable; i++)
                    this.cmuAudio.MenuItems.Add(axMSWebDVD1.GetAudioLanguage(i,true),new EventHandler(mitAudio_Click));
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }
        #region Subtitles Menu Events
        private void cmuSubtitles_Popup(object sender, System.EventArgs e)
        {
            try
            {
                this.cmuSubtitles.MenuItems.Clear();

                // Item index equals subpicture stream number, the mapping mitSubtitles_Click
                // relies on.
                for(int i = 0; i < axMSWebDVD1.SubpictureStreamsAvailable; i++)
                    this.cmuSubtitles.MenuItems.Add(axMSWebDVD1.GetSubpictureLanguage(i),new EventHandler(mitSubtitles_Click));
                // Appended last with its own handler, so its index never gets read as a stream
                // number.
                this.cmuSubtitles.MenuItems.Add("Subtitles Off",new EventHandler(mitSubtitlesOff_Click));
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void mitSubtitles_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The stream is chosen first, then subtitles are switched on, so turning them on
                // shows the chosen language.
                axMSWebDVD1.CurrentSubpictureStream = ((MenuItem)sender).Index;
                axMSWebDVD1.SubpictureOn = true;
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void mitSubtitlesOff_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Only display is switched off; the selected stream is kept for the next choice.
                axMSWebDVD1.SubpictureOn = false;
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }
        #endregion

        private void mitChapter_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The chapter number is parsed back from the menu text that cmuChapters_Popup
                // wrote.
                axMSWebDVD1.PlayChapter(Convert.ToInt32(((MenuItem)sender).Text));
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }
        private void showTime()
        {
            // Time and chapter have separate tries, so a failure reading one still lets the other
            // update.
            try
            {
                lblTimeDisplay.Text = axMSWebDVD1.CurrentTime + "/" + axMSWebDVD1.TotalTitleTime;
            }
            catch(Exception e)
            {
                // Falls back to an all-zero display rather than leaving stale text.
                lblTimeDisplay.Text = "00:00:00:00/00:00:00:00";
                Trace.WriteLine(e,"Exception");
            }
            try
            {
                btnChapter.Text = "Chapter " + axMSWebDVD1.CurrentChapter;
            }
            catch(Exception e)
            {
                btnChapter.Text = "";
                Trace.WriteLine(e,"Exception");
            }
        }


        private void PalDisplayDVD_Click(object sender, System.EventArgs e)
        {
        }

        private void cmuFastRate_Popup(object sender, System.EventArgs e)
        {
            // Shared by fast-forward and rewind; all marks are cleared and then at most one is set
            // from intFastRate.
            foreach(MenuItem m in cmuFastRate.MenuItems) m.Checked = false;
            if(intFastRate==2) mitFastRate2x.Checked = true;
            if(intFastRate==4) mitFastRate4x.Checked = true;
            if(intFastRate==8) mitFastRate8x.Checked = true;
        }

        private void mitFastRate2x_Click(object sender, System.EventArgs e)
        {
            // Takes effect on the next fast-forward or rewind press; the same holds for the 4x and
            // 8x items below.
            intFastRate = 2;
        }

        private void mitFastRate4x_Click(object sender, System.EventArgs e)
        {
            intFastRate = 4;
        }

        private void mitFastRate8x_Click(object sender, System.EventArgs e)
        {
            intFastRate = 8;
        }

        private void mitStepRate1f_Click(object sender, System.EventArgs e)
        {
            // 1, 5 and 15 are fixed frame counts that ignore the disc's frame rate.
            intStepRate = 1;
        }

        private void mitStepRate5f_Click(object sender, System.EventArgs e)
        {
            intStepRate = 5;
        }

        private void mitStepRate15f_Click(object sender, System.EventArgs e)
        {
            intStepRate = 15;
        }

        private void cmuStepRate_Popup(object sender, System.EventArgs e)
        {
            try
            {
                // The fixed marks are set first; if FramesPerSecond throws, the swallowed
                // exception leaves only those marks.
                foreach(MenuItem m in cmuStepRate.MenuItems) m.Checked = false;
                if(intStepRate==1) mitStepRate1f.Checked = true;
                if(intStepRate==5) mitStepRate5f.Checked = true;
                if(intStepRate==15) mitStepRate15f.Checked = true;
                // Example: at 25 fps, 25 marks 1s, 250 marks 10s and 750 marks 30s.
                if(intStepRate==axMSWebDVD1.FramesPerSecond) mitStepRate1s.Checked = true;
                if(intStepRate==axMSWebDVD1.FramesPerSecond*10) mitStepRate10s.Checked = true;
                if(intStepRate==axMSWebDVD1.FramesPerSecond*30) mitStepRate30s.Checked = true;
            }
            catch
            {
            }
        }

        private void mitStepRate1s_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The frame count is computed once at click time, so a later disc with a different
                // frame rate keeps the old count. An exception leaves intStepRate unchanged.
                intStepRate = axMSWebDVD1.FramesPerSecond;
            }
            catch
            {
            }
        }

        private void mitStepRate10s_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Ten seconds' worth of frames; for example 250 at 25 fps.
                intStepRate = axMSWebDVD1.FramesPerSecond*10;
            }
            catch
            {
            }
        }

        private void mitStepRate30s_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Thirty seconds' worth of frames; for example 750 at 25 fps.
                intStepRate = axMSWebDVD1.FramesPerSecond*30;
            }
            catch
            {
            }
        }

        private void play_Click(object sender, System.EventArgs e)
        {
            // Any state other than running, including paused and stopped, starts playback; image 1
            // then shows the pause glyph. Pause is not guarded, so its errors reach the caller.
            if(axMSWebDVD1.PlayState != MSWEBDVDLib.DVDFilterState.dvdState_Running)
            {
                PlayDVD();
                btnPlay.ImageIndex = 1;
            }
            else if(axMSWebDVD1.PlayState == MSWEBDVDLib.DVDFilterState.dvdState_Running)
            {
                axMSWebDVD1.Pause();
                btnPlay.ImageIndex = 0;
            }
        }

        private void stop_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Image 0 is set only if Stop succeeds; a failure is traced and the image keeps
                // its state.
                axMSWebDVD1.Stop();
                btnPlay.ImageIndex = 0;
            }
            catch(Exception ex)
            {
				Trace.WriteLine(ex, "Exception");
            }
        }

        private void fback_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Rewinds at intFastRate; failures go to lblErrors.
                axMSWebDVD1.PlayBackwards(intFastRate,true);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void fforward_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Fast-forwards at intFastRate; failures go to lblErrors.
                axMSWebDVD1.PlayForwards(intFastRate,true);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void bstep_Click(object sender, System.EventArgs e)
        {
            try
            {
                axMSWebDVD1.PlayBackwards(0.025,true);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void fstep_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Advances intStepRate frames, as btnStepForward_Click does.
                axMSWebDVD1.Step(intStepRate);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void fchap_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Steps forward one chapter; failures go to lblErrors.
                axMSWebDVD1.PlayNextChapter();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void bchap_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Steps back one chapter; failures go to lblErrors.
                axMSWebDVD1.PlayPrevChapter();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnChapter_Click(object sender, System.EventArgs e)
        {
            // Shown at the button's top-left corner; cmuChapters_Popup fills it just before it
            // opens.
            cmuChapters.Show(btnChapter,new Point(0,0));
        }

        private void button12_Click(object sender, System.EventArgs e)
        {
        }

        private void button9_Click(object sender, System.EventArgs e)
        {
        }

        private void pause_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Pauses the player; failures go to lblErrors.
                axMSWebDVD1.Pause();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }

        }

        private void button14_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Stop comes before Eject; failures are traced, not shown.
                axMSWebDVD1.Stop();
                axMSWebDVD1.Eject();
            }
            catch(Exception ex)
            {
				Trace.WriteLine(ex, "EXCEPTION");
            }
        }

        private void btnReload_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The selected resource goes through the full disc check first; Stop and Play then
                // run whether or not that load succeeded.
                if(listView1.SelectedItems.Count > 0)
                    LoadData((listView1.SelectedItems[0].Tag as Resource));
                axMSWebDVD1.Stop();
                axMSWebDVD1.Play();
            }
            catch(Exception ex)
            {
				Trace.WriteLine(ex, "EXCEPTION");
            }
        }

        private void btnPlayClip_Click(object sender, System.EventArgs e)
        {
            PlayClip();
        }

        private void PlayClip()
        {
            // Guards against playing before a disc is verified.
            if(LoadedResource == null)
            {
                MessageBox.Show(this,"A DVD resource needs to be loaded first to perform this action","Load a DVD resource",MessageBoxButtons.OK,MessageBoxIcon.Warning);
            }
            else
            {
                // The boxes are parsed with the same steps as SaveNewClip; bad text throws out of
                // this method, and LoadData's caller swallows it.
                TimeCode startTimeCode = new TimeCode(tbxStart.Text);
                int intStartTitle = Convert.ToInt32(tbxStartTitle.Text);
                int intEndTitle = Convert.ToInt32(tbxEndTitle.Text);
                TimeStamp startStamp = new TimeStamp(intStartTitle,startTimeCode); //title,(timecode)
                TimeCode endTimeCode = new TimeCode(tbxEnd.Text);
                TimeStamp endStamp = new TimeStamp(intEndTitle,endTimeCode);

                PlaySegment(startStamp,endStamp);
                // The button shows pause after the call whether or not PlaySegment accepted the
                // range.
                btnPlay.ImageIndex = 1;
            }
        }
        #region Menu Controls

        private void lblAudio_Click(object sender, System.EventArgs e)
        {
        }

        private void btnAudio_Click(object sender, System.EventArgs e)
        {
            // Opens the audio menu at the button's corner; cmuAudio_Popup fills it first.
            cmuAudio.Show(btnAudio,new Point(0,0));
        }

        private void btnSubtitles_Click(object sender, System.EventArgs e)
        {
            // Opens the subtitle menu; cmuSubtitles_Popup fills it first.
            cmuSubtitles.Show(btnSubtitles,new Point(0,0));
        }

        private void btnMenu_Click(object sender, System.EventArgs e)
        {
            // Opens the menu list holding the Main Menu and Chapter Menu items.
            cmuMenus.Show(btnMenu,new Point(0,0));
        }

        private void button16_Click(object sender, System.EventArgs e)
        {
            // Goes through DoFullscreen, so the exit hint is shown first.
            DoFullscreen();
        }
        #endregion
        #region Clip Controls

        private void btnStartSet_Click(object sender, System.EventArgs e)
        {
            try
            {
                // CurrentTime is copied as the player formats it; PlayClip and SaveNewClip later
                // parse this text with TimeCode.
                tbxStart.Text = axMSWebDVD1.CurrentTime;
                tbxStartTitle.Text = axMSWebDVD1.CurrentTitle.ToString();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnStartGoto_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Pause first, then seek to the typed start; a non-numeric title throws and its
                // message lands in lblErrors.
                axMSWebDVD1.Pause();
                axMSWebDVD1.PlayAtTimeInTitle(Convert.ToInt32(tbxStartTitle.Text),tbxStart.Text);
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnEndSet_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Copies the player's current time and title into the end boxes; failures go to
                // lblErrors.
                tbxEnd.Text = axMSWebDVD1.CurrentTime;
                tbxEndTitle.Text = axMSWebDVD1.CurrentTitle.ToString();
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void btnEndGoto_Click(object sender, System.EventArgs e)
        {
            try
            {

                // Same seek as the start jump, then the button is set to show play.
                axMSWebDVD1.Pause();
                axMSWebDVD1.PlayAtTimeInTitle(Convert.ToInt32(tbxEndTitle.Text),tbxEnd.Text);
                btnPlay.ImageIndex = 0;
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }

        }
        #endregion
        #region DVD Event Handlers
        private void axMSWebDVD1_PlayNextChapterEvent(object sender, AxMSWEBDVDLib._IMSWebDVD_PlayNextChapterEvent e)
        {
            // The Chapter button stays enabled while either previous or next chapter is allowed.
            btnNext.Enabled = e.bEnabled;
            btnChapter.Enabled = (btnNext.Enabled || btnPrev.Enabled);
        }

        private void axMSWebDVD1_PlayPrevChapterEvent(object sender, AxMSWEBDVDLib._IMSWebDVD_PlayPrevChapterEvent e)
        {
            // Same rule from the other side.
            btnPrev.Enabled = e.bEnabled;
            btnChapter.Enabled = (btnNext.Enabled || btnPrev.Enabled);
        }

        private void axMSWebDVD1_PlayBackwardsEvent(object sender, AxMSWEBDVDLib._IMSWebDVD_PlayBackwardsEvent e)
        {
            // The step-forward button follows the backward-play permission too.
            btnRWD.Enabled = e.bEnabled;
            btnStepFwd.Enabled = e.bEnabled;
        }

        private void axMSWebDVD1_PauseOn(object sender, AxMSWEBDVDLib._IMSWebDVD_PauseOnEvent e)
        {
        }

        private void axMSWebDVD1_DVDNotify(object sender, AxMSWEBDVDLib._IMSWebDVD_DVDNotifyEvent e)
        {
            // Most codes are only traced; the ones below also change state.
            switch(e.lEventCode)
            {
                case EC_DVD_DOMAIN_CHANGE:
                    Trace.WriteLine("Disc domain changed, DOMAIN: " + this.axMSWebDVD1.CurrentDomain);
                    break;
                case EC_DVD_ERROR:
                    Trace.WriteLine(e.lParam1.ToString());
                    break;
                case EC_DVD_TITLE_CHANGE:
                    Trace.WriteLine("Title changed");
                    break;
                case EC_DVD_CURRENT_HMSF_TIME:
                    // The time display updates only in domain 4, matching the clip timer's check.
                    if(this.axMSWebDVD1.CurrentDomain == 4)
                        showTime();
                    break;
                case EC_DVD_DISC_EJECTED:
                {
                    Trace.WriteLine("Disc ejected");
                    try
                    {
                        // On eject the loaded resource and clip are cleared and the caption reset;
                        // any failure is swallowed so the handler always reaches the play-state
                        // check below.
                        this.axMSWebDVD1.Stop();
                        ClearLoadedResource();
                        this.Text = "DVD Display";
                    }
                    catch
                    {
                    }
                    break;
                }
                case EC_DVD_DISC_INSERTED:
                {
                    Trace.WriteLine("Disc inserted");
                    try
                    {
                        axMSWebDVD1.Stop();
                        // A newly inserted disc is looked up and loaded by LoadNewDVD.
                        this.LoadNewDVD();
                    }
                    catch(Exception ex)
                    {
						Trace.WriteLine(ex, "EXCEPTION ON DISC INSERTED");
                    }
                    break;
                }
                case EC_DVD_PLAYBACK_STOPPED:
                    Trace.WriteLine("play back stopped");
                    
                    break;
                default:
                    break;
            }
            // After every event, whatever its code, the Play/Pause image is resynced with the
            // player's actual state.
            if(this.axMSWebDVD1.PlayState == MSWEBDVDLib.DVDFilterState.dvdState_Running)
                this.btnPlay.ImageIndex = 1;
            else
                this.btnPlay.ImageIndex = 0;
        }
        private void LoadNewDVD()
        {
            Console.WriteLine("LoadNewDVD: Loading new DVD");
            // The resource is found from the disc's own unique ID; a negative ID means the disc is
            // not registered.
            int resourceID = FileUtility.GetResourceIDFromDVDUniqueID(axMSWebDVD1.DVDUniqueID);
            if(resourceID < 0)
            { // an unregistered DVD loaded, eject it
                axMSWebDVD1.Eject();
                // Clearing the resource also clears the clip, so calling both just repeats the
                // clip reset.
                ClearLoadedClip();
                ClearLoadedResource();
                MessageBox.Show(this,"This DVD is not an XMAS resource.  Please load a DVD from the DVD Resources list.","Not a registered DVD",MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
            else
            {
                // A new Resource object never equals LoadedResource by reference, so LoadData
                // always runs its disc check here before playback starts.
                LoadData(new Resource(resourceID));
                axMSWebDVD1.Play();
            }
        }

        private void axMSWebDVD1_PlayForwardsEvent(object sender, AxMSWEBDVDLib._IMSWebDVD_PlayForwardsEvent e)
        {
            btnFFD.Enabled = e.bEnabled;
        }

        private void axMSWebDVD1_StopEvent(object sender, AxMSWEBDVDLib._IMSWebDVD_StopEvent e)
        {
            btnStop.Enabled = e.bEnabled;
        }

        private void axMSWebDVD1_ShowMenuEvent(object sender, AxMSWEBDVDLib._IMSWebDVD_ShowMenuEvent e)
        {
            // Root, title and chapter menus share btnMenu, so whichever of those events came last
            // decides its state.
            if(e.__MIDL_0011 == MSWEBDVDLib.DVDMenuIDConstants.dvdMenu_Root
               || e.__MIDL_0011 == MSWEBDVDLib.DVDMenuIDConstants.dvdMenu_Title
               || e.__MIDL_0011 == MSWEBDVDLib.DVDMenuIDConstants.dvdMenu_Chapter)
                btnMenu.Enabled = e.bEnabled;
            if(e.__MIDL_0011 == MSWEBDVDLib.DVDMenuIDConstants.dvdMenu_Subpicture)
                btnSubtitles.Enabled = e.bEnabled;
            if(e.__MIDL_0011 == MSWEBDVDLib.DVDMenuIDConstants.dvdMenu_Audio)
                btnAudio.Enabled = e.bEnabled;
        }
        #endregion

        private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // The as-cast gives null for a tag that is not a Resource, which LoadData ignores.
            if(listView1.SelectedItems.Count > 0)
                LoadData((listView1.SelectedItems[0].Tag as Resource));

        }

        private void PalDisplayDVD_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Console.WriteLine("KeyDown event captured in PalDisplayDVD");
            // KeyPreview is on, so the form sees Alt+Enter before the focused control. Leaving
            // fullscreen needs no prompt; entering goes through DoFullscreen.
            if(e.KeyCode == Keys.Return && e.Alt)
            {
                Console.WriteLine("Alt-Enter pressed");
                if(axMSWebDVD1.FullScreenMode)
                    axMSWebDVD1.FullScreenMode = false;
                else
                    this.DoFullscreen();
                            
            }
        }
        
        private void DoFullscreen()
        {
            try
            {
                // The dialog is modal, so fullscreen starts only after the user dismisses it.
                MessageBox.Show(this,"Click anywhere on the screen to exit FULLSCREEN mode.","Exit full screen mode information",MessageBoxButtons.OK,MessageBoxIcon.Information);
                axMSWebDVD1.FullScreenMode = true;
            }
            catch(Exception ex)
            {
                lblErrors.Text = ex.Message;
            }
        }

        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            
        }

        private void pnlInfo_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        
        }

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            // Updates in place only when the clip has a positive ID and belongs to the current
            // user; otherwise the edit goes through Save As as a new clip.
            if(LoadedClip != null && LoadedClip.UserID == UserInfo.getCurrentUser().ID && LoadedClip.ID > 0)
                SaveLoadedClip(LoadedClip);
            else
                SaveNewClip();
        }
        private void SaveLoadedClip(Clip c)
        {
            /*use same validation as SaveNewClip*/
            int intStartTitle = Convert.ToInt32(tbxStartTitle.Text);
            // Parsing is unguarded here too, so non-numeric title text throws out to the click
            // handler.
            int intEndTitle = Convert.ToInt32(tbxEndTitle.Text);
            TimeCode startTimeCode = new TimeCode(tbxStart.Text);
            TimeCode endTimeCode = new TimeCode(tbxEnd.Text);

            TimeStamp startStamp = new TimeStamp(intStartTitle,startTimeCode); //title,(timecode)
            TimeStamp endStamp = new TimeStamp(intEndTitle,endTimeCode);

            if(startStamp.isLessThan(endStamp))
            {
                String startString = tbxStartTitle.Text + "," + tbxStart.Text;
                String endString = tbxEndTitle.Text + "," + tbxEnd.Text;
                // The existing ID, parent, title and comment are kept; only the bounds, the user
                // and the timestamp change.
                Clip clip = new Clip(c.ID,c.ParentResource.ID,c.Title,c.Comment,startString,endString,UserInfo.getCurrentUser().ID,DateTime.Now);
                SaveClipForm sClip = new SaveClipForm(clip);
                sClip.ShowDialog(this);
                sClip.Dispose();
            }
            else
            {
                lblErrors.Text = "Starting TimeStamp MUST Be Less Than Ending TimeStamp, And In The Same Title.";
            }
        }

        private void tmrAutoPlay_Tick(object sender, System.EventArgs e)
        {
            Console.WriteLine("In AutoPlay Timer: " + autoPlayCounter);
            // Example: starting from 0 with the player never ready, ticks 1 to 5 raise the counter
            // to 5, and tick 6 times out, about six seconds after starting.
            if(autoPlayCounter < 5)
            {
                Console.WriteLine("player ReadyState: " + this.axMSWebDVD1.ReadyState);
                // A ReadyState above 3 counts as ready here.
                if(this.axMSWebDVD1.ReadyState > 3)
                {
                    tmrAutoPlay.Stop();
                    autoPlayCounter = 0;
                    PlayClip();
                }
                else
                    autoPlayCounter++;
            }
            else
            {
                tmrAutoPlay.Stop();
                autoPlayCounter = 0;
                lblErrors.Text = "AutoPlay timed out.";
            }
        }

        private void rtbClipInfo_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
        {
            Uri link;
            // Only absolute http, https and mailto links are opened; any other link text is
            // ignored.
            if(Uri.TryCreate(e.LinkText, UriKind.Absolute, out link)
               && (link.Scheme == Uri.UriSchemeHttp
                   || link.Scheme == Uri.UriSchemeHttps
                   || link.Scheme == Uri.UriSchemeMailto))
            {
                // The link is handed to xdg-open in a new process, so the form does not wait for
                // it.
                System.Diagnostics.Process.Start("xdg-open", link.AbsoluteUri);
            }
        }
    }
}
