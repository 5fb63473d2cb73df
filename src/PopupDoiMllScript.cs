/*
 * Runs a popup in which the player picks an item of quality 5 or 6 that no hero is wearing,
 * previews its rewards from the server, and confirms a request that uses up one of item-use entry
 * 78. showYourself creates the prefab and calls initData, which must run first because sendData
 * and the result handlers read itmChuyenHon. Server replies arrive through ProcessKEvent, which
 * fills the reward slots and the status label and resets the view after a result. blockView keeps
 * the picker closed while the item list is loading.
 */
using System.Collections;
using System.Collections.Generic;
using pbdson;
using UnityEngine;
using UnityEngine.UI;

public class PopupDoiMllScript : GameStateListener
{   
    public GameObject empty1;
    public GameObject herobj1;
    public Image itemHK;
    public Image boderHK;
    public Text sendername;

    /// <summary>
    /// blockView is set while the item list is requested. It is cleared by getListDelay, by the
    /// SPLIT_HOANGKIM_STATUS_NEW reply, by the SPLIT_HOANGKIM_RESULT_NEW reply and by
    /// startAnimDefau.
    /// </summary>
    private bool blockView = false;
	private bool isSender = false;

	public Text labelQtyItem;
	public Text labelDesc;
	public Text labelItemName;
	public Image imgItem;

    public Text label_Hon;
    public Image imgHon;
    /// <summary>
    /// Set by the picker callback. It is reset to 0 after a SPLIT_HOANGKIM_RESULT_NEW reply, so the
    /// next phanRaHK call asks for a new choice.
    /// </summary>
    public int idItemChon = 0;

    [SerializeField]
    Transform m_TfBonus;

	ItemUseModel itmChuyenHon = null;
    public static int isNew = 0;

    /// <summary>
    /// If the user's items are not loaded yet, this requests them and blocks the view. The
    /// ITEM_LIST reply then reaches getList, which opens the picker. Otherwise the picker opens at
    /// once.
    /// </summary>
    public void selectSender () {
        if (blockView) return;
        isSender = true;

        if (!UserModel.getInstance().getAllItem)
        {
			blockView = true;
			GGHttpRequest.getInstance().getItemList();
		}
		else
		{
            List<int> lstIgnoreId = new List<int>();
            lstIgnoreId.Clear();
            List<ItemModel> tmp = new List<ItemModel>();

            foreach (KeyValuePair<int, ItemModel> item in UserModel.User.dataItem)
            {
                ItemModel itm = item.Value;
                int itmId = itm.id;
                int quality = itm.quality;
                // Items are left out if their id is 0, their quality is anything other than 5 or
                // 6, or they are equipped (idHero not 0). For example, quality 5 with idHero 0 can
                // be chosen, but quality 6 with idHero 12 is left out.
                if (itmId == 0 || ((quality != 5 && quality != 6) || itm.idHero != 0))
                {
                    lstIgnoreId.Add(itmId);
                }
            }

            // Records the choice, asks the server for its reward status (answered by
            // SPLIT_HOANGKIM_STATUS_NEW) and shows the item in place of the placeholder.
            PopupListItem.showYourSelf(lstIgnoreId, new OnPublicDataCallback((object data11) => {
				ItemModel sender = (ItemModel)data11;
				int id = sender.id;
                idItemChon = id;
                GGHttpRequest.getInstance().getStatusPhanraHoangkimNew(id);
                initSender(id);
			}));
		}
	}

    /// <summary>
    /// Reads the item from UserModel.User, so the id must already be in the loaded item data.
    /// </summary>
    public void initSender (int id) {
        Util.hideGo(empty1);
        Util.showGo(herobj1);

        ItemModel ss = (ItemModel)UserModel.User.getItem(id);
        sendername.text = ss.name;
        itemHK.sprite = Util.getSpriteItem(ss.resKey);
        boderHK.sprite = Util.getItemBorder(ss.quality);
    }

