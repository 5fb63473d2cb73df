/*
 * Holds one event's state: its id, image, kind, progress, status, reward tiers and two leaderboard
 * lists, plus nested classes for the descriptive text and for each reward tier. expiredTimeCache
 * treats the cached data as stale once the time passed since timeCache.TimeNow, as computed by
 * Timer.calculatingTimePass, goes beyond timeCache.Time.
 */
using System.Collections.Generic;

public class MEventModel
{
	public class MEventInfo : MEventModel
	{
		public string name;

		public string title;

		public string desc;

		public string time;

		public int current_value;

		public int idItemTitle;

		public int typeEvent;
	}

	public class MEventReward : MEventModel
	{
		public int status;

		public int typeEvent;

		public string titleRequire;

		public List<RewardModel> lstReward;
	}

	public const int STT_NO_REVEIVE = 0;

	public const int STT_CAN_RECEIVE = 1;

	public const int STT_RECEIVED = 2;

	public const int TYPE_TICH_LUY = 1;

	public const int TYPE_DOI_THUONG = 2;

	public const int TYPE_XEP_HANG_CA_NHAN = 3;

	public const int TYPE_XEP_HANG_CLAN = 4;

	public const long TIME_DELAY = 60L;

	public int eventId;

	public int imgId;

	public int typeEvent;

	public long currValue;

	public int status;

	public TimeStruct timeCache;

	public bool isFocus;

	public bool hasNotify;

	public MEventInfo eventInfo;

	public List<MEventReward> lstEventReward;

	public List<TopPlayerModel> lstEventTopUser;

	public List<ClanModel> lstEventTopClan;

	/// <summary>
	/// Strictly greater: elapsed time equal to the cached duration still counts as fresh.
	/// </summary>
	public bool expiredTimeCache()
	{
		if (Timer.calculatingTimePass(timeCache.TimeNow) > (float)timeCache.Time)
		{
			return true;
		}
		return false;
	}
}
