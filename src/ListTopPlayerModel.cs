using System.Collections.Generic;

/// <summary>
/// One group of a leaderboard tab: its name, its countdown (seconds, and how it shows) and its
/// players in rank order.
/// </summary>
public class ListTopPlayerModel
{
	public string topName = string.Empty;

	public long timeCountdown;

	public int typeCountdown;

	public List<TopPlayerModel> listUser = new List<TopPlayerModel>();
}
