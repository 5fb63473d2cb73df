/*
 * Shows a popup for upgrading one amulet with a material item, and shows the server's result.
 * ShowYourself and showYourSelf1 create it and either load a chosen amulet through setCophu or
 * fill only the material row through setMaterial. When cached bag or amulet data is missing, a
 * request is sent, and ProcessKEvent finishes the job once ITEM_TUIDO or COPHU_LIST arrives.
 * upgrade sends the amulet id and the checkbox flag. The COPHU_NANGCAP reply updates the
 * percentages, the material count, the gold and any open item-use scene.
 */
using UnityEngine;
using UnityEngine.UI;
using pbdson;
using PbMethod;
using System.Collections.Generic;

public class PopupUpgradeCophu : GameStateListener
{
    /// <summary>
    /// -1 means no amulet is chosen. upgrade then shows a toast instead of sending, and onClose
    /// passes -1 to the callback.
    /// </summary>
    int id = -1;
    GameObject effectUpgrade;
    public Text lMaterialLoss, lMaterialQty, lAmuletName, lAmuletDesc, lAmuletLevel, lCheckbox;
    public Image _2dsMaterial, _2dsAmulet, sAmuletBorder;
    public Text[] lType;
    public Image[] sAmuletType;

    public GameObject amuletObj;
    public GameObject plusObj;
    private CoPhuModel cpm;

    public Toggle checkBox;

    /// <summary>
    /// 1 when the support checkbox is on, 0 otherwise; it is sent with every upgrade request.
    /// </summary>
    int isCheckbox = 0;

    /// <summary>
    /// Set only by showYourSelf1. ShowYourself leaves it null, so closing calls nothing.
    /// </summary>
    private OnPublicDataCallback onCloseCB = null;


