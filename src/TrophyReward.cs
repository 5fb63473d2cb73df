/// <summary>
/// Trophies given as a reward (creatorType 10); numb_show is how many.
/// </summary>
public class TrophyReward : RewardModel
{
}
