/*
 * Presents the player's items from UserModel.User.dataItem in a pooled popup list. The list is
 * filtered by tab (class), a quality dropdown, an ignore list and an optional hide-equipped
 * checkbox, and sorted by quality then point. showYourSelf builds the prefab and applies hidden
 * tabs or ignored ids, then initData wires the tabs and cell binding and opens the starting tab.
 * If items are not loaded yet, opening a tab asks the server for them and the list fills when
 * ProcessKEvent gets ITEM_LIST; otherwise it fills at once. Clicking a cell hands its ItemModel to
 * the caller's callback and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using UnityEngine.UI;

public class PopupListItem : GameStateListener
{

    [SerializeField]
    Transform m_TfTab;

    [SerializeField]
    Dropdown m_Dropdown;
    [SerializeField]
    VerticalPoolGroup m_Pool;

    /// <summary>
    /// Tab ids compared against TabScript.tabId; TAB_ALL (0) is also the classType value that
    /// getListItemByClassType treats as every class.
    /// </summary>
    public const int TAB_ALL = 0;
    public const int TAB_WEAPON = 1;
    public const int TAB_ARMOR = 2;
    public const int TAB_GADGET = 3;

    public Toggle checkBox;

    public Toggle checkbox_orderbyascending;

    /// <summary>
    /// Read when a cell is clicked rather than when the cell binding is set up, so showYourSelf can
    /// assign it after initData and it still takes effect.
    /// </summary>
    private OnPublicDataCallback onCellClickCB;

    public void onClose()
    {
        gameObject.GetComponent<TweenPopup>().onHide(null, null);
    }

    public void onDropdownChange()
    {
        getList();
    }

    /// <summary>
    /// Backing list handed to m_Pool; fillData clears and refills it on every refresh.
    /// </summary>
    List<object> adapter = new List<object>();

    /// <summary>
    /// Item ids left out of the list; only filled by the showYourSelf overload that takes an ignore
    /// list.
    /// </summary>
    private List<int> lstIgnoreId = new List<int>();

    /// <summary>
    /// Currently selected tab id, passed to getListItemByClassType as the class filter.
    /// </summary>
    private int idTabNow;

    void setHideTab(int[] hideTab)
    {
        // Null or empty leaves every tab visible.
        if (hideTab == null || hideTab.Length <= 0)
            return;
        foreach (Transform tf in m_TfTab)
        {
            TabScript script = tf.GetComponent<TabScript>();
            if (hideTab.Contains(script.tabId))
            {
                Util.hideGo(tf.gameObject);
            }
        }
    }

    void setIgnoreId(List<int> ignoreId)
    {
        // Cleared before copying so only the ids from this call apply; null or empty leaves
        // nothing ignored.
        lstIgnoreId.Clear();
        if (ignoreId == null || ignoreId.Count <= 0)
            return;
        lstIgnoreId.AddRange(ignoreId);
    }

    void initData(int idTabBegin)
    {
        // Reset to -1 so tabOnClick(idTabBegin) below always runs, even for TAB_ALL, instead of
        // stopping at its same-tab check.
        idTabNow = -1;
        foreach (Transform tf in m_TfTab)
        {
            TabScript script = tf.GetComponent<TabScript>();
            script.turnOff();
            script.onClickCallback(tabOnClick);
        }
        // Binds each pooled cell to an ItemModel; the cast relies on fillData putting only
        // ItemModel entries into adapter.
        m_Pool.howToUseCellData((go, data) =>
        {
            ItemModel model = (ItemModel)data;
            ItemInventory script = go.GetComponent<ItemInventory>();
            script.setData(model);
            script.onClickCallback((data1) =>
            {
                // The callback is optional; the popup closes on a click either way.
                if (onCellClickCB != null)
                    onCellClickCB(model);
                onClose();
            });
        });
        // Restores the hide-equipped flag before the first tab fills the list, since fillData
        // reads it.
        SetDefaultCheckBox();
        tabOnClick(idTabBegin);
    }

    private void SetDefaultCheckBox()
    {
        // Stored as 1 or 0 under the isHideEquipUsed key; any stored value above 0 counts as on,
        // and a missing key defaults to off.
        isHideEquipUsed = PlayerPrefs.GetInt("isHideEquipUsed", 0) > 0 ? true : false;

        if (isHideEquipUsed == true)
        {
            checkBox.isOn = true;
        }
        else
        {
            checkBox.isOn = false;
        }
    }

    public void CheckBoxEvent()
    {
        if(checkBox.isOn == true)
        {
            isHideEquipUsed = true;
        }
        else
        {
            isHideEquipUsed = false;
        }

        // Saved so the next popup starts with the same checkbox state, then the list is rebuilt
        // with the new filter.
        PlayerPrefs.SetInt("isHideEquipUsed", isHideEquipUsed ? 1 : 0);

        getList();
    }

    private void tabOnClick(object data)
    {
        int idTab = (int)data;
        // Clicking the tab that is already selected does nothing.
        if (idTabNow == idTab)
            return;
        idTabNow = idTab;

        // Every tab is turned off and only tabs with the selected id are turned back on.
        foreach (Transform tf in m_TfTab)
        {
            TabScript script = tf.GetComponent<TabScript>();
            script.turnOff();
            if (script.tabId == idTabNow)
            {
                script.turnOn();
            }
        }

        // Until all items are loaded, one batch request asks for the item list and sell prices;
        // ProcessKEvent fills the list when ITEM_LIST arrives, so nothing is shown here yet.
        if (!UserModel.User.getAllItem)
        {
            List<pbdson.Action> lstAction = new List<pbdson.Action>();
            lstAction.Add(GGHttpRequest.getInstance().genAction(XConstant.ITEM_LIST, null));
            lstAction.Add(GGHttpRequest.getInstance().genAction(XConstant.SELL_ITEM_PRICE, null));
            GGHttpRequest.Http.sendSomeRequest(lstAction);
        }
        else
        {

            // With items already loaded, a pending price refresh is requested once and its flag
            // cleared, and the list fills from the cached data.
            if (UserModel.User.m_isUpdatePriceItem)
            {
                GGHttpRequest.getInstance().getPriceItemList();
                UserModel.User.m_isUpdatePriceItem = false;
            }
            getList();
        }
    }

    void getList()
    {
        int quality = 0;//tất cả
        // Dropdown index runs from best to worst quality: index 0 means any quality (0), and index
        // n from 1 to 5 maps to quality 6 - n, so index 2 gives quality 4; any other index keeps
        // 0.
        switch (m_Dropdown.value)
        {
            case 0:
                quality = 0;//tất cả
                break;
            case 1:
                quality = 5;
                break;
            case 2:
                quality = 4;
                break;
            case 3:
                quality = 3;
                break;
            case 4:
                quality = 2;
                break;
            case 5:
                quality = 1;
                break;
        }
        // Type -1 makes getListItemByClassType filter by quality only, within the current tab's
        // class.
        List<ItemModel> lst = getListItemByClassType(idTabNow, -1, quality);
        fillData(lst);
    }

    void fillData(List<ItemModel> lst)
    {
        adapter.Clear();

        {
            List<ItemModel> itemList = new List<ItemModel>();

            // Items are grouped by quality, groups ordered by quality and each group by point, all
            // in the direction of the ascending checkbox. For (quality, point) pairs (5,10),
            // (3,7), (5,4), ascending gives (3,7), (5,4), (5,10) and descending gives (5,10),
            // (5,4), (3,7).
            if (checkbox_orderbyascending.isOn)
            {
                itemList = lst.GroupBy(obj => obj.quality)
            .OrderBy(g => g.Key)
            .SelectMany(g => g.OrderBy((item) => item.point))
            .ToList();
            }
            else
            {
                itemList = lst.GroupBy(obj => obj.quality)
            .OrderByDescending(g => g.Key)
            .SelectMany(g => g.OrderByDescending((item) => item.point))
            .ToList();
            }


            // Filtering happens after sorting, so the shown order is the sorted order with ignored
            // ids removed and, when hiding is on, items with idHero above 0 dropped; idHero 0 or
            // below counts as not equipped.
            for (int i = 0; i < itemList.Count; i++)
            {
                //if id != ignore id
                if (!lstIgnoreId.Contains(itemList[i].id))
                {
                    if (isHideEquipUsed == true)
                    {
                        //hide item
                        if (itemList[i].idHero <= 0)
                        {
                            adapter.Add(itemList[i]);
                        }
                    }
                    else
                    {
                        //show item
                        adapter.Add(itemList[i]);
                    }
                }
            }
        }

        m_Pool.setAdapter(adapter);
    }

    /// <summary>
    /// True hides items assigned to a hero; loaded from PlayerPrefs in SetDefaultCheckBox and
    /// updated by CheckBoxEvent.
    /// </summary>
    private bool isHideEquipUsed;




    /**
     * 
     * ban đầu:
     * TAB_ALL,TAB_WEAPON,...:
     * tìm tất cả item với classType tương ứng
     * 
     * chọn hệ:
     * tìm tất cả item với classType tương ứng và pointType tương ứng. nếu pointType == -1 (all), tìm hết item với classType tương ứng
     * 
     */

    public static List<ItemModel> getListItemByClassType(int classType, int type, int quality)
    {
        // Scans every item in UserModel.User.dataItem; classType 0 skips the class check, any
        // other value must equal model.classType. Then type -2 keeps all, type -1 keeps items
        // whose quality matches (quality 0 keeps all), and any other type keeps items whose
        // pointType equals it. The quality argument only matters when type is -1, and the order
        // follows the dictionary's enumeration.
        List<ItemModel> lst = new List<ItemModel>();
        foreach (KeyValuePair<int, ItemModel> item in UserModel.User.dataItem)
        {
            ItemModel model = item.Value;
            if (classType == 0)//tab all
            {
                if (type == -2)//all
                {
                    lst.Add(model);
                }
                else if (type == -1)//chỉ chọn màu
                {
                    if (quality == 0)//mọi màu
                    {
                        lst.Add(model);
                    }
                    else if (model.quality == quality)//nếu thỏa điều kiện quality
                    {
                        lst.Add(model);
                    }
                }
                else
                {
                    if (model.pointType == type)
                        lst.Add(model);
                }
            }
            else
            {
                if (model.classType == classType)//nếu đúng class
                {
                    if (type == -2)//all
                    {
                        lst.Add(model);
                    }
                    else if (type == -1)//chỉ chọn màu
                    {
                        if (quality == 0)//mọi màu
                        {
                            lst.Add(model);
                        }
                        else if (model.quality == quality)//nếu thỏa điều kiện quality
                        {
                            lst.Add(model);
                        }
                    }
                    else
                    {
                        if (model.pointType == type)
                            lst.Add(model);
                    }
                }
            }

        }
        return lst;
    }

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.ITEM_LIST)
        {
            getList();
        }
        else if (eventId == XConstant.SELL_ITEM_PRICE)
        {
            // SELL_ITEM_PRICE data carries id and price pairs flattened into aLong, so the loop
            // steps by two: [7, 300, 9, 120] yields id 7 selling for 300 and id 9 for 120.
            pbdson.CommonVector comm = GGHttpRequest.parse<pbdson.CommonVector>(data);
            List<PriceItemModel> lst = new List<PriceItemModel>();
            for (int i = 0; i < comm.aLong.Count; i += 2)
            {
                PriceItemModel price = new PriceItemModel();
                price.id = (int)comm.aLong[i];
                price.silverSell = comm.aLong[i + 1];

                lst.Add(price);
            }

            //update price to dataItem
            foreach (KeyValuePair<int, ItemModel> item in UserModel.User.dataItem)
            {
                // Each owned item whose id matches a parsed entry takes that price; every item is
                // checked against the whole price list.
                ItemModel model = item.Value;
                for (int i = 0; i < lst.Count; i++)
                {
                    if (model.id == lst[i].id)
                    {
                        model.silverSell = lst[i].silverSell;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Opens the popup on idTabBegin with the tabs listed in hideTab hidden.
    /// </summary>
    public static void showYourSelf(int idTabBegin = TAB_ALL, int[] hideTab = null, OnPublicDataCallback onCellClickCallback = null)
    {
        GameObject go = Util.createPrefabWithParent("Prefabs/Scene/Equip/PopupListItem", Util.CanvasPopupPanel);
        PopupListItem script = go.GetComponent<PopupListItem>();
        script.setHideTab(hideTab);
        script.initData(idTabBegin);
        script.onCellClickCB = onCellClickCallback;
    }

    /// <summary>
    /// Opens on TAB_ALL and leaves out the given item ids.
    /// </summary>
    public static void showYourSelf(List<int> ignoreId, OnPublicDataCallback onCellClickCallback = null)
    {
        GameObject go = Util.createPrefabWithParent("Prefabs/Scene/Equip/PopupListItem", Util.CanvasPopupPanel);
        PopupListItem script = go.GetComponent<PopupListItem>();
        script.setIgnoreId(ignoreId);
        script.initData(TAB_ALL);
        script.onCellClickCB = onCellClickCallback;
    }

    // Use this for initialization
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
       
    }
}
