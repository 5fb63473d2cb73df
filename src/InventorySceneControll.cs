/*
 * Drives the inventory screen: tab clicks choose a category, resetData loads that category's
 * models from UserModel caches or requests them from the server, and the fillData overloads sort
 * and wrap them for the viewListItem grid, whose cell binder hands each model to an ItemInventory.
 * A static mode (MODE_INFO, MODE_SELL or MODE_TACH) decides which items are listed and whether
 * cells show check boxes. BuyOnClick and TachOnClick take two presses: the first enters the mode,
 * the second sends the checked ids. Server replies arrive in ProcessKEvent, which updates
 * UserModel and reloads the grid. currTab and currentMode are static, so they outlive any one
 * instance.
 */
using System.Collections.Generic;
using

   pbdson;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
public class InventorySceneControll : GameStateListener
{
    /// <summary>
    /// Tab id that shows obj_TinhLuyen instead of the item grid, and that cannot be opened below
    /// level XConstant.UNLOCK_LUYENHK_LV.
    /// </summary>
    private const int TAB_LUYENHK = 7;
    /// <summary>
    /// Keeps the default value 0, while MODE_SELL is 1 and MODE_TACH is 2. currentMode always holds
    /// one of these three values.
    /// </summary>
    public static int MODE_INFO;
    public static int MODE_SELL = 1;
    public static int MODE_TACH = 2;
    /// <summary>
    /// ItemInventory.changeMode compares the cell's mode against these same constants, and Start
    /// sets currentMode back to MODE_INFO.
    /// </summary>
    public static int currentMode;
    public GridPoolGroup viewListItem;
    public Transform tabGroup;
    public Dropdown fillter;
    public GameObject groupSell;
    public Text labelSelected;
    /// <summary>
    /// Holds the ItemModels shown on an item tab after mode filtering, and BuyOnClick and
    /// TachOnClick collect the isSell flags from these models. The gem, kungfu and CoPhu fills do
    /// not touch it.
    /// </summary>
    private List<ItemModel> listDisplay = new List<ItemModel>();
    /// <summary>
    /// Holds the ids sent in the last sell or MODE_TACH request. ProcessKEvent removes exactly
    /// these ids from UserModel when the reply arrives, so the list must stay unchanged while a
    /// request is pending.
    /// </summary>
    private List<int> listSell = new List<int>();
    /// <summary>
    /// Category passed to resetData, and TabOnClick keeps it equal to currTab. Classes 4, 5 and 6
    /// load gems, kungfu and CoPhu, and any other value loads items.
    /// </summary>
    private int currentClass = 1;
    /// <summary>
    /// Stat filter code set by fillterData. The 'Tất cả' caption maps to -2, and -1 goes together
    /// with currentQuality for the two quality captions.
    /// </summary>
    private int currentFill = -2;
    /// <summary>
    /// Last dropdown caption that fillterData acted on, so a caption that has not changed does not
    /// trigger a reload.
    /// </summary>
    private string currentFills = "Tất cả";
    public static int maxTab = 7;
    /// <summary>
    /// Wrapper used as cell data in the grid. The binder in Start casts each cell's data to this
    /// type and picks the setData overload from the runtime type of model.
    /// </summary>
    private class ItemInventoryModel
    {
        public AModel model;
    }

    public static int currTab = 0;
    private bool checkAll = false;
    /// <summary>
    /// Quality passed to the item, kungfu and CoPhu queries. Only the two quality captions in
    /// fillterData change it.
    /// </summary>
    private int currentQuality = 0;
    public GameObject btn_Sell;
    public GameObject btn_Tach;
    public static int tabDragnow = 0;
    public static int tabIndexListNow = 0;
    /// <summary>
    /// Index in adapter of the selected tab. TabOnClick copies it into SwipeDetector.idTab and
    /// tabIndexListNow, and Update reads it back from SwipeDetector each frame.
    /// </summary>
    public static int tabIndexListDragNow = 0;

    public struct teststruct
    {
        public int  tmp;
        public teststruct(int val)
        {
            this.tmp = val;
        }
    }

    /// <summary>
    /// Tabs in swipe order. SwipeDetector.idTab holds an index into this list, while tabGroup
    /// children are matched by tabId.
    /// </summary>
    public List<TabScript> adapter;
    private void TabOnClick(object obj)
    {
        TabOnClick(obj, true);
    }

