/// <summary>
/// A kungfu given as a reward (creatorType 8): resKey is the kungfu.
/// </summary>
public class KungfuReward : RewardModel
{
}
