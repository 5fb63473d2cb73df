/// <summary>
/// A tab of the mini-game strip: a TabScript named after its mini game in db_minigame.
/// </summary>
public class TabMiniGameScript : TabScript
{
	public void fillData(int idTab)
	{
		string name;
		GGDataBase.DB.dataMiniGame.tabMiniGame.TryGetValue(idTab, out name);
		setData(idTab, name);
	}
}
