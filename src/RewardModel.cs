using System.Collections.Generic;

/// <summary>
/// One reward of a reward list: its kind (creatorType, as the item models use it: 1 usable item,
/// 2 gem, 3 item, 4 silver, 5 gold, ...), the thing given (resKey; 0 for silver and gold) and the
/// number shown with it (numb_show: a count, a level or an amount, by kind).
/// </summary>
public class RewardModel : Creator
{
	public int numb_show;

	/// <summary>
	/// Reads a flat reward list. review is true for a list that is only shown (a mission's drops,
	/// the refund shown before a recycle is confirmed, the choices of a gift): each reward is three
	/// numbers, creatorType, resKey, number, and its id is its resKey. review is false for rewards
	/// just granted, which carry the id the server gave them as well: creatorType, id, resKey,
	/// number. For example [1,5,10, 4,0,2000] read as a preview gives usable item 5 x10, then 2000
	/// silver. An unfinished last entry is left out.
	/// </summary>
	public static List<RewardModel> parseListReward(List<long> bonus, bool review)
	{
		int size = review ? 3 : 4;
		List<RewardModel> list = new List<RewardModel>();
		for (int i = 0; i + size <= bonus.Count; i += size)
		{
			RewardModel reward = new RewardModel();
			reward.creatorType = (int)bonus[i];
			reward.resKey = (int)bonus[i + size - 2];
			reward.id = review ? reward.resKey : (int)bonus[i + 1];
			reward.numb_show = (int)bonus[i + size - 1];
			list.Add(reward);
		}
		return list;
	}
}
