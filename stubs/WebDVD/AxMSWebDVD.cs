// Stand-in for the DVD player ActiveX control (AxMSWEBDVDLib.AxMSWebDVD, its .NET wrapper) and for
// the DVD drive and the disc in it. Written from the calls in PalDisplayDVD.cs and
// PalResourcesAddEdit.cs; it has only the members they use. It is a plain Control, not an AxHost,
// because Mono's AxHost throws when it is shown. It answers without a window handle.
//
// The disc in the drive is the environment variable XMAS_DVD_DISC: its value is the disc's unique ID,
// the text an administrator stores as the DVD resource's unique ID. Unset or empty means no disc, and
// then DVDUniqueID and the play commands throw a COMException. The variable is read at every call.
// The drive's Eject is a toggle: with the tray closed it opens it and raises the disc-ejected
// notification, and while it is open there is no disc; with the tray open it closes it and, when
// XMAS_DVD_DISC names a disc, raises the disc-inserted notification, as if that disc had been put in.
//
// Every disc has 3 titles of 30 minutes, each made of 6 chapters of 5 minutes, at 30 frames a second.
// There is no picture: the control paints itself black with the state and the time.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using MSWEBDVDLib;

namespace AxMSWEBDVDLib
{
	public delegate void _IMSWebDVD_DVDNotifyEventHandler(object sender, _IMSWebDVD_DVDNotifyEvent e);
	public delegate void _IMSWebDVD_PlayForwardsEventHandler(object sender, _IMSWebDVD_PlayForwardsEvent e);
	public delegate void _IMSWebDVD_PlayBackwardsEventHandler(object sender, _IMSWebDVD_PlayBackwardsEvent e);
	public delegate void _IMSWebDVD_ShowMenuEventHandler(object sender, _IMSWebDVD_ShowMenuEvent e);
	public delegate void _IMSWebDVD_StopEventHandler(object sender, _IMSWebDVD_StopEvent e);
	public delegate void _IMSWebDVD_PauseOnEventHandler(object sender, _IMSWebDVD_PauseOnEvent e);
	public delegate void _IMSWebDVD_PlayNextChapterEventHandler(object sender, _IMSWebDVD_PlayNextChapterEvent e);
	public delegate void _IMSWebDVD_PlayPrevChapterEventHandler(object sender, _IMSWebDVD_PlayPrevChapterEvent e);

	/// <summary>
	/// A notification from the player: lEventCode is one of the EC_DVD_ codes, lParam1 its value.
	/// </summary>
	public class _IMSWebDVD_DVDNotifyEvent
	{
		public int lEventCode;
		public object lParam1;
		public _IMSWebDVD_DVDNotifyEvent(int lEventCode, object lParam1)
		{
			this.lEventCode = lEventCode;
			this.lParam1 = lParam1;
		}
	}

	/// <summary>
	/// The command-allowed events below all tell whether their command is now allowed.
	/// </summary>
	public class _IMSWebDVD_PlayForwardsEvent
	{
		public bool bEnabled;
		public _IMSWebDVD_PlayForwardsEvent(bool bEnabled) { this.bEnabled = bEnabled; }
	}

	public class _IMSWebDVD_PlayBackwardsEvent
	{
		public bool bEnabled;
		public _IMSWebDVD_PlayBackwardsEvent(bool bEnabled) { this.bEnabled = bEnabled; }
	}

	public class _IMSWebDVD_StopEvent
	{
		public bool bEnabled;
		public _IMSWebDVD_StopEvent(bool bEnabled) { this.bEnabled = bEnabled; }
	}

	public class _IMSWebDVD_PlayNextChapterEvent
	{
		public bool bEnabled;
		public _IMSWebDVD_PlayNextChapterEvent(bool bEnabled) { this.bEnabled = bEnabled; }
	}

	public class _IMSWebDVD_PlayPrevChapterEvent
	{
		public bool bEnabled;
		public _IMSWebDVD_PlayPrevChapterEvent(bool bEnabled) { this.bEnabled = bEnabled; }
	}

