using System;
using UnityEngine;

/// <summary>
/// The martial skill upgrade popup that the skill details open (PopupGemInfor.upgradeGem): id is
/// the player's skill, upgradeSuccessCallback what the opener runs once it is upgraded.
/// </summary>
public class PopupKungfuUpgrade : MonoBehaviour
{
	public int id;

	public Action upgradeSuccessCallback;

	public static void ShowYourself(int id, Action upgradeSuccessCallback)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/InventoryScene/PopupKungfuUpgrade", Util.CanvasPopupPanel);
		PopupKungfuUpgrade popup = go.GetComponent<PopupKungfuUpgrade>();
		popup.id = id;
		popup.upgradeSuccessCallback = upgradeSuccessCallback;
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
