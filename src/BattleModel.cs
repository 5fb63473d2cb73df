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

	public const int BATTLE_EPISODE = battle.dependence.BattleConfig.BATTLE_EPISODE;

	public const int BATTLE_PVP = battle.dependence.BattleConfig.BATTLE_PVP;

	// The kind of battle (BattleConfig's BATTLE_* numbers) and, in PvP, the silver a fallen enemy
	// hero brings.
	public int battleType;

	public long silverPerHero;

	// The battle as it is played out; modeType 0 the default mode.
	public battle.common.DefaultMode mode;

	public int modeType;

	// Per slot of each team, 1 once the hero has fallen in the scene.
	public int[] lstTeamDead1 = new int[battle.common.DefaultMode.TEAM_SIZE];

	public int[] lstTeamDead2 = new int[battle.common.DefaultMode.TEAM_SIZE];

	public bool isWin;

	// The player's settings, kept across battles (saveSetting): skills cast by themselves and the
	// speed (1, 2 or 4); mustAuto when the battle allows no manual skills.
	public bool autoSkill;

	public bool mustAuto;

	public float speedGame = 1f;

	BattleModel()
	{
		autoSkill = UnityEngine.PlayerPrefs.GetInt("battle_auto_skill", 0) == 1;
		speedGame = UnityEngine.PlayerPrefs.GetInt("battle_speed", 1);
	}

	public void saveSetting()
	{
		UnityEngine.PlayerPrefs.SetInt("battle_auto_skill", autoSkill ? 1 : 0);
		UnityEngine.PlayerPrefs.SetInt("battle_speed", (int)speedGame);
		UnityEngine.PlayerPrefs.Save();
	}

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
		battleType = info.battleType;
		silverPerHero = info.silverPerHero;
		// The attacker's team is the player's unless the screen named it.
		if (nameTeam1.Length == 0)
		{
			nameTeam1 = UserModel.getInstance().baseInfo.screenname;
		}
		mode = battle.dependence.BattleUtil.getBattleSimulate();
		mode.initTeams(info);
		modeType = 0;
		lstTeamDead1 = new int[battle.common.DefaultMode.TEAM_SIZE];
		lstTeamDead2 = new int[battle.common.DefaultMode.TEAM_SIZE];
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
