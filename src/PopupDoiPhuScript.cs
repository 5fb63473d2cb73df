/*
 * Runs a popup that exchanges one owned item of this kind for another type at the same level,
 * spending one exchange item. The flow is: showYourself, which calls initData to load the exchange
 * item; then selectSender, which leads to initSender and records the source's id, resKey and
 * level. selectReceiver then uses that resKey and level to open the type list, which leads to
 * initReceiver. Doingoc confirms with the user and calls sendData to post the request.
 * ProcessKEvent handles the server reply by resetting both slots and all stored ids and updating
 * the remaining item count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pbdson;
using weldarel;
using UnityEngine.UI;

public class PopupDoiPhuScript : GameStateListener
{
    public GameObject empty1;
    public GameObject empty2;
    public GameObject gemobj1;
    public GameObject gemobj2;

    bool blockView = false;

    bool isSender = false;
    bool isReceiver = false;

    /// <summary>
    /// Exchange-item entry whose count gates sendData. initData loads it and the server result
    /// overwrites its count, so initData must run before any exchange is sent.
    /// </summary>
    ItemUseModel itmChuyenHon;

    public Text labelDesc, labelItemName;
    public Image imgItem;
    public Text labelQtyItem;
    /// <summary>
    /// Holds the sender's resKey and level. selectReceiver passes them on to the type-list popup.
    /// </summary>
    int IdPhu;
    int Level;
    /// <summary>
    /// Type number chosen in the type list. It is 0 until a target is picked and goes back to 0
    /// after a successful exchange.
    /// </summary>
    int typePhuReiver = 0;
    /// <summary>
    /// Id returned by the inventory picker. initSender uses it to look up the owned model, and
    /// sendData sends it as the source.
    /// </summary>
    int idPhuSelected = 0;
    public Image iconPhu1;
    public Image iconStar1, iconStar2;
    public Text txt_level,name, chiso1, chiso2;
    public Image iconPhu2;
    public Image iconStar3, iconStar4;
    public Text txt_level1, name1, chiso3, chiso4;
    
    void Start()
    {
    }

    void Update()
    {
    }
    public void closePopup()
    {
        Destroy(gameObject);
    }

    public void selectReceiver()
    {
        // All user actions return early while blockView is set. ProcessKEvent clears it when the
        // result arrives.
        if (blockView)
            return;
        if (!isSender)
        {
            Toast.show("Cần chọn phù nguyên liệu!", 1.5f);
            return;
        }
        // The list popup gets the source's resKey as the entry to leave out, plus its level. The
        // callback stores the chosen type and redraws the target slot.
        PopupListPhuChangeScript.ShowYourSelf(IdPhu, Level, (data) => {
            int phu_type = (int)data;
            typePhuReiver = phu_type;
            initReceiver();
            Debug.Log("GEM RECEIVE: " + typePhuReiver);
        });
    }

    public void selectSender()
    {
        if (blockView)
            return;

        // Clearing isReceiver here, and hiding the target slot in initSender, force a new target
        // to be picked after any new source before Doingoc will send.
        isReceiver = false;
        List<int> lstType = new List<int>();
        PopupListGem.ShowYourSelf(12, lstType, (data) => {
            idPhuSelected = (int)data;
            initSender();
        });
    }

    /// <summary>
    /// The target is the picked type at the sender's level (this.Level).
    /// </summary>
    public void initReceiver()
    {
        isReceiver = true;
        Util.showGo(gemobj2);
        Util.hideGo(empty2);
        CoPhuModel mGEM = GGDataBase.getInstanse().getCophu(typePhuReiver);
        Debug.Log("GEM RESKY:" + mGEM.resKey + "|" + mGEM.level);
        iconPhu2.sprite = Util.createSpriteCophu(mGEM.resKey, this.Level);
        // The point_type values are shifted down by one to index the icon set. Entries [0] and [1]
        // are both read, so the template must carry at least two.
        iconStar3.sprite = Util.getSpriteIconByType(mGEM.point_type[0] - 1);
        iconStar4.sprite = Util.getSpriteIconByType(mGEM.point_type[1] - 1);

        // The target's stats are not known before the exchange, so placeholders are shown instead.
        chiso3.text = "???";
        chiso4.text = "???";
        txt_level1.text = "" + this.Level;
        name1.text = mGEM.name;

	}

    public void initSender()
    {
        isSender = true;
        Util.hideGo(empty1);
        Util.showGo(gemobj1);

        Util.hideGo(gemobj2);
        Util.showGo(empty2);
        CoPhuModel mGEM = UserModel.getInstance().getCophu(idPhuSelected);
        Debug.Log("GEM RESKY:" + mGEM.resKey);
        iconPhu1.sprite = Util.createSpriteCophu(mGEM.resKey, mGEM.level);
        iconStar1.sprite = Util.getSpriteIconByType(mGEM.point_type[0] - 1);
        iconStar2.sprite = Util.getSpriteIconByType(mGEM.point_type[1] - 1);
        chiso1.text = mGEM.point[0] + "";
        chiso2.text = mGEM.point[1] + "";
        txt_level.text = "" + mGEM.level;
        name.text = mGEM.name;
        // Level and IdPhu are kept because selectReceiver and initReceiver read them later; for
        // example, a level 2 source makes the target show level 2.
        this.Level = mGEM.level;
        this.IdPhu = mGEM.resKey;

    }

    /// <summary>
    /// Both slots must be filled before anything is sent. The confirm dialog's accept callback is
    /// the only path here to sendData.
    /// </summary>
    public void Doingoc()
    {
        if (blockView)
            return;
        if (isSender)
        {
            if (isReceiver) {
                PopupConfirm.showYourSelf("Đổi phù  sẽ mất thẻ đổi phù  và thay đổi thuộc tính phù . Bạn có chắc chắn không?", "Đồng ý", "Hủy", (data) => {
                    sendData();
                });
            } else {
                Toast.show("Bạn phải chọn loại phù muốn đổi!", 1.5f);
            }
        }
        else
        {
            Toast.show("Bạn phải chọn phù !", 1.5f);
        }
    }
    public void sendData()
    {
        // send data
        if (itmChuyenHon.count > 0)
        {
            Debug.Log("GEMSS: " + typePhuReiver);
            GGHttpRequest.getInstance().doiNgoc(this.idPhuSelected, this.typePhuReiver);
        }
        else
        {
            Toast.show("Bạn đã hết vật phẩm để đổi thuộc tính phù !", 1.5f);
        }
    }
    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.THE_DOINGOC_RESULT)
        {
            pbdson.CommonVector pbCom = GGHttpRequest.parse<pbdson.CommonVector>(data);
            //decode data
            int countDoingoc = (int)pbCom.aLong[0];

            itmChuyenHon.count = countDoingoc;
            isReceiver = false;
            isSender = false;
            Util.showGo(empty1);
            Util.hideGo(gemobj1);
            Util.showGo(empty2);
            Util.hideGo(gemobj2);
            setQtyItem(itmChuyenHon.count);
            // Marking the cached list stale and then requesting it again makes the inventory
            // reflect the changed item.
            UserModel.getInstance().getAllCophu = false;
            GGHttpRequest.getInstance().getCophuList();
            blockView = false;
            this.IdPhu = 0;
            this.typePhuReiver = 0;
            this.Level = 0;
            this.idPhuSelected = 0;
            Toast.show("Đổi phù thành công, Vào hòm đồ để xem phù !", 1.5f);
        }
    }

    #region ---------------------Helper ------------------------
    public void initData()
    {
        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_doingoc");
        // Looks up use-item 94 in the user's cached items. Its count, name and description fill
        // the header labels.
        itmChuyenHon = UserModel.getInstance().getItemUse(94);
        setQtyItem(itmChuyenHon.count);
        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
    }
    /// <summary>
    /// Instantiates the prefab under the popup canvas and calls initData straight away, so
    /// itmChuyenHon is set before any button can reach sendData.
    /// </summary>
    public static void showYourself()
    {
        UnityEngine.Object objPopup = Util.createPrefab("Prefabs/ItemUseScene/PopupDoiCophu");
        GameObject mPopup = (GameObject)GameObject.Instantiate(objPopup);
        mPopup.transform.SetParent(Util.CanvasPopupPanel);
        PopupDoiPhuScript myScript = mPopup.GetComponent<PopupDoiPhuScript>();
        myScript.initData();
    }
    public void setQtyItem(int qty)
    {
        this.labelQtyItem.text = "" + qty;
    }
    #endregion
}
