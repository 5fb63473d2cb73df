/*
 * One exchange row: it shows an item icon with count 1 and its price, opens the item info popup on
 * icon click, and sends the item id to exchangeCB when the sale button is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemMG5 : MonoBehaviour {

	public ItemUIScript iconItem;
	public Text price_txt;
	public OnPublicDataCallback exchangeCB;

    private int id;

	public void initData(int idItem, int price)
	{
        id = idItem;
        iconItem.setItemAllTexture(CreatorType.TYPE_ITEM, idItem, -1, -1, false);
        iconItem.fillTextNum(1);
        iconItem.onClickCallback((data) =>
            {
                // The popup gets a copy of the database item rather than the entry itself.
                ItemModel item = GGDataBase.getInstanse().getItem(idItem).ShallowCopy();
                PopupItemInfor.showYourSelf(item);
            });
		
		price_txt.text = price.ToString ();
	}

	public void onSaleClick()
	{
        if (exchangeCB != null)
            exchangeCB(id);
	}



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
