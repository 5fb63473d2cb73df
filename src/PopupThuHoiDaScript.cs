/*
 * Spends the use-item fetched with id 109 to reset a chosen hero's soul stone, and previews what
 * the reset returns. showYourself instantiates the prefab and calls initData, which clears the
 * shared selected-hero ids and loads the item's count. selectSender opens a hero picker, or first
 * fetches the hero list and opens the picker from the HERO_LIST reply. Picking a hero runs
 * initSender, which draws stars and requests a status that fills the reward preview. phanRa asks
 * for confirmation, and sendData sends the reset. The result reply then updates the item count,
 * clears the selection and marks cached hero data for reload. The selected hero id lives in
 * UserModel.currentThuHoidaId, shared with other screens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pbdson;
using weldarel;



public class PopupThuHoiDaScript : GameStateListener
{

    public GameObject empty1, empty2;
    public GameObject herobj1, herobj2;
    public GameObject senderObj;
    public GameObject receiverObj;
    public Text sendername;
    public Text labelQtyItem;
    public Image[] listStar;

    /// <summary>
    /// While true, selectSender, phanRa and onClose return at once. It is set during a hero-list
    /// fetch and by startAnimAction, and cleared by the status and result handlers and by
    /// startAnimDefau.
    /// </summary>
    bool blockView = false;
    bool isSender = false, isReceiver = false;
    public Text labelDesc;
    public Text labelItemName;
    public Image imgItem;

    public Text label_Hon;
    public Image imgHon;
    public Image bgr_Hon;

    [SerializeField]
    private Transform m_TfBonus;
    /// <summary>
    /// Assigned in initData; sendData reads its count and the result handlers overwrite it, so
    /// initData must run before either.
    /// </summary>
    ItemUseModel itmChuyenHon;
    public static int isNew = 0;

    public void selectSender()
    {
        if (blockView)
        {
            return;
        }
        isSender = true;
        isReceiver = false;
        // When the hero list is not cached, the popup blocks input and fetches it. The HERO_LIST
        // handler opens the picker because isSender was set just above.
        if (!UserModel.getInstance().getAllHero)
        {
            blockView = true;
            GGHttpRequest.getInstance().getHeroList();
        }
        else
        {
            List<int> ignoreHero = new List<int>();
            ignoreHero.AddRange(PopupListHeroScript.getListIgnoreHero(UserModel.getInstance()));
            // Also excluding the currently chosen hero keeps the picker from offering it again.
            ignoreHero.Add(UserModel.getInstance().currentThuHoidaId);
            PopupListHeroScript.showYourSelf(ignoreHero, delegate (System.Object data)
            {
                HeroModel hero = (HeroModel)data;
                UserModel.getInstance().currentThuHoidaId = hero.id;
                initSender();
            });
        }
    }

    public void initSender()
    {
        Util.hideGo(empty1);
        Util.showGo(herobj1);

        senderObj.GetComponent<chuyenhon>().init(UserModel.getInstance().currentThuHoidaId);
        HeroModel hero = UserModel.getInstance().getHero(UserModel.getInstance().currentThuHoidaId);
        // All stars are turned off first, then the first hero.star are turned on: with 5 slots and
        // star 3, slots 0 to 2 show on and 3 to 4 show off.
        for(int h = 0; h < listStar.Length; h++)
        {
            listStar[h].sprite = Util.createSprite("Images/ChuyenhonScene/star_off");
        }
        for (int i = 0; i < hero.star; i++)
        {
            listStar[i].sprite = Util.createSprite("Images/ChuyenhonScene/star_on");
        }
        sendername.text = hero.name;
        // The status reply arrives later through ProcessKEvent and fills the reward preview.
        GGHttpRequest.getInstance().statusThuhoiDa(UserModel.getInstance().currentThuHoidaId);
    }




    public void closePopup()
    {
        Destroy(this.gameObject);
    }

    public void phanRa()
    {
        if (blockView)
        {
            return;
        }
        // Zero means no hero is chosen; initData and both result handlers reset the id to 0.
        if (UserModel.getInstance().currentThuHoidaId != 0)
        {
            PopupConfirm.showYourSelf("Thu hồi đá hồn sẽ làm bạn reset lại đá hồn tướng. Bạn có chắc chắn không?", "Đồng ý", "Hủy",
                delegate{
                sendData();
            });
            
        }else
        {
            Toast.show("Bạn phải chọn tướng", 1.5f);
        }
    }

    public void sendData()
    {
        // The count is checked locally before sending; the server reply then supplies the new
        // count.
        if (itmChuyenHon.count > 0)
        {
            GGHttpRequest.getInstance().thuhoiDa(UserModel.getInstance().currentThuHoidaId);
        }
        else
        {
            Toast.show("Bạn đã hết vật phẩm để thu hồi đá hồn tướng!", 1.5F);
        }
    }

    public void onClose()
    {
        if (blockView)
        {
            return;
        }
        // Leaves by loading another scene, unlike closePopup, which only destroys this object.
        LoadScene("ItemUseScene");
    }


    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.HERO_NEW_TRANSMIT_POWER_STATUS)
        {
            CommonVector cv = GGHttpRequest.parse<CommonVector>(data);
        }
        else if(actionId == XConstant.HERO_LIST)
        {
            // Only a fetch started by selectSender opens the picker. Clearing isSender stops a
            // later HERO_LIST event from reopening it.
            if (isSender)
            {
                isSender = false;
                blockView = false;
                List<int> ignoreHero = new List<int>();
                ignoreHero.AddRange(PopupListHeroScript.getListIgnoreHero(UserModel.getInstance()));
                ignoreHero.Add(UserModel.getInstance().currentThuHoidaId);
                PopupListHeroScript.showYourSelf(ignoreHero, delegate (System.Object data1)
                {
                    HeroModel hero = (HeroModel)data1;
                    UserModel.getInstance().currentThuHoidaId = hero.id;
                    initSender();
                });
            }
        }
        else if (actionId == XConstant.SPLIT_HERO_STATUS)
        {
            CommonVector cm = GGHttpRequest.parse<CommonVector>(data);
            // Reply layout is [heroId, count, soul]; only soul is shown, and the icon comes from
            // the current selection.
            int heroId = (int)cm.aLong[0];
            int count = (int)cm.aLong[1];
            int soul = (int)cm.aLong[2];

            imgHon.sprite = Util.getSpriteHeroCard(UserModel.getInstance().currentThuHoidaId);
            HeroModel hero = UserModel.getInstance().getHero(UserModel.getInstance().currentThuHoidaId);
            bgr_Hon.sprite = Util.getSpriteBgrClassType(hero.classType);
            label_Hon.text = "Hồn: " + soul;

        }
        else if (actionId == XConstant.SPLIT_HERO_RESULT)
        {
            // Reply layout is [star, qty, gold, soul]. The local hero is patched, and the
            // needUpdate and getAllSoul flags make cached data reload on next use.
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().getAllItemUse = false;
            int star = (int)result.aLong[0];
            int qty = (int)result.aLong[1];
            int gold = (int)result.aLong[2];
            int soul = (int)result.aLong[3];
            HeroModel hero = UserModel.getInstance().getHero(UserModel.getInstance().currentThuHoidaId);
            hero.needUpdate = true;
            hero.star = star;
            hero.soul = soul;
            UserModel.getInstance().getAllSoul = false;
            itmChuyenHon.count = qty;
            // The sender slot and the soul display return to their empty placeholders.
            Util.showGo(empty1);
            Util.hideGo(herobj1);

            imgHon.sprite = Util.createSprite("Images/PvpScene/hero_sp");
            bgr_Hon.sprite = Util.createSprite("Images/Common/Background/card_bgr_1");
            label_Hon.text = "Hồn:--";

            setQtyItem(qty);
            UserModel.getInstance().currentThuHoidaId = 0;
            // startAnimAction sets blockView, and the next line clears it again.
            startAnimAction();
            blockView = false;
        }
        else if (actionId == XConstant.SPLIT_STONE_HERO_STATUS)
        {
            CommonVector cm = GGHttpRequest.parse<CommonVector>(data);
            // The status reply's aLong is turned into reward models for the preview slots.
            List<RewardModel> lstRw = RewardModel.parseListReward(cm.aLong, true);
            initPhanthuong(lstRw);
            blockView = false;
        }
        else if (actionId == XConstant.SPLIT_STONE_HERO_RESULT)
        {
            // The reply reuses PbStage: awards carry the reward values, which are copied into a
            // CommonVector for PopupGif, and vip carries the remaining item count.
            PbStage result = GGHttpRequest.parse<PbStage>(data);
            List<int> LstAward = new List<int>();
            List<long> aLong = new List<long>();
            LstAward = result.awards;
            for (int i = 0; i < LstAward.Count; i++)
            {
                aLong.Add(LstAward[i]);
            }

            UserModel.getInstance().getAllItemUse = false;
            int level = result.level;
            int vip = result.vip;
            HeroModel hero = UserModel.getInstance().getHero(UserModel.getInstance().currentThuHoidaId);
            // isUpdateStone and getAllStone force the hero's stone data and the stone cache to
            // reload.
            hero.isUpdateStone = true;
            UserModel.getInstance().getAllStone = false;
            Util.showGo(empty1);
            Util.hideGo(herobj1);

            itmChuyenHon.count = vip;
            setQtyItem(vip);

            UserModel.getInstance().currentThuHoidaId = 0;
            startAnimAction();
            blockView = false;
            CommonVector _cm = new CommonVector();
            for (int i = 0; i < aLong.Count; i++)
            {
                _cm.aLong.Add(aLong[i]);
            }
            PopupGif.ShowYourself(_cm, false);
            Toast.show("Thu hồi đá hồn thành công, bạn hãy vào hòm đồ để xem!", 1.5f);
            // The preview slots are hidden because they described the hero that was just reset.
            foreach (Transform item in m_TfBonus)
            {
                Util.hideGo(item.gameObject);
            }
        }
        
    }
    /// <summary>
    /// Reuses the children of m_TfBonus as a pool. It hides them all, then gives each reward the
    /// first inactive child, creating an ItemReward prefab only when none is left. With 2 children
    /// and 3 rewards, two are reused and one is created.
    /// </summary>
    public void initPhanthuong(List<RewardModel> m_LstRewardModel)
    {
        foreach (Transform item in m_TfBonus)
        {
            Util.hideGo(item.gameObject);
        }
        foreach (RewardModel rw in m_LstRewardModel)
        {
            GameObject go = null;
            foreach (Transform item in m_TfBonus)
            {
                if (!item.gameObject.activeSelf)
                {
                    go = item.gameObject;
                    break;
                }
            }
            if (go == null)
            {
                go = Util.createPrefabWithParent("Prefabs/Common/ItemReward", m_TfBonus);
            }
            Util.showGo(go);
            ItemRewardController con = go.GetComponent<ItemRewardController>();

            con.InitData(rw);
        }
    }

    /// <summary>
    /// Returns both animators to their default state and lifts the input block.
    /// </summary>
    public void startAnimDefau()
    {
        Animator animator = senderObj.GetComponent<Animator>();
        animator.Play("Def");
        Animator animator1 = receiverObj.GetComponent<Animator>();
        animator1.Play("Def");
        if (blockView)
        {
            blockView = false;
        }
    }

    /// <summary>
    /// Starts the sender animation and blocks input until something clears blockView.
    /// </summary>
    public void startAnimAction()
    {
        Animator animator = senderObj.GetComponent<Animator>();
        animator.Play("Action");
        if (!blockView)
        {
            blockView = true;
        }
    }

    /// <summary>
    /// Plays the receiver's finish animation and resets the sender slot to empty.
    /// </summary>
    public void startAnimDone()
    {
        Animator animator = receiverObj.GetComponent<Animator>();
        animator.Play("Done");
        Util.hideGo(herobj1);
        Util.showGo(empty1);
        Toast.show("Thu hồi đá hồn tướng thành công!", 1.5F);
    }

    public void setQtyItem(int qty)
    {
        labelQtyItem.text = string.Empty + qty;
    }

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Clearing both shared ids keeps a selection from an earlier visit from carrying over into
    /// this popup.
    /// </summary>
    public void initData()
    {
        UserModel.getInstance().currentThuHoidaId = 0;
        UserModel.getInstance().currentReceiverId = 0;

        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_thethuhoida");

        itmChuyenHon = UserModel.getInstance().getItemUse(109);
        setQtyItem(itmChuyenHon.count);

        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Builds the popup under the shared popup canvas and runs initData, which every other method
    /// relies on.
    /// </summary>
    public static void showYourself()
    {
        Object bh = Util.createPrefab("Prefabs/ItemUseScene/PopupThuHoiDa");
        GameObject b = Instantiate(bh) as GameObject;
        b.transform.SetParent(Util.CanvasPopupPanel);
        PopupThuHoiDaScript popup = b.GetComponent<PopupThuHoiDaScript>();
        popup.initData();
    }
}
