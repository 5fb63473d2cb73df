using System.Collections.Generic;

/// <summary>
/// An event the player missed and may still recover for gold (ItemLookBack): its kind, name, the
/// recoveries left, the gold one costs, the seconds left to do it and what it gives.
/// </summary>
public class RecoveryEventModel
{
	public int type;

	public string nameRecovery;

	public int maxTimes;

	public long feeGold;

	public TimeStruct timeCountdown;

	public List<RewardModel> lstReward = new List<RewardModel>();
}
