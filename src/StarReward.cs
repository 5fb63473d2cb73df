/// <summary>
/// Stars given as a reward (creatorType 7); numb_show is how many.
/// </summary>
public class StarReward : RewardModel
{
}
