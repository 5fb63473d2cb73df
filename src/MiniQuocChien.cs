/*
 * Kingdom war mini-game cache holding status constants, fees, kingdom data, member lookups and an
 * hour schedule, with a refresh window of 5.
 */
using System.Collections.Generic;
using pbdson;

public class MiniQuocChien : MiniGame
{
	public static int STATUS_REWARD = 1;

	public static int STATUS_REGISTER = 2;

	public static int STATUS_PLAYING = 3;

	public static int STATUS_DEATH = 4;

	/// <summary>
	/// Never assigned, so it equals 0.
	/// </summary>
	public static int STATUS_NONE;

	public int status;

	public TimeStruct countDown;

	public int feeRevice;

	public int feeTurn;

	public int eventIndex;

	public int kingdomIndex;

	public int kingdomAtk;

	public List<string> eventHour;

	public Kingdom kingdom;

	public ListKingdomMember listFind;

	public KingdomMember memberMe;

	public bool needRefesh;

	public bool newReg;

	public int addPoint;

	public bool showPoint = true;

	/// <summary>
	/// Sets the shared window to 5 before running the base check.
	/// </summary>
	public override bool expiredTimeCache()
	{
		timeCache = 5L;
		return base.expiredTimeCache();
	}

	/// <summary>
	/// Expects aLong 0 to 5 as status, countdown, feeRevice, feeTurn, kingdomIndex and eventIndex.
	/// Each string becomes one entry in a newly created eventHour list.
	/// </summary>
	public void initData(CommonVector common)
	{
		status = (int)common.aLong[0];
		countDown = (TimeStruct)common.aLong[1];
		feeRevice = (int)common.aLong[2];
		feeTurn = (int)common.aLong[3];
		kingdomIndex = (int)common.aLong[4];
		eventIndex = (int)common.aLong[5];
		eventHour = new List<string>();
		for (int i = 0; i < common.aString.Count; i++)
		{
			eventHour.Add(common.aString[i]);
		}
	}
}
