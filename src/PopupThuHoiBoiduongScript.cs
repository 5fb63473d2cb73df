/*
 * A popup where the player picks a hero, previews the rewards the server reports for that hero,
 * and spends a consumable item to have the server reset the hero's training. The chosen hero's id
 * is kept in the shared UserModel.currentThuHoiBoiduongId, and initData resets it to 0. Choosing a
 * hero, through selectSender or the HERO_LIST reply, calls initSender. initSender shows the hero
 * and requests status; the RECOVERY_BOIDUONG_STATUS reply fills the reward slots under m_TfBonus.
 * Confirming through phanRa calls sendData. The RECOVERY_BOIDUONG_RESULT reply updates the item
 * count, marks the hero for refresh, clears the selection, passes the remaining values to PopupGif
 * and hides the reward preview. blockView makes the user actions return early while the hero list
 * is loading.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;

public class PopupThuHoiBoiduongScript : GameStateListener
{
    public GameObject empty1;
    public GameObject empty2;
    public GameObject herobj1;
    public GameObject herobj2;
    public GameObject senderObj;
    public GameObject receiverObj;
    public Text sendername;
    public Text labelQtyItem;
    public Image[] listStar;

    bool blockView = false;
    bool isSender = false;
    bool isReceiver = false;
    public Text labelDesc;
    public Text labelItemName;
    public Image imgItem;
    public Text label_Hon;
    public Image imgHon;
    public Image bgr_Hon;
    public static int isNew = 0;
    [SerializeField]
    private Transform m_TfBonus;
    private ItemUseModel itmChuyenHon;
    public PopupThuHoiBoiduongScript()
    {
    }
    /// <summary>
    /// Uses the list already loaded when there is one. Otherwise it locks the view and requests the
    /// hero list, and the picker opens later from the HERO_LIST branch.
    /// </summary>
    public void selectSender()
    {
        if (blockView)
            return;
        isSender = true;
        isReceiver = false;
        if (!UserModel.getInstance().getAllHero)
        {
            blockView = true;
            GGHttpRequest.getInstance().getHeroList();
        }
        else
        {
            List<int> listIgnoredHeroIds = new List<int>();
            // The ignore list comes from getListIgnoreHero, plus the id already chosen, and is
            // passed to the picker.
            listIgnoredHeroIds.AddRange(PopupListHeroScript.getListIgnoreHero(UserModel.getInstance()));
            listIgnoredHeroIds.Add(UserModel.getInstance().currentThuHoiBoiduongId);

            PopupListHeroScript.showYourSelf(listIgnoredHeroIds, (object data) =>
            {
                HeroModel h = (HeroModel)data;
                UserModel.getInstance().currentThuHoiBoiduongId = h.id;
                this.initSender();
            });
        }

    }
    /// <summary>
    /// Shows the hero view and lights the first heroModel.star star images, which must not be more
    /// than listStar.Length. It then asks the server for status on this hero, so each new pick
    /// refreshes the reward preview.
    /// </summary>
    public void initSender()
    {
        Util.hideGo(empty1);
        Util.showGo(herobj1);
        senderObj.GetComponent<chuyenhon>().init(UserModel.getInstance().currentThuHoiBoiduongId);
        HeroModel heroModel = UserModel.getInstance().getHero(UserModel.getInstance().currentThuHoiBoiduongId);
        for (int i = 0; i < listStar.Length; i++)
        {
            listStar[i].sprite = Util.createSprite("Images/ChuyenhonScene/star_off");
        }
        for (int j = 0; j < heroModel.star; j++)
        {
            listStar[j].sprite = Util.createSprite("Images/ChuyenhonScene/star_on");
        }
        sendername.text = heroModel.name;
        GGHttpRequest.getInstance().statusThuhoiBoiduongdan(UserModel.getInstance().currentThuHoiBoiduongId);
    }
    
    public void closePopup()
    {
        UnityEngine.Object.Destroy(this.gameObject);
    }
    /// <summary>
    /// Blocked while a request is pending; with no hero chosen (id 0) it only shows a toast,
    /// otherwise it confirms before sendData.
    /// </summary>
    public void phanRa()
    {
        if (blockView)
            return;
        if (UserModel.getInstance().currentThuHoiBoiduongId != 0)
        {
            PopupConfirm.showYourSelf("Thu hồi bồi dưỡng đan sẽ làm bạn reset lại điểm bồi dưỡng tướng. Bạn có chắc chắn không?", "Đồng ý", "Hủy", (object data) =>
            {
                this.sendData();
            }, null, null, null);
        }
        else
        {
            Toast.show("Bạn phải chọn tướng", 1.5f);
        }
    }
    /// <summary>
    /// Sends the reset for the chosen hero only when the item count is above 0.
    /// </summary>
    public void sendData()
    {
        if (itmChuyenHon.count > 0)
        {
            GGHttpRequest.getInstance().thuhoiBoiduongdan(UserModel.getInstance().currentThuHoiBoiduongId);
        }
        else
        {
            Toast.show("Bạn đã hết vật phẩm để thu hồi bồi dưỡng đan!", 1.5f);
        }
    }

    /// <summary>
    /// Changes scene to ItemUseScene unless the view is locked.
    /// </summary>
    public void onClose()
    {
        if (blockView)
        {
            return;
        }
        LoadScene("ItemUseScene", false);
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.HERO_NEW_TRANSMIT_POWER_STATUS)
        {
            CommonVector sldw = GGHttpRequest.parse<CommonVector>(data);
        }
        else if (actionId == XConstant.HERO_LIST)
        {
            // Only a list requested by selectSender opens the picker; both flags are cleared
            // first.
            if (isSender)
            {
                isSender = false;
                blockView = false;
                
                List<int> listIgnoredHeroIds = new List<int>();
                listIgnoredHeroIds.AddRange(PopupListHeroScript.getListIgnoreHero(UserModel.getInstance()));
                listIgnoredHeroIds.Add(UserModel.getInstance().currentThuHoiBoiduongId);

                PopupListHeroScript.showYourSelf(listIgnoredHeroIds, (object data1) =>
                {
                    HeroModel h = (HeroModel)data1;
                    UserModel.getInstance().currentThuHoiBoiduongId = h.id;
                    this.initSender();
                });
            }
        }
        else if (actionId == XConstant.RECOVERY_BOIDUONG_STATUS)
        {
            // Every value in the reply is logged, then the whole list is parsed as rewards and
            // shown. The view is unlocked afterwards.
            CommonVector cmv2 = GGHttpRequest.parse<CommonVector>(data);
            Debug.Log("AAA " + cmv2.aLong.Count);
            for (int i = 0; i < cmv2.aLong.Count; i++)
            {
                Debug.Log("AAA " + i + "|" + cmv2.aLong[i]);
            }
            List<RewardModel> m_LstRewardModel = RewardModel.parseListReward(cmv2.aLong, true);
            initPhanthuong(m_LstRewardModel);
            blockView = false;
        }
        else if (actionId == XConstant.RECOVERY_BOIDUONG_RESULT)
        {
            CommonVector cmv = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().getAllItemUse = false;
            // The first value is the new item count.
            int qtyItem = (int)cmv.aLong[0];
            itmChuyenHon.count = qtyItem;
            Util.showGo(empty1);
            Util.hideGo(herobj1);
            // The hero is read while currentThuHoiBoiduongId still holds its id; resetting the id
            // first would make this look up id 0. needUpdate is set on that hero model.
            HeroModel hero = UserModel.getInstance().getHero(UserModel.getInstance().currentThuHoiBoiduongId);
            hero.needUpdate = true;
            setQtyItem(itmChuyenHon.count);
            UserModel.getInstance().currentThuHoiBoiduongId = 0;
            blockView = false;
            // After the count is removed, only the remaining values are passed to PopupGif. For
            // example, [2, a, b] sets the count to 2 and shows [a, b].
            cmv.aLong.RemoveAt(0);
            PopupGif.ShowYourself(cmv, false);
            Toast.show("Thu hồi bồi dưỡng đan thành công, bạn hãy vào danh sách tướng để cộng lại điểm!", 1.5f);
            // With the hero deselected, the reward preview is hidden until a new hero is picked.
            foreach (Transform F in m_TfBonus)
            {
                Util.hideGo(F.gameObject);
            }
        }
    }


    /// <summary>
    /// Reuses children of m_TfBonus as a pool. It hides them all, gives each reward the first
    /// inactive child and creates an ItemReward prefab only when none is free. With 2 children and
    /// 4 rewards, 2 are reused and 2 are created, and all 4 stay for later calls.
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
            // A slot is shown before the next reward searches, so no slot is picked twice.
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

    /// <summary>
    /// Returns both views to Def and unlocks the view.
    /// </summary>
    public void startAnimDefau()
    {
        Animator ani = senderObj.GetComponent<Animator>();
        ani.Play("Def");
        Animator anir = receiverObj.GetComponent<Animator>();
        anir.Play("Def");
        if (blockView)
        {
            blockView = false;
        }
    }
    /// <summary>
    /// Plays Action on the sender view and locks the view.
    /// </summary>
    public void startAnimAction()
    {
        Animator ani = senderObj.GetComponent<Animator>();
        ani.Play("Action");
        if (!blockView)
        {
            blockView = true;
        }
    }
    /// <summary>
    /// Plays Done on the receiver view and shows the empty placeholder again.
    /// </summary>
    public void startAnimDone()
    {
        Animator ani = receiverObj.GetComponent<Animator>();
        ani.Play("Done");
        Util.hideGo(herobj1);
        Util.showGo(empty1);
        Toast.show("Thu hồi bồi dưỡng đan thành công!", 1.5f);
    }
    public void setQtyItem(int qty)
    {
        labelQtyItem.text = String.Empty + qty;
    }
    void Start()
    {
        
}
    /// <summary>
    /// Both shared ids in UserModel are reset to 0 so that no earlier selection carries over. The
    /// item must be loaded before its count and texts are read.
    /// </summary>
    public void initData()
    {
        UserModel.getInstance().currentThuHoiBoiduongId = 0;
        UserModel.getInstance().currentReceiverId = 0;
        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_thethuhoida");
        itmChuyenHon = UserModel.getInstance().getItemUse(112);
        setQtyItem(itmChuyenHon.count);
        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
    }
    void Update()
    {

    }
    /// <summary>
    /// Instantiates the prefab, parents it to the popup canvas panel and calls initData on the new
    /// script.
    /// </summary>
    public static void showYourself()
    {
        UnityEngine.Object gotoLoad = Util.createPrefab("Prefabs/ItemUseScene/PopupThuHoiBoiDuong");

        Transform parent = Util.CanvasPopupPanel;

        GameObject bug = GameObject.Instantiate(gotoLoad) as GameObject;
        bug.transform.SetParent(parent);
        PopupThuHoiBoiduongScript script = bug.GetComponent<PopupThuHoiBoiduongScript>();
        script.initData();
    }
}
