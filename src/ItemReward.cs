/// <summary>
/// A piece of equipment given as a reward (creatorType 3): resKey is the item, level its level.
/// </summary>
public class ItemReward : RewardModel
{
	public int level;
}
