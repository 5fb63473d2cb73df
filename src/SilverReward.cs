/// <summary>
/// Silver given as a reward (creatorType 4): silver is the amount.
/// </summary>
public class SilverReward : RewardModel
{
	public int silver;
}
