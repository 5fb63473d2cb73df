using pbdson;

/// <summary>
/// The battle the battle scene is to play: the server's account of it, whether it is watched
/// again (a replay, or one read back from the battle log), the two teams' names and the scene
/// to go back to after it.
/// </summary>
public class BattleModel
{
	static BattleModel instance;

	public PbBattleInfo battleInfo;

	public int attackerId;

	public bool isReplay;

	public bool isLogRelay;

	public string nameTeam1 = string.Empty;

	public string nameTeam2 = string.Empty;

	public string backScene = string.Empty;

	public static BattleModel getInstance()
	{
		if (instance == null)
		{
			instance = new BattleModel();
		}
		return instance;
	}

	/// <summary>
	/// Forgets the last battle before another is set; all also forgets the team names and the
	/// scene to go back to.
	/// </summary>
	public static void resetData(bool all)
	{
		if (all)
		{
			instance = null;
			return;
		}
		BattleModel model = getInstance();
		model.battleInfo = null;
		model.attackerId = 0;
		model.isReplay = false;
		model.isLogRelay = false;
	}

	/// <summary>
	/// A battle just fought; its outcome goes to BattleResultModel.
	/// </summary>
	public void parseData(PbBattleInfo info)
	{
		battleInfo = info;
		BattleResultModel.getInstance().result = info.result;
		attackerId = info.attackerId;
		isReplay = false;
	}

	/// <summary>
	/// A battle fought before, to be watched again.
	/// </summary>
	public void parseDataReplay(PbBattleInfo info)
	{
		parseData(info);
		isReplay = true;
	}
}
