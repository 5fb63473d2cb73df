/// <summary>
/// Hero souls given as a reward (creatorType 6): resKey is the hero, count how many souls.
/// </summary>
public class HeroSouldReward : RewardModel
{
	public int count;
}
