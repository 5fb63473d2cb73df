/// <summary>
/// A usable item given as a reward (creatorType 1): resKey is the item, count how many.
/// </summary>
public class ItemUseReward : RewardModel
{
	public int count;
}
