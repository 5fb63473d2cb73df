/// <summary>
/// How far the player has come on the campaign: the map and the mission to fight next.
/// </summary>
public class MapNowModel
{
	public int idMap;

	public int idMission;
}