    /// <summary>
    /// Switches to the tab whose id is the boxed int obj and reloads the grid. Passing false for
    /// scrollToFirst keeps the scroll position, which is why the upgrade callback uses it.
    /// </summary>
    private void TabOnClick(object obj, bool scrollToFirst)
    {
        // A locked tab returns before any state changes, so currTab and the grid stay on the
        // previous tab.
        if ((int)obj == TAB_LUYENHK)
        {
            if (UserModel.getInstance().baseInfo.level < XConstant.UNLOCK_LUYENHK_LV)
            {
                Toast.show("Bạn cần đạt cấp độ " + XConstant.UNLOCK_LUYENHK_LV, 1.5f);
                SwipeDetector.checkNext = false;
                return;
            }
        }
        currTab = (int)obj;

        foreach (Transform trans in tabGroup)
        {
            TabScript tab = trans.GetComponent<TabScript>();
            if (tab.tabId == currTab)
            {
                tab.turnOn();
            }
            else
            {
                tab.turnOff();
            }
        }
        // If no adapter entry has this tabId, tabIndexListDragNow keeps its old value and the
        // swipe index is pushed unchanged.
        for (int i = 0; i < adapter.Count; i++)
        {
            TabScript tab = adapter[i];
            if (tab.tabId == currTab)
            {
                tabIndexListDragNow = i;
            }
        }
        SwipeDetector.maxTab = maxTab;
        SwipeDetector.idTab = tabIndexListDragNow;

        tabIndexListNow = tabIndexListDragNow;
        currentClass = currTab;
        if (currTab == TAB_LUYENHK)
        {
            Util.showGo(obj_TinhLuyen);
            Util.hideGo(obj_Item);
        }
        else
        {
            Util.hideGo(obj_TinhLuyen);
            Util.showGo(obj_Item);
        }

        // Tabs 4 and above fall back from sell or MODE_TACH to MODE_INFO. changeMode then runs
        // resetData itself, which is why only the last branch calls resetData directly.
        if (currTab >= 4 && (currentMode == MODE_SELL))
        {
            resetSell();
            changeMode(MODE_INFO);
        }
        else if (currTab >= 4 && (currentMode == MODE_TACH))
        {
            resetSell();
            changeMode(MODE_INFO);
        }
        else
        {
            // Selection flags are cleared on every tab change, even when the mode stays the same,
            // so ids checked on the old tab are never sent.
            resetSell();
            resetData(scrollToFirst);
        }

        if (scrollToFirst)
        {
            viewListItem.scrollToFirst(0);
        }
    }

    void Start()
    {
        currentMode = MODE_INFO;
        foreach (Transform trans in tabGroup)
        {
            TabScript tab = trans.GetComponent<TabScript>();
            tab.onClickCallback(TabOnClick);
        }

        // This binder is registered before the TabOnClick call below, which fills the grid. Each
        // cell gets a fresh upgrade callback that reloads the current tab without scrolling, then
        // its model and the current mode. A model of any other type leaves the cell unbound.
        viewListItem.howToUseCellData(delegate (GameObject go, object data)
        {
            ItemInventory inven = go.GetComponent<ItemInventory>();

            inven.m_UpgradeSuccessCallback = delegate ()
            {
                UnityEngine.Debug.Log("------ upgrade done - need reload list");
                TabOnClick(InventorySceneControll.currTab, false);
            };
            ItemInventoryModel cData = (ItemInventoryModel)data;
            if (cData.model is ItemModel)
            {
                ItemModel mItem = (ItemModel)cData.model;
                inven.setData(mItem);
                inven.changeMode(currentMode);
            }
            else if (cData.model is GemModel)
            {
                GemModel mGem = (GemModel)cData.model;
                inven.setData(mGem);
                inven.changeMode(currentMode);
            }
            else if (cData.model is KungFuModel)
            {
                KungFuModel mItem = (KungFuModel)cData.model;
                inven.setData(mItem);
                inven.changeMode(currentMode);
            }
            else if (cData.model is CoPhuModel)
            {
                CoPhuModel mItem = (CoPhuModel)cData.model;
                inven.setData(mItem);
                inven.changeMode(currentMode);
            }
        });

        // currTab is static, so a new instance opens on the last tab used rather than on tab 0.
        TabOnClick(InventorySceneControll.currTab);
    }

