using UnityEngine;

/// <summary>
/// The upgrade popup of a piece of equipment. upgradeSuccessCallback is what the opener wants
/// run after an upgrade goes through.
/// </summary>
public class PopupUpItem : MonoBehaviour
{
	public System.Action upgradeSuccessCallback;

	public static GameObject showYourSelf(ItemModel item)
	{
		return Util.createPrefabWithParent("Prefabs/InventoryScene/PopupUpItem", Util.CanvasPopupPanel);
	}
}