	/// <summary>
	/// __MIDL_0011 is the menu whose availability changed.
	/// </summary>
	public class _IMSWebDVD_ShowMenuEvent
	{
		public DVDMenuIDConstants __MIDL_0011;
		public bool bEnabled;
		public _IMSWebDVD_ShowMenuEvent(DVDMenuIDConstants __MIDL_0011, bool bEnabled)
		{
			this.__MIDL_0011 = __MIDL_0011;
			this.bEnabled = bEnabled;
		}
	}

	/// <summary>
	/// Raised when the player pauses.
	/// </summary>
	public class _IMSWebDVD_PauseOnEvent
	{
	}

	/// <summary>
	/// The DVD player and drive. CurrentDomain is 2 in the title menu, 3 in the other menus, 4 while
	/// a title plays or is paused and 5 when stopped. Events are raised at once, on the caller's
	/// thread; the clock's events come from a WinForms timer on the UI thread.
	/// </summary>
	public class AxMSWebDVD : Control, ISupportInitialize
	{
		private const int EC_DVD_DOMAIN_CHANGE = 0x0101;
		private const int EC_DVD_TITLE_CHANGE = 0x0102;
		private const int EC_DVD_PLAYBACK_STOPPED = 0x0112;
		private const int EC_DVD_DISC_EJECTED = 0x0118;
		private const int EC_DVD_DISC_INSERTED = 0x0119;
		private const int EC_DVD_CURRENT_HMSF_TIME = 0x011A;
		private const int DomainTitleMenu = 2;
		private const int DomainMenu = 3;
		private const int DomainTitle = 4;
		private const int DomainStop = 5;
		private const int Fps = 30;
		private const int Titles = 3;
		private const int Chapters = 6;
		private const long ChapterFrames = 5 * 60 * Fps;
		private const long TitleFrames = Chapters * ChapterFrames;

		private DVDFilterState state = DVDFilterState.dvdState_Stopped;
		private int domain = DomainStop;
		private int title = 1;
		/// <summary>
		/// The position in the title, in frames, at the time anchor; while a title runs the
		/// position moves on from there at rate (negative backwards).
		/// </summary>
		private long frame = 0;
		private DateTime anchor = DateTime.Now;
		private double rate = 1;
		private long lastSecond = -1;
		private bool resetOnStop = true;
		private bool trayOpen = false;
		private bool fullScreen = false;
		private int audioStream = 0;
		private int subpictureStream = 0;
		private bool subpictureOn = false;
		private AxHost.State ocxState;
		private ContainerControl containingControl;
		private System.Windows.Forms.Timer tmrClock;

		public event _IMSWebDVD_DVDNotifyEventHandler DVDNotify;
		public event _IMSWebDVD_PlayForwardsEventHandler PlayForwardsEvent;
		public event _IMSWebDVD_PlayBackwardsEventHandler PlayBackwardsEvent;
		public event _IMSWebDVD_ShowMenuEventHandler ShowMenuEvent;
		public event _IMSWebDVD_StopEventHandler StopEvent;
		public event _IMSWebDVD_PauseOnEventHandler PauseOn;
		public event _IMSWebDVD_PlayNextChapterEventHandler PlayNextChapterEvent;
		public event _IMSWebDVD_PlayPrevChapterEventHandler PlayPrevChapterEvent;

		public AxMSWebDVD()
		{
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			BackColor = Color.Black;
			ForeColor = Color.Gray;
			tmrClock = new System.Windows.Forms.Timer();
			tmrClock.Interval = 100;
			tmrClock.Tick += new EventHandler(tmrClock_Tick);
		}

		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}

		#region Properties
		public AxHost.State OcxState
		{
			get { return ocxState; }
			set { ocxState = value; }
		}

		public ContainerControl ContainingControl
		{
			get { return containingControl; }
			set { containingControl = value; }
		}

		public string DVDUniqueID
		{
			get { return Disc(); }
		}

