/// <summary>
/// Experience given as a reward (creatorType 11); numb_show is how much.
/// </summary>
public class ExpReward : RewardModel
{
}
