/*
 * Creates the kingdom war missions prefab on the popup canvas; btnClose destroys that popup's own
 * object.
 */
using UnityEngine;

/// <summary>
/// The kingdom war's missions.
/// </summary>
public class PopupMissionKingdomWarScript : MonoBehaviour
{
	public void btnClose()
	{
		Destroy(gameObject);
	}

	public static void showYourself()
	{
		Util.createPrefabWithParent("Prefabs/KingdomWar/PopupMissionKingdomWar", Util.CanvasPopupPanel);
	}
}
