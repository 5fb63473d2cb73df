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
}
