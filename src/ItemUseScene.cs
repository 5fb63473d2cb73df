/*
 * Shows the player's inventory in a tabbed grid and turns a tap on an item into a server request
 * or a popup. Start binds each tab to TabOnClick and tells viewList to bind cells to ItemUse
 * components. TabOnClick selects a tab and calls fillData, which builds the grid only once
 * UserModel has both the item and stone inventories loaded; until then it requests them and
 * returns. useItem and useItemX10 store idItemUse before sending a request, and ProcessKEvent
 * reads that stored id when the matching response arrives, to adjust counts and refresh the grid.
 * Update keeps the selected tab in step with SwipeDetector swipes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using pbdson;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class ItemUseScene : GameStateListener
{
	/// <summary>
	/// Tab ids compared with currTab in fillData to choose which UserModel lists fill the grid;
	/// Start opens TAB_ALL.
	/// </summary>
	public const int TAB_ALL = 0;
	public const int TAB_DAOCU = 1;
	public const int TAB_STONE = 2;
	public const int TAB_COPHU = 3;
	public const int TAB_NGUA = 4;
	public const int TAB_GIAM_DINH = 5;
	public const int TAB_TRANGPHUC = 6;

	/// <summary>
	/// Parent of the TabScript children; TabOnClick toggles them and shifts this transform's x so
	/// the selected tab moves into view.
	/// </summary>
	public Transform tabGroups;
	public GridPoolGroup viewList;
	public GameObject tipEmpty;

	/// <summary>
	/// Holds a tabId value, not an index into adapter.
	/// </summary>
	private int currTab;
	/// <summary>
	/// Id of the last item, horse or skin used; ProcessKEvent uses it to find which count to
	/// change, so it must be set before the request goes out and stays until the next use.
	/// </summary>
	private int idItemUse;
	private int stepProgress;
    /// <summary>
    /// Ordered tab list; SwipeDetector.idTab is an index into this list, while currTab holds the
    /// tabId found at that index.
    /// </summary>
    public List<TabScript> adapter;
    public static int tabDragnow = 0;
    public static int maxTab;
    public static int tabIndexListNow;
    public static int tabIndexListDragNow;

    /// <summary>
    /// Reused buffer, cleared on each fillData call and handed to viewList.setAdapter.
    /// </summary>
    private List<object> listObj = new List<object>();
    /// <summary>
    /// True on tab switches so the grid returns to its first cell; false on refreshes after a use
    /// so the scroll position is kept.
    /// </summary>
    private bool isScrollToFirst = false;

    private void TabOnClick(int id)
    {
		currTab = id;
        // Linear search from tab id to list index; if several tabs share the id the last one wins,
        // and if none matches the previous index is kept.
        for (int i = 0; i < adapter.Count; i++)
        {
            TabScript element = adapter[i];
            if (element.tabId == id)
            {
                tabIndexListDragNow = i;
            }
           
        }
        // SwipeDetector gets the same index so the next Update sees no difference and does not
        // switch tabs again.
        tabIndexListNow = tabIndexListDragNow;
        SwipeDetector.maxTab =  adapter.Count;
        SwipeDetector.idTab = tabIndexListDragNow;
        foreach (Transform tabTrans in tabGroups)
        {
            TabScript tabScript = tabTrans.GetComponent<TabScript>();
            if (tabScript.tabId == currTab) tabScript.turnOn();
            else tabScript.turnOff();
        }

        // fillData runs with isUpdate false here, so every tab change scrolls back to the first
        // cell.
        fillData();
        var tmpHeight = tabGroups.transform.localPosition.y;
        // Tab strip x is -300 minus 150 per index: index 2 gives -300 - 300 = -600; y is kept.
        tabGroups.transform.localPosition = new Vector2(-300 - (tabIndexListDragNow)*150, tmpHeight);

    }

	// Use this for initialization
	private void Start () {
        // Clearing this flag makes the first fillData request ITEM_TUIDO before anything is drawn,
        // so the grid shows server counts.
        UserModel.getInstance().getAllItemUse = false;
		foreach (Transform tabTrans in tabGroups)
		{
			var tabScript = tabTrans.GetComponent<TabScript>();
			// tabScript is declared inside the loop, so each closure captures its own tab and
			// reports that tab's id.
			tabScript.onClickCallback(delegate(object data)
			{
				TabOnClick(tabScript.tabId);
			});
		}
        // Every cell's data is cast to Creator; only ItemUseModel cells get the x10 handler, which
        // is why useItemX10 can cast straight to ItemUseModel.
        viewList.howToUseCellData(delegate(GameObject go, object data)
        {
            var cell = go.GetComponent<ItemUse>();
            cell.initData((Creator)data);
            cell.onClick = useItem;
            if (data is ItemUseModel)
            {
                ItemUseModel tmpItemUseModel = (ItemUseModel)data;
                cell.onClickX10 = useItemX10;
                // The cell for item id 12 is renamed "HeroCard" and the guide of that name starts.
                if (tmpItemUseModel.id == 12)
                {
                    go.name = "HeroCard";
                    GuideManager.getInstance().initGuideScene("HeroCard");
                }
            }
        });

        // Opens TAB_ALL and triggers the first fillData.
        TabOnClick(0);

    }

    public void fillData(bool isUpdate = false)
    {
        isScrollToFirst = isUpdate ? false : true ;
		listObj.Clear();
		List<pbdson.Action> lstAction = new List<pbdson.Action>();
		lstAction.Add(GGHttpRequest.Http.genAction(XConstant.LIST_SKIN_HERO));
		// If either inventory is not loaded, the needed requests are sent and the method returns
		// with the grid not updated; the ITEM_TUIDO / STONE_INVENTORY branch of ProcessKEvent
		// calls fillData again once both flags are set.
		if (!UserModel.getInstance().getAllItemUse || !UserModel.getInstance().getAllStone)
        {
			if (!UserModel.getInstance().getAllItemUse)
				lstAction.Add(GGHttpRequest.Http.genAction(XConstant.ITEM_TUIDO));
			if (!UserModel.getInstance().getAllStone)
				lstAction.Add(GGHttpRequest.Http.genAction(XConstant.STONE_INVENTORY));
			if (lstAction.Count > 0)
				GGHttpRequest.Http.sendSomeRequest(lstAction);
            return;
        }

        // Lists are concatenated in this order, which is the display order; the Cophu list appears
        // only under TAB_COPHU, not under TAB_ALL.
        if (currTab == TAB_ALL)
        {
            listObj.AddRange(UserModel.getInstance().getListObjItemUse());
            listObj.AddRange(UserModel.getInstance().getListObjStone());
            listObj.AddRange(UserModel.getInstance().getListObjStoneSoul());
            listObj.AddRange(UserModel.getInstance().getListObjHorse());
            listObj.AddRange(UserModel.getInstance().getListObjHorseSoul());
            listObj.AddRange(UserModel.getInstance().getListObjHorseEquip());
            listObj.AddRange(UserModel.getInstance().getListObjHorseFood());
            listObj.AddRange(UserModel.getInstance().getListObjScroll());
            listObj.AddRange(UserModel.getInstance().getListObjScrollFragment());
			listObj.AddRange(UserModel.getInstance().getListObjSkinSoul());
            listObj.AddRange(UserModel.getInstance().getListObjSkin());
        }
        else if (currTab == TAB_DAOCU)
        {
            listObj.AddRange(UserModel.getInstance().getListObjItemUse());
        }
        else if (currTab == TAB_STONE)
        {
            listObj.AddRange(UserModel.getInstance().getListObjStone());
            listObj.AddRange(UserModel.getInstance().getListObjStoneSoul());
        }
        else if (currTab == TAB_COPHU)
        {
            listObj.AddRange(UserModel.getInstance().getListObjCophu());
        }
        else if (currTab == TAB_NGUA)
        {
            listObj.AddRange(UserModel.getInstance().getListObjHorse());
            listObj.AddRange(UserModel.getInstance().getListObjHorseSoul());
            listObj.AddRange(UserModel.getInstance().getListObjHorseEquip());
            listObj.AddRange(UserModel.getInstance().getListObjHorseFood());
        }
        else if (currTab == TAB_GIAM_DINH)
        {
            listObj.AddRange(UserModel.getInstance().getListObjScroll());
            listObj.AddRange(UserModel.getInstance().getListObjScrollFragment());
        }
        else if(currTab == TAB_TRANGPHUC)
        {
			listObj.AddRange(UserModel.getInstance().getListObjSkinSoul());
			listObj.AddRange(UserModel.getInstance().getListObjSkin());
        }

        // An empty tab, or a currTab matching no branch, leaves listObj empty and shows tipEmpty.
        if (listObj.Count > 0)
        {
            Util.hideGo(tipEmpty);
        }
        else
        {
            Util.showGo(tipEmpty);
        }
        viewList.setAdapter(listObj, isScrollToFirst);
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame, reads the index SwipeDetector holds and switches tabs when the tabId there
        // differs from currTab; any exception, such as an index outside adapter, is caught and
        // that frame's check is skipped.
        try
        {
            tabIndexListDragNow = SwipeDetector.idTab;
            TabScript element = adapter[tabIndexListDragNow];
            tabDragnow = element.tabId;
            if (tabDragnow != currTab)
            {
                TabOnClick(tabDragnow);
            }

        }
        catch (Exception) {
        }        
        // GetComponentInChildren returns CanvasPopup's own transform, so childCount counts open
        // popups; swipes are enabled only while none is open.
        GameObject canvasPopup = GameObject.Find("CanvasPopup");
        Transform tmpParentTopup = canvasPopup.GetComponentInChildren<Transform>();
        int tmpCountTopup = tmpParentTopup.childCount;
        if (tmpCountTopup == 0)
            SwipeDetector.isCheckPopup = true;
        else
            SwipeDetector.isCheckPopup = false;
    }

    /// <summary>
    /// Dispatches first on the model type and then, for ItemUseModel, on item id; each branch
    /// either sends a request answered in ProcessKEvent or opens a popup that handles the item
    /// itself.
    /// </summary>
    public void useItem(object itemModel)
    {
        if (itemModel is ItemUseModel)
        {
            var itemData = (ItemUseModel) itemModel;
            idItemUse = itemData.id;
            // Ids up to 3 open one chest; the ITEM_MO_HOM response subtracts from both the chest
            // and its key.
            if (idItemUse <= 3)
            {
                // 3 loại rương tương ứng với 3 loại chìa khoá
                GGHttpRequest.getInstance().ItemMoHom(idItemUse, 1);
            }
            else if (idItemUse == 12)
            {
                // Answered by ITEM_CALL_HERO; id 12 is tested before the 13–20 range below.
                GGHttpRequest.getInstance().CallHero();
            }
            else if (idItemUse == 8)
            {
                // sử dụng rượu quân tướng
                GGHttpRequest.getInstance().UseRuou();
            }
            else if (idItemUse == 7)
            {
                GGHttpRequest.getInstance().UseShield();
            }
            else if (idItemUse == 9)
            {
                // The popup's callback refreshes the grid with the scroll position kept.
                PopupChatControl.ShowYoursefl(0, (data) =>
                {
                    fillData(true);
                });
            }
            else if (idItemUse > 12 && idItemUse <= 20)
            {
                // Ids 13 through 20; the response comes back as ITEM_COMBO.
                GGHttpRequest.getInstance().useItemCombo(idItemUse);
            }
            else if (idItemUse == 26 || idItemUse == 72)
            {
                if (idItemUse == 26)
                {
                    Chuyenhon_Scene.isNew = 0; //Tàn hồn
                }
                else if (idItemUse == 72)
                {
                    Chuyenhon_Scene.isNew = 1; //Đá linh hồn
                }
                // isNew is set before the scene loads so ChuyenhonScene can read which item opened
                // it.
                LoadScene("ChuyenhonScene", false);
            }
            else if (idItemUse == 31 || idItemUse == 32)
            {
                // Thức ăn ngựa và vòng bảo vệ
                Toast.show("Chức năng này đang tạm khóa", 1.5f);
            }
            else if (idItemUse >= 33 && idItemUse <= 41)
            {
                // Các loại cổ phù tinh luyện
                PopupMakeCophu.ShowYourself(idItemUse);
            }
            else if (idItemUse == 42)
            {
                // Cổ phù tăng cấp
                PopupUpgradeCophu.ShowYourself(-1);
            }
            else if (idItemUse == 43)
            {
                // Mở khóa bát quái
                GGHttpRequest.getInstance().unlockBatquai();
            }
            else if (idItemUse == 11)
            {
                PopupChangeName.showYourSelf();
            }
            else if (idItemUse == 44)
            {
                // Sách kỹ năng quân tướng
                Toast.show("Chức năng này đang tạm khóa", 1.5f);
            }
            else if ((idItemUse >= 63 && idItemUse <= 71) || (idItemUse >= 74 && idItemUse <= 76))
            {
                // Ids 63–71 and 74–76 ask for a choice list, which is answered in the
                // LIST_CHOSE_ITEM branch; this is the same call as the final fallback.
                GGHttpRequest.Http.ListChooseItem(idItemUse);
            }
            else if (idItemUse == 77)
            {
                PopupPhanraScript.showYourself();
            }
            else if (idItemUse == 78)
            {
                PopupDoiMllScript.showYourself();
            }
            else if (idItemUse == 116)
            {
                PopupResetSkillGuildScript.showYourself();
            }
            else if (idItemUse == 79)
            {
                PopupTayKiNangScript.showYourself();
            }
            else if (idItemUse == 94)
            {
                PopupDoiNgocScript.showYourself();
            }
            else if (idItemUse == 115)
            {
                PopupDoiVocongScript.showYourself();
            }
            else if (idItemUse == 95)
            {
                PopupThuHoiNguaScript.showYourself();
            }
            else if (idItemUse == 107)
            {
                PopupTruyenGiamDinhScript.showYourself();
            }
            else if (idItemUse == 109)
            {
                PopupThuHoiDaScript.showYourself();
            }else if (idItemUse == 112)
            {
                PopupThuHoiBoiduongScript.showYourself();
            }
            else
            {
                // Any id not matched above also goes through the choice-list request.
                GGHttpRequest.Http.ListChooseItem(idItemUse);
            }
        }
        else if (itemModel is HorseModel)
        {
            Debug.Log("Trieu hoi ngua");
            HorseModel horse = (HorseModel)itemModel;
            // The CALL_HORSE response looks up the horse soul by this id.
            idItemUse = horse.id;
            GGHttpRequest.Http.CallHorse(horse.id);
        }
        else if (itemModel is SkinModel)
        {
            SkinModel skin = (SkinModel)itemModel;
			// The CALL_SKIN response looks up the skin soul by this id.
			idItemUse = skin.id;
            GGHttpRequest.Http.CallSkin(skin.id);
            
        }
        else if (itemModel is ScrollFragmentModel)
        {
            ScrollFragmentModel itemData = (ScrollFragmentModel)itemModel;   
            Debug.Log("-------- Fusion fragment scroll :" +itemData.id);
            // idItemUse is not set here; the GIAMDINH_CREATE_SCROLL response only shows the
            // server's message.
            GGHttpRequest.Http.giamDinhCreateScroll(itemData.id);
        }
    }
	
	public void useItemX10(object itemModel)
	{
		// Only ItemUseModel cells are wired to this handler in Start.
		var itemData = (ItemUseModel) itemModel;
		idItemUse = itemData.id;
		if (idItemUse <= 3)
		{
			// 3 loại rương tương ứng với 3 loại chìa khoá
            int maxCall = 10;
            // so ruong uu tien dung truoc
            int numberChest = itemData.count;
            if(numberChest <= 0)
            {
                Toast.show("Không đủ rương", 1.5f);
                return;
            }
            if (itemData.count < maxCall)
            {
                // Uses at most 10 chests, or fewer if fewer are owned: with 7 chests maxCall
                // becomes 7.
                maxCall = itemData.count;
            }

            // so chia khoa
            int idKey = idItemUse + 3;
			var itemKey = UserModel.getInstance().getItemUse(idKey);
			int numberKey = itemKey.count;

			// Capped again by keys: 7 chests and 4 keys give ItemMoHom(id, 4).
			if (maxCall > numberKey)
                maxCall = numberKey;

            // No request is sent when no keys are owned.
            if (maxCall <= 0)
            {
                Toast.show("Không đủ chìa khoá", 1.5f);
            }
            else
            {
                // gui yeu cau de dung x10 item
                GGHttpRequest.getInstance().ItemMoHom(idItemUse, maxCall);
            }
		}
		else if (idItemUse == 12)
		{
			int maxCall = 10;
            int cardHeroNumber = itemData.count;
            if(cardHeroNumber <= 0)
            {
                Toast.show("Không đủ thẻ tướng", 1.5f);
                return;
            }
            if (itemData.count < maxCall)
            {
                maxCall = itemData.count;
            }
			// Requests up to 10 hero cards; the response comes back as CALL_CARD_HERO, with one
			// triple per card used.
			GGHttpRequest.getInstance().callHeroCard(maxCall);
		}
		else
		{
			Toast.show("Đồ không hợp lệ", 1.5f);
		}
	}

    /// <summary>
    /// Plays the chest animation on the popup canvas and waits for its GGAnimation callback before
    /// showing the rewards and refreshing, so rewards appear only after the animation ends.
    /// </summary>
    public void onOpenChest(CommonVector data)
    {
        UnityEngine.Object obj = Util.createPrefab("Prefabs/Effects/Chest_open");
        var plusIcon = Instantiate(obj) as GameObject;
		plusIcon.transform.SetParent(Util.CanvasPopupPanel);
        plusIcon.transform.localScale = Vector2.one;
		var mAni = plusIcon.GetComponentInChildren<GGAnimation>();
		mAni.mCallBack = new weldarel.CallFunc(delegate(object o)
		{
			var newData = data;
            PopupGif.ShowYourself(newData);
			fillData(true);
		}, null);
    }

    /// <summary>
    /// Counts are changed locally instead of being fetched again: a count of 5 with numberUsed 3
    /// becomes 2, and the grid refreshes with the scroll position kept.
    /// </summary>
    public void useItemDone(int id, int numberUsed = 1)
    {
        var item = UserModel.getInstance().getItemUse(id);
        item.count -= numberUsed;
        fillData(true);
    }

    public void chooseItem(int createType,int itemChoose)
    {
        // Callback given to PopupChooseItem; it redeems one unit of idItemUse with the chosen type
        // and item.
        GGHttpRequest.Http.UseItemChoose(idItemUse, 1, createType, itemChoose);
    }

	/// <summary>
	/// Runs fillData 0.1 s later with isUpdate false; in CALL_SKIN getAllItemUse was just cleared,
	/// so this call requests the inventory again instead of drawing.
	/// </summary>
	private IEnumerator delayFillData()
	{
		yield return new WaitForSeconds(0.1f);
		fillData();
	}
	
	public override void ProcessKEvent (int actionId, byte[] data)
	{
		// Base handling runs first; each branch below parses the payload as a CommonVector.
		base.ProcessKEvent (actionId, data);
		if (actionId == XConstant.ITEM_MO_HOM)
		{
			CommonVector dataParsed = GGHttpRequest.parse<CommonVector>(data);

            List<long> itemRewards = dataParsed.aLong;
            // aLong[0] is the number of chests opened and the rest are rewards: aLong [3, a, b]
            // gives numberUsed 3 and reward list [a, b].
            int numberUsed = (int) itemRewards[0];

            CommonVector eff = new CommonVector();
            eff.aString.AddRange(dataParsed.aString);
            eff.aLong.AddRange(itemRewards.GetRange(1, itemRewards.Count - 1));
            onOpenChest(eff);
            // so item con lai
            useItemDone(idItemUse, numberUsed);
            useItemDone(idItemUse + 3, numberUsed);
        }
        else if (actionId == XConstant.ITEM_CALL_HERO)
        {
            CommonVector dataParsed = GGHttpRequest.parse<CommonVector>(data);
            // aLong holds type and hero id; with type 2 it also holds a soul count at index 2, and
            // the hero is added as soul rather than as a new hero.
            int typeHero = (int)dataParsed.aLong[0];
            int heroId = (int)dataParsed.aLong[1];
            if (typeHero == 2)
            {
				//Cong them
				int current_soul = (int)dataParsed.aLong[2];
				int add_soul = (int)dataParsed.aLong[3];
				// soul is set on the ShallowCopy result, not on the object getHero returns.
				var tmpHero = GGDataBase.getInstanse().getHero(heroId).ShallowCopy();
				tmpHero.soul = current_soul;
				UserModel.getInstance().addHeroSoul(tmpHero);
				//Het cong them
            }
            else
            {
                UserModel.getInstance().addHero(heroId);
                
            }
            PopUpCallHero.ShowYourself(heroId, typeHero);
            useItemDone(idItemUse);
        }
        else if (actionId == XConstant.ITEM_SHIELD)
        {
            CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
            // The shield countdown is taken from the server.
            UserModel.getInstance().countDownShield = dataParser.aLong[0];
            Toast.show("Dùng khiên thành công", 1.5f);

            useItemDone(idItemUse);
        }
        else if (actionId == XConstant.ITEM_COMBO)
        {
            CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
            PopupGif.ShowYourself(dataParser);
            useItemDone(idItemUse);
        }
        else if (actionId == XConstant.ITEM_UONG_RUOU)
        {
            CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
            // Strength and its cooldown are replaced with the server's values.
            UserModel.getInstance().baseInfo.strength = (int)dataParser.aLong[0];
            UserModel.getInstance().baseInfo.strengthCD = (int)dataParser.aLong[1];
            Toast.show("Uống rượu thành công", 1.5f);
            useItemDone(idItemUse);
        }
        else if (actionId == XConstant.UNLOCK_BATQUAI)
        {
            CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
            int number_gui = (int) dataParser.aLong[0];
            string subTeam = dataParser.aString[0];
            Toast.show("Mở khóa thành công một vị trí trong Bát quái trận!", 1.5f);
            UserModel.getInstance().subTeam[0] = subTeam;
            // The server returns the remaining count, which is assigned directly instead of
            // subtracted.
            UserModel.getInstance().getItemUse(idItemUse).count = number_gui;
            fillData(true);
        }
        else if (actionId == XConstant.ITEM_TUIDO || actionId == XConstant.STONE_INVENTORY)
        {
            // Whichever inventory response arrives first finds the other flag still false and does
            // nothing; the second one draws the grid.
            if (UserModel.getInstance().getAllItemUse && UserModel.getInstance().getAllStone)
                fillData();
        }
        else if (actionId == XConstant.LIST_CHOSE_ITEM)
        {
            CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
            // With no options returned, the item is redeemed at once with -1, -1; otherwise the
            // player chooses in PopupChooseItem, which calls back into chooseItem.
            if (dataParser.aLong.Count <= 0)
            {
                GGHttpRequest.Http.UseItemChoose(idItemUse, 1, -1, -1);
            }
            else
            {
                List<RewardModel> chooseItems = RewardModel.parseListReward(dataParser.aLong, true);
                PopupChooseItem.ShowYourSelf(idItemUse, chooseItems, chooseItem);
            }
        }
        else if (actionId == XConstant.USE_ITEM_INVENTORY)
        {
            CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
            // The item to decrement comes from the server (giftId), not from idItemUse.
            int giftId = (int) dataParser.aLong[0];
            int typeItem = (int) dataParser.aLong[1];
            useItemDone(giftId);
            // The id and type are dropped so onOpenChest receives only reward entries.
            dataParser.aLong.RemoveRange(0, 2);
            onOpenChest(dataParser);
        }
        else if (actionId == XConstant.CALL_HORSE)
        {
            CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
            HorseModel horse = UserModel.getInstance().getHorseSoul(idItemUse);
            // The soul count is replaced with the server value, and a new level 1 horse built from
            // the soul's resKey is added.
            horse.numberSoul = (int) dataParser.aLong[0];
            HorseModel horseNew = GGDataBase.DB.getHorse(horse.resKey).ShallowCopy();
            horseNew.creatorType = 101;
            horseNew.level = 1;
            UserModel.getInstance().addHorse(horseNew);
            EffectCallHorse.ShowYourself(horseNew.id, delegate
            {
                fillData(true);
            });
        }
        else if (actionId == XConstant.CALL_SKIN)
        {
            CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
            SkinModel skin = UserModel.getInstance().getSkinSoul(idItemUse);
			long time = dataParser.aLong[0];
			skin.number = (int)dataParser.aLong[1];
			// Clearing the flag makes the delayed fillData request the inventory again.
			UserModel.getInstance().getAllItemUse = false;
            GGHttpRequest.getInstance().getListSkintoHero();
            SkinModel tmpSkin = GGDataBase.DB.getSkin(skin.id).ShallowCopy();
            tmpSkin.creatorType = 24;
			tmpSkin.expired =  time;
            UserModel.getInstance().addSkin(tmpSkin);
			StartCoroutine(delayFillData());
            PopUpCallSkin.ShowYourself(skin.id, 1);
        }
        else if(actionId == XConstant.GIAMDINH_CREATE_SCROLL)
        {
            CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
            // Only the message in aString[0] is used; the grid is not refreshed here.
            int idScrollCollectionForFragment = (int)dataParser.aLong[0];
            String message = dataParser.aString[0];
            Toast.show(message, 1.5f);
        }
        else if (actionId == XConstant.GIAMDINH_LIST_SCROLL_ITEM)
        {
            fillData(true);
        }
        else if (actionId == XConstant.SPLIT_HOANGKIM_RESULT)
        {
            Debug.Log("bbbbbb");
            fillData(true);
        }else if (actionId == XConstant.SPLIT_HOANGKIM_RESULT_NEW)
        {
            Debug.Log("bbbbbb");
            fillData(true);
        }
        else if (actionId == XConstant.RESET_SKILL_GUILD_RESULT)
        {
            // Branches that clear getAllItemUse make fillData request ITEM_TUIDO, so the grid
            // redraws only when that response arrives.
            UserModel.getInstance().getAllItemUse = false;
            Debug.Log("bbbbbb");
            fillData(true);
        }
        else if (actionId == XConstant.SPLIT_HERO_RESULT)
        {
            UserModel.getInstance().getAllItemUse = false;
            Debug.Log("aaaaaaa");
            fillData(true);
        }
        else if (actionId == XConstant.TAYDIEM_MAHOA_RESULT)
        {
            UserModel.getInstance().getAllItemUse = false;
            fillData(true);
        }
        else if (actionId == XConstant.THE_DOINGOC_RESULT)
        {
            UserModel.getInstance().getAllItemUse = false;
            fillData(true);
        }
        else if (actionId == XConstant.THE_DOIVOCONG_RESULT)
        {
            UserModel.getInstance().getAllItemUse = false;
            fillData(true);
        }
        else if (actionId == XConstant.THUHOI_NGUA_RESULT)
        {
            UserModel.getInstance().getAllItemUse = false;
            fillData(true);
        }
        else if (actionId == XConstant.TRANSFER_IDENTIFY_ITEM)
        {
            UserModel.getInstance().getAllItemUse = false;
            fillData(true);
        }
        else if(actionId == XConstant.CALL_CARD_HERO)
        {
			CommonVector dataParser = GGHttpRequest.parse<CommonVector>(data);
			int count = dataParser.aLong.Count;
			List<CallHeroModel> models = new List<CallHeroModel>();

			// Entries come in triples of type, hero id and soul count: 6 longs give two heroes and
			// useItemDone(idItemUse, 2).
			for (int i = 0; i < count; i += 3)
			{
				int typeHero = (int)dataParser.aLong[i];
				int idHero = (int)dataParser.aLong[i + 1];
				int number_soul = (int)dataParser.aLong[i + 2];

				CallHeroModel callHeroModel = new CallHeroModel();
				callHeroModel.hero = GGDataBase.getInstanse().getHero(idHero);
				if(typeHero == 2)
				{
					callHeroModel.isSoul = true;
				}
				else
				{
					callHeroModel.isSoul = false;
				}
				
				if (typeHero == 2)
				{
					//Cong them
					var tmpHero = GGDataBase.getInstanse().getHero(idHero).ShallowCopy();
					tmpHero.soul = number_soul;
					UserModel.getInstance().addHeroSoul(tmpHero);
					//Het cong them
				}
				else
				{
					UserModel.getInstance().addHero(idHero);

				}
				
				models.Add(callHeroModel);

			}

	        PopupListHeroCallScript.showYourSelf(models);
            useItemDone(idItemUse, (count / 3));
        }
        else if(actionId == XConstant.RECOVERY_HERO_SOUL_RESULT)
        {
            UserModel.getInstance().getAllItemUse = false;
            Debug.Log("aaaaaaa");
            fillData(true);
        }
        else if (actionId == XConstant.SPLIT_STONE_HERO_RESULT)
        {
            UserModel.getInstance().getAllItemUse = false;
            // This result clears both flags, so fillData requests both inventories.
            UserModel.getInstance().getAllStone = false;
            Debug.Log("aaaaaaa");
            fillData(true);
        }
        else if (actionId == XConstant.RECOVERY_BOIDUONG_RESULT)
        {
            UserModel.getInstance().getAllItemUse = false;
            Debug.Log("aaaaaaa");
            fillData(true);
        }
    }
}
