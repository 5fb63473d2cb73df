/// <summary>
/// Kungfu pieces given as a reward (creatorType 9): resKey is the kungfu, numb_show how many.
/// </summary>
public class KungfuSoulReward : RewardModel
{
}
