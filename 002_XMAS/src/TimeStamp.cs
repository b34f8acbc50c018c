/*
 * Parses and prints colon-separated hours, minutes, seconds and frames, and TimeStamp pairs such a
 * time code with a numeric title, written as "title,hh:mm:ss:ff". Time codes are ordered by total
 * seconds, and one timestamp is less than another only when their titles match.
 */
using System;

namespace XMAS
{
	
	public class TimeCode
	{
		private int intHours;
		private int intMinutes;
		private int intSeconds;
		private int intFrames;
		double dblTotalTimeInSecs;
			
		#region Properties
		public int Hours
		{
			get
			{
				return intHours;
			}
		}

		public int Minutes
		{
			get
			{
				return intMinutes;
			}
		}

		public int Seconds
		{
			get
			{
				return intSeconds;
			}
		}

		public int Frames
		{
			get
			{
				return intFrames;
			}
		}

		public double TotalTimeInSeconds
		{
			get
			{
				return dblTotalTimeInSecs;
			}
		}
		#endregion

		#region Constructors
		public TimeCode(string strHMSF)
		{
			
			// Any failure to split or convert is caught, leaving the total and any fields not yet
			// set at zero. Frames count as hundredths of a second: "01:41:13:15" gives 3600 + 2460
			// + 13 + 0.15 = 6073.15.
			try 
			{ 
				
				this.intHours  = Convert.ToInt32(strHMSF.Split(':')[0]);
				this.intMinutes  = Convert.ToInt32(strHMSF.Split(':')[1]); 
				this.intSeconds= Convert.ToInt32(strHMSF.Split(':')[2]); 
				this.intFrames  = Convert.ToInt32(strHMSF.Split(':')[3]);
				dblTotalTimeInSecs = 3600 * this.intHours + 60 * this.intMinutes + 
					this.intSeconds + Convert.ToDouble(this.intFrames)/100;			
			} 
			catch  
			{
			}

		}
		#endregion

		#region Time handling methods and stuff
		public bool IsGreaterThan(TimeCode timecode)
		{
			return (dblTotalTimeInSecs > timecode.TotalTimeInSeconds);
		}

		public override string ToString()
		{
			string strTime = "";

			// Each part is padded to at least two digits, so hours 1, minutes 5, seconds 3 and
			// frames 7 print as "01:05:03:07".
			if (intHours < 10) strTime = strTime + "0";
			strTime = strTime + intHours.ToString() + ":";
			if (intMinutes < 10) strTime = strTime + "0";
			strTime = strTime + intMinutes.ToString() + ":";
			if (intSeconds < 10) strTime = strTime + "0";
			strTime = strTime + intSeconds.ToString() + ":";
			if (intFrames < 10) strTime = strTime + "0";
			strTime = strTime + intFrames.ToString();

			return strTime;
		}
		#endregion
	}

	/// <summary>
	/// Give a representation of a timestamp.
	/// </summary>
	public class TimeStamp
	{
		private TimeCode tmcCode;
		private int intTitle;


		#region Properties

		public int Title
		{
			get
			{
				return intTitle;
			}
		}

		public TimeCode TimeCode
		{
			get
			{
				return tmcCode;
			}
		}

		#endregion

		#region Constructors

		public TimeStamp(int title, TimeCode timecode)
		{
			intTitle = title;
			tmcCode = timecode;
		}

		public TimeStamp(string stamp)
		{
			// Clip String format:
			// e.g. "1,01:41:13:15"
			string[] words = stamp.Split(',');
			// Without a comma the whole string is the time code and the title defaults to 1.
			if (words.Length == 2) {
				intTitle = Convert.ToInt32(words[0]);
				tmcCode = new TimeCode(words[1]);
			} else {
				intTitle = 1;
				tmcCode = new TimeCode(words[0]);
			}
		}

		public TimeStamp(TimeCode code) {
			this.intTitle = 1;
			this.tmcCode = code;
		}

		#endregion

		#region Public Methods
		public override string ToString() {
			string timestamp = Title.ToString() + "," + TimeCode.ToString();
			return timestamp;
		}

		public bool isLessThan(TimeStamp stamp)
		{
			// Stamps with different titles are never less than each other, whatever their times.
			if (intTitle.Equals(stamp.Title) && stamp.TimeCode.IsGreaterThan(tmcCode)) return true;
			else return false;
		}
		#endregion
	}
}
