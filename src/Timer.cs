using System;

public class Timer
{
	/// <summary>
	/// Whole seconds from a DateTime.Now.Ticks value to now; for example ticks taken 90.5 seconds
	/// ago give 90.
	/// </summary>
	public static long calculatingTimePass(long ticks)
	{
		return (DateTime.Now.Ticks - ticks) / TimeSpan.TicksPerSecond;
	}

	/// <summary>
	/// A moment given in milliseconds since 1970 (UTC), shown in local time with a DateTime
	/// pattern: 0 with "dd/MM/yyyy hh:mm tt" in UTC+7 gives "01/01/1970 07:00 AM".
	/// </summary>
	public static string getTimeDisplay2(long milliseconds, string format)
	{
		DateTime local = DateTimeOffset.FromUnixTimeMilliseconds(milliseconds).LocalDateTime;
		return local.ToString(format, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// A moment in milliseconds since 1970 as its local time of day and date, "HH:mm dd/MM".
	/// </summary>
	public static string getTimeDisplay(long milliseconds)
	{
		return getTimeDisplay2(milliseconds, "HH:mm dd/MM");
	}

	/// <summary>
	/// Seconds shown as a clock of the parts the format names ("hh/mm/ss", "mm/ss", "dd/hh"), two
	/// digits each, joined by ':', each part followed by its unit when one is given. The first
	/// part holds all that is above it: 3725 s as "mm/ss" is "62:05". A time below zero shows as
	/// zero.
	/// </summary>
	public static string calculatingTimeDisplay(long time, string format = "hh/mm/ss", string unitHour = "", string unitMinute = "", string unitSecond = "")
	{
		long left = Math.Max(0L, time);
		string[] parts = format.Split('/');
		string result = string.Empty;
		for (int i = 0; i < parts.Length; i++)
		{
			long size = parts[i] == "dd" ? 86400L : parts[i] == "hh" ? 3600L : parts[i] == "mm" ? 60L : 1L;
			long value = left / size;
			left -= value * size;
			string unit = parts[i] == "hh" ? unitHour : parts[i] == "mm" ? unitMinute : parts[i] == "ss" ? unitSecond : string.Empty;
			result += (i > 0 ? ":" : string.Empty) + value.ToString("00") + unit;
		}
		return result;
	}
}
