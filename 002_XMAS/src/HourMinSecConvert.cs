using System;

namespace XMAS
{
	/// <summary>
	/// Converts between seconds and hour:minute:second text.
	/// </summary>
	public class HourMinSecConvert
	{
		/// <summary>
		/// Instantiates a new HourMinSecConvert.
		/// </summary>
		public HourMinSecConvert()
		{
		}

		public static String ConvertToHMS(double seconds)
		{
			int hundredths,sec,min,hr;
			String fraction,hour,minute,second;
			fraction = ""; second = ""; minute = ""; hour = "";

			// The time is rounded to hundredths first, so a fraction that rounds up carries into the
			// seconds. For example, 3725.5 gives 50, and the result is "01:02:05.50".
			seconds = Math.Round(seconds, 2);
			hundredths = (int)Math.Round((seconds - Math.Floor(seconds)) * 100);
			if (seconds < 60)
				sec = (int)Math.Floor(seconds);
			else
				sec = (int)Math.Floor(seconds) % 60;

			if (seconds/60.0 < 60)
				min = (int)Math.Floor(seconds/60.0);
			else
				min = (int)Math.Floor(seconds/60.0) % 60;

			if(sec < 10)
				second = "0" + sec;
			else
				second = second + sec;

			if(min < 10)
				minute = "0" + min;
			else
				minute = minute + min;

			if(hundredths < 10)
				fraction = "0" + hundredths;
			else
				fraction = fraction + hundredths;

			hr = (int)Math.Floor(seconds/3600.0);
			hour = (hr < 10 ? "0" : "") + hr;

			String s = hour + ":" + minute + ":" + second + "." + fraction;

			return s;
		}

		/// <summary>
		/// Expects at least three colon-separated fields and parses them with the current culture.
		/// For example, "01:02:05.50" gives 3600 + 120 + 5.5 = 3725.5.
		/// </summary>
		public static double ConvertToSeconds(String hmss)
		{
			
			char token = ':';
			String[] values;
			values = hmss.Split(token);
			String hour = values[0];
			String min = values[1];
			String sec = values[2];

			double retValue;

			retValue = (Convert.ToDouble(hour) * 3600) + (Convert.ToDouble(min) * 60) + Convert.ToDouble(sec);
			return retValue;
		}
	}
}
