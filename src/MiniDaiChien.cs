/*
 * Clan war mini-game cache that stores the two opposing clans side by side, with suffixes 1 and 2.
 * parseData fills it from one CommonVector.
 */
using System;
using pbdson;

public class MiniDaiChien : MiniGame
{
	public int status;

	public int feeSilverUp;

	public int atkNo;

	public int clanId1;

	public int clanRank1;

	public int clanFlag1;

	public int totalAtk1;

	public int clanId2;

	public int clanRank2;

	public int clanFlag2;

	public int totalAtk2;

	public long timeWar;

	public DateTime timeNow;

	public int confirmTeam;

	public string clanName1;

	public string clanName2;

	public CommonVector reward;

	public CommonVector rewardBackup;

	public int totalE;

	public int serverId1;

	public int serverId2;

	/// <summary>
	/// Starts at -1; parseData never sets it.
	/// </summary>
	public int stealFlag = -1;

	/// <summary>
	/// Uses a fixed layout, so it needs at least 15 longs and 2 strings. Longs 0 to 2 are status,
	/// feeSilverUp and atkNo. Clan 1 takes longs 3 to 6 and string 0, and clan 2 takes longs 7 to
	/// 10 and string 1. Longs 11 to 14 are timeWar, confirmTeam and the two server ids.
	/// </summary>
	public void parseData(CommonVector cv)
	{
		status = (int)cv.aLong[0];
		feeSilverUp = (int)cv.aLong[1];
		atkNo = (int)cv.aLong[2];
		clanId1 = (int)cv.aLong[3];
		clanRank1 = (int)cv.aLong[4];
		clanFlag1 = (int)cv.aLong[5];
		totalAtk1 = (int)cv.aLong[6];
		clanName1 = cv.aString[0];
		clanId2 = (int)cv.aLong[7];
		clanRank2 = (int)cv.aLong[8];
		clanFlag2 = (int)cv.aLong[9];
		totalAtk2 = (int)cv.aLong[10];
		timeWar = cv.aLong[11];
		confirmTeam = (int)cv.aLong[12];
		serverId1 = (int)cv.aLong[13];
		serverId2 = (int)cv.aLong[14];
		clanName2 = cv.aString[1];
	}
}
