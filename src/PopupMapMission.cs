using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The campaign mission popup: the mission missionId of map mapId, which the player can attack;
/// isReAttack for a mission already beaten.
/// </summary>
public class PopupMapMission : MonoBehaviour
{
	public Text m_TxtName;

	public int mapId;

	public int missionId;

	public bool isReAttack;

	public static void showYourSelf(int mapId, int missionId, bool isReAttack)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/WorldMap/PopupMapMission", Util.CanvasPopupPanel);
		PopupMapMission popup = go.GetComponent<PopupMapMission>();
		popup.mapId = mapId;
		popup.missionId = missionId;
		popup.isReAttack = isReAttack;
		popup.m_TxtName.text = GGDataBase.getInstanse().getMap(mapId).name + " - Ải " + missionId;
	}
}