		/// <summary>
		/// Always 4 (complete): the stand-in is ready as soon as it exists.
		/// </summary>
		public int ReadyState
		{
			get { return 4; }
		}

		public int CurrentDomain
		{
			get { return domain; }
		}

		public DVDFilterState PlayState
		{
			get { return state; }
		}

		public int CurrentTitle
		{
			get { return title; }
		}

		public int CurrentChapter
		{
			get { return (int)Math.Min(Position / ChapterFrames + 1, Chapters); }
		}

		/// <summary>
		/// "HH:MM:SS:FF" within the current title.
		/// </summary>
		public string CurrentTime
		{
			get { return TimeText(Position); }
		}

		public string TotalTitleTime
		{
			get { return TimeText(TitleFrames); }
		}

		public int FramesPerSecond
		{
			get { return Fps; }
		}

		/// <summary>
		/// In the title menu a button stands for each title; in the other menus for each chapter.
		/// </summary>
		public int ButtonsAvailable
		{
			get
			{
				if(domain == DomainTitleMenu) return Titles;
				if(domain == DomainMenu) return Chapters;
				return 0;
			}
		}

		public int AudioStreamsAvailable
		{
			get { return 1; }
		}

		public int CurrentAudioStream
		{
			get { return audioStream; }
			set { audioStream = value; }
		}

		public int SubpictureStreamsAvailable
		{
			get { return 1; }
		}

		public int CurrentSubpictureStream
		{
			get { return subpictureStream; }
			set { subpictureStream = value; subpictureOn = true; }
		}

		public bool SubpictureOn
		{
			get { return subpictureOn; }
			set { subpictureOn = value; }
		}

		/// <summary>
		/// Only kept: the stand-in has no picture to show full screen.
		/// </summary>
		public bool FullScreenMode
		{
			get { return fullScreen; }
			set { fullScreen = value; }
		}

		/// <summary>
		/// When true, Stop goes back to the start of title 1; when false, Play resumes where Stop was.
		/// </summary>
		public bool EnableResetOnStop
		{
			get { return resetOnStop; }
			set { resetOnStop = value; }
		}
		#endregion

		#region Methods
		public void Play()
		{
			Disc();
			SetState(DVDFilterState.dvdState_Running, DomainTitle, 1);
			TimeNotify();
		}

		/// <summary>
		/// Does nothing when stopped, so the viewer may pause before it seeks.
		/// </summary>
		public void Pause()
		{
			if(domain == DomainStop) return;
			SetState(DVDFilterState.dvdState_Paused, domain, 1);
			if(PauseOn != null) PauseOn(this, new _IMSWebDVD_PauseOnEvent());
		}

		public void Stop()
		{
			SetState(DVDFilterState.dvdState_Stopped, DomainStop, 1);
			if(resetOnStop) MoveTo(1, 0);
			Notify(EC_DVD_PLAYBACK_STOPPED, 0);
		}

		public void Eject()
		{
			if(trayOpen)
			{
				trayOpen = false;
				Invalidate();
				if(HasDisc()) Notify(EC_DVD_DISC_INSERTED, 0);
				return;
			}
			trayOpen = true;
			Stop();
			MoveTo(1, 0);
			Notify(EC_DVD_DISC_EJECTED, 0);
		}

		public void PlayForwards(double dSpeed, bool fDoNotReset)
		{
			Disc();
			SetState(DVDFilterState.dvdState_Running, DomainTitle, dSpeed);
		}

		public void PlayBackwards(double dSpeed, bool fDoNotReset)
		{
			Disc();
			SetState(DVDFilterState.dvdState_Running, DomainTitle, -dSpeed);
		}

		/// <summary>
		/// Moves lStep frames and leaves the player paused there.
		/// </summary>
		public void Step(int lStep)
		{
			Disc();
			SetState(DVDFilterState.dvdState_Paused, DomainTitle, 1);
			MoveTo(title, frame + lStep);
			if(PauseOn != null) PauseOn(this, new _IMSWebDVD_PauseOnEvent());
			TimeNotify();
		}

