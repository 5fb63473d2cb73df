/*
 * Runs a popup for arranging a kingdom-war team. It loads the team from the server, places hero
 * cards into a fixed set of slots, shows one selected hero's war stats, and sends the new order
 * back. Start asks for the hero list if not every hero is loaded, and the HERO_LIST reply then
 * asks for team status, so both paths end in a TEAM_STATUS reply handled by ProcessKEvent. That
 * handler, NapDoiHinh and refreshAllSlot rebuild the slots the same way: hide every slot, show
 * only the slots that hold a hero, fill the detail panel, then renumber. heroNow, set only by
 * fillData, is the hero that the change, equip and help buttons act on.
 */
using Assets.Scripts;
using Assets.Scripts.Model;
using Facebook.Unity;
using Http;
using JsonFx.Json;
using pbdson;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PopupChangeHeroKingofWarScript : GameStateListener
{
    #region public variables
    #region atlas
    /// <summary>
    /// Detail-panel labels that fillData writes from the selected hero's war stats.
    /// </summary>
    public Text labelAtk;
    public Text labelDef;
    public Text labelHP;
    public Text labelAnger;
    public Text labelName;
    public Image iconHero;
    public Image iconClass;
    public SortCardKingdomWar card;
    public SortCardKingdomWar cardSwitch;
    /// <summary>
    /// Card slots indexed by slot number; every rebuild uses a hero's slot number as the index
    /// here, so that number must be below lstSlot.Length.
    /// </summary>
    public SortCardKingdomWar[] lstSlot;
    /// <summary>
    /// Panels in display order; numbering and the order sent to the server both follow this array's
    /// index, not lstSlot's.
    /// </summary>
    public GameObject[] lstPanel;
    #endregion
    #endregion

    #region private variables
    #region Object
    /// <summary>
    /// Hero shown in the detail panel, assigned only in fillData; the change, equip, help and
    /// HERO_EQUIP paths read it, so they need fillData to have run first.
    /// </summary>
    private HeroModel heroNow;
    /// <summary>
    /// Team id read from PlayerPrefs key USE_TEAM in Start, replaced by SetTeamId, and written back
    /// when a sort is sent.
    /// </summary>
    private int idTeam;
    /// <summary>
    /// Scratch values reused while parsing each five-number group of a team reply.
    /// </summary>
    private int atk = 0;
    private int def = 0;
    private int hp = 0;
    public GameObject m_GoPopupSelectHeros = null;
    /// <summary>
    /// Filled by onHeroCellClickCallback and read back when the HERO_EQUIP reply arrives, so that
    /// reply depends on the callback having run.
    /// </summary>
    private PopupHeroEquip.HeroEquipStruct heroEquipInfo;
    #endregion
    #endregion

    /// <summary>
    /// Set true before opening the equip scene and false once the server confirms a sort.
    /// </summary>
    public bool sorted = true;

    #region Nghệ thuật cách máng
    /// <summary>
    /// Collects the ids of the heroes currently in battle and hands them to the dungeon hero
    /// chooser.
    /// </summary>
    public void changeHeroKingdomWar()
    {
        List<int> lstIdHeroNoIgnore = new List<int>();
        List<HeroModel> lstHeroInTeam = new List<HeroModel>();
        lstHeroInTeam = UserModel.User.getHeroBattle();
        for (int i = 0; i < lstHeroInTeam.Count; i++)
        {
            lstIdHeroNoIgnore.Add(lstHeroInTeam[i].id);
        }
        PopupChooseHeroDungeon.ShowYourself(lstIdHeroNoIgnore);
    }
    #endregion

    #region Nạp DH
    public void NapDHOnClick()
    {
        // The TEAM_SAVE reply goes through the same slot rebuild as TEAM_STATUS in ProcessKEvent.
        GGHttpRequest.getInstance().getTeamSave();
    }
    #endregion
    public void ButtonGoToSelectClick()
    {
        // The select popup is created once and then reused, so later clicks only reload its
        // contents.
        if (m_GoPopupSelectHeros == null)
        {
            m_GoPopupSelectHeros = Instantiate(Util.createPrefab("Prefabs/Scene/QuanDoanh/PopupGridSelectHeros")) as GameObject;
            m_GoPopupSelectHeros.transform.SetParent(Util.CanvasPopupPanel);
            m_GoPopupSelectHeros.name = "PopupGridSelectHeros";
        }

        PopupGridSelectHeros scriptPopupGridSelectHeros = m_GoPopupSelectHeros.GetComponent<PopupGridSelectHeros>();
        scriptPopupGridSelectHeros.LoadAllHeros();
        scriptPopupGridSelectHeros.ClearHeadSelection();
        // The callback is set again on every open, so a confirmed selection always comes back to
        // NapDoiHinh.
        scriptPopupGridSelectHeros.m_ListSelectHerosCb = new PopupGridSelectHeros.DelegateListHeroSelected(NapDoiHinh);
        m_GoPopupSelectHeros.SetActive(true);
    }
    #region Nạp DH
    /// <summary>
    /// Places the chosen heroes in slots by their order in the selection. The first id goes to slot
    /// 0, the second to slot 1, and so on. The list must not hold more ids than there are slots.
    /// </summary>
    public void NapDoiHinh(List<int> arrIdHero)
    {
        List<HeroModel> lstHeroLoaded = new List<HeroModel>();
        for (int i = 0; i < arrIdHero.Count; i++)
        {
            HeroModel hero = UserModel.getInstance().getHero(arrIdHero[i]);
            // slotNumber is overwritten with the selection position, which the placement loop
            // below uses as the slot index.
            hero.slotNumber = i;
            lstHeroLoaded.Add(hero);
        }
        // Hidden and emptied first so slots beyond the chosen team stay empty.
        for (int i = 0; i < lstSlot.Length; i++)
        {
            lstSlot[i].GetComponent<CanvasGroup>().alpha = 0;
            lstSlot[i].hasHero = false;
        }
        for (int i = 0; i < lstHeroLoaded.Count; i++)
        {
            int idSlot = lstHeroLoaded[i].slotNumber;
            lstSlot[idSlot].GetComponent<CanvasGroup>().alpha = 1;
            lstSlot[idSlot].hasHero = true;
            updateHeroToSlot(idSlot, lstHeroLoaded[i]);
        }
        // Keeps the hero already shown when there is one; otherwise the first chosen hero is
        // shown, which needs at least one id in the list.
        if (UserModel.getInstance().currentHeroId != 0)
        {
            fillData(UserModel.getInstance().currentHeroId);
        }
        else
        {
            fillData(lstHeroLoaded[0].id);
        }
        // Runs last because it reads the hasHero flags set by the loops above.
        updateNumberAtk();
    }
    #endregion
    public void CloseClick()
    {
        GameObject.Destroy(this.gameObject);
    }

    #region Show yourself
    public static void showYourself()
    {
        // Builds the popup from its prefab under the shared popup canvas; Start on the new
        // instance then starts loading.
        GameObject go = Util.createPrefabWithParent("Prefabs/KingdomWar/PopupChangeHeroKingofWar", Util.CanvasPopupPanel);
        PopupChangeHeroKingofWarScript script = go.GetComponent<PopupChangeHeroKingofWarScript>();
    }
    #endregion

    // Use this for initialization
    void Start()
    {
        idTeam = PlayerPrefs.GetInt("USE_TEAM", 0);
        List<pbdson.Action> actions = new List<pbdson.Action>();
        // When every hero is already loaded, no action is queued and team status is asked for
        // directly. Otherwise team status is asked for later, when the HERO_LIST reply arrives.
        if (!UserModel.User.getAllHero)
        {
            actions.Add(GGHttpRequest.getInstance().genAction(XConstant.HERO_LIST, null));
            GGHttpRequest.Http.getHeroList();
        }
        if (actions.Count > 0)
        {
            GGHttpRequest.Http.sendSomeRequest(actions);
        }
        else
        {
            GGHttpRequest.getInstance().getTeamStatus();
        }
    }

    #region quai la quai
    public void onClickBatQuai()
    {
        GameObject go = Util.createPrefabWithParent("Prefabs/SortHeroCard/PopupBatQuai", Util.CanvasPopupPanel);
    }

    public void onClickKhacChe()
    {
        GameObject go = Util.createPrefabWithParent("Prefabs/SortHeroCard/PopupKhacChe", Util.CanvasPopupPanel);
    }

    public void CacheTeamClick()
    {
        PopupSaveTeam.ShowYourSelf();
    }

    #endregion
    #region refreshSlot
    /// <summary>
    /// Rebuilds the slots from the user's battle heroes, placing each one by slotNumber. It also
    /// puts slot objects back under the panel named by their slotId.
    /// </summary>
    public void refreshAllSlot()
    {
        List<HeroModel> heroBattle = UserModel.User.getHeroBattle();
        for (int i = 0; i < lstSlot.Length; i++)
        {
            // Parent objects must be named with whole numbers, since the name is parsed as a slot
            // id.
            if (lstSlot[i].slotId != int.Parse(lstSlot[i].transform.parent.name))
            {
                for (int j = 0; j < lstSlot.Length; j++)
                {
                    // Finds the slot whose parent is named after slot i's id, then swaps the two
                    // parents. For example, if slot 3 sits under parent "1" and slot 1 sits under
                    // parent "3", both end up under their own panel.
                    if (lstSlot[i].slotId == int.Parse(lstSlot[j].transform.parent.name))
                    {
                        Transform tUp = lstSlot[i].transform.parent;
                        // Setting transform.parent keeps the world position, so the tweens below
                        // slide each card from where it was to the centre of its new panel.
                        lstSlot[i].transform.parent = lstSlot[j].transform.parent;
                        lstSlot[j].transform.parent = tUp;
                        Util.tweenLocalPosition(lstSlot[i].GetComponent<RectTransform>(), Vector3.zero
                            , 0.3f, GoEaseType.BackInOut, null, null);
                        Util.tweenLocalPosition(lstSlot[j].GetComponent<RectTransform>(), Vector3.zero
                            , 0.1f, GoEaseType.BackInOut, null, null);
                        break;
                    }
                }
            }
            // Hiding happens in the same pass as the parent swap; the heroes are placed
            // afterwards, so empty slots stay hidden.
            lstSlot[i].GetComponent<CanvasGroup>().alpha = 0;
            lstSlot[i].hasHero = false;
        }
        for (int i = 0; i < heroBattle.Count; i++)
        {
            int idSlot = heroBattle[i].slotNumber;
            lstSlot[idSlot].GetComponent<CanvasGroup>().alpha = 1;
            lstSlot[idSlot].hasHero = true;
            updateHeroToSlot(idSlot, heroBattle[i]);
        }
        if (UserModel.getInstance().currentHeroId != 0)
        {
            fillData(UserModel.getInstance().currentHeroId);
        }
        else
        {
            // Needs at least one battle hero when no current hero id is set.
            fillData(heroBattle[0].id);
        }
        updateNumberAtk();
    }
    #endregion
    #region updateHeroToSlot
    /// <summary>
    /// Sets a slot's hero id, card art, class icon and class background. The skin art is used when
    /// idSkin is positive; otherwise the hero's base card art is used.
    /// </summary>
    public void updateHeroToSlot(int slot, HeroModel mHero)
    {
        lstSlot[slot].heroId = mHero.id;
        if (mHero.idSkin > 0)
        {
            lstSlot[slot].imgHero.sprite = Util.getSpriteHeroSkin(mHero.idSkin);
        }
        else
        {
            lstSlot[slot].imgHero.sprite = Util.getSpriteHeroCard(mHero.id);
        }
        lstSlot[slot].imgIcon.sprite = Util.getClassType(mHero.classType);
        lstSlot[slot].GetComponent<Image>().sprite = Util.getSpriteBgrClassType(mHero.classType);
    }
    #endregion
    #region btn change hero fateHero
    /// <summary>
    /// Handles the "changeHero" and "changeEquip" actions; any other string does nothing.
    /// </summary>
    public void btnClick(string action)
    {
        if (action.Equals("changeHero"))
        {
            // The list picker excludes the ids returned by getListIgnoreHero; the chosen hero
            // comes back through onHeroCellClickCallback.
            List<int> listIgnore = PopupListHeroScript.getListIgnoreHero(UserModel.getInstance());
            PopupListHeroScript.showYourSelf(listIgnore, onHeroCellClickCallback);
        }
        else if (action.Equals("changeEquip"))
        {
            // The current hero id is stored so that the equip scene starts on this hero and the
            // panel still shows it afterwards.
            UserModel.getInstance().currentHeroId = heroNow.id;

            PopupHeroEquip.IdHeroBegin = heroNow.id;
            sorted = true;
            LoadScene("EquipScene");
        }
    }

    /// <summary>
    /// Records where the outgoing hero sits, taking its kingdom-war slot and its number, and then
    /// asks the server to equip the chosen hero in place of heroNow.
    /// </summary>
    void onHeroCellClickCallback(object data)
    {
        int idHero = ((HeroModel)data).id;
        HeroModel hero = (HeroModel)data;
        Debug.Log(heroNow.name + " " + heroNow.number + " " + heroNow.slotNumber);
        // type is always 1 here, so the request only depends on the slot number not being -1 and
        // the chosen id being positive.
        heroEquipInfo.type = 1;
        heroEquipInfo.slotNumber = heroNow.slotNumberKingdomWar;
        heroEquipInfo.slotIndex = heroNow.number;
        Debug.Log(idHero + " " + heroEquipInfo.slotNumber);
        if (heroEquipInfo.type != -1 && heroEquipInfo.slotNumber != -1 && idHero > 0)
        {
            GGHttpRequest.Http.heroEquip(heroEquipInfo.type, idHero, heroNow.id);
        }
    }
    #endregion
    #region show Help start
    public void showHelpStart()
    {
        GameObject popup = Util.createPrefabWithParent("Prefabs/CardHeroScene/HeroInfoPopup", Util.CanvasPopupPanel);
        HeroInfoPopupScript script = popup.GetComponent<HeroInfoPopupScript>();
        // Opens the info popup for the hero shown in the detail panel, passing -1 as the second
        // argument.
        script.fillData(heroNow, -1);
    }
    #endregion
    #region update Number atk
    /// <summary>
    /// Numbers the filled cards 1, 2, 3… in panel order and skips empty panels. For example, if
    /// panels 0, 2 and 3 are filled, they get sprites "1", "2" and "3".
    /// </summary>
    public void updateNumberAtk()
    {
        int number = 1;
        for (int i = 0; i < lstPanel.Length; i++)
        {
            SortCardKingdomWar card = lstPanel[i].GetComponentInChildren<SortCardKingdomWar>();
            if (card.hasHero)
            {
                card.imgNumber.sprite = Util.createSprite("Images/SortCardScene/" + number);
                number++;
            }
        }
    }
    #endregion
    #region fill data
    /// <summary>
    /// Makes heroId the current hero, so later rebuilds reopen the panel on it. It then shows its
    /// war stats, name, head and class.
    /// </summary>
    public void fillData(int heroId)
    {
        UserModel.getInstance().currentHeroId = heroId;
        HeroModel hero = UserModel.getInstance().getHero(heroId);
        // When needUpdate is set, getFullInfo is called; the HERO_FULL_INFO handler runs fillData
        // again with the current hero id, so the labels update when that reply arrives.
        if (hero.needUpdate)
        {
            hero.getFullInfo();
        }
        labelAtk.text = hero.atkWar.ToString();
        labelDef.text = hero.defWar.ToString();
        labelHP.text = hero.hpWar.ToString();
        labelAnger.text = hero.anger.ToString();
        labelName.text = hero.name;
        if (hero.idSkin > 0)
        {
            iconHero.sprite = Util.getSpriteHeadHeroSkin(hero.idSkin);
        }
        else
        {
            iconHero.sprite = Util.getSpriteHeroHead(heroId);
        }
        iconClass.sprite = Util.getClassType(hero.classType);
        heroNow = hero;
    }
    #endregion
    // Update is called once per frame
    void Update()
    {

    }
    #region event when ui effect done
    /// <summary>
    /// Sends the arranged order as pairs of hero id and panel index. For example, hero 12 in panel
    /// 0 and hero 7 in panel 2 give [12, 0, 7, 2].
    /// </summary>
    public void onSortHeroCardDone()
    {
        CommonVector mCommonVector = new CommonVector();
        for (int i = 0; i < lstPanel.Length; i++)
        {
            SortCardKingdomWar card = lstPanel[i].GetComponentInChildren<SortCardKingdomWar>();
            if (card.hasHero)
            {
                mCommonVector.aLong.Add(card.heroId);
                mCommonVector.aLong.Add(i);
                Debug.Log(i + " " + card.heroId);
            }
        }
        // A team id of zero is never written back, so the value saved under USE_TEAM stays as it
        // was.
        if (idTeam != 0)
        {
            PlayerPrefs.SetInt("USE_TEAM", idTeam);
        }
        GGHttpRequest.getInstance().SortHeroCardKingdomWar(mCommonVector);
    }
    #endregion
    public void SetTeamId(int teamID)
    {
        idTeam = teamID;
    }
    /// <summary>
    /// Handles the server replies for this popup; the base class gets each event first.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.HERO_FULL_INFO)
        {
            List<HeroModel> heroBattle = UserModel.User.getHeroBattle();
            if (UserModel.getInstance().currentHeroId != 0)
            {
                fillData(UserModel.getInstance().currentHeroId);
            }
            else
            {
                fillData(heroBattle[0].id);
            }
        }
        else if (eventId == XConstant.ACTION_SORT_CARD)
        {
            // On sort confirmation, each hero's slotNumber is set to the index of the panel it now
            // sits in, and then the next scene is loaded.
            sorted = false;
            for (int i = 0; i < lstPanel.Length; i++)
            {
                CardHeroSorting card = lstPanel[i].GetComponentInChildren<CardHeroSorting>();
                if (card.hasHero)
                {
                    UserModel.getInstance().getHero(card.heroId).slotNumber = i;
                }
            }
            LoadScene(UserModel.getInstance().nextScene);
        }
        else if (eventId == XConstant.HERO_LIST)
        {
            // A hero list reply comes from Start, so the team status is asked for next.
            GGHttpRequest.getInstance().getTeamStatus();
        }
        else if (eventId == XConstant.HERO_EQUIP)
        {
            // The outgoing hero leaves the battle. The parsed replacement takes over the number
            // and kingdom-war slot saved in heroEquipInfo, and is then stored and drawn in that
            // slot.
            heroNow.isBattle = false;
            PbHero hero = GGHttpRequest.parse<PbHero>(data);
            HeroModel mHero = HeroModel.parse(hero, true);
            mHero.number = heroEquipInfo.slotIndex;
            mHero.slotNumberKingdomWar = heroEquipInfo.slotNumber;
            mHero.isBattle = true;
            mHero.makeAllFateUpdate();
            UserModel.User.addHero(mHero);
            // idTarget is not set anywhere here, so this branch depends on the value heroEquipInfo
            // already holds.
            if (heroEquipInfo.idTarget != -1)
            {
                HeroModel fateHero = UserModel.User.getHero(heroEquipInfo.idTarget);
                fateHero.clearAllEquip();
                fateHero.makeAllFateUpdate();
            }
            fillData(mHero.id);
            Debug.Log(mHero.slotNumber);
            updateHeroToSlot(mHero.slotNumberKingdomWar, mHero);
            heroEquipInfo = (PopupHeroEquip.HeroEquipStruct)"default";
        }
        else if (XConstant.TEAM_STATUS == eventId || XConstant.TEAM_SAVE == eventId)
        {
            CommonVector command = GGHttpRequest.parse<CommonVector>(data);
            List<HeroModel> lstHero = new List<HeroModel>();
            // The reply is a flat list of five numbers per hero: id, kingdom-war slot, attack,
            // defence, hp. For example, [5, 2, 300, 150, 900] puts hero 5 in slot 2 with those war
            // stats. The list length must be a multiple of five.
            for (int i = 0; i < command.aLong.Count; i += 5)
            {
                int id = (int)command.aLong[i];
                int number = (int)command.aLong[i + 1];
                atk = (int)command.aLong[i + 2];
                def = (int)command.aLong[i + 3];
                hp = (int)command.aLong[i + 4];
                HeroModel heroLoad = UserModel.getInstance().getHero(id);
                heroLoad.slotNumberKingdomWar = number;
                heroLoad.atkWar = atk;
                heroLoad.defWar = def;
                heroLoad.hpWar = hp;
                lstHero.Add(heroLoad);
            }
            
            // Same parent realignment as in refreshAllSlot, done before placing heroes so that
            // each slot index matches its panel.
            for (int i = 0; i < lstSlot.Length; i++)
            {
                if (lstSlot[i].slotId != int.Parse(lstSlot[i].transform.parent.name))
                {
                    for (int j = 0; j < lstSlot.Length; j++)
                    {
                        if (lstSlot[i].slotId == int.Parse(lstSlot[j].transform.parent.name))
                        {
                            Transform tUp = lstSlot[i].transform.parent;
                            lstSlot[i].transform.parent = lstSlot[j].transform.parent;
                            lstSlot[j].transform.parent = tUp;
                            Util.tweenLocalPosition(lstSlot[i].GetComponent<RectTransform>(), Vector3.zero
                                , 0.3f, GoEaseType.BackInOut, null, null);
                            Util.tweenLocalPosition(lstSlot[j].GetComponent<RectTransform>(), Vector3.zero
                                , 0.1f, GoEaseType.BackInOut, null, null);
                            break;
                        }
                    }
                }
            }
            for (int i = 0; i < lstSlot.Length; i++)
            {
                lstSlot[i].GetComponent<CanvasGroup>().alpha = 0;
                lstSlot[i].hasHero = false;
            }
            for (int i = 0; i < lstHero.Count; i++)
            {
                // Heroes are placed by slotNumberKingdomWar from the reply, not by slotNumber as
                // in refreshAllSlot.
                int idSlot = lstHero[i].slotNumberKingdomWar;
                lstSlot[idSlot].GetComponent<CanvasGroup>().alpha = 1;
                lstSlot[idSlot].hasHero = true;
                updateHeroToSlot(idSlot, lstHero[i]);
            }
            if (UserModel.getInstance().currentHeroId != 0)
            {
                fillData(UserModel.getInstance().currentHeroId);
            }
            else
            {
                // Needs the reply to hold at least one hero when no current hero id is set.
                fillData(lstHero[0].id);
            }
            updateNumberAtk();
        }
        else if (XConstant.TEAM_SORT == eventId)
        {
            // Shows a confirmation toast for 1.5 seconds.
            Toast.show("Lưu đội hình thành công!", 1.5f);
        }
    }
}