    void Update()
    {
        // An index outside adapter throws here and the exception is swallowed, which leaves
        // tabDragnow at its previous value.
        try
        {
            tabIndexListDragNow = SwipeDetector.idTab;
            TabScript tab = adapter[tabIndexListDragNow];
            InventorySceneControll.tabDragnow = tab.tabId;
            if (tabDragnow != currTab)
            {
            }
        }
        catch { }

        GameObject canvasPopup = GameObject.Find("CanvasPopup");
        // GetComponentInChildren checks the object itself first, so this returns CanvasPopup's own
        // Transform and childCount counts its direct children. A CanvasPopup object must exist in
        // the scene.
        Transform trans = canvasPopup.GetComponentInChildren<Transform>();
        int child = trans.childCount;

        if (child == 0)
        {
            SwipeDetector.isCheckPopup = true;
        }
        else
        {
            SwipeDetector.isCheckPopup = false;
        }
    }

    /// <summary>
    /// A press in MODE_INFO only enters MODE_SELL. A press in MODE_SELL sends the ids of displayed
    /// items whose isSell is set, nothing is sent when none are checked, and the reply is handled
    /// under XConstant.ITEM_SELL.
    /// </summary>
    public void BuyOnClick()
    {
        if (currentMode == MODE_INFO)
        {
            changeMode(MODE_SELL);
        }
        else if (currentMode == MODE_SELL)
        {
            listSell.Clear();
            for (int i = 0; i < listDisplay.Count; i++)
            {
                if (listDisplay[i].isSell)
                {
                    listSell.Add(listDisplay[i].id);
                }
            }
            UnityEngine.Debug.Log("sell>>>" + listSell.Count);

            if (listSell.Count > 0)
            {
                GGHttpRequest.Http.ItemSell(listSell.ToArray());
            }
        }
    }

    /// <summary>
    /// Follows the same two-press flow as BuyOnClick, but the request waits until the user accepts
    /// a confirmation popup and goes to convertToEssential. The reply arrives as
    /// XConstant.CONVERT_TO_ESSENTIAL.
    /// </summary>
    public void TachOnClick()
    {
        if (currentMode == MODE_INFO)
        {
            changeMode(MODE_TACH);
        }
        else if (currentMode == MODE_TACH)
        {
            listSell.Clear();
            for (int i = 0; i < listDisplay.Count; i++)
            {
                if (listDisplay[i].isSell)
                {
                    listSell.Add(listDisplay[i].id);
                }
            }

            UnityEngine.Debug.Log("sell>>>" + listSell.Count);
            for (int i = 0; i < listSell.Count; i++)
            {
                UnityEngine.Debug.Log(listSell[i]);
            }

            if (listSell.Count > 0)
            {
                UnityEngine.Debug.Log(listSell.Count);

                PopupConfirm.showYourSelf("Bạn có chắc chắn muốn phân tách đồ tím lấy đá tinh luyện không?", "Đồng ý", "Hủy bỏ",
                                          delegate (object dat)
                                          {
                                              // The delegate reads the listSell field only when
                                              // the popup is accepted, so it sends whatever the
                                              // list holds at that moment.
                                              GGHttpRequest.getInstance().convertToEssential(listSell);
                                          },
                                          null, null, null);
            }
        }
    }

    /// <summary>
    /// Flips the selection of every displayed item. Only active cells found under the grid get
    /// their toggle updated directly, and cells bound later read the model's isSell in
    /// ItemInventory.setData.
    /// </summary>
    public void CheckAllClick()
    {
        checkAll = !checkAll;
        if (checkAll)
        {
            labelSelected.text = "Bỏ chọn";
        }
        else
        {
            labelSelected.text = "Chọn tất";
        }
        for (int i = 0; i < listDisplay.Count; i++)
        {
            listDisplay[i].isSell = checkAll;
        }
        ItemInventory[] invens = viewListItem.GetComponentsInChildren<ItemInventory>();
        for (int i = 0; i < invens.Length; i++)
        {
            invens[i].setSelected(checkAll);
        }
    }

    public void BackClick()
    {
        changeMode(MODE_INFO);
        checkAll = false;
    }