		/// <summary>
		/// Plays lTitle from strTime ("HH:MM:SS:FF").
		/// </summary>
		public void PlayAtTimeInTitle(int lTitle, string strTime)
		{
			Disc();
			string[] parts = strTime.Split(':');
			if(parts.Length != 4)
				throw new COMException("The time must read HH:MM:SS:FF.");
			long f = ((Convert.ToInt64(parts[0]) * 60 + Convert.ToInt64(parts[1])) * 60 + Convert.ToInt64(parts[2])) * Fps + Convert.ToInt64(parts[3]);
			PlayAt(lTitle, f);
		}

		public void PlayChapter(int lChapter)
		{
			if(lChapter < 1 || lChapter > Chapters)
				throw new COMException("There is no chapter " + lChapter + ".");
			PlayAt(title, (lChapter - 1) * ChapterFrames);
		}

		/// <summary>
		/// Does nothing in the last chapter.
		/// </summary>
		public void PlayNextChapter()
		{
			if(CurrentChapter < Chapters) PlayChapter(CurrentChapter + 1);
		}

		/// <summary>
		/// Does nothing in the first chapter.
		/// </summary>
		public void PlayPrevChapter()
		{
			if(CurrentChapter > 1) PlayChapter(CurrentChapter - 1);
		}

		public int GetNumberOfChapters(int lTitle)
		{
			if(lTitle < 1 || lTitle > Titles)
				throw new COMException("There is no title " + lTitle + ".");
			return Chapters;
		}

		/// <summary>
		/// The title menu is domain 2, the others domain 3. The clock holds while a menu shows.
		/// </summary>
		public void ShowMenu(DVDMenuIDConstants menuID)
		{
			Disc();
			SetState(DVDFilterState.dvdState_Running, menuID == DVDMenuIDConstants.dvdMenu_Title ? DomainTitleMenu : DomainMenu, 1);
		}

		/// <summary>
		/// In the title menu, button n plays title n; in the other menus, chapter n.
		/// </summary>
		public void SelectAndActivateButton(int lButton)
		{
			if(domain == DomainTitleMenu)
				PlayAt(lButton, 0);
			else if(domain == DomainMenu)
				PlayChapter(lButton);
			else
				throw new COMException("No menu is shown.");
		}

		public string GetAudioLanguage(int lStream, bool fFormat)
		{
			return "English";
		}

		public string GetSubpictureLanguage(int lStream)
		{
			return "English";
		}
		#endregion

		#region Player state
		/// <summary>
		/// The unique ID of the disc in the drive; throws when there is none or the tray is open.
		/// </summary>
		private string Disc()
		{
			if(!HasDisc())
				throw new COMException("There is no disc in the drive.");
			return Environment.GetEnvironmentVariable("XMAS_DVD_DISC").Trim();
		}

		private bool HasDisc()
		{
			string id = Environment.GetEnvironmentVariable("XMAS_DVD_DISC");
			return !trayOpen && id != null && id.Trim().Length > 0;
		}

		private long Position
		{
			get
			{
				long f = frame;
				if(state == DVDFilterState.dvdState_Running && domain == DomainTitle)
					f += (long)((DateTime.Now - anchor).TotalSeconds * rate * Fps);
				return Math.Max(0, Math.Min(f, TitleFrames));
			}
		}

		private static string TimeText(long f)
		{
			long s = f / Fps;
			return String.Format("{0:00}:{1:00}:{2:00}:{3:00}", s / 3600, s / 60 % 60, s % 60, f % Fps);
		}

		/// <summary>
		/// Sets the position, reporting a title change.
		/// </summary>
		private void MoveTo(int newTitle, long newFrame)
		{
			frame = Math.Max(0, Math.Min(newFrame, TitleFrames));
			anchor = DateTime.Now;
			if(newTitle != title)
			{
				title = newTitle;
				Notify(EC_DVD_TITLE_CHANGE, title);
			}
		}

