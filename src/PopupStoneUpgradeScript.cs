/*
 * Shows a popup for one stone in a hero's slot and sets its action button from server replies.
 * ShowYourself builds the popup, stores the slot and status, and fills it from the stone while the
 * owned count is still zero. It then asks the server for the real count, and the COUNT_USER_STONE
 * reply rewrites the count, star icon and button label. upgradeGem picks one of three requests
 * from the count and the stone level, and ProcessKEvent handles each reply: a map list popup, a
 * fusion status popup, a count refresh, or closing after an equip. The static isBlockReceptGhep
 * flag, cleared in initData, gates the count and fusion replies.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;

public class PopupStoneUpgradeScript : GameStateListener
{

    /// <summary>
    /// Default only; ShowYourself always overwrites it with the caller's scene name.
    /// </summary>
    public string backScene = "EquipScene";
    public Text nameGem;
    public Text detailGem;
    public Image iconGem;
    public Image border;
    public Text level;
    public Image iconStart;
    public Text labelStart;
    public Text labelnumberSohuu;
    public GameObject btnChange;
    /// <summary>
    /// Passed to UserModel as m_StoneMax when the player is sent to find a level 1 or 2 stone;
    /// nothing shown here changes it from 1.
    /// </summary>
    private int m_numberNgocMax = 1;
    private int m_slotGem;
    private int id;
    /// <summary>
    /// A value of 2 hides the action button in every refresh and makes upgradeGem return at once;
    /// other values leave the button active.
    /// </summary>
    private int m_status;
    private int m_currentType;
    /// <summary>
    /// Owned count of this stone and level. It stays 0 until a COUNT_USER_STONE or
    /// STONE_SOUL_FUSION reply arrives, and it chooses both the button label and the upgradeGem
    /// branch.
    /// </summary>
    private int m_numberNgoc;
    private OnPublicDataCallback m_onChangeClickCB;
    private StoneModel stoneCur;
    private HeroModel heroCur;
    /// <summary>
    /// Static, so it is shared by every open instance. While true, the count, fusion and
    /// fusion-status replies are ignored. Only initData resets it, to false.
    /// </summary>
    public static bool isBlockReceptGhep = false;


    public Text Action_btn;
    public GameObject btn_ghep;
    public ItemUIScript item1;

    void Start()
    {
        // The change button is hidden when this popup is opened from the inventory scene.
        if (isSameScene("InventoryScene"))
        {
            btnChange.SetActive(false);
        }
        this.GetComponent<TweenPopup>().onShow(null, null);

    }

    // Update is called once per frame
    void Update()
    {

    }

    public static void ShowYourself(HeroModel hero, StoneModel mGem, int slotGem, int status, string scene_back, OnPublicDataCallback onChangeClickCallback = null)
    {
        GameObject prefab_obj = Util.createPrefab("Prefabs/InventoryScene/PopupStoneInfo");
        GameObject obj = (GameObject)GameObject.Instantiate(prefab_obj);
        obj.transform.SetParent(Util.CanvasPopupPanel);
        PopupStoneUpgradeScript script = obj.GetComponent<PopupStoneUpgradeScript>();
        // These fields must be set before initData, because initData reads m_status to decide
        // whether the action button is shown.
        script.m_slotGem = slotGem;
        script.m_currentType = 15;
        script.m_status = status;
        script.backScene = scene_back;
        script.initData(hero, mGem);
        // Sent after initData, so the popup first shows a count of 0. The COUNT_USER_STONE reply
        // then replaces the count and relabels the button.
        GGHttpRequest.getInstance().getCountStone(mGem.resKey, mGem.level);

    }

    public void upgradeGem()
    {
        // Status 2 is view only, so the button does nothing.
        if (m_status == 2)
        {
            return;
        }
        btn_ghep.gameObject.SetActive(true);
        // Three routes. With no stone owned, levels 1 and 2 ask which maps drop it, and higher
        // levels ask for fusion status. With stones owned, the request is for the slot so the
        // stone can be set.
        if (m_numberNgoc == 0)
        {
            if (stoneCur.level == 1 || stoneCur.level == 2)
            {
                // Đá cấp 1,2 không thể ghép được nên ra ngoài chọn map
                UserModel.getInstance().m_idStone = stoneCur.resKey;
                // Always 0 here, because this branch runs only when the owned count is 0.
                UserModel.getInstance().m_StoneHave = 0;
                UserModel.getInstance().m_StoneMax = m_numberNgocMax;
                UserModel.getInstance().m_levelStone = stoneCur.level;
                // The map list comes back as FIND_STONE_BY_MAP and is shown by ProcessKEvent.
                GGHttpRequest.getInstance().findStoneByMap(stoneCur.resKey, stoneCur.level);
            }
            else
            {
                // Ghép đá cấp 1 --> 2 --> 3
                GGHttpRequest.getInstance().getStoneFusionStatus(stoneCur.resKey, stoneCur.level, m_slotGem);
            }
        }
        else if (m_numberNgoc > 0)
        {
            // Gắn đá
            GGHttpRequest.getInstance().getSLotStone(heroCur.id, m_slotGem);
        }
    }

    public void close()
    {
        this.GetComponent<TweenPopup>().onHide(null, null);
    }

    public void initData(HeroModel hero, StoneModel mGem)
    {
        isBlockReceptGhep = false;
        heroCur = hero;
        stoneCur = mGem;
        nameGem.text = mGem.name;
        detailGem.text = mGem.desc;
        iconGem.sprite = Util.getSpriteStone(mGem.resKey, mGem.level);
        // The copied database entry, looked up by the stone id, is used only for its name in the
        // ownership label.
        StoneModel _stone = (StoneModel)GGDataBase.DB.dataStone[mGem.id].ShallowCopy();
        // On the first call from ShowYourself m_numberNgoc is still 0, so this label reads 0 until
        // the count reply rewrites it.
        labelnumberSohuu.text = "Sở hữu " + m_numberNgoc + " " + _stone.name + " cấp " + mGem.level;
        level.text = "Cấp: " + mGem.level;
        iconStart.sprite = Util.getSpriteIcon(mGem.resKey);
        id = mGem.id;
        item1.setStoneAllTexture(15, mGem.resKey, mGem.level);
        item1.fillTextNum(m_numberNgoc);
        // Label choice, the same as in both count replies. For example, a level 2 stone with count
        // 0 shows "Nhận", a level 3 stone with count 0 shows "Ghép", and any positive count shows
        // "Khảm".
        if (m_status == 2)
        {
            btn_ghep.gameObject.SetActive(false);
        }
        else
        {
            btn_ghep.gameObject.SetActive(true);
            if (m_numberNgoc == 0)
            {
                Action_btn.text = "Ghép";
                if (mGem.level == 1 || mGem.level == 2)
                {
                    // đá cấp 1 và 2 chỉ có thể nhận từ ải
                    Action_btn.text = "Nhận";
                }
            }
            else if (m_numberNgoc > 0)
            {
                Action_btn.text = "Khảm";
            }
        }
    }
    


    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        // The reply holds aLong[0] = owned count, [1] = current star count and [2] = the icon key
        // for the star image.
        if (eventId == XConstant.COUNT_USER_STONE)
        {
            if (!isBlockReceptGhep)
            {
                CommonVector resp = GGHttpRequest.parse<CommonVector>(data);
                m_numberNgoc = (int)resp.aLong[0];
                int numberStartCur = (int)resp.aLong[1];
                int keyIcon = (int)resp.aLong[2];
                iconStart.sprite = Util.getSpriteIcon(keyIcon);
                // The stone name comes from the database by stoneCur.id, not from the reply.
                StoneModel _stone = (StoneModel)GGDataBase.DB.dataStone[stoneCur.id].ShallowCopy();
                labelnumberSohuu.text = "Sở hữu " + m_numberNgoc + " " + _stone.name + " cấp " + stoneCur.level;
                labelStart.text = "" + numberStartCur;
                item1.fillTextNum(m_numberNgoc);
                if (m_status == 2)
                {
                    btn_ghep.gameObject.SetActive(false);
                }
                else
                {
                    btn_ghep.gameObject.SetActive(true);
                    if (m_numberNgoc == 0)
                    {
                        Action_btn.text = "Ghép";
                        if (stoneCur.level == 1 || stoneCur.level == 2)
                        {
                            // đá cấp 1 và 2 chỉ có thể nhận từ ải
                            Action_btn.text = "Nhận";
                        }
                    }
                    else if (m_numberNgoc > 0)
                    {
                        Action_btn.text = "Khảm";
                    }
                }
            }

        }
        else if (eventId == XConstant.FIND_STONE_BY_MAP)
        {
            CommonVector resp = GGHttpRequest.parse<CommonVector>(data);
            List<MapByStoneModel> lst = new List<MapByStoneModel>();
            // The map list is flat triples of map id, mission id and status. For example,
            // [4,12,1,5,3,0] gives two entries: map 4 mission 12 status 1, and map 5 mission 3
            // status 0.
            for (int i = 0; i < resp.aLong.Count; i += 3)
            {
                int idMap = (int)resp.aLong[i];
                int idMission = (int)resp.aLong[i + 1];
                int status = (int)resp.aLong[i + 2];
                MapByStoneModel map = new MapByStoneModel();
                map.mapId = idMap;
                map.missionId = idMission;
                map.status = status;
                lst.Add(map);
            }
            // A current map id of 0 or less is raised to 1 before the map popup opens.
            if (UserModel.User.mapNow.idMap <= 0)
            {
                UserModel.User.mapNow.idMap = 1;
            }
            // The close callback passed to the map popup is empty, so this popup does nothing when
            // that one closes.
            PopupMapByStone.showYourSelf(lst, heroCur.id, 15, (data1) =>
            {
            });

        }
        else if (eventId == XConstant.STONE_SOUL_FUSION)
        {
            if (!isBlockReceptGhep)
            {
                // Clearing these flags makes the next screen that checks them fetch again. For
                // example, PopupUpgradeCophu.setMaterial requests the bag when getAllItemUse is
                // false.
                UserModel.getInstance().getAllStone = false;
                UserModel.getInstance().getAllItemUse = false;
                CommonVector resp = GGHttpRequest.parse<CommonVector>(data);
                m_numberNgoc = (int)resp.aLong[0];
                int numberStartCur = (int)resp.aLong[1];
                // This reply keeps the icon key at index 3, not 2 as in COUNT_USER_STONE. Indexes
                // 0 and 1 match.
                int keyIcon = (int)resp.aLong[3];
                iconStart.sprite = Util.getSpriteIcon(keyIcon);
                StoneModel _stone = (StoneModel)GGDataBase.DB.dataStone[stoneCur.id].ShallowCopy();
                labelnumberSohuu.text = "Sở hữu " + m_numberNgoc + " " + _stone.name + " cấp " + stoneCur.level;
                labelStart.text = "" + numberStartCur;
                item1.fillTextNum(m_numberNgoc);
                if (m_status == 2)
                {
                    btn_ghep.gameObject.SetActive(false);
                }
                else
                {
                    btn_ghep.gameObject.SetActive(true);
                    if (m_numberNgoc == 0)
                    {
                        Action_btn.text = "Ghép";
                        if (stoneCur.level == 1 || stoneCur.level == 2)
                        {
                            // đá cấp 1 và 2 chỉ có thể nhận từ ải
                            Action_btn.text = "Nhận";
                        }
                    }
                    else if (m_numberNgoc > 0)
                    {
                        Action_btn.text = "Khảm";
                    }
                }
            }

        }
        else if (eventId == XConstant.EQUIP_STONE_TO_SLOT)
        {
            CommonVector resp = GGHttpRequest.parse<CommonVector>(data);
            AudioClip clip = Resources.Load<AudioClip>("Sounds/effect/magic_snow");
            GGSoundManager.Sound.playSFX(clip);
            // The popup is destroyed at once after the sound, without the hide tween that close
            // plays.
            Destroy(gameObject);

        }
        else if (eventId == XConstant.STONE_SOUL_FUSION_STATUS)
        {
            if (!isBlockReceptGhep)
            {
                CommonVector resp = GGHttpRequest.parse<CommonVector>(data);
                // The header is aLong[0] = current star, aLong[1] = status (1 to 3, the number of
                // slot blocks that follow) and aString[0] = the attribute list passed through to
                // the upgrade popup.
                int status = (int)resp.aLong[1];
                int currentStarStone = (int)resp.aLong[0];
                string thuocTinhList = resp.aString[0];
                // Removing the two header values puts the first slot block at index 0.
                resp.aLong.RemoveAt(0);
                resp.aLong.RemoveAt(0);
                int type1 = 0, cLevel1 = 0, maxLevel1 = 0, levelMember1 = 0, levelMax = 0, levelToLvUp = 0;
                int HaveSlot2 = 0, type2 = 0, cLevel2 = 0, maxLevel2 = 0, levelMember2 = 0;
                int HaveSlot3 = 0, type3 = 0, cLevel3 = 0, maxLevel3 = 0, levelMember3 = 0;

                if (status == 1)
                {
                    type1 = (int)resp.aLong[0];
                    // Slot 1 values are read and removed only when its type is 15 or 16.
                    if (type1 == 15 || type1 == 16)
                    {
                        cLevel1 = (int)resp.aLong[1];
                        maxLevel1 = (int)resp.aLong[2];
                        levelMember1 = (int)resp.aLong[3];
                        levelMax = (int)resp.aLong[4];
                        levelToLvUp = (int)resp.aLong[5];
                        // Six removals drop the type and its five values, so the next block begins
                        // at index 0.
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                    }
                }
                else if (status == 2)
                {
                    type1 = (int)resp.aLong[0];
                    if (type1 == 15 || type1 == 16)
                    {
                        cLevel1 = (int)resp.aLong[1];
                        maxLevel1 = (int)resp.aLong[2];
                        levelMember1 = (int)resp.aLong[3];
                        levelMax = (int)resp.aLong[4];
                        levelToLvUp = (int)resp.aLong[5];
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                    }

                    // With status 2 the slot 2 block is the last one, so it is read in place
                    // without removals.
                    HaveSlot2 = (int)resp.aLong[0];
                    if (HaveSlot2 == 1)
                    {
                        type2 = (int)resp.aLong[1];
                        cLevel2 = (int)resp.aLong[2];
                        maxLevel2 = (int)resp.aLong[3];
                        levelMember2 = (int)resp.aLong[4];
                    }
                }
                else if (status == 3)
                {
                    type1 = (int)resp.aLong[0];
                    if (type1 == 15 || type1 == 16)
                    {
                        cLevel1 = (int)resp.aLong[1];
                        maxLevel1 = (int)resp.aLong[2];
                        levelMember1 = (int)resp.aLong[3];
                        levelMax = (int)resp.aLong[4];
                        levelToLvUp = (int)resp.aLong[5];
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                    }

                    // Worked trace for status 3 after the header removal: [15,3,5,2,10,4,
                    // 1,16,2,5,1, 0]. Slot 1 reads type 15, level 3, max 5, member 2, level max 10
                    // and level-to-up 4. Slot 2 has flag 1, type 16, level 2, max 5 and member 1.
                    // Slot 3 has flag 0.
                    HaveSlot2 = (int)resp.aLong[0];
                    if (HaveSlot2 == 1)
                    {
                        type2 = (int)resp.aLong[1];
                        cLevel2 = (int)resp.aLong[2];
                        maxLevel2 = (int)resp.aLong[3];
                        levelMember2 = (int)resp.aLong[4];

                        // The five removals drop the flag and four values when the flag is 1; a 0
                        // flag is removed alone below.
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                        resp.aLong.RemoveAt(0);
                    }
                    else
                    {
                        resp.aLong.RemoveAt(0);
                    }

                    // Slot 3 values are read only when its flag is 1; otherwise the popup gets
                    // zeros.
                    HaveSlot3 = (int)resp.aLong[0];
                    if (HaveSlot3 == 1)
                    {
                        type3 = (int)resp.aLong[1];
                        cLevel3 = (int)resp.aLong[2];
                        maxLevel3 = (int)resp.aLong[3];
                        levelMember3 = (int)resp.aLong[4];
                    }

                }

                // The upgrade popup is created under the popup canvas and gets the hero and stone
                // before it is filled.
                GameObject objPopup = Util.createPrefabWithParent("Prefabs/Scene/Equip/PopupUpgradeSoulStone", Util.CanvasPopupPanel);
                PopupUpgradeSoulStone script = objPopup.GetComponent<PopupUpgradeSoulStone>();
                script.curHero = heroCur;
                script.curStone = stoneCur;
                // fillData runs before the slot setters. The number of setSlotItem calls that
                // follow equals status, and any other status leaves every slot unset.
                script.fillData(status, stoneCur.resKey, stoneCur.level, m_slotGem, thuocTinhList);
                if (status == 1)
                {
                    script.setSlotItem1(type1, cLevel1, maxLevel1, levelMember1, levelMax, levelToLvUp);
                }
                else if (status == 2)
                {
                    script.setSlotItem1(type1, cLevel1, maxLevel1, levelMember1, levelMax, levelToLvUp);
                    script.setSlotItem2(HaveSlot2, type2, cLevel2, maxLevel2, levelMember2);
                }
                else if (status == 3)
                {
                    Debug.Log("MAX: " + levelMax + "|" + maxLevel2 + "|" + maxLevel3);
                    script.setSlotItem1(type1, cLevel1, maxLevel1, levelMember1, levelMax, levelToLvUp);
                    script.setSlotItem2(HaveSlot2, type2, cLevel2, maxLevel2, levelMember2);
                    script.setSlotItem3(HaveSlot3, type3, cLevel3, maxLevel3, levelMember3);
                }
            }

        }

    }
}
