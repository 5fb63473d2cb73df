using System.Collections.Generic;

/// <summary>
/// One reward of a reward list: its kind (creatorType, as the item models use it: 1 usable item,
/// 2 gem, 3 item, 4 silver, 5 gold, 6 hero soul, 7 star, 8 kungfu, 9 kungfu soul, 10 trophy,
/// 11 exp, 12 charm), the thing given (resKey; 0 for silver and gold) and the number shown with it
/// (numb_show: a count, a level or an amount, by kind). parseListReward makes each kind its
/// subclass (ItemUseReward, GemReward ...), which carries the number in its own field as well.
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
	public static List<RewardModel> parseListReward(List<long> bonus, bool review = true)
	{
		int size = review ? 3 : 4;
		List<RewardModel> list = new List<RewardModel>();
		for (int i = 0; i + size <= bonus.Count; i += size)
		{
			int number = (int)bonus[i + size - 1];
			RewardModel reward;
			switch ((int)bonus[i])
			{
				case 1: reward = new ItemUseReward { count = number }; break;
				case 2: reward = new GemReward { level = number }; break;
				case 3: reward = new ItemReward { level = number }; break;
				case 4: reward = new SilverReward { silver = number }; break;
				case 5: reward = new GoldReward { gold = number }; break;
				case 6: reward = new HeroSouldReward { count = number }; break;
				case 7: reward = new StarReward(); break;
				case 8: reward = new KungfuReward(); break;
				case 9: reward = new KungfuSoulReward(); break;
				case 10: reward = new TrophyReward(); break;
				case 11: reward = new ExpReward(); break;
				case 12: reward = new CophuReward { level = number }; break;
				default: reward = new RewardModel(); break;
			}
			reward.creatorType = (int)bonus[i];
			reward.resKey = (int)bonus[i + size - 2];
			reward.id = review ? reward.resKey : (int)bonus[i + 1];
			reward.numb_show = number;
			list.Add(reward);
		}
		return list;
	}
}
