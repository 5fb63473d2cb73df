/*
 * Shows a merchant offer popup. showYourself instantiates the prefab under the popup canvas and
 * calls initAward, which stores the merchant and shop id, writes the gold price, picks the gold or
 * silver button and fills reward icons into panelReward. buyMerchant checks the user's gold, asks
 * for confirmation and then sends the purchase with the stored type. ReceiveClick passes the
 * stored merchant to receiveClick if one is assigned.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardMerchantScript : MonoBehaviour {
	public Transform panelReward;
	public GameObject btn_receivedSilve;
	public GameObject btn_receivedGold;
	public OnPublicDataCallback receiveClick;
    public Text gold;
    MerchantModel data;
    int idShop;
    int type = 1;//0 : popup show + tu dong mua | 1 : popup show
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ReceiveClick()
    {
        if (receiveClick != null)
        {
            receiveClick.Invoke(data);
        }
    }
    
    public void initAward(int idshop, MerchantModel merchant)
    {
        data = merchant;
        idShop = idshop;
        gold.text = "" + data.gold;
        // When gold and silve are both positive, the silver check runs last, so only the silver
        // button is left shown.
        if (merchant.gold > 0)
        {
            Util.showGo(btn_receivedGold);
            Util.hideGo(btn_receivedSilve);
        }
        if (merchant.silve > 0)
        {
            Util.hideGo(btn_receivedGold);
            Util.showGo(btn_receivedSilve);
        }
        if (data.listReward.Count > 0)
        {
            PopupGif.initGift2(RewardModel.parseListReward(data.listReward, true), panelReward, string.Empty);
        }
    }
    
    public static void showYourself(int idshop, MerchantModel item)
    {
        UnityEngine.Object obj_prefab = Util.createPrefab("Prefabs/Dungeon/PopupAwardMerchant");
		GameObject popupObj = Instantiate(obj_prefab) as GameObject;
		popupObj.transform.SetParent(Util.CanvasPopupPanel);
        popupObj.GetComponent<AwardMerchantScript>().initAward(idshop, item);
        // Set after initAward, which does not read type; buyMerchant then closes this popup once a
        // purchase is confirmed.
        popupObj.GetComponent<AwardMerchantScript>().type = 0;//auto
    }
    public void buyMerchant()
    {
        if (UserModel.User.baseInfo.gold >= data.gold)
        {
            PopupConfirm.showYourSelf("Bạn muốn mua vật phẩm này với " + UIText.StringColor(data.gold + " vàng", "yellow") + " không?", "Đồng ý", "Hủy",
           (dataCallback) =>
           {
               GGHttpRequest.getInstance().buyMerchant(idShop, data.idItem, type);
               if (type == 0)
               {
                   closePopup();
               }
           });
        }
        else
        {
            Toast.show("Bạn không đủ vàng để mua.", 1.5f);
        }
        
    }

    public void closePopup()
    {
        Destroy(gameObject);
    }
}
