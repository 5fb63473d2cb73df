using UnityEngine;

/// <summary>
/// The game's start, the script of the start scene. Lives across scenes and owns netControl.
/// </summary>
public class Game : MonoBehaviour
{
	public static Game Instance;

	public NetControl netControl = new NetControl();

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		GGDataBase db = GGDataBase.DB;
		Debug.Log("Game data loaded: " + db.dataHero.Count + " heroes, " + db.dataItem.Count + " items, " + db.dataMap.Count + " maps");
	}
}
