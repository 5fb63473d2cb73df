/*
 * Base class for mini-game caches. setLastRequestTime records the request moment, and
 * expiredTimeCache reports the cache as stale once the elapsed time reaches timeCache; subclasses
 * change that window before calling the base check.
 */
using System;
using System.Collections.Generic;

public class MiniGame
{
	public struct MGDB
	{
		public Dictionary<int, string> tabMiniGame;

		public Dictionary<int, string> tabBattleground;

		public Dictionary<int, string> tabQuanDoanh;

		public Dictionary<int, string> tab7Days;

		public Dictionary<int, List<int>> rollReward;

		/// <summary>
		/// Ignores the string; each conversion returns five new, empty dictionaries.
		/// </summary>
		public static implicit operator MGDB(string val)
		{
			MGDB result = default(MGDB);
			result.tabMiniGame = new Dictionary<int, string>();
			result.tabBattleground = new Dictionary<int, string>();
			result.tabQuanDoanh = new Dictionary<int, string>();
			result.tab7Days = new Dictionary<int, string>();
			result.rollReward = new Dictionary<int, List<int>>();
			return result;
		}
	}

	protected long lastRequestTime;

	protected long timeCache = 10L;

	public void setLastRequestTime()
	{
		// Stores DateTime ticks, which the staleness check passes to Timer.calculatingTimePass.
		lastRequestTime = DateTime.Now.Ticks;
	}

	public virtual bool expiredTimeCache()
	{
		// Uses >=, so reaching the window exactly counts as expired. The default window is 10.
		if (Timer.calculatingTimePass(lastRequestTime) >= timeCache)
		{
			return true;
		}
		return false;
	}
}
