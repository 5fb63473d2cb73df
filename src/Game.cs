using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's start, the script of the start scene. Lives across scenes and owns netControl; asks
/// the server for the player's data, fills UserModel, loads the game data, then opens HomeScene.
/// Each frame it hands the server's replies to the screens.
/// </summary>
public class Game : GameStateListener
{
	public static Game Instance;

	public NetControl netControl = new NetControl();

	protected override void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		base.Awake();
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		UserModel.resetData();
		GGHttpRequest.Http.sendSomeRequest(new List<pbdson.Action> { GGHttpRequest.Http.genAction(XConstant.LOGIN) });
	}

	void Update()
	{
		GGHttpRequest.Http.processReplies();
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		if (eventId == XConstant.LOGIN)
		{
			UserModel.User.parse(GGHttpRequest.parse<pbdson.UserData>(data));
			GGDataBase db = GGDataBase.DB;
			Debug.Log("Game data loaded: " + db.dataHero.Count + " heroes, " + db.dataItem.Count + " items, " + db.dataMap.Count + " maps");
			LoadScene("HomeScene", false);
		}
	}
}
