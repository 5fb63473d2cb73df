/*
 * Shows a small popup for one stone in a hero's slot, with its owned count and a button that
 * starts fusion. ShowYourself creates the popup, asks the server for the stone count, sets the
 * slot and status and then calls initData; server replies reach ProcessKEvent. The count and
 * fusion replies refresh the owned count and the button, and the equip reply destroys the popup.
 * The fusion status reply is a variable-length list that is read in stages and passed to a new
 * PopupUpgradeSoulStone. The static PopupStoneUpgradeScript.isBlockReceptGhep flag is held true
 * while this popup is open.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;

public class PopupStoneUpgradeMini : GameStateListener
{

    public Text nameGem, detailGem;
    public Image iconGem, border;
    public Text level;
    public Image iconStart;
    public Text labelStart, labelnumberSohuu;


    public GameObject btnChange;

    /// <summary>
    /// Slot index passed on to the fusion status request and to PopupUpgradeSoulStone.fillData.
    /// </summary>
    public int slotGem;

    /// <summary>
    /// status 2 hides btn_ghep and disables upgradeGem; currentType is set to 15 by ShowYourself.
    /// </summary>
    public int id, status, currentType;

    /// <summary>
    /// Owned count of this stone, overwritten by the COUNT_USER_STONE and STONE_SOUL_FUSION
    /// replies.
    /// </summary>
    public int numberNgoc;



    private OnPublicDataCallback onChangeClickCB;

    private StoneModel stoneCur;

    private HeroModel heroCur;
    public Text Action_btn;
    public GameObject btn_ghep;
    /// <summary>
    /// A fusion status request is sent only when status isn't 2 and numberNgoc is 0, which is the
    /// same case in which btn_ghep is shown.
    /// </summary>
    public void upgradeGem()
    {
        if (status == 2)
        {
        }
        else if (numberNgoc == 0)
        {
            GGHttpRequest.getInstance().getStoneFusionStatus(stoneCur.resKey, stoneCur.level, slotGem);
        }
        else if (numberNgoc > 0)
        {
        }
    }
    /// <summary>
    /// Clears the static flag set by initData along with hiding the popup.
    /// </summary>
    public void close()
    {
        GetComponent<TweenPopup>().onHide();
        PopupStoneUpgradeScript.isBlockReceptGhep = false;
    }


    public ItemUIScript item1;
    int m_numberNgocMax;
    /// <summary>
    /// numberNgoc is shown with its value at this moment, and the COUNT_USER_STONE reply later
    /// overwrites both labels that use it.
    /// </summary>
    public void initData(HeroModel hero, StoneModel mGem)
    {
        // Set while this popup is open; cleared in close() and when the equip reply destroys it.
        PopupStoneUpgradeScript.isBlockReceptGhep = true;
        heroCur = hero;
        stoneCur = mGem;
        nameGem.text = mGem.name;
        detailGem.text = mGem.desc;
        iconGem.sprite = Util.getSpriteStone(mGem.resKey, mGem.level);
        // The display name comes from the stone table by id, while level is taken from mGem.
        StoneModel item = (StoneModel)GGDataBase.DB.dataStone[mGem.id].ShallowCopy();
        labelnumberSohuu.text = "Sở hữu " + numberNgoc + " " + item.name+" cấp "+ mGem.level ;
        level.text = "Cấp: " + mGem.level;
        iconStart.sprite = Util.getSpriteIcon(mGem.resKey);
        id = mGem.id;


        item1.setStoneAllTexture(15, mGem.resKey, mGem.level);
        item1.fillTextNum(numberNgoc);
        // Status 2 hides the button entirely; otherwise an owned count of 0 shows it, and stones
        // of level 1 or 2 get the alternative label.
        if (status == 2)
        {
            btn_ghep.gameObject.SetActive(false);
        }
        else
        {
            btn_ghep.gameObject.SetActive(true);
            if (numberNgoc == 0)
            {
                Action_btn.text = "Ghép";
                if (mGem.level == 1 || mGem.level == 2)
                {
                    Action_btn.text = "Nhận";
                }
            }
            else if (numberNgoc > 0)
            {
            }
        }
    }





    void Start()
    {
        // btnChange is hidden when the popup opens in InventoryScene.
        if (this.isSameScene("InventoryScene"))
        {
            btnChange.SetActive(false);
        }
        GetComponent<TweenPopup>().onShow();
    }

    void Update()
    {
    }

    /// <summary>
    /// The count request goes out before initData.
    /// </summary>
    public static void ShowYourself(HeroModel hero, StoneModel mGem, int slotGem, int status, string scene_back, OnPublicDataCallback onChangeClickCallback = null)
    {
        var x_Prefab_Item = Util.createPrefab("Prefabs/Scene/Equip/PopupStoneInfoMini");
        var obj = (GameObject)Instantiate(x_Prefab_Item);

        obj.transform.SetParent(Util.CanvasPopupPanel);
        var battle = obj.GetComponent<PopupStoneUpgradeMini>();
        GGHttpRequest.getInstance().getCountStone(mGem.resKey, mGem.level);
        // status must be set before initData, because initData decides from it whether btn_ghep is
        // visible.
        battle.slotGem = slotGem;
        battle.currentType = 15;
        battle.status = status;
        battle.initData(hero, mGem);
        // backScene is set after initData, so initData always runs with the default value.
        battle.backScene = scene_back;
    }
    /// <summary>
    /// Defaults to EquipScene unless ShowYourself sets it.
    /// </summary>
    public string backScene = "EquipScene";

    /// <summary>
    /// Each branch reads its values from the CommonVector that GGHttpRequest.parse builds from the
    /// raw reply.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.COUNT_USER_STONE)
        {
            
            pbdson.CommonVector cv = GGHttpRequest.parse<pbdson.CommonVector>(data);

            //cv.aLong[0] num ngoc 
            this.numberNgoc = (int)cv.aLong[0];
            //cv.aLong[1] =  cap ngoc
            var levelStart = (int)cv.aLong[1];
            //cv.aLong[2] =  type ngoc
            var typeStart = (int)cv.aLong[2];

            iconStart.sprite = Util.getSpriteIcon(typeStart);
            StoneModel item = (StoneModel)GGDataBase.DB.dataStone[stoneCur.id].ShallowCopy();
            labelnumberSohuu.text = "Sở hữu " + numberNgoc + " " + item.name +" cấp "+ stoneCur.level;
            labelStart.text = "" + levelStart;

            
            item1.fillTextNum(numberNgoc);
            // The button is shown only for an owned count of 0, which matches the condition in
            // upgradeGem.
            if (numberNgoc == 0)
            {
                btn_ghep.gameObject.SetActive(true);
            }
            else
            {
                btn_ghep.gameObject.SetActive(false);
            }
        }
        else if (eventId == XConstant.STONE_SOUL_FUSION)
        {
            // Both UserModel loaded flags are reset before the fusion result is read.
            UserModel.getInstance().getAllStone = false;
            UserModel.getInstance().getAllItemUse = false;
            pbdson.CommonVector cv = GGHttpRequest.parse<pbdson.CommonVector>(data);

            //cv.aLong[0] num ngoc 
            numberNgoc = (int)cv.aLong[0];
            //cv.aLong[1] =  cap ngoc
            var levelStart = (int)cv.aLong[1];
            // This reply takes the type from aLong[3], not aLong[2] as in the count reply.
            var typeStart = (int)cv.aLong[3];
            Debug.Log("TYPE1: "+typeStart);
            iconStart.sprite = Util.getSpriteIcon(typeStart);
            StoneModel item = (StoneModel)GGDataBase.DB.dataStone[stoneCur.id].ShallowCopy();
            labelnumberSohuu.text = "Sở hữu " + numberNgoc + " " + item.name+" cấp "+ stoneCur.level;
            labelStart.text = "" + levelStart;

            
            item1.fillTextNum(numberNgoc);
            if (numberNgoc == 0)
            {
                btn_ghep.gameObject.SetActive(true);
            }
            else
            {
                btn_ghep.gameObject.SetActive(false);
            }
        }
        else if (eventId == XConstant.EQUIP_STONE_TO_SLOT)
        {
            // A successful equip clears the static flag and destroys the popup without the hide
            // tween, then plays a sound effect.
            pbdson.CommonVector cv = GGHttpRequest.parse<pbdson.CommonVector>(data);

            PopupStoneUpgradeScript.isBlockReceptGhep = false;
            Destroy(gameObject);
            AudioClip au = Resources.Load<AudioClip>("Sounds/effect/magic_snow");
            GGSoundManager.Sound.playSFX(au, false);
        }
        else if (eventId == XConstant.STONE_SOUL_FUSION_STATUS)
        {
            // Layout: aLong[0] is a completion flag, aLong[1] is the star count and aString[0] is
            // the actor name, followed by one block per star. Each block is consumed from the
            // front with RemoveAt(0), so every later read starts at index 0.
            pbdson.CommonVector cv = GGHttpRequest.parse<pbdson.CommonVector>(data);

            int star = (int)cv.aLong[1];
            int isCompleteFusion = (int)cv.aLong[0];
            string actorName = cv.aString[0];

            // The two header values are dropped so that the star 1 block begins at index 0.
            cv.aLong.RemoveAt(0);
            cv.aLong.RemoveAt(0);
            //star 1

            int typeStar1 = 0;
            int levelStar1 = 0;

            int star1MaterialTotalRequiredNum1 = 0;
            int star1MaterialTotalRequiredNum2 = 0;
            int star1MaterialTotalRequiredNum3 = 0;
            int star1MaterialTotalRequiredNum4 = 0;

            //star2
            int star2IsMaterial = 0;

            int star2ExtraMaterialTotalRequiredNum1 = 0;
            int star2ExtraMaterialTotalRequiredNum2 = 0;
            int star2ExtraMaterialTotalRequiredNum3 = 0;
            int star2ExtraMaterialTotalRequiredNum4 = 0;


            //star3
            int star3IsMaterial = 0;


            int star3Extra1MaterialTotalRequiredNum1 = 0;
            int star3Extra1MaterialTotalRequiredNum2 = 0;
            int star3Extra1MaterialTotalRequiredNum3 = 0;
            int star3Extra1MaterialTotalRequiredNum4 = 0;

            // Star 1 block: type at 0; only for type 15 or 16 do a level and four counts follow at
            // 1 to 5.
            if (star == 1)
            {
                typeStar1 = (int)cv.aLong[0];

                if (typeStar1 == 15 || typeStar1 == 16)
                {
                    levelStar1 = (int)cv.aLong[1];

                    star1MaterialTotalRequiredNum1 = (int)cv.aLong[2];
                    star1MaterialTotalRequiredNum2 = (int)cv.aLong[3];
                    star1MaterialTotalRequiredNum3 = (int)cv.aLong[4];
                    star1MaterialTotalRequiredNum4 = (int)cv.aLong[5];




                    // Six entries (type, level and four counts) are removed, but only when the
                    // type was 15 or 16.
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);

                }


            }
            else if (star == 2)
            {

                typeStar1 = (int)cv.aLong[0];

                if (typeStar1 == 15 || typeStar1 == 16)
                {
                    levelStar1 = (int)cv.aLong[1];

                    star1MaterialTotalRequiredNum1 = (int)cv.aLong[2];
                    star1MaterialTotalRequiredNum2 = (int)cv.aLong[3];
                    star1MaterialTotalRequiredNum3 = (int)cv.aLong[4];
                    star1MaterialTotalRequiredNum4 = (int)cv.aLong[5];



                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);

                }
                // Star 2 block: a flag at 0, and when it is 1, four counts at 1 to 4. Nothing is
                // read after it for two stars, so no entries are removed.
                star2IsMaterial = (int)cv.aLong[0];

                //Check if have material for star 2
                if (star2IsMaterial == 1)
                {
                    star2ExtraMaterialTotalRequiredNum1 = (int)cv.aLong[1];
                    star2ExtraMaterialTotalRequiredNum2 = (int)cv.aLong[2];
                    star2ExtraMaterialTotalRequiredNum3 = (int)cv.aLong[3];
                    star2ExtraMaterialTotalRequiredNum4 = (int)cv.aLong[4];

                }
            }
            else if (star == 3)
            {

                // Example for three stars with type 15 and both flags 1: after the header the list
                // is 15, L, a, b, c, d, 1, e, f, g, h, 1, i, j, k, l. The star 1 block reads L and
                // a to d, the star 2 block reads e to h and the star 3 block reads i to l.
                typeStar1 = (int)cv.aLong[0];

                if (typeStar1 == 15 || typeStar1 == 16)
                {
                    levelStar1 = (int)cv.aLong[1];

                    star1MaterialTotalRequiredNum1 = (int)cv.aLong[2];
                    star1MaterialTotalRequiredNum2 = (int)cv.aLong[3];
                    star1MaterialTotalRequiredNum3 = (int)cv.aLong[4];
                    star1MaterialTotalRequiredNum4 = (int)cv.aLong[5];



                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);

                }
                star2IsMaterial = (int)cv.aLong[0];

                //Check if have material for star 2
                if (star2IsMaterial == 1)
                {
                    star2ExtraMaterialTotalRequiredNum1 = (int)cv.aLong[1];
                    star2ExtraMaterialTotalRequiredNum2 = (int)cv.aLong[2];
                    star2ExtraMaterialTotalRequiredNum3 = (int)cv.aLong[3];
                    star2ExtraMaterialTotalRequiredNum4 = (int)cv.aLong[4];

                    // Removes the star 2 flag and its four counts, five entries in all, so that
                    // the star 3 flag moves to index 0.
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);



                }
                else
                {
                    // Without star 2 materials, only the flag itself is removed.
                    cv.aLong.RemoveAt(0);
                }


                // The star 2 block, including its flag, has been removed, so the star 3 flag is
                // read here from index 0.
                star3IsMaterial = (int)cv.aLong[0];

                //Check if have material for star 3
                if (star3IsMaterial == 1)
                {
                    star3Extra1MaterialTotalRequiredNum1 = (int)cv.aLong[1];
                    star3Extra1MaterialTotalRequiredNum2 = (int)cv.aLong[2];
                    star3Extra1MaterialTotalRequiredNum3 = (int)cv.aLong[3];
                    star3Extra1MaterialTotalRequiredNum4 = (int)cv.aLong[4];


                    // Nothing is read after the star 3 block; these removals leave the list empty
                    // when exactly these entries were sent.
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);
                    cv.aLong.RemoveAt(0);

                }
            }






            // The upgrade popup is created under the popup canvas and receives this popup's hero,
            // stone, slot and the parsed actor name.
            var x_Prefab_Item = Util.createPrefabWithParent("Prefabs/Scene/Equip/PopupUpgradeSoulStone",Util.CanvasPopupPanel);

           
            var battle = x_Prefab_Item.GetComponent<PopupUpgradeSoulStone>();
            battle.curHero = heroCur;
            battle.curStone = this.stoneCur;
            battle.fillData(star, this.stoneCur.resKey, this.stoneCur.level, this.slotGem, actorName);

            //Check where is max star


            if (star == 1)
            {

                // Only as many slots are filled as the reported star count; slots 2 and 3 also
                // receive their material flag as the first argument.
                battle.setSlotItem1(typeStar1, levelStar1, star1MaterialTotalRequiredNum1, star1MaterialTotalRequiredNum2, star1MaterialTotalRequiredNum3, star1MaterialTotalRequiredNum4);
            }
            else if (star == 2)
            {
                battle.setSlotItem1(typeStar1, levelStar1, star1MaterialTotalRequiredNum1, star1MaterialTotalRequiredNum2, star1MaterialTotalRequiredNum3, star1MaterialTotalRequiredNum4);

                {
                    battle.setSlotItem2(star2IsMaterial, star2ExtraMaterialTotalRequiredNum1, star2ExtraMaterialTotalRequiredNum2, star2ExtraMaterialTotalRequiredNum3, star2ExtraMaterialTotalRequiredNum4);
                }
            }
            else if (star == 3)
            {
                // Logs the third count of each of the three blocks before filling the slots.
                Debug.Log("MAX: "+star1MaterialTotalRequiredNum3+"|"+star2ExtraMaterialTotalRequiredNum3+"|"+star3Extra1MaterialTotalRequiredNum3);
                battle.setSlotItem1(typeStar1, levelStar1, star1MaterialTotalRequiredNum1, star1MaterialTotalRequiredNum2, star1MaterialTotalRequiredNum3, star1MaterialTotalRequiredNum4);

                {
                    battle.setSlotItem2(star2IsMaterial, star2ExtraMaterialTotalRequiredNum1, star2ExtraMaterialTotalRequiredNum2, star2ExtraMaterialTotalRequiredNum3, star2ExtraMaterialTotalRequiredNum4);
                }

                {
                    battle.setSlotItem3(star3IsMaterial, star3Extra1MaterialTotalRequiredNum1, star3Extra1MaterialTotalRequiredNum2, star3Extra1MaterialTotalRequiredNum3, star3Extra1MaterialTotalRequiredNum4);
                }
            }
        }

    }

}