    /// <summary>
    /// The CoPhu, gem and kungfu overloads all sort by level from high to low and apply no mode
    /// filtering. OrderByDescending keeps the input order for equal levels.
    /// </summary>
    public void fillData(List<CoPhuModel> listCophu)
    {
        List<object> listData = new List<object>();
        List<CoPhuModel> tmpList = new List<CoPhuModel>();
        tmpList = listCophu.OrderByDescending(obj => obj.level).ToList();
        for (int i = 0; i < tmpList.Count; i++)
        {
            ItemInventoryModel item = new ItemInventoryModel();
            item.model = tmpList[i];
            listData.Add(item);
        }
        viewListItem.setAdapter(listData);
    }

    public void fillData(List<GemModel> listGem)
    {
        List<object> listData = new List<object>();
        List<GemModel> tmpList = new List<GemModel>();
        tmpList = listGem.OrderByDescending(obj => obj.level).ToList();
        for (int i = 0; i < tmpList.Count; i++)
        {
            ItemInventoryModel item = new ItemInventoryModel();
            item.model = tmpList[i];
            listData.Add(item);
        }
        viewListItem.setAdapter(listData);
    }

    public void fillData(List<KungFuModel> listKungfu)
    {
        List<object> listData = new List<object>();
        List<KungFuModel> tmpList = new List<KungFuModel>();
        tmpList = listKungfu.OrderByDescending(obj => obj.level).ToList();
        for (int i = 0; i < tmpList.Count; i++)
        {
            ItemInventoryModel item = new ItemInventoryModel();
            item.model = tmpList[i];
            listData.Add(item);
        }
        viewListItem.setAdapter(listData);
    }

    public void fillData(List<ItemModel> listItem, bool scrollToFirst = true)
    {
        listDisplay = new List<ItemModel>();
        List<ItemModel> tmpList = new List<ItemModel>();
        // Groups items by quality from high to low and orders each group by level from high to
        // low. For example, (q3,l10),(q4,l2),(q3,l20) becomes (q4,l2),(q3,l20),(q3,l10).
        var query =
            (from item in listItem
             group item by item.quality into g
             orderby g.Key descending
             select from item in g
                    orderby item.level descending
                    select item).SelectMany(g => g).ToList();

        tmpList = query.ToList();

        for (int i = 0; i < tmpList.Count; i++)
        {
            // MODE_SELL clears isSell on every item, listed or not, and lists only items with
            // idHero <= 0 and quality below 4. MODE_TACH lists items with idHero <= 0 and quality
            // exactly 4, and keeps their flags. MODE_INFO lists everything.
            if (currentMode == MODE_SELL)
            {
                tmpList[i].isSell = false;
                if (tmpList[i].idHero <= 0 && tmpList[i].quality < 4)
                {
                    listDisplay.Add(tmpList[i]);
                }
            }
            else if (currentMode == MODE_TACH)
            {
                if (tmpList[i].idHero <= 0 && tmpList[i].quality == 4)
                {
                    listDisplay.Add(tmpList[i]);
                }
            }
            else
            {
                listDisplay.Add(tmpList[i]);
            }
        }
        List<object> listData = new List<object>();
        for (int i = 0; i < listDisplay.Count; i++)
        {
            ItemInventoryModel item = new ItemInventoryModel();
            item.model = listDisplay[i];
            listData.Add(item);
        }
        viewListItem.setAdapter(listData, scrollToFirst);
    }

    /// <summary>
    /// Switches mode, shows or hides the matching controls, and reloads the grid. MODE_SELL and
    /// MODE_TACH are refused with a toast on classes 4 to 6, which leaves currentMode unchanged,
    /// but tab 7 is not refused here.
    /// </summary>
    public void changeMode(int mode)
    {
        if (mode == MODE_SELL || mode == MODE_TACH)
        {
            if (currentClass == 4 || currentClass == 5 || currentClass == 6)
            {
                Toast.show("Không thể bán vật phẩm này", 1.5f);
                return;
            }
        }
        currentMode = mode;
        if (currentMode == MODE_INFO)
        {
            Util.showGo(fillter.gameObject);
            Util.hideGo(groupSell);
            Util.showGo(btn_Sell);
            Util.showGo(btn_Tach);
            resetSell();
        }
        else if (currentMode == MODE_SELL)
        {
            Util.hideGo(fillter.gameObject);
            Util.showGo(groupSell);
            Util.showGo(btn_Sell);
            Util.hideGo(btn_Tach);
            // Entering a selection mode sets the stat filter to -2, while currentFills and
            // currentQuality keep their values.
            currentFill = -2;
        }
        else if (currentMode == MODE_TACH)
        {
            Util.hideGo(fillter.gameObject);
            Util.showGo(groupSell);
            Util.hideGo(btn_Sell);
            Util.showGo(btn_Tach);
            currentFill = -2;
        }
        resetData();
    }
    /// <summary>
    /// The request is sent only after the user accepts the popup. The id is boxed into
    /// sendPhanraCophu's object parameter and unboxed there by a cast to int.
    /// </summary>
    public void phanraCophu(int id)
    {
        PopupConfirm.showYourSelf("Phân rã sẽ làm bạn mất Cổ phù này, nhưng bạn sẽ thu được nguyên liệu cấp cao hơn. Bạn có chắc chắn không?",
                                  "Đồng ý", "Hủy", delegate(object a)
                                  {
                                      sendPhanraCophu(id);
                                  }, null, null, null);
    }

