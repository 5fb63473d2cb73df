/*
 * Arena mini-game cache holding status constants, a member list, a countdown and an hour schedule,
 * with a refresh window of 5.
 */
using System.Collections.Generic;
using pbdson;

public class MiniLoiDai : MiniGame
{
	public static int STATUS_REWARD = 1;

	public static int STATUS_REGISTER = 2;

	public static int STATUS_PLAYING = 3;

	public static int STATUS_PLAYING_LAST = 4;

	/// <summary>
	/// Never assigned, so it equals 0.
	/// </summary>
	public static int STATUS_NONE;

	public List<KingdomMember> listMember = new List<KingdomMember>();

	public int status;

	public TimeStruct countDown;

	public int eventIndex;

	public List<string> eventHour;

	public int feeAtk;

	public int addPoint;

	public KingdomMember memberMe;

	public bool showResult = true;

	public override bool expiredTimeCache()
	{
		timeCache = 5L;
		return base.expiredTimeCache();
	}

	/// <summary>
	/// Expects aLong 0 to 3 as status, countdown, feeAtk and eventIndex. Each string becomes one
	/// eventHour entry, in a new list that replaces the old one.
	/// </summary>
	public void initData(CommonVector common)
	{
		status = (int)common.aLong[0];
		countDown = (TimeStruct)common.aLong[1];
		feeAtk = (int)common.aLong[2];
		eventIndex = (int)common.aLong[3];
		eventHour = new List<string>();
		for (int i = 0; i < common.aString.Count; i++)
		{
			eventHour.Add(common.aString[i]);
		}
	}
}
