/*
 * Runs the home scene. Start batches status requests into a single sendSomeRequest call, adding
 * the optional ones only when the shared UserModel still lacks that data, then fills the hero
 * slots and countdown texts. ProcessKEvent receives the replies and writes flags and counters into
 * UserModel. Update ticks the shield and kingdom-event countdowns and calls checkNotify, which
 * shows or hides each badge and button from those values every frame. Two static flags, set true
 * once their popup has shown, stop the server-message list and the look-back popup from showing
 * again while they stay set.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using pbdson;
using UnityEngine.UI;
using System.Collections;

public class HomeScene : GameStateListener
{
    /// <summary>
    /// Set once a non-empty recovery list has been shown. While it is true, Start does not request
    /// RECOVERY_EVENT and ProcessKEvent ignores that event.
    /// </summary>
    public static bool m_ShowLookBackEvent = false;
    public UnityEngine.UI.Image shield;
    public UnityEngine.UI.Text protectedTimeDisplay;
    public UnityEngine.UI.Text timeKingdomDisplay;
    public UnityEngine.UI.Text labelTrophy;
    /// <summary>
    /// Time left in the kingdom event. The CIVIL_STATUS reply sets it, Update counts it down, and
    /// it is compared and subtracted as a long.
    /// </summary>
    public TimeStruct countDownKingDomEvent;
    public GameObject achievement_notify;
    public GameObject mission_notify;
    public GameObject inbox_notify;
    public Text gift_box_notify;
    public Text chat_notify;
    public GameObject goGiftBoxNotify;
    public GameObject goChatNotify;
    void Start()
    {

        SwipeDetector.checkNext = true;
        MiniGameScene.idTabBegin = 1;
        // The first six status actions are sent on every Start.
        List<pbdson.Action> lstActions = new List<pbdson.Action>();
        lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.CIVIL_STATUS));
        lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.THUAN_STATUS));
        lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.KING_ITEM_STATUS));
        lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.MG_FOOD_STATUS));
        lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.MONTHLY_CARD_STATUS));
        lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.DIEMDANH_STATUS));

        // Below the PvP unlock level, the trophy button and the shield image are hidden.
        if (UserModel.getInstance().baseInfo.level < XConstant.UNLOCK_PVP_LV)
        {
            btnTrophy.SetActive(false);
            this.shield.gameObject.SetActive(false);
        }

        // Each list below is requested only while its flag in UserModel is false.
        if (!UserModel.getInstance().getAllSkinSoul)
        {
            lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.LIST_SKIN_FRAGMENT));
        }
        if (!UserModel.getInstance().getAllSoul)
        {
            lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.LIST_SOUL));
        }
        if (!UserModel.getInstance().getAllCophu)
        {
            lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.COPHU_LIST));
        }
        if (!UserModel.getInstance().getAllHorse)
        {
            lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.GET_LIST_HORSE));
        }
        if (!UserModel.getInstance().getAllScroll)
        {
            lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.GIAMDINH_LIST_SCROLL_ITEM));
        }
        // The gift box check is throttled by a cache entry that the CHECK_GIFT_BOX reply sets to
        // 10 * 60 = 600. The request goes out again only once ExpiredTimeCache reports that entry
        // expired.
        if (UserModel.getInstance().ExpiredTimeCache(XConstant.CHECK_GIFT_BOX))
        {
            lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.CHECK_GIFT_BOX));
        }
        if (!UserModel.getInstance().getStatusAllGame)
        {
            lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.ALL_DISABLE_GAME));
        }
        if (!UserModel.getInstance().getAllSkinHero)
        {
        }
        if (!m_ShowLookBackEvent)
        {
            lstActions.Add(GGHttpRequest.getInstance().genAction(XConstant.RECOVERY_EVENT));
        }

        if (lstActions.Count > 0)
        {
            GGHttpRequest.Http.sendSomeRequest(lstActions);
        }
        // The slots are drawn from the current model now; a LIST_SKIN_HERO reply redraws them
        // again later.
        m_HSHeroes.fillData();

        labelTrophy.text = Util.FormatThreeDot(UserModel.User.baseInfo.trophy);

        // The system message list does not show when ClientInfo.submitApple is set, and stays
        // hidden after the first show while m_ShowServerMessage remains true.
        if (UserModel.getInstance().listMsgSystem.Count > 0 && !m_ShowServerMessage && !ClientInfo.submitApple)
        {
            PopupListMessage.showYourSelf(UserModel.getInstance().listMsgSystem);
            m_ShowServerMessage = true;
        }
        // The countdown texts are written here because Update rewrites them only on a frame where
        // passTime > 0.
        if (UserModel.getInstance().countDownShield > 0L)
        {
            protectedTimeDisplay.text = Timer.calculatingTimeDisplay(UserModel.getInstance().countDownShield.Time, "hh/mm/ss");
        }
        if (this.countDownKingDomEvent > 0L)
        {
            timeKingdomDisplay.text = Timer.calculatingTimeDisplay(this.countDownKingDomEvent.Time, "hh/mm/ss");
        }
        GuideManager.getInstance().initGuideScene("HomeScene");

    }

    public void kingdomClick()
    {
        LoadScene("KingdomWarScene", fake: false);
    }

    void Update()
    {
        // Each frame the shield countdown loses the time passed since its TimeNow, and its text
        // updates only when passTime > 0. At zero or below, the sprite switches to the disabled
        // icon and the text clears.
        if (UserModel.getInstance().countDownShield > 0L)
        {
            shield.sprite = Util.createSprite("Images/HomeScene/icon_protect");
            long passTime = Timer.calculatingTimePass(UserModel.getInstance().countDownShield.TimeNow);
            if (passTime > 0)
            {
                UserModel.getInstance().countDownShield -= passTime;
                protectedTimeDisplay.text = Timer.calculatingTimeDisplay(UserModel.getInstance().countDownShield.Time, "hh/mm/ss");
                if (UserModel.getInstance().countDownShield <= 0L)
                {
                    shield.sprite = Util.createSprite("Images/HomeScene/icon_protect_disable");
                    protectedTimeDisplay.text = string.Empty;
                }
            }
        }
        // The kingdom countdown ticks the same way. When it ends, the kingdom button is hidden,
        // and only a CIVIL_STATUS reply with a positive time turns it on again.
        if (this.countDownKingDomEvent > 0L)
        {
            long passTime = Timer.calculatingTimePass(this.countDownKingDomEvent.TimeNow);
            if (passTime > 0)
            {
                this.countDownKingDomEvent -= passTime;
                timeKingdomDisplay.text = Timer.calculatingTimeDisplay(this.countDownKingDomEvent.Time, "hh/mm/ss");
                if (this.countDownKingDomEvent <= 0L)
                {
                    btnKingDom.SetActive(false);
                }
            }
        }
        // Badges are refreshed every frame, so a reply only has to change values in UserModel.
        checkNotify();
    }

    [SerializeField]
    private HSHeroesScript m_HSHeroes;
    public GameObject btnTrophy;
    public GameObject m_note_thuan;
    public GameObject m_note_hoatdong;
    public GameObject m_note_clan;

    private void checkNotify()
    {
        if (UserModel.getInstance().showQuest7Day)
        {
            Util.showGo(m_quest7Day);
        }
        else
        {
            Util.hideGo(m_quest7Day);
        }
        if (UserModel.getInstance().showLuckySpin)
        {
            Util.showGo(luckySpinBtn);
        }
        else
        {
            Util.hideGo(luckySpinBtn);
        }

        // The achievement badge hides only when there are no new achievements and the
        // DIEMDANH_STATUS value stored in todayReceived is 1.
        if (UserModel.getInstance().newAchie == 0 && AchievementScene.todayReceived == 1)
        {
            Util.hideGo(this.achievement_notify);
        }
        else
        {
            Util.showGo(this.achievement_notify);
        }

        if (UserModel.getInstance().newMission == 0)
        {
            Util.hideGo(this.mission_notify);
        }
        else
        {
            Util.showGo(this.mission_notify);
        }

        // Combines the MG_FOOD_STATUS flag with the monthly card flag.
        if (UserModel.getInstance().m_IsnoteHoatdong || UserModel.getInstance().m_IsnoteTheTuan)
        {
            Util.showGo(this.m_note_hoatdong);
        }
        else
        {
            Util.hideGo(this.m_note_hoatdong);
        }
        if (UserModel.getInstance().m_IsnoteClan)
        {
            Util.showGo(this.m_note_clan);
        }
        else
        {
            Util.hideGo(this.m_note_clan);
        }

        // Shown when either m_IsnoteThuan (from THUAN_STATUS) or m_IsnoteRen (from
        // KING_ITEM_STATUS) is set.
        if (!UserModel.getInstance().m_IsnoteThuan && !UserModel.getInstance().m_IsnoteRen)
        {
            Util.hideGo(this.m_note_thuan);
        }
        else
        {
            Util.showGo(this.m_note_thuan);
        }

        // The gift and chat badges show their count as text; a count of zero hides the object and
        // clears the text.
        if (UserModel.getInstance().newBonus == 0)
        {
            goGiftBoxNotify.SetActive(false);
            this.gift_box_notify.text = string.Empty;
        }
        else
        {
            goGiftBoxNotify.SetActive(true);
            this.gift_box_notify.text = string.Empty + UserModel.getInstance().newBonus;
        }
        if (UserModel.User.newChatNotify > 0)
        {
            goChatNotify.SetActive(true);
            this.chat_notify.text = string.Empty + UserModel.User.newChatNotify;
        }
        else
        {
            goChatNotify.SetActive(false);
            this.chat_notify.text = string.Empty;
        }
        if (UserModel.getInstance().countUnReadMail > 0)
        {
            Util.showGo(this.inbox_notify);
        }
        else
        {
            Util.hideGo(this.inbox_notify);
        }
    }

    /// <summary>
    /// The trophy popup opens from the RANK_SILVER_INFOR reply, not here.
    /// </summary>
    public void onTrophyClick()
    {
        GGHttpRequest.getInstance().rankSilverInfor();
    }

    public void onAchievementClick()
    {
        LoadScene("AchievementScene", fake: false);
    }

    /// <summary>
    /// Requests the gift only when newBonus is positive; the ACTION_GIF_BOX reply decrements
    /// newBonus and shows the rewards.
    /// </summary>
    public void onGifBox()
    {
        if (UserModel.getInstance().newBonus > 0)
        {
            GGHttpRequest.getInstance().gifBox();
        }
        else
        {
            Toast.show("Bạn không có phần thưởng nào", 1.5f);
        }
    }
    public void NapClick()
    {

    }
    public void ShieldOnClick()
    {
        PopupShield.ShowYourself();
    }
    public void EventClick()
    {
        var prefabPopup = Resources.Load<GameObject>("Prefabs/GameEvent/PopupGameEvents");
        // Loads the prefab from Resources and creates a new instance under the popup canvas on
        // each click.
        Instantiate(prefabPopup, Util.CanvasPopupPanel);
    }
    public GameObject btnKingDom;
    public GameObject m_quest7Day;
    public GameObject luckySpinBtn;
    public GameObject m_commissionBtn;
    public void Quest7DaysClick()
    {
        LoadScene("Quest7Dayscene", fake: false);
    }
    public void GameRateClick()
    {
        PopupTimeInGame.ShowYourself();
    }
    public void LuckySpinClick()
    {
        PopupLuckySpin.ShowYourself();
    }
    public void CommissionClick()
    {
        PopupCommission.ShowYourself();
    }
    public static bool m_ShowServerMessage = false;
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == XConstant.CIVIL_STATUS)
        {
            CommonVector rs = GGHttpRequest.parse<CommonVector>(data);
            // aLong[0] is the event time left. The button is only turned on here; Update turns it
            // off when the countdown ends.
            countDownKingDomEvent = rs.aLong[0];
            if (countDownKingDomEvent > 0L)
            {
                btnKingDom.SetActive(true);
            }
        }
        else if (eventId == XConstant.RANK_SILVER_INFOR)
        {
            // The three rank values go into UserModel before the popup prefab is created.
            CommonVector rs = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().silverAddRank = (int)rs.aLong[0];
            UserModel.getInstance().silverAdded = (int)rs.aLong[1];
            UserModel.getInstance().totalSilverRank = (int)rs.aLong[2];

            GameObject popupTrophy = Util.createPrefabWithParent("Prefabs/HomeScene/PopupTrophyInfor", Util.CanvasPopupPanel);


        }
        else if (eventId == XConstant.CHECK_GIFT_BOX)
        {
            // Restarts the cache window, so Start skips CHECK_GIFT_BOX until it expires.
            UserModel.getInstance().setDataCache(XConstant.CHECK_GIFT_BOX, 10 * 60);
            CommonVector rs = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().newBonus = (int)rs.aLong[0];
        }
        else if (eventId == XConstant.DIEMDANH_STATUS)
        {
            CommonVector cm = GGHttpRequest.parse<CommonVector>(data);
            AchievementScene.todayReceived = (int)cm.aLong[0];
        }
        else if (eventId == XConstant.ACTION_GIF_BOX)
        {
            UserModel.getInstance().newBonus--;

            CommonVector cm = GGHttpRequest.parse<CommonVector>(data);
            PopupGif.ShowYourself(cm);
        }
        else if (eventId == XConstant.THUAN_STATUS)
        {
            CommonVector cm = GGHttpRequest.parse<CommonVector>(data);
            int thuantutan = (int)cm.aLong[0];
            // A value of 5 or more sets m_IsnoteThuan; for example, 4 clears it.
            if (thuantutan >= 5)
            {
                UserModel.getInstance().m_IsnoteThuan = true;
            }
            else
            {
                UserModel.getInstance().m_IsnoteThuan = false;
            }
        }
        else if (eventId == XConstant.MONTHLY_CARD_STATUS)
        {
            // Reads two vectors. From each one, indexes 0 and 1 are read as active flags and
            // indexes 3 and 4 as receive flags, so each needs at least five values.
            ListCommonVector list = GGHttpRequest.parse<ListCommonVector>(data);
            CommonVector card1 = list.aVector[0];
            CommonVector card2 = list.aVector[1];

            int isActiveCard1 = (int)card1.aLong[0];
            int isActiveCard2 = (int)card1.aLong[1];
            int canReceiveCard1 = (int)card1.aLong[3];
            int canReceiveCard2 = (int)card1.aLong[4];


            int isActiveCard3 = (int)card2.aLong[0];
            int isActiveCard4 = (int)card2.aLong[1];
            int canReceiveCard3 = (int)card2.aLong[3];
            int canReceiveCard4 = (int)card2.aLong[4];
            // m_IsnoteTheTuan is set when index 0 of both vectors is 1 and either vector has 1 at
            // index 3 and 0 at index 4. For example, card1 [1,_,_,1,0] with card2 [1,...] sets it.
            if ((isActiveCard1 == 1 && isActiveCard3 == 1 && canReceiveCard1 == 1 && canReceiveCard2 == 0) || (isActiveCard1 == 1 && isActiveCard3 == 1 && canReceiveCard3 == 1 && canReceiveCard4 == 0))
            {
                UserModel.User.m_IsnoteTheTuan = true;
            }
            else
            {
                UserModel.User.m_IsnoteTheTuan = false;
            }
        }
        else if (eventId == XConstant.MG_FOOD_STATUS)
        {
            CommonVector rs = GGHttpRequest.parse<CommonVector>(data);
            UserModel.User.miniUongRuou = new MiniUongRuou((int)rs.aLong[0]);
            // Index 1 or 2 turns the hoatdong badge on, and 0, -1 or -2 turn it off. Any other
            // value leaves the flag unchanged.
            switch (UserModel.User.miniUongRuou.index)
            {
                case 0:
                    //dang uong ruou
                    UserModel.User.m_IsnoteHoatdong = false;
                    break;
                case 1:
                case 2:
                    UserModel.User.m_IsnoteHoatdong = true;
                    break;
                case -2:
                case -1:
                    UserModel.User.m_IsnoteHoatdong = false;
                    break;
            }
        }
        else if (eventId == XConstant.KING_ITEM_STATUS)
        {
            // A new MiniQuayDo replaces the old one. Its three times come from indexes 0, 2 and 4
            // of aLong, converted to float.
            UserModel.getInstance().miniQuayDo = new MiniQuayDo();
            CommonVector rs = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().miniQuayDo.time = new float[3];
            UserModel.getInstance().miniQuayDo.time[0] = rs.aLong[0];
            UserModel.getInstance().miniQuayDo.time[1] = rs.aLong[2];
            UserModel.getInstance().miniQuayDo.time[2] = rs.aLong[4];
            // m_IsnoteRen is set when the second or third time is zero or less.
            if (UserModel.getInstance().miniQuayDo.time[1] <= 0 || UserModel.getInstance().miniQuayDo.time[2] <= 0)
            {
                UserModel.getInstance().m_IsnoteRen = true;
            }
            else
            {
                UserModel.getInstance().m_IsnoteRen = false;
            }


        }
        else if (eventId == XConstant.ALL_DISABLE_GAME)
        {
            // The reply names the games turned off; the buttons of the others show.
            CommonVector cm = GGHttpRequest.parse<CommonVector>(data);
            UserModel.getInstance().getStatusAllGame = true;
            UserModel.getInstance().showQuest7Day = !cm.aLong.Contains(XConstant.GAME_QUEST7DAY);
            UserModel.getInstance().showLuckySpin = !cm.aLong.Contains(XConstant.GAME_LUCKYSPIN);
        }
        else if (eventId == XConstant.RECOVERY_EVENT && !m_ShowLookBackEvent)
        {
            // The events to recover show once a process, when there are any.
            ListCommonVector list = GGHttpRequest.parse<ListCommonVector>(data);
            if (list.aVector.Count > 0)
            {
                m_ShowLookBackEvent = true;
                PopupLookBack.ShowYourself(list);
            }
        }
        else if (eventId == XConstant.LIST_SKIN_HERO)
        {
            // The slots are redrawn 0.3 seconds later through the delayFillData coroutine.
            StartCoroutine(delayFillData());
        }
    }
    /// <summary>
    /// Waits 0.3 seconds of scaled game time, then redraws the hero slots.
    /// </summary>
    IEnumerator delayFillData()
    {
        yield return new WaitForSeconds(0.3f);
        m_HSHeroes.fillData();

    }
}
