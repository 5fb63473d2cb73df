using pbdson;

/// <summary>
/// How the last battle ended, as the server's account of it brought it.
/// </summary>
public class BattleResultModel
{
	static BattleResultModel instance;

	public PbBattleResult result = new PbBattleResult();

	// In a campaign battle, the mission fought, and whether it was one already passed.
	public int stageId;

	public bool isReAttackMission;

	public static BattleResultModel getInstance()
	{
		if (instance == null)
		{
			instance = new BattleResultModel();
		}
		return instance;
	}
}