		private void PlayAt(int newTitle, long newFrame)
		{
			Disc();
			if(newTitle < 1 || newTitle > Titles)
				throw new COMException("There is no title " + newTitle + ".");
			SetState(DVDFilterState.dvdState_Running, DomainTitle, 1);
			MoveTo(newTitle, newFrame);
			TimeNotify();
		}

		/// <summary>
		/// Keeps the position reached so far, then changes state, domain and rate. The clock runs
		/// only while a title runs. A domain change is reported together with the commands that the
		/// new domain allows: the title commands in a title, the rest whenever not stopped.
		/// </summary>
		private void SetState(DVDFilterState newState, int newDomain, double newRate)
		{
			frame = Position;
			anchor = DateTime.Now;
			state = newState;
			rate = newRate;
			tmrClock.Enabled = (state == DVDFilterState.dvdState_Running && newDomain == DomainTitle);
			if(newDomain != domain)
			{
				domain = newDomain;
				Notify(EC_DVD_DOMAIN_CHANGE, domain);
				bool inTitle = (domain == DomainTitle);
				bool loaded = (domain != DomainStop);
				if(PlayNextChapterEvent != null) PlayNextChapterEvent(this, new _IMSWebDVD_PlayNextChapterEvent(inTitle));
				if(PlayPrevChapterEvent != null) PlayPrevChapterEvent(this, new _IMSWebDVD_PlayPrevChapterEvent(inTitle));
				if(PlayForwardsEvent != null) PlayForwardsEvent(this, new _IMSWebDVD_PlayForwardsEvent(inTitle));
				if(PlayBackwardsEvent != null) PlayBackwardsEvent(this, new _IMSWebDVD_PlayBackwardsEvent(inTitle));
				if(StopEvent != null) StopEvent(this, new _IMSWebDVD_StopEvent(loaded));
				if(ShowMenuEvent != null)
				{
					foreach(DVDMenuIDConstants menu in Enum.GetValues(typeof(DVDMenuIDConstants)))
						ShowMenuEvent(this, new _IMSWebDVD_ShowMenuEvent(menu, loaded));
				}
			}
			Invalidate();
		}

		private void Notify(int lEventCode, object lParam1)
		{
			if(DVDNotify != null) DVDNotify(this, new _IMSWebDVD_DVDNotifyEvent(lEventCode, lParam1));
		}

		private void TimeNotify()
		{
			lastSecond = Position / Fps;
			Notify(EC_DVD_CURRENT_HMSF_TIME, CurrentTime);
			Invalidate();
		}

		/// <summary>
		/// Reports the time once a second. At the end of the title the player stops and goes back
		/// to its start; rewinding to the start goes on forwards.
		/// </summary>
		private void tmrClock_Tick(object sender, EventArgs e)
		{
			long f = Position;
			if(rate > 0 && f >= TitleFrames)
			{
				SetState(DVDFilterState.dvdState_Stopped, DomainStop, 1);
				MoveTo(title, 0);
				Notify(EC_DVD_PLAYBACK_STOPPED, 0);
			}
			else if(rate < 0 && f <= 0)
				SetState(state, domain, 1);
			if(f / Fps != lastSecond)
				TimeNotify();
		}
		#endregion

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			string text = "No disc";
			if(HasDisc())
			{
				if(domain == DomainStop) text = "Stopped";
				else if(domain != DomainTitle) text = "Menu";
				else if(state == DVDFilterState.dvdState_Paused) text = "Paused";
				else text = "Playing";
				text += "\nTitle " + title + "  Chapter " + CurrentChapter + "\n" + CurrentTime;
			}
			StringFormat format = new StringFormat();
			format.Alignment = StringAlignment.Center;
			format.LineAlignment = StringAlignment.Center;
			using(Brush brush = new SolidBrush(ForeColor))
				e.Graphics.DrawString(text, Font, brush, ClientRectangle, format);
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing) tmrClock.Dispose();
			base.Dispose(disposing);
		}
	}
}
