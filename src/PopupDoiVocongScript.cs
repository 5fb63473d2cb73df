/*
 * Runs a popup that exchanges an owned skill for another skill of the same type, keeping the
 * source's level and spending one exchange item. showYourself creates the popup and calls initData
 * to load the item. selectSender leads to initSender, which stores the source's id, resKey and
 * level. selectReceiver passes that resKey and level to the skill list, whose pick leads to
 * initReceiver to preview the target. DoiVocong confirms and calls sendData. ProcessKEvent takes
 * the server result, clears both slots and the stored ids, and marks the cached skill list stale.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pbdson;
using weldarel;
using UnityEngine.UI;

public class PopupDoiVocongScript : GameStateListener
{
    public GameObject empty1;
    public GameObject empty2;
    public GameObject gemobj1;
    public GameObject gemobj2;

    bool blockView = false;

    bool isSender = false;
    bool isReceiver = false;

    /// <summary>
    /// Exchange-item entry. Its count decides whether sendData posts the request, and the server
    /// result updates it.
    /// </summary>
    ItemUseModel itmChuyenHon;

    public Text labelDesc, labelItemName;
    public Image imgItem;
    public Text labelQtyItem;
    int IdGem;
    int Level;
    /// <summary>
    /// Skill id picked in the list popup. It is 0 until chosen and is reset to 0 after a successful
    /// exchange.
    /// </summary>
    int typeGemReiver = 0;
    int idGemSelected = 0;
    public Image iconNgoc, iconStart;
    public Image bgr;
    public Text txt_level, name, chiso;
    public Image iconNgoc1, iconStart1;
    public Image bgr1;
    public Text txt_level1, name1, chiso1;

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
        // While blockView is set, every action returns without effect.
        if (blockView)
            return;
        if (!isSender)
        {
            Toast.show("Cần chọn võ công nguyên liệu!", 1.5f);
            return;
        }
        Debug.Log("ID GEM: " + IdGem);

		// The list popup leaves out the source skill by resKey, shows only skills of the same
		// type, and renders them at the source's level.
		PopupListVoCongChangeScript.ShowYourSelf(IdGem, Level, (data) => {
			int gem_type = (int)data;
			typeGemReiver = gem_type;
			initReceiver();
			Debug.Log("GEM RECEIVE: " + typeGemReiver);
		});
    }

    public void selectSender()
    {
        if (blockView)
            return;

        // Choosing a new source invalidates the earlier target: isReceiver is cleared here and
        // initSender hides the target slot.
        isReceiver = false;
        List<int> lstType = new List<int>();
        PopupListGem.ShowYourSelf(8, lstType, (data) => {
            idGemSelected = (int)data;
            initSender();
        });
    }

    public void initReceiver()
    {
        isReceiver = true;
        Util.showGo(gemobj2);
        Util.hideGo(empty2);
        KungFuModel mGEM = GGDataBase.getInstanse().getKungFu(typeGemReiver);
        Debug.Log("GEM RESKY:" + mGEM.point + "|" + mGEM.rate*this.Level);
        iconNgoc1.sprite = Util.createSpriteKungfu(mGEM.resKey);
        iconStart1.sprite = Util.getSpriteIconByType(mGEM.point_type);
		bgr1.sprite = Util.getItemBorder(mGEM.type);
        // The target's percentage is estimated at the source's level as point plus rate times
        // (level minus 1). For example, point 10, rate 2 and level 3 give 10 + 2*2 = 14%.
        chiso1.text = (mGEM.point + mGEM.rate*(this.Level-1)) + "%";
        txt_level1.text = this.Level + "";
        name1.text = mGEM.name;
    }

    public void initSender()
    {
        isSender = true;
        Util.hideGo(empty1);
        Util.showGo(gemobj1);

        Util.hideGo(gemobj2);
        Util.showGo(empty2);
        KungFuModel mGEM = UserModel.getInstance().getKungFu(idGemSelected);
        Debug.Log("GEM RESKY:" + mGEM.resKey);
        iconNgoc.sprite = Util.createSpriteKungfu(mGEM.resKey);
        iconStart.sprite = Util.getSpriteIconByType(mGEM.point_type);
		bgr.sprite = Util.getItemBorder(mGEM.type);
        //show points

        chiso.text = mGEM.getCurrentPoint() + "%";
        txt_level.text = "" + mGEM.level;
        name.text = mGEM.name;
        // Level and IdGem are kept for selectReceiver and initReceiver and stay 0 until a source
        // is chosen.
        this.Level = mGEM.level;

        this.IdGem = mGEM.resKey;

    }

    /// <summary>
    /// Sends only when both a source and a target are chosen, and only through the confirm dialog's
    /// accept callback.
    /// </summary>
    public void DoiVocong()
    {
        if (blockView)
            return;
        if (isSender)
        {
            if (isReceiver)
            {
                PopupConfirm.showYourSelf("Đổi võ công sẽ mất thẻ đổi võ công và thay đổi võ công cũ. Bạn có chắc chắn không?", "Đồng ý", "Hủy", (data) =>
                {
                    sendData();
                });
            }
            else
            {
                Toast.show("Bạn phải chọn loại võ công muốn đổi!", 1.5f);
            }
        }
        else
        {
            Toast.show("Bạn phải chọn võ công!", 1.5f);
        }
    }
    public void sendData()
    {
        // send data
        if (itmChuyenHon.count > 0)
        {
            Debug.Log("GEMSS: " + typeGemReiver);
            // The request is posted with the owned skill's id and the chosen skill's id. The reply
            // arrives as THE_DOIVOCONG_RESULT.
            GGHttpRequest.getInstance().doiVoCong(this.idGemSelected, this.typeGemReiver);
        }
        else
        {
            Toast.show("Bạn đã hết vật phẩm để đổi võ công!", 1.5f);
        }
    }
    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.THE_DOIVOCONG_RESULT)
        {
            pbdson.CommonVector pbCom = GGHttpRequest.parse<pbdson.CommonVector>(data);
            //decode data
            int countDoiVoCong = (int)pbCom.aLong[0];

            itmChuyenHon.count = countDoiVoCong;
            isReceiver = false;
            isSender = false;
            Util.showGo(empty1);
            Util.hideGo(gemobj1);
            Util.showGo(empty2);
            Util.hideGo(gemobj2);
            setQtyItem(itmChuyenHon.count);
            // Clears the shared selection id in UserModel and marks the cached skill list stale,
            // so it is loaded again the next time it is needed.
            UserModel.getInstance().currentPhanraId = 0;
            UserModel.getInstance().getAllKungfu = false;
            blockView = false;
            this.IdGem = 0;
            this.typeGemReiver = 0;
            this.Level = 0;
            this.idGemSelected = 0;
            Toast.show("Đổi võ công thành công, Vào hòm đồ để xem võ công!", 1.5f);
        }
    }

    #region ---------------------Helper ------------------------
    public void initData()
    {
        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_vocong");
        // Reads use-item 115 from the user's cached items for the count, name and description
        // labels.
        itmChuyenHon = UserModel.getInstance().getItemUse(115);
        setQtyItem(itmChuyenHon.count);
        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
    }
    /// <summary>
    /// Instantiates the prefab under the popup canvas and immediately calls initData, which
    /// sendData depends on.
    /// </summary>
    public static void showYourself()
    {
        UnityEngine.Object objPopup = Util.createPrefab("Prefabs/ItemUseScene/PopupDoiVoCong");
        GameObject mPopup = (GameObject)GameObject.Instantiate(objPopup);
        mPopup.transform.SetParent(Util.CanvasPopupPanel);
        PopupDoiVocongScript myScript = mPopup.GetComponent<PopupDoiVocongScript>();
        myScript.initData();
    }
    public void setQtyItem(int qty)
    {
        this.labelQtyItem.text = "" + qty;
    }
    #endregion
}
