using UnityEngine;

/// <summary>
/// The purchase popup that a shop cell opens (ItemShopMG.BuyItem): item is the shop's offer,
/// buyCallback what the shop runs once it is bought.
/// </summary>
public class PopupBuyItem : MonoBehaviour
{
	public ShopItemModel item;

	public OnPublicMultilDataCallback buyCallback;

	public static void ShowYourself(ShopItemModel item, OnPublicMultilDataCallback buyCallback)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/Common/PopupBuyItem", Util.CanvasPopupPanel);
		PopupBuyItem popup = go.GetComponent<PopupBuyItem>();
		popup.item = item;
		popup.buyCallback = buyCallback;
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
