/// <summary>
/// Gold given as a reward (creatorType 5): gold is the amount.
/// </summary>
public class GoldReward : RewardModel
{
	public int gold;
}
