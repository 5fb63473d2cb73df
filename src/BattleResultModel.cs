using pbdson;

/// <summary>
/// How the last battle ended, as the server's account of it brought it.
/// </summary>
public class BattleResultModel
{
	static BattleResultModel instance;

	public PbBattleResult result = new PbBattleResult();

	public static BattleResultModel getInstance()
	{
		if (instance == null)
		{
			instance = new BattleResultModel();
		}
		return instance;
	}
}