    public void sendPhanraCophu(object data)
    {
        int id = (int)data;
        GGHttpRequest.Http.CophuPhanra(id);
    }

    /// <summary>
    /// Handles server replies after the base class has processed them. Most branches update
    /// UserModel and then call resetData so the grid reflects the change.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (XConstant.ITEM_SELL == eventId)
        {
            CommonVector com = GGHttpRequest.parse<CommonVector>(data);
            // aLong[0] is the new silver total, so earn has to be computed before the total is
            // overwritten. For example, holding 1000 with a returned total of 1500 gives 500.
            long earn = com.aLong[0] - UserModel.User.baseInfo.silver;
            UserModel.User.baseInfo.silver = com.aLong[0];

            PopupConfirm.showYourSelf("Bán đồ thành công.\nBạn nhận được " + earn,
                                      "Đóng", string.Empty,
                      null,
                      null, null, null);

            // Removes the ids collected by the last button press from the local inventory, which
            // depends on listSell not changing since the request.
            for (int i = 0; i < listSell.Count; i++)
            {
                UserModel.getInstance().removeItem(listSell[i]);
            }
            resetData();
        }
        else if (XConstant.CONVERT_TO_ESSENTIAL == eventId)
        {
            CommonVector com = GGHttpRequest.parse<CommonVector>(data);
            PopupGif.ShowYourself(com, false);

            for (int i = 0; i < listSell.Count; i++)
            {
                UserModel.getInstance().removeItem(listSell[i]);
            }
            resetData();
        }
        else if (XConstant.GEM_LIST == eventId)
        {
            // A list reply follows a request that resetData made while the matching getAll flag
            // was false. resetData runs again to show the cached list, and it requests again if
            // that flag is still false.
            resetData();
        }
        else if (XConstant.KUNGFU_LIST == eventId)
        {
            resetData();
        }
        else if (XConstant.COPHU_LIST == eventId)
        {
            resetData();
        }
        else if (eventId == XConstant.COPHU_PHANRA)
        {
            Toast.show("Phân rã thành công!", 1.5f);
            // aLong holds three values in order: the removed CoPhu id, the id of the item
            // received, and that item's new count.
            CommonVector com = GGHttpRequest.parse<CommonVector>(data);
            int idcp = (int)com.aLong[0];
            int itemid = (int)com.aLong[1];
            int count = (int)com.aLong[2];
            Debug.Log("ITEM: " + itemid);

            UserModel.getInstance().getAllItemUse = false;
            UserModel.getInstance().getItemUse(itemid).count = count;
            UserModel.getInstance().removeCophu(idcp);
            resetData();
        }
        else if (eventId == XConstant.SELL_ITEM_PRICE)
        {
            CommonVector p = GGHttpRequest.parse<CommonVector>(data);
            List<PriceItemModel> tmpList = new List<PriceItemModel>();
            // aLong is read as id, price pairs. For example, [5,100,9,250] sets price 100 on item
            // 5 and 250 on item 9, and an odd count throws at i + 1.
            for (int i = 0; i < p.aLong.Count; i = i + 2)
            {
                PriceItemModel tmp = new PriceItemModel();
                tmp.id = (int)p.aLong[i];
                tmp.silverSell = p.aLong[i + 1];
                tmpList.Add(tmp);
            }

            // Prices are written to the ItemModels without a reload, so a cell's labelPrice shows
            // the new price the next time the cell is bound.
            foreach (var item in UserModel.User.dataItem)
            {
                ItemModel m = item.Value;
                for (int i = 0; i < tmpList.Count; i++)
                {
                    if (m.id == tmpList[i].id)
                    {
                        m.silverSell = tmpList[i].silverSell;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears all selection state: the checkAll flag, each displayed model's isSell, the toggles of
    /// active cells, and the select-all label.
    /// </summary>
    public void resetSell()
    {
        checkAll = false;
        for (int i = 0; i < listDisplay.Count; i++)
        {
            listDisplay[i].isSell = checkAll;
        }
        ItemInventory[] invens = viewListItem.GetComponentsInChildren<ItemInventory>();
        for (int i = 0; i < invens.Length; i++)
        {
            invens[i].setSelected(checkAll);
        }
        labelSelected.text = "Chọn tất";
    }

    /// <summary>
    /// Uses the UserModel cache for the current class when its getAll flag is set. Otherwise it
    /// requests the list and returns, and the list event in ProcessKEvent calls back here. Gems are
    /// queried without currentQuality.
    /// </summary>
    public void resetData(bool scrollToFirst = true)
    {
        if (currentClass == 4)
        {
            if (UserModel.getInstance().getAllGem)
            {
                fillData(PopupListGem.getListGemByTypeClass(currentFill, true));
            }
            else
            {
                GGHttpRequest.Http.getGemList();
            }
        }
        else if (currentClass == 5)
        {
            if (UserModel.getInstance().getAllKungfu)
            {
                fillData(PopupListGem.getListKungfuByTypeClass(currentFill, currentQuality, true));
            }
            else
            {
                GGHttpRequest.Http.getKungfuList();
            }
        }
        else if (currentClass == 6)
        {
            if (UserModel.getInstance().getAllCophu)
            {
                List<CoPhuModel> lst = PopupListGem.getListCophuByTypeClass(currentFill, currentQuality, true);
                List<CoPhuModel> listCophu = new List<CoPhuModel>();
                foreach (var item in UserModel.User.dataCophu)
                {
                    CoPhuModel m = item.Value;
                    listCophu.Add(m);
                }
                fillData(lst);
            }
            else
            {
                Debug.Log("AAAAAAA");
                GGHttpRequest.Http.getCophuList();
            }
        }
        else
        {
            // Every class other than 4, 5 and 6, tab 7 included, loads items, after which
            // currentMode is applied again to each active cell.
            fillData(PopupListItem.getListItemByClassType(currentClass, currentFill, currentQuality), scrollToFirst);
            ItemInventory[] invens = viewListItem.GetComponentsInChildren<ItemInventory>();
            for (int i = 0; i < invens.Length; i++)
            {
                invens[i].changeMode(currentMode);
            }
        }
    }

    /// <summary>
    /// Dropdown handler that maps the caption to a stat code, reloads, and scrolls to the top. A
    /// caption that matches no branch keeps the previous codes but still reloads, and stat captions
    /// leave currentQuality as it was.
    /// </summary>
    public void fillterData()
    {
        string data = fillter.captionText.text;
        if (!data.Equals(currentFills))
        {
            currentFills = data;
            if (data.Equals("Tất cả"))
            {
                currentFill = -2;
            }
            else if (data.Equals("Tấn công"))
            {
                currentFill = 0;
            }
            else if (data.Equals("Phòng thủ"))
            {
                currentFill = 1;
            }
            else if (data.Equals("Sinh lực"))
            {
                currentFill = 2;
            }
            else if (data.Equals("Nộ khí"))
            {
                currentFill = 7;
            }
            else if (data.Equals("Chính xác"))
            {
                currentFill = 5;
            }
            else if (data.Equals("Phòng bạo"))
            {
                currentFill = 4;
            }
            else if (data.Equals("Né tránh"))
            {
                currentFill = 6;
            }
            else if (data.Equals("Chí mạng"))
            {
                currentFill = 3;
            }
            else if (data.Equals("T.bị Tím"))
            {
                // The quality captions switch from stat filtering (-1) to quality filtering, using
                // quality 4 or 5.
                currentFill = -1;
                currentQuality = 4;
            }
            else if (data.Equals("T.bị Hoàng Kim"))
            {
                currentFill = -1;
                currentQuality = 5;
            }
            resetData();
            viewListItem.scrollToFirst(0);
        }
    }

    public LuyenHoangKimScript panelLuyenHK;
    public GameObject obj_TinhLuyen;
    public GameObject obj_Item;
}
