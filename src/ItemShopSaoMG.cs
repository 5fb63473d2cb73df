/*
 * Shop row whose buttons pass mItemS to BuyCB or ItemClickCB, each only when that callback is set.
 * It also reports its own laid-out size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShopSaoMG : MonoBehaviour {
	public Text name;
	public Text price;
	public Image iconPrice;
	public Vector2 contentSize {
		get {
			// Forces a layout pass first, so the rect reflects changes made earlier this frame.
			Canvas.ForceUpdateCanvases ();
			Rect s = gameObject.GetComponent<RectTransform> ().rect;
			return new Vector2 (s.width, s.height);
		}
	}
	public ItemUIScript iconItem;

	public ShopItemModel mItemS;
	public OnPublicDataCallback BuyCB,ItemClickCB;
	SimpleJSON.JSONArray arrItem;
	public void initData(ShopItemModel mItem)
	{

	}

	public void BuyClick()
	{
		if (BuyCB != null) {
			BuyCB (mItemS);
		}
	}
	public void ItemClick()
	{
		if (ItemClickCB != null) {
			ItemClickCB (mItemS);
		}
	}

	void Start()
	{

	}

	// Update is called once per frame
	void Update () {

	}

}
