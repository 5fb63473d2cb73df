/*
 * Mini-game data holding arrays of timer values, timestamps and gold amounts.
 */
using System;

public class MiniQuayDo : MiniGame
{
	public float[] time;

	public DateTime[] timeNow;

	public long[] gold;
}
