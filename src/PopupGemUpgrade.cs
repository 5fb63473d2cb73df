using System;
using UnityEngine;

/// <summary>
/// The gem upgrade popup that the gem details open (PopupGemInfor.upgradeGem): id is the player's
/// gem, upgradeSuccessCallback what the opener runs once it is upgraded.
/// </summary>
public class PopupGemUpgrade : MonoBehaviour
{
	public int id;

	public Action upgradeSuccessCallback;

	public static void ShowYourself(int id, Action upgradeSuccessCallback)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/InventoryScene/PopupGemUpgrade", Util.CanvasPopupPanel);
		PopupGemUpgrade popup = go.GetComponent<PopupGemUpgrade>();
		popup.id = id;
		popup.upgradeSuccessCallback = upgradeSuccessCallback;
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