    void Start()
    {
        this.GetComponent<TweenPopup>().onShow(null, null);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void ShowYourself(int idCophu = -1)
    {
        GameObject prefab_obj = Util.createPrefab("Prefabs/InventoryScene/PopupUpgradeCophu");
        GameObject obj = (GameObject)GameObject.Instantiate(prefab_obj);
        obj.transform.SetParent(Util.CanvasPopupPanel);
        if (idCophu != -1)
            obj.GetComponent<PopupUpgradeCophu>().setCophu(idCophu);
        else
            obj.GetComponent<PopupUpgradeCophu>().setMaterial();
    }



    /// <summary>
    /// Unlike ShowYourself, this version parents the object during creation and stores a close
    /// callback, which receives the chosen amulet id.
    /// </summary>
    public static void showYourSelf1(int idCophu = -1, OnPublicDataCallback onCloseCallback = null)
    {
        GameObject go = Util.createPrefabWithParent("Prefabs/InventoryScene/PopupUpgradeCophu", Util.CanvasPopupPanel);
        PopupUpgradeCophu script = go.GetComponent<PopupUpgradeCophu>();
        if (idCophu != -1)
            script.setCophu(idCophu);
        else
            script.setMaterial();
        // The callback is stored after setCophu or setMaterial. It is read only when the popup
        // closes.
        script.onCloseCB = onCloseCallback;
    }

    public void setCophu(int _id)
    {
        Util.hideGo(plusObj);
        Util.showGo(amuletObj);
        // The amulet comes from the cached user model by id; each of its two point types and
        // percentages fills one of the two type rows.
        cpm = UserModel.getInstance().getCophu(_id);
        _2dsAmulet.sprite = Util.createSpriteCophu(cpm.resKey, cpm.level);
        // The border index is one above the amulet level, and each type icon index is one below
        // its point type.
        sAmuletBorder.sprite = Util.getItemBorder(cpm.level + 1);
        sAmuletType[0].sprite = Util.getSpriteIconByType(cpm.point_type[0] - 1);
        sAmuletType[1].sprite = Util.getSpriteIconByType(cpm.point_type[1] - 1);
        lAmuletName.text = cpm.name;
        lAmuletDesc.text = cpm.desc;
        lAmuletLevel.text = "" + cpm.level;
        lType[0].text = cpm.point[0] + "%";
        lType[1].text = cpm.point[1] + "%";
        setMaterial();

        // The id is stored last. Until then, upgrade still treats the popup as having no amulet.
        id = _id;
    }

    public void setMaterial()
    {
        // Item 42 is the upgrade material. Its quantity, the checkbox label and the cost all come
        // from here.
        _2dsMaterial.sprite = Util.createSpriteItemUse(42);
        // When the bag is not cached, the quantity label stays unset until the ITEM_TUIDO reply
        // fills it.
        if (!UserModel.getInstance().getAllItemUse)
            GGHttpRequest.Http.getTuiDo();
        else
            lMaterialQty.text = "" + UserModel.getInstance().getItemUse(42).count;
        // cophu_config.aLong[0] is shown beside the checkbox and aLong[1] as the cost.
        lCheckbox.text = "" + UserModel.getInstance().cophu_config.aLong[0];

        lMaterialLoss.text = "Tiêu tốn: " + UserModel.getInstance().cophu_config.aLong[1];
    }

    public void selectCophu()
    {
        // Choosing an amulet is turned off in the equip scene. Elsewhere the list is shown at once
        // if cached, or after the COPHU_LIST reply.
        if (!isSameScene("EquipScene"))
        {
            if (!UserModel.getInstance().getAllCophu)
                GGHttpRequest.Http.getCophuList();
            else
                showPopupListCophu();
        }
    }

    public void showPopupListCophu()
    {
        // The current hero is cleared before the list opens.
        UserModel.getInstance().currentHeroId = -1;
        PopupListGem.ShowYourself(12, false);
    }

    public void valueCheckbox()
    {
        if (checkBox.isOn)
            isCheckbox = 1;
        else
            isCheckbox = 0;
        Debug.Log("isCheckbox: " + isCheckbox);
    }

    public void upgrade()
    {
        // The server reply comes back as COPHU_NANGCAP.
        if (id != -1)
        {
            GGHttpRequest.getInstance().CophuNangcap(id, isCheckbox);
        }
        else
            Toast.show("Bạn phải chọn Cổ phù để nâng cấp!", 1.5f);
    }

    public void onClose()
    {

        // The callback and Destroy run only after the hide tween finishes.
        this.GetComponent<TweenPopup>().onHide((a) =>
        {
            if (onCloseCB != null)
            {
                onCloseCB(id);
            }

            Destroy(gameObject);
        }, null);
    }

    public void help()
    {

        PopupHelp.showYourself("CỔ PHÙ", "-Soái Phù: tăng công và thủ.\n\n-Hộ Vệ Phù: tăng thủ và máu.\n\n-Nộ Huyết Phù: tăng máu và công.\n\n-% tăng chỉ số khi luyện phù là ngẫu nhiên, nguyên liệu càng cao cấp thì chỉ số càng lớn.\n\n-Phù cấp thấp có thể phân rã ra 1 nguyên liệu cấp cao hơn.\n\n-Tử kim thạch được tạo ra khi phân rã phù cao cấp và có thể dùng để cường hóa phù tăng % chỉ số. Ép thất bại có thể giảm % chỉ số. Dùng hỗ trợ sẽ tránh không bị giảm cấp khi thất bại.");
    }

    private void ShowEffectUpgrade()
    {
        // The effect is built once, under the amulet border at double scale; later successes only
        // show it again.
        if (effectUpgrade == null)
        {
            GameObject prefab_obj = Util.createPrefab("Prefabs/Effects/Upstock");
            GameObject obj = (GameObject)GameObject.Instantiate(prefab_obj);
            if (obj)
            {
                obj.transform.SetParent(sAmuletBorder.transform);
                obj.transform.localPosition = Vector2.zero;
                obj.transform.localScale = new Vector3(2.0f, 2.0f, 1);
                effectUpgrade = obj;
            }
        }
        else
        {
            Util.showGo(effectUpgrade);
        }
    }



    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.ITEM_TUIDO)
        {
            lMaterialQty.text = "" + UserModel.getInstance().getItemUse(42).count;
        }
        else if (actionId == XConstant.COPHU_LIST)
        {
            showPopupListCophu();
        }
        else if (actionId == XConstant.COPHU_NANGCAP)
        {
            // The reply holds aLong[0] = status (1 means success), [1] and [2] = the new
            // percentages, [3] = gold and [4] = remaining material.
            pbdson.CommonVector resp = GGHttpRequest.parse<pbdson.CommonVector>(data);
            int status = (int)resp.aLong[0];
            // The percentages are applied on both success and failure, because a failed upgrade
            // can still change them.
            cpm.setPoint(new List<int> { (int)resp.aLong[1], (int)resp.aLong[2] });
            int goldUser = (int)resp.aLong[3];
            int amuletUser = (int)resp.aLong[4];
            if (status == 1)
            {
                Toast.show("Nâng cấp thành công!", 1.5f);
                ShowEffectUpgrade();
            }
            else
            {
                Toast.show("Nâng cấp thất bại!", 1.5f);
            }
            lType[0].text = cpm.point[0] + "%";
            lType[1].text = cpm.point[1] + "%";
            // The cached material count and gold are set from the reply, so other screens read the
            // new values without a new request.
            UserModel.getInstance().getItemUse(42).count = amuletUser;
            lMaterialQty.text = "" + amuletUser;
            UserModel.getInstance().baseInfo.gold = goldUser;

            // An open item-use scene, if any, is refilled so it shows the new counts.
            ItemUseScene _itemUseScene = FindObjectOfType<ItemUseScene>();
            if (_itemUseScene != null)
            {
                _itemUseScene.fillData(true);
            }

        }
        else if (actionId == XConstant.HERO_FULL_INFO)
        {
            pbdson.UserData resp = GGHttpRequest.parse<pbdson.UserData>(data);
            // Each hero in the full-info reply is parsed through HeroModel.parse with true as its
            // second argument.
            for (int i = 0; i < resp.aHero.Count; i++)
            {
                pbdson.PbHero response = resp.aHero[i];
                HeroModel.parse(response, true);
            }
        }
    }
}
