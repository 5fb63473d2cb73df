/*
 * Siege mini-game cache. initData fills it from a list of longs, and it uses a refresh window of
 * 7.
 */
using System;
using System.Collections.Generic;
using pbdson;

public class MiniCongThanh : MiniGame
{
	public int isTime;

	public int action;

	public long countDownDefAtk;

	public DateTime timeNowCitadel;

	public DateTime timeNowDefAtk;

	public int currentGateId;

	public int currentCitadelId;

	public long gold_quick_atk;

	public List<Citadel> listCitadel = new List<Citadel>();

	public override bool expiredTimeCache()
	{
		// Sets the shared window to 7 before running the base check.
		timeCache = 7L;
		return base.expiredTimeCache();
	}

	/// <summary>
	/// Needs at least five entries. Entry 4 overwrites the user's gold directly, and both
	/// timestamps restart at the local clock.
	/// </summary>
	public void initData(List<long> aLong)
	{
		timeNowCitadel = DateTime.Now;
		timeNowDefAtk = DateTime.Now;
		isTime = (int)aLong[0];
		action = (int)aLong[1];
		countDownDefAtk = aLong[2];
		gold_quick_atk = aLong[3];
		UserModel.User.baseInfo.gold = aLong[4];
	}
}
