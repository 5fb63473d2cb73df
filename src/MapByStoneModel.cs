/// <summary>
/// A mission that drops a stone or a material (FIND_STONE_BY_MAP): its map, the mission, and
/// whether the player has opened it (1) or not yet (0).
/// </summary>
public class MapByStoneModel
{
	public int mapId;

	public int missionId;

	public int status;
}
