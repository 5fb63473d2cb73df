/*
 * One mission's record: id, name, exp and silver figures, rewards, hero ids.
 */
using System.Collections.Generic;

public class MapMissionModel
{
	public int id;

	public int exp;

	public int silver;

	public string name;

	public List<RewardModel> m_LstRewardModel;

	public List<long> m_LstBonusDebug;

	public int[] idHero;
}
