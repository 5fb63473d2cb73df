using UnityEngine;

/// <summary>
/// The campaign map scene. A drop-map list (PopupMapByStone) leaves here the mission it sent the
/// player to, so that the map opens on it.
/// </summary>
public class WorldMapScene : MonoBehaviour
{
	public static bool toUpgradeStone;

	public static int idMapToUpgrade;

	public static int idMissionUpgrade;

	public static bool isShowMapStone;
}
