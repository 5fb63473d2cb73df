/// <summary>
/// The battleground scene, the home of the mini-game hub: the tab it opens at, the hub's own
/// (MiniGameScene.idTabBegin), so that a battle fought from a tab comes back to that tab.
/// </summary>
public static class BattlegroundScene
{
	public static int idTabBegin
	{
		get { return MiniGameScene.idTabBegin; }
		set { MiniGameScene.idTabBegin = value; }
	}
}
