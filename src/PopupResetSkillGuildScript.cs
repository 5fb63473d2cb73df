/*
 * A popup that spends a consumable item to reset alliance skills and shows the rewards the server
 * lists for it. showYourself builds the popup from its prefab and calls initData. initData loads
 * the item into itmChuyenHon and asks the server for status. Replies arrive in ProcessKEvent: the
 * status reply fills the reward slots under m_TfBonus, and the result reply stores the new item
 * count and hands the remaining values to PopupGif. initData must run before sendData, because
 * sendData reads itmChuyenHon.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;

public class PopupResetSkillGuildScript : GameStateListener
{
    public Image itemHK;
    public Image boderHK;
    public Text sendername;
    public Text labelQtyItem;
    bool blockView = false;
    bool isSender = false;
    public Text labelDesc;
    public Text labelItemName;
    public Image imgItem;
    public Text label_Hon;
    public Image imgHon;
    public static int isNew = 0;
    public int idItemChon = 0;
    [SerializeField]
    private Transform m_TfBonus;
    private ItemUseModel itmChuyenHon;
    public PopupResetSkillGuildScript()
    {
    }
    /// <summary>
    /// Looks the item up by id in UserModel.User and sets the sender label, icon and border from
    /// its name, resKey and quality.
    /// </summary>
    public void initSender(int id)
    {
        ItemModel item = UserModel.User.getItem(id);
        sendername.text = item.name;
        itemHK.sprite = Util.getSpriteItem(item.resKey);
        boderHK.sprite = Util.getItemBorder(item.quality);
    }
    public void closePopup()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public void resetSkillGuild()
    {
        // Only the accept callback is given, so sendData runs only when the player confirms; the
        // other callbacks are null.
        PopupConfirm.showYourSelf("Thu hồi kĩ năng liên minh sẽ làm bạn mất thẻ thu hồi kĩ năng. Bạn có chắc chắn không?", "Đồng ý", "Hủy", (object data) =>
        {
            this.sendData();
        }, null, null, null);
    }
    public void sendData()
    {
        // The count is checked on the client before any request is sent. A count of 0 or less only
        // shows a toast, and the server's reply arrives later in ProcessKEvent as
        // RESET_SKILL_GUILD_RESULT.
        if (itmChuyenHon.count > 0)
        {
            GGHttpRequest.getInstance().getResetSkillGuildResult();
        } else
        {
            Toast.show("Bạn đã hết vật phẩm để thu hồi kĩ năng liên minh!", 1.5f);
        }
    }

    /// <summary>
    /// Fills the reward area by reusing children of m_TfBonus as a pool. Every child is hidden
    /// first, then each reward takes the first inactive child, and a new ItemReward prefab is
    /// created only when none is left. For example, with 3 children and 5 rewards, 3 are reused and
    /// 2 are created; a later call with 2 rewards shows 2 and leaves 3 hidden.
    /// </summary>
    public void initPhanthuong(List<RewardModel> m_LstRewardModel)
    {
        foreach (Transform F in m_TfBonus)
        {
            Util.hideGo(F.gameObject);
        }
        foreach (RewardModel rw in m_LstRewardModel)
        {
            GameObject goList = null;
            // Each slot is shown before the next reward is placed, so this search never returns
            // the same slot twice.
            foreach (Transform F in m_TfBonus)
            {
                if (!F.gameObject.activeSelf)
                {
                    goList = F.gameObject;
                    break;
                }
            }
            if (goList == null)
            {
                goList = Util.createPrefabWithParent("Prefabs/Common/ItemReward", this.m_TfBonus);
            }
            Util.showGo(goList);
            ItemRewardController quest = goList.GetComponent<ItemRewardController>();
            quest.InitData(rw, false);
        }
        ;
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.HERO_NEW_TRANSMIT_POWER_STATUS)
        {
            CommonVector sldw = GGHttpRequest.parse<CommonVector>(data);
        }
        else if (actionId == XConstant.ITEM_LIST)
        {
        }
        else if (actionId == XConstant.RESET_SKILL_GUILD_STATUS)
        {
            CommonVector cmv2 = GGHttpRequest.parse<CommonVector>(data);
            // The whole aLong list of the status reply is parsed as rewards.
            List<RewardModel> m_LstRewardModel = RewardModel.parseListReward(cmv2.aLong, true);
            initPhanthuong(m_LstRewardModel);
            blockView = false;
        }
        else if (actionId == XConstant.RESET_SKILL_GUILD_RESULT)
        {
            CommonVector cmv = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().getAllItemUse = false;
            // The first element is the new item count. It must be read before RemoveAt(0) below,
            // which leaves only the values passed to PopupGif. For example, aLong [4, a, b] sets
            // the count to 4 and PopupGif gets [a, b].
            int qtyItem = (int)cmv.aLong[0];
            itmChuyenHon.count = qtyItem;
            setQtyItem(itmChuyenHon.count);
            blockView = false;
            cmv.aLong.RemoveAt(0);
            PopupGif.ShowYourself(cmv, false);
            Toast.show("Thu hồi kĩ năng liên minh thành công!", 1.5f);
            // The reward preview is cleared after a successful reset; it is not requested again
            // here.
            foreach (Transform F in m_TfBonus)
            {
                Util.hideGo(F.gameObject);
            }
        }
    }

    /// <summary>
    /// Clears the blockView flag; startAnimAction sets it.
    /// </summary>
    public void startAnimDefau()
    {
        if (blockView)
        {
            blockView = false;
        }
    }
    public void startAnimAction()
    {
        if (!blockView)
        {
            blockView = true;
        }
    }
    /// <summary>
    /// Only shows a toast.
    /// </summary>
    public void startAnimDone()
    {
        Toast.show("Thu hồi hồn tướng thành công!", 1.5f);
    }
    public void setQtyItem(int qty)
    {
        // Concatenating with String.Empty turns the int into label text.
        labelQtyItem.text = String.Empty + qty;
    }
    void Start()
    {
        
}
    /// <summary>
    /// itmChuyenHon has to be assigned before setQtyItem reads its count. The status request comes
    /// last so that its reply can fill the reward slots.
    /// </summary>
    public void initData()
    {
        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_theresetskill");
        itmChuyenHon = UserModel.getInstance().getItemUse(116);
        setQtyItem(itmChuyenHon.count);
        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
        GGHttpRequest.getInstance().getResetSkillGuildStatus();

    }
    void Update()
    {

    }
    /// <summary>
    /// Instantiates the popup prefab, parents it to the popup canvas panel and runs initData on its
    /// script.
    /// </summary>
    public static void showYourself()
    {
        UnityEngine.Object gotoLoad = Util.createPrefab("Prefabs/ItemUseScene/PopupResetSkillGuild");

        Transform parent = Util.CanvasPopupPanel;

        GameObject bug = GameObject.Instantiate(gotoLoad) as GameObject;
        bug.transform.SetParent(parent);
        PopupResetSkillGuildScript script = bug.GetComponent<PopupResetSkillGuildScript>();
        script.initData();
    }
}
