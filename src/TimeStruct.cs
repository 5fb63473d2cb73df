using System;

/// <summary>
/// A countdown in seconds that remembers when it was last counted: Time is what remains, and
/// TimeNow the ticks (DateTime.Now.Ticks) of the moment Time was true. Taking the seconds that
/// passed off it moves TimeNow on by as much, so the fraction of a second carries over.
/// </summary>
public struct TimeStruct
{
	public long Time;
	public long TimeNow;

	public static implicit operator TimeStruct(long seconds)
	{
		TimeStruct t;
		t.Time = seconds;
		t.TimeNow = DateTime.Now.Ticks;
		return t;
	}

	public static TimeStruct operator -(TimeStruct t, long seconds)
	{
		t.Time -= seconds;
		t.TimeNow += seconds * TimeSpan.TicksPerSecond;
		return t;
	}

	public static bool operator >(TimeStruct t, long seconds) { return t.Time > seconds; }
	public static bool operator <(TimeStruct t, long seconds) { return t.Time < seconds; }
	public static bool operator >=(TimeStruct t, long seconds) { return t.Time >= seconds; }
	public static bool operator <=(TimeStruct t, long seconds) { return t.Time <= seconds; }
}