	public void closePopup () {
		Destroy(this.gameObject);
	}

	/// <summary>
	/// idItemChon of 0 means nothing is selected.
	/// </summary>
	public void phanRaHK () {
        // The confirm dialog appears only when an item is selected, and sendData runs only if the
        // player accepts.
        if (idItemChon != 0)
            PopupConfirm.showYourSelf("Thu hồi mộc long lệnh sẽ làm bạn mất đồ hoàng kim nguyên liệu. Bạn có chắc chắn không?", "Đồng ý", "Hủy", new OnPublicDataCallback((object data1) =>
        {
            sendData();
        }));
        else
        {
            Toast.show("Bạn phải chọn đồ hoàng kim", 1.5f);
        }
	}

	public void sendData () {
        // Checks the locally cached count of item-use entry 78. No request is sent when the count
        // is 0, and the player sees a toast instead.
        if (itmChuyenHon.count > 0)
        {
            GGHttpRequest.getInstance().phanRaHoangkimNew(idItemChon);
            UserModel.getInstance().getAllItemUse = false;
        }
        else
            Toast.show("Bạn đã hết vật phẩm để thu hồi mộc long lệnh!", 1.5f);
	}

	/// <summary>
	/// Waits half a second, unblocks the view, then opens the same picker with the same filter and
	/// callback as selectSender.
	/// </summary>
	IEnumerator getListDelay()
    {
		yield return new WaitForSeconds(0.5f);

		blockView = false;
        List<int> lstIgnoreId = new List<int>();
        lstIgnoreId.Clear();
        List<ItemModel> tmp = new List<ItemModel>();

        foreach (KeyValuePair<int, ItemModel> item in UserModel.User.dataItem)
        {
            ItemModel itm = item.Value;
            int itmId = itm.id;
            int quality = itm.quality;
            if (itmId == 0 || ((quality != 5 && quality != 6) || itm.idHero != 0))
            {
                lstIgnoreId.Add(itmId); 
            }
        }

        PopupListItem.showYourSelf(lstIgnoreId, new OnPublicDataCallback((object data11) => {
            ItemModel sender = (ItemModel)data11;
            int id = sender.id;
            idItemChon = id;
            GGHttpRequest.getInstance().getStatusPhanraHoangkimNew(id);
            initSender(id);
            }));
	}

    public void getList()
    {
        StartCoroutine(getListDelay());
    }

    /// <summary>
    /// Pools reward slots. Every child of m_TfBonus is hidden first, then each reward reuses the
    /// first inactive child or creates a new ItemReward prefab. For example, with 3 children and 5
    /// rewards, 3 are reused and 2 are created; a later list of 2 leaves the other 3 hidden.
    /// </summary>
    public void initPhanthuong(List<RewardModel> m_LstRewardModel)
	{
		foreach (Transform tf in m_TfBonus)
		{
			Util.hideGo(tf.gameObject);
		}

		foreach (RewardModel _reward in m_LstRewardModel)
		{
			GameObject go = null;

			foreach (Transform tf in m_TfBonus)
			{
				if (!tf.gameObject.activeSelf)
				{
					go = tf.gameObject;
					break;
				}
			}

			if (go == null)
			{
				go = Util.createPrefabWithParent("Prefabs/Common/ItemReward", m_TfBonus);
			}

			Util.showGo(go);

			ItemRewardController _itmCtrl = go.GetComponent<ItemRewardController>();
			_itmCtrl.InitData(_reward, false);
		}
	}

