using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The martial skill upgrade popup that the skill details open (PopupGemInfor.upgradeGem): id is
/// the player's skill, upgradeSuccessCallback what the opener runs once it is upgraded.
/// </summary>
public class PopupKungfuUpgrade : MonoBehaviour
{
	public int id;

	public Action upgradeSuccessCallback;

	// The player's kung fu put in the material slots (KungFuSlot), to be used up by the upgrade.
	public List<KungFuModel> materials = new List<KungFuModel>();

	/// <summary>
	/// A material slot gives its kung fu back: it is no longer to be used up.
	/// </summary>
	public void subKungFu(KungFuModel kungfu)
	{
		materials.Remove(kungfu);
	}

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
