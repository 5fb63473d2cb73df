/*
 * Drives a dungeon event panel whose state comes entirely from server replies routed through
 * ProcessKEvent. Start asks for the dungeon status, plus the hero list when not all heroes are
 * loaded. The STATUS_DUNGEON reply fills the shared fields: countdown, round level, merchant, the
 * player's chosen heroes with their hp, the enemy, potion and boost-item counts, and awards.
 * Button handlers send requests, and their replies land back in ProcessKEvent. After a battle the
 * isShowHqDungeon flag makes the next status reply request the result. Closing the result popup
 * then starts coroutines that slide in the next enemy or show a seller, and then show awards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DungeonSceneScript : BasePanel
{
    /// <summary>
    /// Panel_ChooseHero is shown while no heroes are chosen or the event is not open; Panel_Attack
    /// is shown once chosen heroes exist.
    /// </summary>
    public GameObject Panel_ChooseHero, Panel_Attack;
    public GroupCardMiniScript groupCardMe;
    public CardHeroAttackScript cardMe;
    public Text Txt_Item1, Txt_Item2, Txt_Item3, Txt_timeCountdown, Txt_Gate, Txt_NumItem4, Txt_NumItem5, Txt_NumItem6, Txt_Time2, Txt_Status;
    public Image Img_IconHero, Img_ClassType, Img_Background, Img_hp;
    public Text name_Ermy;
    public GameObject heroErmy, Seller, Obj_buy, Obj_attack;
    public Image btn_Skip, Obj_quick, seller, Img_Progess_Item4, Img_Progess_Item5, Img_Progess_Item6;
    /// <summary>
    /// A value of 0 for idHeroMeBattle after a status reply means no hero is fighting.
    /// idHeroErmyOld is the enemy from the last result, and changeErmy compares it with idHeroErmy
    /// to decide whether to animate a swap.
    /// </summary>
    int idHeroMeBattle = -1, idHeroErmy = -1, idHeroErmyOld = -1;
    /// <summary>
    /// Stats of the fighting hero, taken from CHOOSE_HERO_BATTLE or UPDATE_ITEM_POTION replies and
    /// pushed into cardMe. They keep their previous values whenever a reply carries fewer than
    /// eight numbers.
    /// </summary>
    long atk, def, hp, no, bao, phongbao, chinhxac, netranh;
    /// <summary>
    /// Every value from index 1 of the status hero vector onward; showEmeny hands this list to the
    /// map popup.
    /// </summary>
    List<int> lstHeroErmy = new List<int>();
    /// <summary>
    /// Award ids shown by PopupAwardDungeonScript; emptied on any status reply that has fewer than
    /// seven vectors.
    /// </summary>
    List<long> lstAward = new List<long>();
    /// <summary>
    /// One card per chosen hero, rebuilt on each status reply from (id, hp) pairs, with maxHp fixed
    /// at 100.
    /// </summary>
    List<CardMiniModel> lstCardMe = new List<CardMiniModel>();
    List<int> lstCardChoose = new List<int>();
    /// <summary>
    /// Items 1 to 3 are the 10%, 20% and 50% hp potions offered by the UseItemHpClickItem handlers,
    /// each stored as a server id plus an owned count.
    /// </summary>
    int numberItem1, numberItem2, numberItem3;
    int idItem1, idItem2, idItem3;
    /// <summary>
    /// Items 4 to 6 are boost items read in groups of four (id, type, number, max); number / max
    /// drives their progress bars.
    /// </summary>
    int numberItem4, numberItem5, numberItem6;
    int idItem4, idItem5, idItem6;
    int typeItem4, typeItem5, typeItem6;
    int maxItem4, maxItem5, maxItem6;
    /// <summary>
    /// currentHp holds the item id of the potion last confirmed, not an hp value, so the
    /// USE_ITEM_HP reply knows which count label to refresh. merchantId 0 means a normal enemy
    /// round; 1 to 3 select the seller sprite.
    /// </summary>
    int merchantId, currentHp;
    /// <summary>
    /// Loaded from the "Skipbattle" PlayerPrefs key on each status reply with chosen heroes; when
    /// true, a battle reply skips the battle scene.
    /// </summary>
    bool skipBattle = false;
    long times;
    int open, hasBonus;
    public GameObject obj_endDungeon, btn_chondoihinh;
    /// <summary>
    /// Assigned from the status reply's time value and decreased every frame in Update.
    /// </summary>
    public TimeStruct countDown;
    /// <summary>
    /// Round number shown as "Vòng " + level. Result and seller views show level - 1 instead.
    /// </summary>
    int level;
    /// <summary>
    /// Sends its requests as one batch; the replies come back through ProcessKEvent.
    /// </summary>
    void Start()
    {
        List<pbdson.Action> lstAction = new List<pbdson.Action>();
        if (!UserModel.getInstance().getAllHero)
        {
            lstAction.Add(GGHttpRequest.getInstance().genAction(XConstant.HERO_LIST, null));
        }
        lstAction.Add(GGHttpRequest.getInstance().genAction(XConstant.STATUS_DUNGEON, null));
        if (lstAction.Count > 0)
        {
            GGHttpRequest.Http.sendSomeRequest(lstAction);
        }
    }

    /// <summary>
    /// Read only in the LIST_MERCHANT branch: only when it is 0 is the merchant reply parsed and
    /// shown here.
    /// </summary>
    public static int typeMerchant = 0;

    // Update is called once per frame
    void Update()
    {
        // Subtracts the elapsed time reported by Timer from countDown and redraws both labels.
        // Nothing changes on frames where no time has passed or the countdown is already at zero.
        long isTimePass = Timer.calculatingTimePass(countDown.TimeNow);
        if ((isTimePass > 0) && (countDown.Time > 0))
        {
            countDown -= isTimePass;
            Txt_timeCountdown.text = "Kết thúc sau " + UIText.StringColor("" + Timer.calculatingTimeDisplay(countDown.Time, "hh/mm/ss", "", "", ""), "green");
            Txt_Time2.text = Timer.calculatingTimeDisplay(countDown.Time, "hh/mm/ss", "", "", "");
        }
    }

    /*
     * Tự động chọn tướng hiện đang ra trận
     */
    public void fillData(int idCheck, List<CardMiniModel> lstCardHero)
    {
        // A null or empty list leaves the group and its callback as they were. Otherwise the group
        // is rebuilt and its selection callback is rebound to HerosSelected, so picking a card
        // there sends a choose-hero request.
        if (lstCardHero != null && lstCardHero.Count > 0)
        {
            groupCardMe.initListHero(idCheck, lstCardHero);
            groupCardMe.m_SelectHerosCb = new GroupCardMiniScript.DelegateHeroSelected(HerosSelected);
        }
    }

    /// <summary>
    /// Looks up the card whose idHero matches and hands it to HerosSelected. An idHero of 0 or less
    /// does nothing, and a duplicate id would be selected once per match.
    /// </summary>
    private void selectedHero(int idHero, List<CardMiniModel> lstCard)
    {
        if (idHero > 0)
        {
            for (int i = 0; i < lstCard.Count; i++)
            {
                CardMiniModel cMiniCheck = lstCard[i];
                if (cMiniCheck.idHero == idHero)
                {
                    HerosSelected(cMiniCheck);
                }
            }
        }
    }

    public void HerosSelected(CardMiniModel HeroCardCheck)
    {
        // Cards with 0 hp are ignored, so a dead hero cannot be sent into battle. For a live card
        // the cached stats are shown at once, and the CHOOSE_HERO_BATTLE reply later overwrites
        // them with the server's values.
        if (HeroCardCheck.Hp != 0)
        {
            cardMe.initData(HeroCardCheck);
            cardMe.setChiso(atk, def, hp, no, bao, phongbao, chinhxac, netranh);
            GGHttpRequest.getInstance().chooseHeroBattle(HeroCardCheck.idHero); // call http chiến đấu
            idHeroMeBattle = HeroCardCheck.idHero;
            cardMe.setHp(HeroCardCheck.Hp, HeroCardCheck.maxHp);
            if (HeroCardCheck.Hp == 0)
            {
                cardMe.setDead(true);
            }
            else
            {
                cardMe.setDead(false);
            }
        }
    }

    /// <summary>
    /// Called from the USE_ITEM_HP reply. It writes the new hp into the matching card and the
    /// attack card, out of 100 to match the maxHp used for every card. It then rebuilds the group
    /// so the mini card shows the new value.
    /// </summary>
    public void useItemHp(int idHero, long perHp)
    {
        for (int i = 0; i < lstCardMe.Count; i++)
        {
            if (lstCardMe[i].idHero == idHero)
            {
                lstCardMe[i].Hp = perHp;
                cardMe.setHp(perHp, 100);
            }
        }
        fillData(idHeroMeBattle, lstCardMe);
    }

    public void resetCardMe()
    {
        cardMe.resetCardMe();
    }

    public void chooseHero()
    {
        PopupChooseHeroDungeon.ShowYourself(lstCardChoose);
    }

    /// <summary>
    /// The toast's percentage is five per owned item, so numberItem4 = 3 shows "15%". The same rule
    /// holds for the two handlers below with items 5 and 6.
    /// </summary>
    public void ClickItemHP()
    {
        Toast.show("Tăng " + UIText.StringColor(numberItem4 * 5 + "%", "yellow") + " công cho toàn đội!", 1.5f);
    }

    public void ClickItemAtk()
    {
        Toast.show("Tăng " + UIText.StringColor(numberItem5 * 5 + "%", "yellow") + " thủ cho toàn đội!", 1.5f);
    }

    public void ClickItemDef()
    {
        Toast.show("Tăng  " + UIText.StringColor(numberItem6 * 5 + "%", "yellow") + " bạo kích cho toàn đội!", 1.5f);
    }

    public void UseItemHpClickItem1()
    {
        // With no potions left only a toast is shown. On confirm, the potion's id is remembered in
        // currentHp before the request so the reply can update the right counter.
        if (numberItem1 > 0)
        {
            PopupConfirm.showYourSelf("Bạn có muốn sử dụng bình hồi " + UIText.StringColor("10%", "yellow") + " máu không?", "Đồng ý", "Hủy", delegate (object o)
            {
                currentHp = idItem1;
                GGHttpRequest.getInstance().useItemHp(idItem1, idHeroMeBattle);
            }, null, null, null);
        }
        else
        {
            Toast.show("Bạn không đủ bình hồi phục!", 1.5f);
        }
        
    }

    public void UseItemHpClickItem2()
    {
        if (numberItem2 > 0)
        {
            PopupConfirm.showYourSelf("Bạn có muốn sử dụng bình hồi  " + UIText.StringColor("20%", "yellow") + " máu không?", "Đồng ý", "Hủy", delegate (object o)
            {
                currentHp = idItem2;
                GGHttpRequest.getInstance().useItemHp(idItem2, idHeroMeBattle);
            }, null, null, null);
        }
        else
        {
            Toast.show("Bạn không đủ bình hồi phục!", 1.5f);
        }
    }

    public void UseItemHpClickItem3()
    {
        if (numberItem3 > 0)
        {
            PopupConfirm.showYourSelf("Bạn có muốn sử dụng bình hồi " + UIText.StringColor("50%", "yellow") + " máu không?", "Đồng ý", "Hủy", delegate (object o)
            {
                currentHp = idItem3;
                GGHttpRequest.getInstance().useItemHp(idItem3, idHeroMeBattle);
            }, null, null, null);
        }                
        else
        {
            Toast.show("Bạn không đủ bình hồi phục!", 1.5f);
        }
    }

    public void rankTopClick()
    {
        PopupTopDungeonScript.ShowYourself();
    }

    public void helpClick()
    {
        PopupHelp.showYourself("SONG ĐẤU", "- Thời gian diễn ra trong 24 giờ." +
            "\n- Mặc định chọn 5 tướng ngoài màn hình home tham gia sự kiện." +
            "\n- Chỉ được sử dụng 1 tướng trong 5 tướng đã chọn để giao chiến." +
            "\n- Mỗi vòng đấu kết thúc: chỉ số máu hiện tại được lưu lại cho vòng đấu kế tiếp." +
            "\n- Chế độ đấu nhanh sẽ không phải theo dõi diễn biến trận đấu."+
            "\n- Để vượt qua vòng đấu, người chơi phải tiêu diệt đối thủ,hoặc thắng thể lực." +
            "\n- Sự kiện kết thúc khi đã chiến thắng toàn bộ đối thủ hoặc các tướng tham chiến bị tử trận." +
            "\n- Mỗi vòng chiến thắng sẽ nhận được phần thưởng, cơ hội mua vật phẩm quý hoặc tăng lực." +
            "\n- Khi vượt qua các mốc quan trọng như (50,100,150,200...) lần tham dự sự kiện sau sẽ được bắt đầu từ các mốc đó.");
    }

    public void merchantListClick()
    {
        PopupChooseMerchantScript.showYourself();
    }
    public void battle()
    {
        GGHttpRequest.getInstance().getBattleDungeon();
    }

    public void xemBuy()
    {
        int buyType = 0;
        GGHttpRequest.getInstance().getListMerchant(merchantId, buyType);
    }

    public void cancelMerchant()
    {
        GGHttpRequest.getInstance().cancelMerchant();
    }

    public void buyMerchant(int sId)
    {
        Debug.Log("BUY " + sId);
    }

    /// <summary>
    /// Flips skipBattle, swaps the button sprite and saves the choice under "Skipbattle" (1 =
    /// skip), so it survives restarts and is re-read on the next status reply.
    /// </summary>
    public void skipOnOff()
    {
        if (skipBattle)
        {
            btn_Skip.sprite = Util.createSprite("Images/Dungeon/btn_Auto_dung");
            skipBattle = false;
            PlayerPrefs.SetInt("Skipbattle", 0);
            PlayerPrefs.Save();
        }
        else
        {
            btn_Skip.sprite = Util.createSprite("Images/Dungeon/btn_Auto_Off");
            skipBattle = true;
            PlayerPrefs.SetInt("Skipbattle", 1);
            PlayerPrefs.Save();
        }
    }

    public void showEmeny()
    {
        Debug.Log("SHOW HERO");
        PopupMapDungeonScript.showYourself("Tướng địch", lstHeroErmy);
    }
    /// <summary>
    /// Runs when the result popup closes on a non-merchant round. If the enemy did not change it
    /// just redraws the current one after 0.5 s. Otherwise it shows the old enemy, slides it out to
    /// x = 420, and waits 0.6 s so the 0.5 s tween can finish. It then swaps in the new enemy's
    /// image and slides it back to x = 200. The end-dungeon object shown by the popup callback is
    /// hidden again only when a hero is still fighting.
    /// </summary>
    System.Collections.IEnumerator changeErmy()
    {
        yield return new WaitForSeconds(0.5f);
        
        if (idHeroErmyOld == idHeroErmy)
        {
            HeroModel hero = GGDataBase.getInstanse().getHero(idHeroErmy);
            Img_IconHero.sprite = Util.getSpriteHeroCard(hero.id);
            name_Ermy.text = "" + hero.name;
            int i = hero.classType;
            if (i > 0)
            {
                Util.showGo(Img_ClassType.gameObject);
                Img_ClassType.sprite = Util.getClassType(i);
                Img_Background.sprite = Util.getSpriteBgrClassType(i);
            }
            Txt_Gate.text = "Vòng " + level;
            if (idHeroMeBattle != 0)
            {
                Util.hideGo(obj_endDungeon);
            }
        }
        else
        {
            Txt_Gate.text = "Vòng " + level;
            HeroModel heroErmyOld = GGDataBase.getInstanse().getHero(idHeroErmyOld);
            Img_IconHero.sprite = Util.getSpriteHeroCard(heroErmyOld.id);
            int typeclass = heroErmyOld.classType;
            name_Ermy.text = "" + heroErmyOld.name;
            if (typeclass > 0)
            {
                Util.showGo(Img_ClassType.gameObject);
                Img_ClassType.sprite = Util.getClassType(typeclass);
                Img_Background.sprite = Util.getSpriteBgrClassType(typeclass);
            }

            Vector3 posOutLeft = new Vector3(420, -125, 0);
            Util.tweenLocalPosition(heroErmy.GetComponent<RectTransform>(), posOutLeft, 0.5f);
            yield return new WaitForSeconds(0.6f);
            HeroModel mHeroErmy = GGDataBase.getInstanse().getHero(idHeroErmy);
            Img_IconHero.sprite = Util.getSpriteHeroCard(mHeroErmy.id);
            int typeclassNew = mHeroErmy.classType;
            name_Ermy.text = "" + mHeroErmy.name;
            if (typeclassNew > 0)
            {
                Util.showGo(Img_ClassType.gameObject);
                Img_ClassType.sprite = Util.getClassType(typeclassNew);
                Img_Background.sprite = Util.getSpriteBgrClassType(typeclassNew);
            }
            Vector3 posInLeft = new Vector3(200, -125, 0);
            Util.tweenLocalPosition(heroErmy.GetComponent<RectTransform>(), posInLeft, 0.5f);
            yield return new WaitForSeconds(1.0f);
            if (idHeroMeBattle != 0)
            {
                Util.hideGo(obj_endDungeon);
            }
        }
    }

    /// <summary>
    /// The award popup waits 1 s when the enemy is unchanged and 2 s when changeErmy is animating a
    /// swap, so the popup comes after the swap animation rather than over it. It then asks for
    /// fresh potion counts.
    /// </summary>
    System.Collections.IEnumerator showAward()
    {
        if (idHeroErmyOld == idHeroErmy)
        {
            yield return new WaitForSeconds(1f);
        }
        else
        {
            yield return new WaitForSeconds(2f);
        }
        PopupAwardDungeonScript.showYourself(lstAward);
        GGHttpRequest.getInstance().UpdateItemPotion();
    }

    System.Collections.IEnumerator showSeller()
    {
        yield return new WaitForSeconds(0.3f);
        // Re-applies the seller or enemy view that the status reply skipped while the result was
        // pending. On a seller round it keeps the round label at level - 1.
        if (merchantId == 0)
        {            
            Util.hideGo(Seller.gameObject);
            Util.showGo(heroErmy.gameObject);
            Util.hideGo(Obj_buy.gameObject);
            Util.showGo(Obj_attack.gameObject);
        }
        else
        {
            Txt_Gate.text = "Vòng " + (level - 1);
            Util.hideGo(obj_endDungeon);
            Util.showGo(Seller.gameObject);
            Util.hideGo(heroErmy.gameObject);
            Util.showGo(Obj_buy.gameObject);
            Util.hideGo(Obj_attack.gameObject);
            if (merchantId == 1)
            {
                seller.sprite = Util.createSprite("Images/Dungeon/Seller1");
            }
            else if (merchantId == 2)
            {
                seller.sprite = Util.createSprite("Images/Dungeon/Seller2");
            }
            else if (merchantId == 3)
            {
                seller.sprite = Util.createSprite("Images/Dungeon/Seller3");
            }
        }
    }

    /// <summary>
    /// The 0.2 s delay is followed by a check of isShowHqDungeon. That flag is set by
    /// BATTLE_DUNGEON, and clearing it here means the result is requested once per battle even
    /// though every status reply starts this coroutine.
    /// </summary>
    System.Collections.IEnumerator showKqDungeon()
    {
        yield return new WaitForSeconds(0.2f);
        if (UserModel.getInstance().isShowHqDungeon)
        {            
            GGHttpRequest.getInstance().resultDungeon();
            UserModel.getInstance().isShowHqDungeon = false;
        }
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        // The base handler runs first for every event; each branch below then handles one reply
        // type.
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.CHOOSE_HEROES)
        {
            // After heroes are chosen, the whole panel state is reloaded through a fresh status
            // request.
            GGHttpRequest.getInstance().getStatusDungeon();
        }
        else  if (eventId == XConstant.CHOOSE_HERO_BATTLE)
        {
            pbdson.CommonVector cv = GGHttpRequest.parse<pbdson.CommonVector>(data);
            Debug.Log("AAAA");
            Debug.Log(cv.aLong.Count);
            // The wire order is atk, def, hp, bao, phongbao, chinhxac, netranh, no, but setChiso
            // takes no fourth, so the arguments are reordered on the call below.
            if (cv.aLong.Count >= 8)
            {
                atk = cv.aLong[0];
                def = cv.aLong[1];
                hp = cv.aLong[2];
                bao = cv.aLong[3];
                phongbao = cv.aLong[4];
                chinhxac = cv.aLong[5];
                netranh = cv.aLong[6];
                no = cv.aLong[7];
            }
            cardMe.setChiso(atk, def, hp, no, bao, phongbao, chinhxac, netranh);
        }
        else if (eventId == XConstant.USE_ITEM_HP)
        {
            // The reply holds the hero id, its new hp and the potion's remaining count, at indices
            // 0 to 2.
            pbdson.CommonVector cv = GGHttpRequest.parse<pbdson.CommonVector>(data);
            int idHero = (int)cv.aLong[0];
            int perHp = (int)cv.aLong[1];
            int numberItem = (int)cv.aLong[2];
            // currentHp still holds the id of the potion confirmed in a UseItemHpClickItem
            // handler, and it picks which of the three count labels gets the new number.
            if (currentHp == idItem1)
            {
                Txt_Item1.text = "" + numberItem;
            }
            else if (currentHp == idItem2)
            {
                Txt_Item2.text = "" + numberItem;
            }
            else if (currentHp == idItem3)
            {
                Txt_Item3.text = "" + numberItem;
            }
            useItemHp(idHero, perHp);
        }
        else if (eventId == XConstant.UPDATE_ITEM_POTION)
        {
            pbdson.ListCommonVector lcv = GGHttpRequest.parse<pbdson.ListCommonVector>(data);
            // Vector 0 holds three potion (id, count) pairs, vector 1 holds the three boost items
            // and an optional vector 2 holds hero stats. Replies with fewer than two vectors skip
            // the item part.
            if (lcv.aVector.Count >= 2)
            {
                pbdson.CommonVector itemHp = lcv.aVector[0];
                pbdson.CommonVector itemBox = lcv.aVector[1];

                // Each pass reads values from the front of the list and removes five of them. With
                // six values the first pass reads all three pairs and leaves one value, so the
                // loop condition (1 < 1) stops it. An empty list leaves the previous ids and
                // counts.
                for (int i = 0; i < itemHp.aLong.Count; i++)
                {
                    Debug.Log(itemHp.aLong.Count);
                    idItem1 = (int)itemHp.aLong[0];
                    itemHp.aLong.RemoveAt(0);
                    numberItem1 = (int)itemHp.aLong[0];
                    itemHp.aLong.RemoveAt(0);
                    idItem2 = (int)itemHp.aLong[0];
                    itemHp.aLong.RemoveAt(0);
                    numberItem2 = (int)itemHp.aLong[0];
                    itemHp.aLong.RemoveAt(0);
                    idItem3 = (int)itemHp.aLong[0];
                    itemHp.aLong.RemoveAt(0);
                    numberItem3 = (int)itemHp.aLong[0];
                }
                Txt_Item1.text = "" + numberItem1;
                Txt_Item2.text = "" + numberItem2;
                Txt_Item3.text = "" + numberItem3;

                Debug.Log(itemBox.aLong.Count);
                // Each boost item takes four values (id, type, number, max). With twelve values
                // the first pass reads all three items and removes eleven, so i = 1 is no longer
                // below the remaining count of 1 and the loop ends.
                if (itemBox.aLong.Count > 0)
                {
                    Debug.Log(itemBox.aLong.Count);
                    for (int i = 0; i < itemBox.aLong.Count; i++)
                    {
                        Debug.Log(itemBox.aLong[i]);
                    }
                    for (int i = 0; i < itemBox.aLong.Count; i++)
                    {
                        idItem4 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);
                        typeItem4 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);
                        numberItem4 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);
                        maxItem4 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);

                        idItem5 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);
                        typeItem5 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);
                        numberItem5 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);
                        maxItem5 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);

                        idItem6 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);
                        typeItem6 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);
                        numberItem6 = (int)itemBox.aLong[0];
                        itemBox.aLong.RemoveAt(0);
                        maxItem6 = (int)itemBox.aLong[0]; // MAX
                    }
                    // The bars and labels are updated only when all three maximums are non-zero,
                    // which keeps the fill ratio finite. For example, number 3 with max 10 fills
                    // 0.3 and shows "3/10".
                    if (maxItem4 != 0 && maxItem5 != 0 && maxItem6 != 0)
                    {
                        Img_Progess_Item4.fillAmount = (float)numberItem4 / (float)maxItem4;
                        Img_Progess_Item5.fillAmount = (float)numberItem5 / (float)maxItem5;
                        Img_Progess_Item6.fillAmount = (float)numberItem6 / (float)maxItem6;

                        Txt_NumItem4.text = "" + numberItem4 + "/" + maxItem4;
                        Txt_NumItem5.text = "" + numberItem5 + "/" + maxItem5;
                        Txt_NumItem6.text = "" + numberItem6 + "/" + maxItem6;
                    }
                }
            }

            if (lcv.aVector.Count >= 3)
            {
                pbdson.CommonVector chiso = lcv.aVector[2];
                // Same eight-value layout and reordering as the CHOOSE_HERO_BATTLE reply.
                if (chiso.aLong.Count >= 8)
                {
                    atk = chiso.aLong[0];
                    def = chiso.aLong[1];
                    hp = chiso.aLong[2];
                    bao = chiso.aLong[3];
                    phongbao = chiso.aLong[4];
                    chinhxac = chiso.aLong[5];
                    netranh = chiso.aLong[6];
                    no = chiso.aLong[7];
                }
                cardMe.setChiso(atk, def, hp, no, bao, phongbao, chinhxac, netranh);
            }
        }
        else if (eventId == XConstant.STATUS_DUNGEON)
        {
            pbdson.ListCommonVector lcv = GGHttpRequest.parse<pbdson.ListCommonVector>(data);
            Debug.Log(lcv.aVector.Count);
            // Fewer than five vectors leaves the whole panel untouched, including the result check
            // at the end of this branch.
            if (lcv.aVector.Count >= 5)
            {
                pbdson.CommonVector vector = lcv.aVector[0]; // TIME + LEVEL + MERCHANT + OPEN + THUONG
                pbdson.CommonVector vectorHero = lcv.aVector[1]; // idHeroMe + idErmy + hpErmy + ListErmy
                pbdson.CommonVector vectorHeroChoose = lcv.aVector[2]; // idHeroChoose + hpHeroChoose
                pbdson.CommonVector vectorItem = lcv.aVector[3];
                pbdson.CommonVector vectorItemNew = lcv.aVector[4];
                // Vector 5 (chosen card ids) and vector 6 (awards) are optional. lstAward keeps
                // the list object from vector 6 itself rather than a copy, and it is emptied when
                // vector 6 is absent.
                lstCardChoose.Clear();
                if (lcv.aVector.Count >= 7)
                {
                    pbdson.CommonVector vectorCardChoose = lcv.aVector[5];
                    for (int i = 0; i < vectorCardChoose.aLong.Count; i++)
                    {
                        lstCardChoose.Add((int)vectorCardChoose.aLong[i]);
                    }

                    pbdson.CommonVector vectorAward = lcv.aVector[6]; // THƯỞNG BẠN ĐÓN
                    Debug.Log(vectorAward.aLong.Count);
                    for (int i = 0; i < vectorAward.aLong.Count; i++)
                    {
                        Debug.Log("ITEM: " + vectorAward.aLong[i]);
                    }
                    lstAward = vectorAward.aLong;
                }
                else if (lcv.aVector.Count >= 6)
                {
                    pbdson.CommonVector vectorCardChoose = lcv.aVector[5];
                    for (int i = 0; i < vectorCardChoose.aLong.Count; i++)
                    {
                        lstCardChoose.Add((int)vectorCardChoose.aLong[i]);
                    }
                    lstAward.Clear();
                }
                else
                {
                    lstAward.Clear();
                }
                // ------------------------- TIME + LEVEL + MERCHANT + OPEN + THUONG -------------
                if (vector.aLong.Count >= 5)
                {
                    // The countdown labels are drawn here at once so the first frame does not wait
                    // for Update.
                    times = vector.aLong[0]; //Thời gian
                    countDown = times;
                    if (times >= 0 && countDown.Time > 0)
                    {
                        Txt_timeCountdown.text = "Kết thúc sau " + UIText.StringColor("" + Timer.calculatingTimeDisplay(countDown.Time, "hh/mm/ss", "", "", ""), "green");
                        Txt_Time2.text = Timer.calculatingTimeDisplay(countDown.Time, "hh/mm/ss", "", "", "");
                    }
                    level = (int)vector.aLong[1]; //Cấp độ đánh qký + Vòng đấu cho Text
                    merchantId = (int)vector.aLong[2]; //Quán buôn
                    open = (int)vector.aLong[3]; //Kết thúc phần chọn hẻo + Chạy tiếp
                    hasBonus = (int)vector.aLong[4]; //Nhận phần thưởng
                    Debug.Log("BONUS: " + hasBonus);
                    // A bonus flag of 1 opens the award popup right away and refreshes potion
                    // counts, independent of the result flow.
                    if (hasBonus == 1)
                    {
                        PopupAwardDungeonScript.showYourself(lstAward);
                        GGHttpRequest.getInstance().UpdateItemPotion();
                    }
                    
                    Debug.Log("MERCHANTID: " + merchantId);
                    // While a battle result is still pending, the seller/enemy switch is left to
                    // showSeller or changeErmy after the result popup closes, so the next round is
                    // not revealed early.
                    if (!UserModel.getInstance().isShowHqDungeon)
                    {
                        if (merchantId == 0) //Không phải quán buôn
                        {
                            Util.hideGo(Seller.gameObject);
                            Util.showGo(heroErmy.gameObject);
                            Util.hideGo(Obj_buy.gameObject);
                            Util.showGo(Obj_attack.gameObject);
                        }
                        else
                        {
                            Util.showGo(Seller.gameObject);
                            Util.hideGo(heroErmy.gameObject);
                            Util.showGo(Obj_buy.gameObject);
                            Util.hideGo(Obj_attack.gameObject);
                            if (merchantId == 1)
                            {
                                seller.sprite = Util.createSprite("Images/Dungeon/Seller1");
                            }
                            else if (merchantId == 2)
                            {
                                seller.sprite = Util.createSprite("Images/Dungeon/Seller2");
                            }
                            else if (merchantId == 3)
                            {
                                seller.sprite = Util.createSprite("Images/Dungeon/Seller3");
                            }
                        }
                    }
                }

                // ------------------------- idHeroMe + idErmy + hpErmy + ListErmy -----------------
                if (open > 0)
                {
                    // An open event without chosen heroes only offers the formation button and the
                    // choose panel.
                    if (vectorHeroChoose.aLong.Count == 0)
                    {
                        Util.showGo(Panel_ChooseHero);
                        Util.hideGo(Panel_Attack);
                        Util.showGo(btn_chondoihinh);
                        Debug.Log("AAAA");
                        Debug.Log("BBBB");
                        Txt_Status.text = "Kết thúc sau";

                    }
                    else
                    {
                        Util.hideGo(Panel_ChooseHero);
                        Util.showGo(Panel_Attack);
                        Util.showGo(btn_chondoihinh);
                        int skip = PlayerPrefs.GetInt("Skipbattle", 0);
                        if (skip == 0)
                        {
                            skipBattle = false;
                        }
                        else
                        {
                            skipBattle = true;
                        }
                        if (skipBattle)
                        {
                            btn_Skip.sprite = Util.createSprite("Images/Dungeon/btn_Auto_Off");
                        }
                        else
                        {
                            btn_Skip.sprite = Util.createSprite("Images/Dungeon/btn_Auto_dung");
                        }
                        lstCardMe.Clear();
                        // The values are (hero id, hp) pairs, and the first card starts checked.
                        // For example [12, 80, 15, 0] gives card 12 at 80 hp, checked, and card 15
                        // at 0 hp.
                        for (int i = 0; i < vectorHeroChoose.aLong.Count; i += 2)
                        {
                            CardMiniModel card = new CardMiniModel();
                            card.idHero = (int)vectorHeroChoose.aLong[i];
                            card.Hp = vectorHeroChoose.aLong[i + 1];
                            Debug.Log("HP: " + vectorHeroChoose.aLong[i + 1]);
                            card.maxHp = 100;
                            if (i == 0)
                            {
                                card.isCheck = true;
                            }
                            else
                            {
                                card.isCheck = false;
                            }
                            lstCardMe.Add(card);
                        }
                        // Index 0 is the player's fighting hero and index 1 the enemy. Index 2 is
                        // read into a local hp that hides the hp field and becomes a fraction of
                        // 100 for the enemy bar, so 45 fills 0.45.
                        if (vectorHero.aLong.Count > 0)
                        {
                            Debug.Log("VEC2: " + vectorHero.aLong.Count);
                            idHeroMeBattle = (int)vectorHero.aLong[0];
                            idHeroErmy = (int)vectorHero.aLong[1];
                            int hp = (int)vectorHero.aLong[2];
                            Img_hp.fillAmount = hp / 100f;
                            lstHeroErmy.Clear();
                            for (int i = 1; i < vectorHero.aLong.Count; i++)
                            {
                                lstHeroErmy.Add((int)vectorHero.aLong[i]);
                            }
                            Debug.Log("XXXX: " + idHeroMeBattle);
                            // With no hero fighting, the first card with hp above 0 is chosen and
                            // selected automatically, which sends a choose-hero request. If every
                            // card is at 0 hp the id stays 0 and the end-dungeon object is shown.
                            if (idHeroMeBattle == 0)
                            {
                                resetCardMe();
                                for (var i = 0; i < lstCardMe.Count; i++)
                                {
                                    if (lstCardMe[i].Hp > 0)
                                    {
                                        idHeroMeBattle = lstCardMe[i].idHero;
                                        break;
                                    }
                                }
                                if (idHeroMeBattle > 0)
                                {
                                    selectedHero(idHeroMeBattle, lstCardMe); // tu dong fill vao
                                }
                                if (idHeroMeBattle == 0)
                                {
                                    Util.showGo(obj_endDungeon);
                                }

                            }
                            else
                            {
                                selectedHero(idHeroMeBattle, lstCardMe); // tu dong fill vao
                                Util.hideGo(obj_endDungeon);
                            }
                        }
                        // Rebuilt after the automatic selection so the group highlights
                        // idHeroMeBattle.
                        fillData(idHeroMeBattle, lstCardMe);                        
                        // The enemy is drawn right away only when no battle result is pending;
                        // otherwise the result popup's close callback draws it after the old
                        // enemy.
                        if (!UserModel.getInstance().isShowHqDungeon)
                        {
                            HeroModel heroErmy = GGDataBase.getInstanse().getHero(idHeroErmy);
                            Img_IconHero.sprite = Util.getSpriteHeroCard(heroErmy.id);
                            int i = heroErmy.classType;
                            name_Ermy.text = "" + heroErmy.name;
                            if (i > 0)
                            {
                                Util.showGo(Img_ClassType.gameObject);
                                Img_ClassType.sprite = Util.getClassType(i);
                                Img_Background.sprite = Util.getSpriteBgrClassType(i);
                            }
                            Txt_Gate.text = "Vòng " + level;
                        }
                    }
                    
                    // ------------------------- vectorItem -----------------
                    Debug.Log(vectorItem.aLong.Count);
                    // Same front-consuming read of three potion (id, count) pairs as in the
                    // UPDATE_ITEM_POTION branch.
                    for (int i = 0; i < vectorItem.aLong.Count; i++)
                    {
                        Debug.Log(vectorItem.aLong.Count);
                        idItem1 = (int)vectorItem.aLong[0];
                        vectorItem.aLong.RemoveAt(0);
                        numberItem1 = (int)vectorItem.aLong[0];
                        vectorItem.aLong.RemoveAt(0);

                        idItem2 = (int)vectorItem.aLong[0];
                        vectorItem.aLong.RemoveAt(0);
                        numberItem2 = (int)vectorItem.aLong[0];
                        vectorItem.aLong.RemoveAt(0);

                        idItem3 = (int)vectorItem.aLong[0];
                        vectorItem.aLong.RemoveAt(0);
                        numberItem3 = (int)vectorItem.aLong[0];
                    }

                    Txt_Item1.text = "" + numberItem1;
                    Txt_Item2.text = "" + numberItem2;
                    Txt_Item3.text = "" + numberItem3;

                    // ------------------------- vectorItemNew -----------------
                    Debug.Log(vectorItemNew.aLong.Count);
                    // Same four-values-per-item read of the three boost items as in
                    // UPDATE_ITEM_POTION, including the non-zero maximum guard.
                    if (vectorItemNew.aLong.Count > 0)
                    {
                        Debug.Log(vectorItemNew.aLong.Count);
                        for (int i = 0; i < vectorItemNew.aLong.Count; i++)
                        {
                            Debug.Log(vectorItemNew.aLong[i]);

                        }
                        for (int i = 0; i < vectorItemNew.aLong.Count; i++)
                        {
                            idItem4 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);
                            typeItem4 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);
                            numberItem4 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);
                            maxItem4 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);

                            idItem5 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);
                            typeItem5 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);
                            numberItem5 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);
                            maxItem5 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);

                            idItem6 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);
                            typeItem6 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);
                            numberItem6 = (int)vectorItemNew.aLong[0];
                            vectorItemNew.aLong.RemoveAt(0);
                            maxItem6 = (int)vectorItemNew.aLong[0]; // MAX
                        }
                        if (maxItem4 != 0 && maxItem5 != 0 && maxItem6 != 0)
                        {
                            Img_Progess_Item4.fillAmount = (float)numberItem4 / (float)maxItem4;
                            Img_Progess_Item5.fillAmount = (float)numberItem5 / (float)maxItem5;
                            Img_Progess_Item6.fillAmount = (float)numberItem6 / (float)maxItem6;

                            Txt_NumItem4.text = "" + numberItem4 + "/" + maxItem4;
                            Txt_NumItem5.text = "" + numberItem5 + "/" + maxItem5;
                            Txt_NumItem6.text = "" + numberItem6 + "/" + maxItem6;
                        }
                    }
                }
                else
                {
                    Util.showGo(Panel_ChooseHero);
                    Util.hideGo(Panel_Attack);
                    Util.hideGo(btn_chondoihinh);
                    Txt_Status.text = "Bắt đầu sau";

                }
                // Started for every status reply that passed the five-vector check; it requests
                // the battle result only when a battle has just been fought.
                StartCoroutine(showKqDungeon());
            }            
        }        
        else if (eventId == XConstant.CANCEL_MERCHANT)
        {
            // Declining the merchant restores the enemy view and the current round label.
            Util.hideGo(Seller.gameObject);
            Util.showGo(heroErmy.gameObject);
            Util.hideGo(Obj_buy.gameObject);
            Util.showGo(Obj_attack.gameObject);
            Txt_Gate.text = "Vòng " + level;            
        }
        else if (eventId == XConstant.LIST_MERCHANT)
        {
            if (typeMerchant == 0)
            {
                // The first vector holds the item id, its coin price and a type, followed by the
                // rewards. After the first three values are removed, listReward holds only the
                // rest, so [7, 500, 1, a, b] gives id 7, gold 500 and rewards [a, b].
                pbdson.ListCommonVector lcv = GGHttpRequest.parse<pbdson.ListCommonVector>(data);
                if (lcv.aVector.Count != 0)
                {
                    pbdson.CommonVector lcvn = lcv.aVector[0];
                    int itemNID = (int)lcvn.aLong[0];
                    long itemCoin = lcvn.aLong[1];
                    long itemType = lcvn.aLong[2];
                    lcvn.aLong.RemoveAt(0);
                    lcvn.aLong.RemoveAt(0);
                    lcvn.aLong.RemoveAt(0);
                    MerchantModel mMM = new MerchantModel();
                    mMM.idItem = itemNID;
                    mMM.gold = itemCoin;
                    mMM.listReward = lcvn.aLong;
                    AwardMerchantScript.showYourself(merchantId, mMM);
                }
            }            
        }
        else if (eventId == XConstant.BATTLE_DUNGEON)
        {
            // Set before branching so the status reply that follows requests the result, whether
            // the battle is skipped or played in BattleScene.
            UserModel.getInstance().isShowHqDungeon = true;
            if (skipBattle)
            {
                GGHttpRequest.getInstance().getStatusDungeon();
            }
            else
            {
                // Only the first battle in the reply is played. BattleModel is reset and loaded
                // before the scene switch, with backScene and idTabBegin set so the battle scene
                // can return to the battleground.
                pbdson.PbListBattleInfo b = GGHttpRequest.parse<pbdson.PbListBattleInfo>(data);
                pbdson.PbBattleInfo mLstBattle = b.aBattle[0];

                BattleModel.resetData(true);
                BattleModel.getInstance().parseData(mLstBattle);
                UserModel.getInstance().isCheckSkip = false;
                BattleModel.getInstance().backScene = "BattlegroundScene";
                BattlegroundScene.idTabBegin = 6;
                LoadScene("BattleScene", false);
            }
        }
        else if (eventId == XConstant.BUY_MERCHANT)
        {
            // Shows the purchase reply in a popup and swaps the seller view back to the enemy and
            // attack controls.
            pbdson.CommonVector cv = GGHttpRequest.parse<pbdson.CommonVector>(data);
            PopupGif.ShowYourself(cv, false);            
            Util.hideGo(Seller.gameObject);
            Util.showGo(heroErmy.gameObject);
            Util.hideGo(Obj_buy.gameObject);
            Util.showGo(Obj_attack.gameObject);            
        }
        else if (eventId == XConstant.RESULT_DUNGEON)
        {
            // The reply's five values are read by index: two counts, the player's hero, the
            // defeated enemy and a finish flag, all passed to the result popup.
            pbdson.CommonVector cmv = GGHttpRequest.parse<pbdson.CommonVector>(data);
            int numberHigh = (int)cmv.aLong[0];
            int numberOgt = (int)cmv.aLong[1];
            int idHeroMe = (int)cmv.aLong[2];
            int idHeroErmyResult = (int)cmv.aLong[3];
            int finish = (int)cmv.aLong[4];
            // Storing the fought enemy as idHeroErmyOld lets changeErmy compare it with the next
            // enemy from the status reply and animate only when they differ.
            idHeroErmyOld = idHeroErmyResult;
            HeroModel heroErmy = GGDataBase.getInstanse().getHero(idHeroErmyOld);
            Img_IconHero.sprite = Util.getSpriteHeroCard(heroErmy.id);
            name_Ermy.text = heroErmy.name;
            int i = heroErmy.classType;
            if (i > 0)
            {
                Util.showGo(Img_ClassType.gameObject);
                Img_ClassType.sprite = Util.getClassType(i);
                Img_Background.sprite = Util.getSpriteBgrClassType(i);
            }
            // While the result popup is open the label shows the round just fought, level - 1.
            Txt_Gate.text = "Vòng " + (level-1);

            // When the popup closes, the end-dungeon object is shown first and is hidden again by
            // changeErmy only if a hero is still fighting. A merchant round shows the seller
            // instead, with the next enemy's image prepared behind it. Awards follow through
            // showAward when any are pending.
            PopupShowKqDungeonScript.showYourself(numberHigh, numberOgt, idHeroMe, idHeroErmyResult, finish, delegate ()
            {
                Util.showGo(obj_endDungeon);
                if (merchantId == 0)
                {
                    StartCoroutine(changeErmy());
                }
                else
                {
                    StartCoroutine(showSeller());
                    HeroModel mHeroErmy = GGDataBase.getInstanse().getHero(idHeroErmy);
                    Img_IconHero.sprite = Util.getSpriteHeroCard(mHeroErmy.id);
                    int typeclassNew = mHeroErmy.classType;
                    name_Ermy.text = "" + mHeroErmy.name;
                    if (typeclassNew > 0)
                    {
                        Util.showGo(Img_ClassType.gameObject);
                        Img_ClassType.sprite = Util.getClassType(typeclassNew);
                        Img_Background.sprite = Util.getSpriteBgrClassType(typeclassNew);
                    }
                }

                if (lstAward.Count != 0)
                {
                    StartCoroutine(showAward());
                }                
                Debug.Log("CLOSE");
            });
        }
    }
}
