/*
 * Runs a popup that recovers soul from a chosen hero, spending one use-item. selectSender lets the
 * user pick a hero, loading the hero list from the server first if it is not cached. initSender
 * shows the hero and asks the server for its status. phanRa confirms and calls sendData, which
 * posts the request. ProcessKEvent handles the status and result replies and writes the new star,
 * soul and item count into the shared UserModel. The chosen hero's id lives in
 * UserModel.currentPhanraId, which initData clears on open and the result handlers clear again
 * after use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using pbdson;
using weldarel;
using UnityEngine.UI;

public class PopupPhanraScript : GameStateListener
{
    public GameObject empty1;
    public GameObject empty2;
    public GameObject herobj1;
    public GameObject herobj2;

    public GameObject senderObj;
    public GameObject receiverObj;

    public Text sendername;
    public Text labelQtyItem;

    /// <summary>
    /// Star images shown for the chosen hero. The hero's star count must not exceed its length.
    /// </summary>
    public Image[] listStar;

    bool blockView = false;

    bool isSender = false;
    bool isReceiver = false;

    public Text labelDesc, labelItemName;
    public Image imgItem;

    public Text label_Hon;
    public Image imgHon;
    public Image bgr_Hon;
    /// <summary>
    /// Container for the reward cells that initPhanthuong reuses or adds to.
    /// </summary>
    [SerializeField]
    Transform m_TfBonus;

    /// <summary>
    /// Use-item entry whose count gates sendData. initData loads it, and the result replies
    /// overwrite its count.
    /// </summary>
    ItemUseModel itmChuyenHon;

    public void selectSender()
    {
        if (blockView)
            return;

        // isSender stays set so that, when the list must be loaded first, the HERO_LIST reply
        // knows to open the picker.
        isSender = true;
        isReceiver = false;
        if (!UserModel.getInstance().getAllHero) {
            // blockView holds off other actions until the HERO_LIST reply clears it.
            blockView = true;
            GGHttpRequest.getInstance().getHeroList();
        } else {
            List<int> lstHidSelect = new List<int>();
            // The picker leaves out the heroes returned by getListIgnoreHeroTwoStar2, plus the ids
            // already held in currentPhanraId and currentReceiverId.
            lstHidSelect.AddRange(PopupListHeroScript.getListIgnoreHeroTwoStar2(UserModel.getInstance()));
            lstHidSelect.Add(UserModel.getInstance().currentPhanraId);
            lstHidSelect.Add(UserModel.getInstance().currentReceiverId);
            PopupListHeroScript.showYourSelf(lstHidSelect, (object data) => {
                HeroModel mHero = (HeroModel)data;
                UserModel.getInstance().currentPhanraId = mHero.id;
                this.initSender();
            });
        }
    }
    #region ---------------------Helper ------------------------
    void Start()
	{
	}
    public void initSender()
    {
        Util.hideGo(empty1);
        Util.showGo(herobj1);
        this.senderObj.GetComponent<chuyenhon>().init(UserModel.getInstance().currentPhanraId);
        HeroModel mHero1 = UserModel.getInstance().getHero(UserModel.getInstance().currentPhanraId);
        // All stars are first set to off, then the first star-count entries are turned on. For
        // example, a hero with 3 stars and five images shows three on and two off.
        for (int i = 0; i < listStar.Length; i++)
        {
            listStar[i].sprite = Util.createSprite("Images/ChuyenhonScene/star_off");
        }
        for (int i = 0; i < mHero1.star; i++)
        {
            listStar[i].sprite = Util.createSprite("Images/ChuyenhonScene/star_on");
        }
        this.sendername.text = mHero1.name;
        // The status request uses the same shared id, which has just been set by the picker
        // callback.
        GGHttpRequest.getInstance().statusThuhoiHero(UserModel.getInstance().currentPhanraId);
    }
    public void closePopup()
    {
        Destroy(gameObject);
    }

    public void phanRa()
    {
        if (blockView)
            return;
        // A zero id means no hero is chosen. initData and both result handlers set it back to
        // zero.
        if (UserModel.getInstance().currentPhanraId != 0)
        {
            PopupConfirm.showYourSelf("Thu hồi hồn tướng sẽ làm bạn mất tướng nguyên liệu. Bạn có chắc chắn không?", "Đồng ý", "Hủy", (data) =>
            {
                sendData();
            });
        }
        else
        {
            Toast.show("Bạn phải chọn tướng", 1.5f);
        }

    }


    /// <summary>
    /// Only the cached use-item count is checked before posting the recovery request for
    /// currentPhanraId.
    /// </summary>
    public void sendData()
    {
        // send data
        if (itmChuyenHon.count > 0)
        {
            GGHttpRequest.getInstance().thuhoiHero(UserModel.getInstance().currentPhanraId);
        }
        else
        {
            Toast.show("Bạn đã hết vật phẩm để thu hồi hồn tướng!", 1.5f);
        }
    }
    public void onClose()
    {
        if (blockView)
            return;
        LoadScene("ItemUseScene", false);
    }
    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.HERO_NEW_TRANSMIT_POWER_STATUS)
        {
			pbdson.CommonVector pbCom = GGHttpRequest.parse<pbdson.CommonVector>(data);

        }

        else if (actionId == XConstant.HERO_LIST)
        {
            // Only acts when the list was requested from selectSender. Both flags are cleared
            // before the picker opens, so a later HERO_LIST reply does not open it again.
            if (isSender)
            {
                isSender = false;
                blockView = false;
                List<int> lstHidSelect = new List<int>();
                // Unlike the cached path in selectSender, currentReceiverId is not added to the
                // excluded list here.
                lstHidSelect.AddRange(PopupListHeroScript.getListIgnoreHeroTwoStar2(UserModel.getInstance()));
                lstHidSelect.Add(UserModel.getInstance().currentPhanraId);
                PopupListHeroScript.showYourSelf(lstHidSelect, (object data1) => {
                    HeroModel mHero = (HeroModel)data1;
                    UserModel.getInstance().currentPhanraId = mHero.id;
                    this.initSender();
                });
            }
        }
        else if (actionId == XConstant.SPLIT_HERO_STATUS)
        {
            pbdson.CommonVector pbCom = GGHttpRequest.parse<pbdson.CommonVector>(data);
            //decode data
            int star = (int)pbCom.aLong[0];
            int rate = (int)pbCom.aLong[1];
            int soulCanGet = (int)pbCom.aLong[2];
            imgHon.sprite = Util.getSpriteHeroCard(UserModel.getInstance().currentPhanraId);
            HeroModel mHeroSplit = UserModel.getInstance().getHero(UserModel.getInstance().currentPhanraId);
            bgr_Hon.sprite = Util.getSpriteBgrClassType(mHeroSplit.classType);
            label_Hon.text = "Hồn: " + soulCanGet;
        }
        else if (actionId == XConstant.SPLIT_HERO_RESULT)
        {
            pbdson.CommonVector pbCom = GGHttpRequest.parse<pbdson.CommonVector>(data);
            //decode data
            UserModel.getInstance().getAllItemUse = false;
            // The result reply carries new star, remaining item count, rate and soul, in that
            // order.
            int star1 = (int)pbCom.aLong[0];
            int count = (int)pbCom.aLong[1]; 
            int rate = (int)pbCom.aLong[2]; 
            int soul = (int)pbCom.aLong[3];

            // The hero is updated while currentPhanraId still holds its id, because the id is
            // cleared a few steps below.
            HeroModel mHeroSplit = UserModel.getInstance().getHero(UserModel.getInstance().currentPhanraId);
            mHeroSplit.needUpdate = true;
            mHeroSplit.star = star1;
            mHeroSplit.soul = soul;
            // The item and soul caches are marked stale so they are reloaded the next time they
            // are needed.
            UserModel.getInstance().getAllSoul = false;
            itmChuyenHon.count = count;
            Util.showGo(empty1);
            Util.hideGo(herobj1);
            imgHon.sprite = Util.createSprite("Images/PvpScene/hero_sp");
            bgr_Hon.sprite = Util.createSprite("Images/Common/Background/card_bgr_1");
            label_Hon.text = "Hồn:--";
            this.setQtyItem(count);
            UserModel.getInstance().currentPhanraId = 0;
            // startAnimAction sets blockView, and the next step clears it, so the view is not left
            // blocked after this reply.
            startAnimAction();
            blockView = false;
        }
        else if (actionId == XConstant.RECOVERY_HERO_SOUL_STATUS)
        {
            pbdson.CommonVector pbCom = GGHttpRequest.parse<pbdson.CommonVector>(data);
            // The longs in the reply are parsed into reward entries and shown as the preview for
            // the chosen hero.
            List<RewardModel> lstReward = RewardModel.parseListReward(pbCom.aLong, true);
            initPhanthuong(lstReward);
            blockView = false;
        }
        else if (actionId == XConstant.RECOVERY_HERO_SOUL_RESULT)
        {
            // This reply reuses a stage message: level carries the hero's new star, vip carries
            // the remaining item count, and awards carries the rewards.
            pbdson.PbStage pbCom = GGHttpRequest.parse<pbdson.PbStage>(data);
            List<int> awards1 = new List<int>();
            List<long> awards2 = new List<long>();
            awards1.AddRange(pbCom.awards);
            // The int awards are widened to long because the reward popup takes a CommonVector of
            // longs.
            for (int i = 0; i < awards1.Count; i++)
            {
                awards2.Add(awards1[i]);
            }        
            UserModel.getInstance().getAllItemUse = false;
            int hon = pbCom.level;
            int count = pbCom.vip;
            // Read before currentPhanraId is set to 0 below, for the same reason as in the split
            // result.
            HeroModel mHeroSplit = UserModel.getInstance().getHero(UserModel.getInstance().currentPhanraId);
            mHeroSplit.needUpdate = true;
            mHeroSplit.star = hon;
            UserModel.getInstance().getAllSoul = false;
            Util.showGo(empty1);
            Util.hideGo(herobj1);
            itmChuyenHon.count = count;
            this.setQtyItem(count);
            UserModel.getInstance().currentPhanraId = 0;
            startAnimAction();
            blockView = false;
            CommonVector mCommon = new CommonVector();
            for (int k = 0; k < awards2.Count; k++)
            {
                mCommon.aLong.Add(awards2[k]);
            }
            PopupGif.ShowYourself(mCommon, false, null);
            Toast.show("Thu hồi tàn hồn thành công, bạn hãy vào danh sách tướng để xem!", 1.5f);
            // Hides the reward preview cells after the rewards have been granted.
            foreach(Transform item in m_TfBonus)
            {
                Util.hideGo(item.gameObject);
            }
            
        }
    }

    public static int isNew = 0;

    /// <summary>
    /// Reuses reward cells: every child is hidden, then each reward takes the first inactive child
    /// or creates a new cell. For example, with three children and five rewards, three cells are
    /// reused and two are instantiated.
    /// </summary>
    public void initPhanthuong(List<RewardModel> m_LstRewardModel)
    {
	    // hidden everything first
        foreach (Transform child in m_TfBonus)
        {
            Util.hideGo(child.gameObject);
        }
	    foreach(RewardModel i in m_LstRewardModel)
	    {  
		    GameObject m_GoBonus = null;
            foreach (Transform child in m_TfBonus)
            {
                if (child.gameObject.activeSelf == false)
                {
                    m_GoBonus = child.gameObject;
                    break;
                }
            }
		    if(m_GoBonus == null)
		    {
			    m_GoBonus = Util.createPrefabWithParent("Prefabs/Common/ItemReward",m_TfBonus);
		    }

		    Util.showGo(m_GoBonus);
		    ItemRewardController m_Controller = m_GoBonus.GetComponent<ItemRewardController>();
		    m_Controller.InitData(i,false);
	    }
    }
    /// <summary>
    /// Returns both slots to their default animation state and lifts blockView.
    /// </summary>
    public void startAnimDefau()
    {
        Animator animReceiver = this.senderObj.GetComponent<Animator>();
        animReceiver.Play("Def");
        Animator anim1 = this.receiverObj.GetComponent<Animator>();
        anim1.Play("Def");

        if (blockView)
            blockView = false;
    }
    /// <summary>
    /// Plays the source slot's action animation and sets blockView, so that user actions are
    /// ignored until it is cleared.
    /// </summary>
    public void startAnimAction()
    {
        Animator anim = this.senderObj.GetComponent<Animator>();
        anim.Play("Action");

        if (!blockView)
            blockView = true;

    }
    /// <summary>
    /// Plays the finish animation on the target slot and empties the source slot.
    /// </summary>
    public void startAnimDone()
    {
        Animator anim = this.receiverObj.GetComponent<Animator>();
        anim.Play("Done");

        Util.hideGo(herobj1);
        Util.showGo(empty1);

        Toast.show("Thu hồi hồn tướng thành công!", 1.5f);
    }

    
    public void setQtyItem(int qty)
    {
        this.labelQtyItem.text = "" + qty;
    }
    public void initData()
    {
        // Clears the shared selection ids so that a choice left from an earlier session does not
        // carry into this popup.
        UserModel.getInstance().currentPhanraId = 0;
        UserModel.getInstance().currentReceiverId = 0;
        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_thehontuong");
        // Reads use-item 77 from the user's cached items for the count, name and description
        // labels.
        itmChuyenHon = UserModel.getInstance().getItemUse(77);
        setQtyItem(itmChuyenHon.count);
        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
    }
    void Update()
    {
    }

    /// <summary>
    /// Instantiates the prefab under the popup canvas and calls initData, which must run before
    /// sendData can check the item count.
    /// </summary>
    public static void showYourself()
    {
        UnityEngine.Object objPopup = Util.createPrefab("Prefabs/ItemUseScene/PopupPhanra");
        GameObject mPopup = (GameObject)GameObject.Instantiate(objPopup);
        mPopup.transform.SetParent(Util.CanvasPopupPanel);
        PopupPhanraScript myScript = mPopup.GetComponent<PopupPhanraScript>();
        myScript.initData();
    }
    #endregion
}
