/*
 * One shop row built from a ShopItemModel: price, price icon, item icon, name and remaining
 * purchases. The icon click and BuyItem both open PopupBuyItem with the cached model and
 * itemClickCB.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemShopMG : MonoBehaviour {
	ShopItemModel itemCache;
	public Text name;
	public Text price;
	public Text numbCanBuy;
	public Image iconPrice;
	public ItemUIScript iconItem;
	public OnPublicMultilDataCallback itemClickCB;

	public void initData(ShopItemModel model)
	{
		
		this.itemCache = model;
		// Shows priceSaleOff when it differs from price; when the two match, both branches show
		// the same value.
		if (model.price == model.priceSaleOff) {
			price.text = Util.FormatThreeDot(model.price);
		} else {
			price.text = Util.FormatThreeDot (model.priceSaleOff);
		}
		iconPrice.sprite = Util.CreateSpriteTypePrice (model.price_type);
		iconItem.setItemAllTexture (model.infoItem.creatorType, model.infoItem.resKey, -1, model.infoItem.typeMaterial, false);
		iconItem.fillTextNum (model.infoItem.numb_show);
		iconItem.onClickCallback ((data)=>{
			BuyItem();
		});
        name.text = model.name;
        // A negative numbCanBuy blanks the remaining-purchases text; zero or more is shown.
        if (model.numbCanBuy >= 0)
            numbCanBuy.text = "Lượt mua còn: " + model.numbCanBuy;
        else
            numbCanBuy.text = string.Empty;
	}

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void BuyItem()
	{
        PopupBuyItem.ShowYourself(itemCache, itemClickCB);
    }
}
