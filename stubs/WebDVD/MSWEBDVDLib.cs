// Stand-in for the enums of the DVD player ActiveX control's type library (namespace MSWEBDVDLib),
// written from the calls in PalDisplayDVD.cs. The callers only compare these values, so the numbers
// are this stand-in's own. AxMSWebDVD.cs holds the control itself.
namespace MSWEBDVDLib
{
	/// <summary>
	/// The disc menus that ShowMenu opens and that ShowMenuEvent reports.
	/// </summary>
	public enum DVDMenuIDConstants
	{
		dvdMenu_Title,
		dvdMenu_Root,
		dvdMenu_Subpicture,
		dvdMenu_Audio,
		dvdMenu_Chapter
	}

	/// <summary>
	/// The player's state as PlayState reports it. A shown menu counts as running.
	/// </summary>
	public enum DVDFilterState
	{
		dvdState_Stopped,
		dvdState_Paused,
		dvdState_Running
	}
}
