using System;
using MSVidCtlLib;

namespace MSVidCtlLibExample
{
	/// <summary>
	/// A caller's use of MSVidCtlLib: create the file playback device and drive it. Without the
	/// Windows video control registered, COM activation fails, and the example says it got that far.
	/// </summary>
	class Program
	{
		static void Main()
		{
			MSVidFilePlaybackDevice device;
			try
			{
				device = new MSVidFilePlaybackDevice();
			}
			catch (Exception e)
			{
				Console.WriteLine("Reached COM activation of MSVidFilePlaybackDevice; it failed (" + e.GetType().Name + "): the Windows video control is not registered here.");
				return;
			}
			device.Run();
			device.Pause();
			device.Stop();
			Console.WriteLine("The file playback device ran, paused and stopped.");
		}
	}
}
