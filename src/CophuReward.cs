/// <summary>
/// A charm given as a reward (creatorType 12): resKey is the charm, level its level.
/// </summary>
public class CophuReward : RewardModel
{
	public int level;
}