	public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.HERO_NEW_TRANSMIT_POWER_STATUS)
        {
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
        }
        else if (actionId == XConstant.ITEM_LIST)
        {
			getList();
		}
        else if (actionId == XConstant.SPLIT_HOANGKIM_STATUS)
        {
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            // The second value of the reply is shown as the Mll count on the status label.
            int id = (int)result.aLong[0];
            int status = (int)result.aLong[1];
            label_Hon.text = "Mll: " + status;
        }
        else if (actionId == XConstant.SPLIT_HOANGKIM_RESULT)
        {
            // user hoan kim result
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            // In this reply, aLong[1] is the new count of the item-use entry. Both "all loaded"
            // flags are cleared and the view goes back to the empty placeholder.
            int parseTuvi = (int)result.aLong[1];
            int count = (int)result.aLong[2];
            UserModel.getInstance().getAllItem = false;
            UserModel.getInstance().getAllItemUse = false;
            Util.showGo(empty1);
            Util.hideGo(herobj1);
            label_Hon.text = "Mll:--";
            setQtyItem(parseTuvi);
            itmChuyenHon.count = parseTuvi;
        }
        else if (actionId == XConstant.SPLIT_HOANGKIM_STATUS_NEW)
        {
            // list item in receive list
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            int number = (int)result.aLong[0];
            // The leading value is removed before the rest is parsed, because parseListReward
            // receives only the reward values.
            result.aLong.RemoveAt(0);
            List<RewardModel> m_LstRewardModel = RewardModel.parseListReward(result.aLong, true);
            initPhanthuong(m_LstRewardModel);
            blockView = false;
        }
        else if (actionId == XConstant.SPLIT_HOANGKIM_RESULT_NEW)
        {
            // user hoan kim result
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().getAllItemUse = false;
            UserModel.getInstance().getAllItem = false;
            // aLong[0] is the remaining count of the item-use entry. It is removed before the rest
            // of the vector is passed to PopupGif, and the reward slots are hidden for the next
            // selection.
            int parseTuvi = (int)result.aLong[0];
            itmChuyenHon.count = parseTuvi;
            Util.showGo(empty1);
            Util.hideGo(herobj1);
            setQtyItem(itmChuyenHon.count);
            idItemChon = 0;
            blockView = false;
            result.aLong.RemoveAt(0);
            PopupGif.ShowYourself(result, false);
            Toast.show("Thu hồi đồ hoàng kim thành công!", 1.5f);

            foreach (Transform tf in m_TfBonus)
            {
                Util.hideGo(tf.gameObject);
            }
        }
    }

    /// <summary>
    /// Clears blockView; the check only avoids writing the same value again.
    /// </summary>
    public void startAnimDefau()
    {
        if (blockView)
        {
            blockView = false;
        }
       
    }

    /// <summary>
    /// Sets blockView, which makes selectSender return early.
    /// </summary>
    public void startAnimAction()
    {
        if (!blockView)
        {
            blockView = true;
        }
    }

    public void startAnimDone()
    {
        Util.hideGo(herobj1);
        Util.showGo(empty1);
        Toast.show("Thu hồi hồn tướng thành công!", 1.5f);
    }

    public void setQtyItem (int qty)
    {
        labelQtyItem.text = "" + qty;
    }

    void Start()
    {

    }

	/// <summary>
	/// Resets currentPhanraId and currentReceiverId in UserModel and caches item-use entry 78.
	/// sendData and both result handlers depend on that cache.
	/// </summary>
	public void initData () {
		UserModel.getInstance().currentPhanraId = 0;
		UserModel.getInstance().currentReceiverId = 0;
	    imgItem.sprite = Util.createSprite("Images/Common/Icon/item_thehoangkim");
		itmChuyenHon = UserModel.getInstance().getItemUse(78);
		setQtyItem(itmChuyenHon.count);
        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
	}

    void Update()
    {

    }

    /// <summary>
    /// Places the new popup under the popup canvas and initialises it straight away, so initData
    /// has run before the player can press anything.
    /// </summary>
    public static void showYourself()
    {
		Object prefab = Util.createPrefab("Prefabs/ItemUseScene/PopupDoiMLL");
		GameObject clone = (GameObject)Instantiate(prefab);
		clone.transform.SetParent(Util.CanvasPopupPanel);
		clone.GetComponent<PopupDoiMllScript>().initData();
    }
}
