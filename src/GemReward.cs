/// <summary>
/// A gem given as a reward (creatorType 2): resKey is the gem, level its level.
/// </summary>
public class GemReward : RewardModel
{
	public int level;
}
