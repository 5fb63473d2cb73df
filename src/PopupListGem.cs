/*
 * Shows a pooled scroll-list popup of the player's items of one kind (currentType 8, 12 or 2) so
 * the user can pick one. Start wires the cell binder and the prefab chooser and restores the
 * hide-used setting. It then calls getData, which either requests the list from the server or,
 * when the user model already holds it, calls fillData at once; a server reply comes back through
 * ProcessKEvent, which also calls fillData. fillData takes a level-sorted list from one of the
 * static getList...ByTypeClass helpers, drops ignored ids and, optionally, items with a positive
 * idHero, wraps each in ItemEquipModel and hands them to scrollView. Clicking a cell reports its
 * id through onCellClickCB and hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using com.ootii.Messages;
using pbdson;
using Holders;
using System;

public class PopupListGem : GameStateListener
{
    public VerticalPoolGroup scrollView;
    /// <summary>
    /// Passed unchanged to each cell's fillData.
    /// </summary>
    public int slotEquip;
    /// <summary>
    /// Selects which item kind is requested, filtered and listed; only 8, 12 and 2 are handled, and
    /// any other value leaves the list untouched.
    /// </summary>
    public int currentType;
    public Dropdown fillter;
    public Toggle checkBox;
    /// <summary>
    /// When on, lists are sorted by level ascending; when off, descending.
    /// </summary>
    public Toggle checkbox_orderbyascending;
    
    
    /// <summary>
    /// Copied onto each CoPhuModel cell; ShowYourself sets it from its argument and ShowYourSelf
    /// forces it to false.
    /// </summary>
    public bool isCophuHeroPick = true;
    /// <summary>
    /// Mirrors checkBox and the saved preference; when true, fillData keeps only items whose idHero
    /// is zero or less.
    /// </summary>
    bool isHideEquipUsed = false;
    /// <summary>
    /// point_type code passed to the list helpers; -2 means no filtering. fillterData sets it from
    /// the dropdown caption.
    /// </summary>
    int currentFill = -2;
    /// <summary>
    /// Last caption applied, so fillterData can skip a repeated selection; it starts as the caption
    /// that maps to -2.
    /// </summary>
    string currentFills = "Tất cả";
    List<int> lstIgnoreId = new List<int>();
    /// <summary>
    /// When null, the cells get no click handler from this popup.
    /// </summary>
    public OnPublicDataCallback onCellClickCB;

    /// <summary>
    /// Only show items whose id is not in this list.
    /// </summary>
    public void setIgnoreId(List<int> lst)
    {
        // Clears first so that repeated calls replace the list rather than add to it; a null or
        // empty argument leaves nothing ignored.
        lstIgnoreId.Clear();
        if (lst == null || lst.Count <= 0) return;

        lstIgnoreId.AddRange(lst);
    }

    /// <summary>
    /// Requests a list only while the user model has not yet loaded all items of that kind; the
    /// reply reaches fillData through ProcessKEvent, otherwise fillData runs at once from cached
    /// data.
    /// </summary>
    void getData()
    {
        if (currentType == 8)
        {
            if (!UserModel.User.getAllKungfu)
            {
                GGHttpRequest.Http.getKungfuList();
            }
            else
            {
                fillData();
            }
        }
        else if (currentType == 12)
        {
            if (!UserModel.User.getAllCophu)
            {
                GGHttpRequest.Http.getCophuList();
            }
            else
            {
                fillData();
            }
        }
        else if (currentType == 2)
        {
            if (!UserModel.User.getAllGem)
            {
                GGHttpRequest.Http.getGemList();
            }
            else
            {
                fillData();
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole adapter list from the user model on each call. The three branches differ
    /// only in the helper and model type. Each keeps an item only if its id is not ignored and,
    /// while used items are hidden, its idHero is zero or less. Example: with isHideEquipUsed on,
    /// an item with idHero 5 is skipped and one with idHero 0 is listed.
    /// </summary>
    void fillData()
    {
        if (currentType == 8)
        {
            currentType = 8;
            List<KungFuModel> lstKungfu = new List<KungFuModel>();
            if(!checkbox_orderbyascending.isOn) {
                // A currentFill of -1 makes the helper also keep entries whose type equals the
                // quality argument, which is 0 here.
                lstKungfu = getListKungfuByTypeClass(currentFill);
            } else {
                lstKungfu = getListKungfuByTypeClass(currentFill, 0, false);
            }
            List<System.Object> items = new List<object>();
            for (int i = 0; i < lstKungfu.Count; i++)
            {
                if (!lstIgnoreId.Contains(lstKungfu[i].id))
                {
                    if (isHideEquipUsed)
                    {
                        if (lstKungfu[i].idHero <= 0)
                        {
                            ItemEquipModel newItem = new ItemEquipModel();
                            newItem.model = lstKungfu[i];
                            items.Add(newItem);
                        }
                    }
                    else
                    {
                        ItemEquipModel newItem = new ItemEquipModel();
                        newItem.model = lstKungfu[i];
                        items.Add(newItem);
                    }
                }
            }
            scrollView.setAdapter(items, true);
        }
        else if (currentType == 12)
        {
            currentType = 12;

            List<CoPhuModel> lstCophu = new List<CoPhuModel>();
            if (!checkbox_orderbyascending.isOn){
                lstCophu = getListCophuByTypeClass(currentFill, 0, true);
            } else {
                lstCophu = getListCophuByTypeClass(currentFill, 0, false);
            }

            List<System.Object> items = new List<object>();
            for (int i = 0; i < lstCophu.Count; i++)
            {
                if (!lstIgnoreId.Contains(lstCophu[i].id))
                {
                    if (isHideEquipUsed)
                    {
                        if (lstCophu[i].idHero <= 0)
                        {
                            ItemEquipModel newItem = new ItemEquipModel();
                            newItem.model = lstCophu[i];
                            items.Add(newItem);
                        }
                    }
                    else
                    {
                        ItemEquipModel newItem = new ItemEquipModel();
                        newItem.model = lstCophu[i];
                        items.Add(newItem);
                    }
                }
            }
            scrollView.setAdapter(items, true);
        }
        else if (currentType == 2)
        {
            List<GemModel> lstGem = new List<GemModel>();
            if (!checkbox_orderbyascending.isOn) {
                lstGem = getListGemByTypeClass(currentFill);
            } else {
                lstGem = getListGemByTypeClass(currentFill, false);
            }

            List<System.Object> items = new List<object>();
            for (int i = 0; i < lstGem.Count; i++)
            {
                if (!lstIgnoreId.Contains(lstGem[i].id))
                {
                    if (isHideEquipUsed)
                    {
                        if (lstGem[i].idHero <= 0)
                        {
                            ItemEquipModel newItem = new ItemEquipModel();
                            newItem.model = lstGem[i];
                            items.Add(newItem);
                        }
                    }
                    else
                    {
                        ItemEquipModel newItem = new ItemEquipModel();
                        newItem.model = lstGem[i];
                        items.Add(newItem);
                    }
                }
            }
            scrollView.setAdapter(items, true);
        }
    }

    /// <summary>
    /// Refreshes only when the arriving list matches the kind on show, so a reply for another kind
    /// does not rebuild this list.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);   
        if (eventId == XConstant.KUNGFU_LIST)
        {
            if (currentType == 8)
            {
                fillData();
            }
        }
        else if (eventId == XConstant.COPHU_LIST)
        {
            if (currentType == 12)
            {
                fillData();
            }
        }
        else if (eventId == XConstant.GEM_LIST)
        {
            if (currentType == 2)
            {
                fillData();
            }
        }
    }

    void Start()
    {
        // Both binders must be registered before getData, because fillData can call setAdapter
        // synchronously when the data is already cached.
        scrollView.howToUseCellData(delegate (GameObject go, object data)
            {
                // Cell data is always an ItemEquipModel, since fillData adds nothing else.
                ItemEquipModel mItem = (ItemEquipModel)data;
                if (mItem.model is GemModel)
                {
                    EquipGem cell = go.GetComponent<EquipGem>();

                    // EquipGem receives the popup GameObject as its parent, while
                    // StorageItemSelect cells receive the transform.
                    cell.ParentObject = this.gameObject;
                    cell.fillData((GemModel) mItem.model, slotEquip);

                    // Without a callback, the cell's onClickCB is left as it is.
                    if (onCellClickCB != null)
                    {
                        cell.onClickCB = delegate (object data1)
                        {
                            // mItem is captured per bound cell, so the id sent back is that of the
                            // item the cell was filled with.
                            onCellClickCB(mItem.model.id); //Send back result
                            close();
                        };
                    }
                }
                else if (mItem.model is KungFuModel )
                {
                    StorageItemSelect cell = go.GetComponent<StorageItemSelect>();

                    cell.ParentObject = this.transform;
                    cell.currentType = 8;
                    cell.fillData((KungFuModel) mItem.model, slotEquip);

                    if (onCellClickCB != null)
                    {
                        cell.onClickCB = delegate (object data1)
                        {
                            onCellClickCB(mItem.model.id); //Send back result
                            close();
                        };
                    }
                }
                else if (mItem.model is CoPhuModel)
                {
                    StorageItemSelect cell = go.GetComponent<StorageItemSelect>();

                    cell.ParentObject = this.transform;
                    cell.currentType = 12;
                    cell.fillData((CoPhuModel)mItem.model, slotEquip);
                    cell.isCophuHeroPick = this.isCophuHeroPick;

                    if (onCellClickCB != null)
                    {
                        cell.onClickCB = delegate (object data1)
                        {
                            onCellClickCB(mItem.model.id); //Send back result
                            close();
                        };
                    }
                }
            }
        );

        // Prefab index 0 serves GemModel cells; index 1 serves both KungFuModel and CoPhuModel,
        // which share the StorageItemSelect component.
        scrollView.howToUseCellPrefab(delegate (int index)
        {
            ItemEquipModel model = (ItemEquipModel)scrollView.getCellData(index);
            if (model.model is GemModel)
            {
                return scrollView.getCellPrefab(0);
            }
            else
            {
                return scrollView.getCellPrefab(1);
            }
        });

        // The saved hide-used flag is applied before the first getData, so the first list already
        // follows it.
        SetDefaultCheckBox();
        getData();
        GetComponent<TweenPopup>().onShow(null, null);
    }

    private void SetDefaultCheckBox() {
        // A missing key reads as 0, so used items are shown until the user turns the option on.
        isHideEquipUsed = PlayerPrefs.GetInt("isHideEquipUsed", 0) > 0 ? true : false;
        if (isHideEquipUsed) {
            checkBox.isOn = true;
        }
        else {
            checkBox.isOn = false;
        }
    }

    /// <summary>
    /// Saves the toggle as 1 or 0 and redraws from the data already loaded through fillData, with
    /// no server request.
    /// </summary>
    public void CheckBoxEvent() {
        if (checkBox.isOn) {
            isHideEquipUsed = true;
        }
        else {
            isHideEquipUsed = false;
        }
        PlayerPrefs.SetInt("isHideEquipUsed", (isHideEquipUsed)?1:0);
        fillData();
    }

    public void close()
    {
        GetComponent<TweenPopup>().onHide(null, null);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// A type of -2 returns every gem; any other value keeps the gems whose point_type equals it.
    /// Each call returns a new list sorted by level, and LINQ ordering is stable, so equal levels
    /// keep the dictionary's enumeration order.
    /// </summary>
    public static List<GemModel> getListGemByTypeClass (int type = -2, bool orderDescendingByLevel = true)
    {
        List<GemModel> lstGemSoi = new List<GemModel>();
        if (type == -2)
        {
            lstGemSoi.AddRange(UserModel.User.dataGem.Values);
        }
        else
        {
            foreach (KeyValuePair<int, GemModel> entry in UserModel.User.dataGem)
            { 
                GemModel gem = entry.Value;
                if (gem.point_type == type)
                {
                    lstGemSoi.Add(gem);
                }
            }
        }

        if (orderDescendingByLevel)
            return lstGemSoi.OrderByDescending(o => o.level).ToList();
        else
            return lstGemSoi.OrderBy(o => o.level).ToList();
    }

    /// <summary>
    /// Works like the gem helper plus one special case: with type -1, entries are also kept when
    /// their type equals quality. Example: type -1 with quality 0 keeps every kungfu whose type is
    /// 0.
    /// </summary>
    public static List<KungFuModel> getListKungfuByTypeClass(int type = -2, int quality = 0, bool orderDescendingByLevel = true)
    {
        List<KungFuModel> lstKungFuSoi = new List<KungFuModel>();
        if (type == -2)
        {
            lstKungFuSoi.AddRange(UserModel.User.dataKungfu.Values);
        }
        else
        {
            foreach (KeyValuePair<int, KungFuModel> entry in UserModel.User.dataKungfu)
            { 
                KungFuModel kungFu = entry.Value;
                if (kungFu.point_type == type)
                {
                    lstKungFuSoi.Add(kungFu);
                }
                else if (type == -1)
                {
                    if (kungFu.type == quality)
                    {
                        lstKungFuSoi.Add(kungFu);
                    }
                }
            }
        }

        if (orderDescendingByLevel)
            return lstKungFuSoi.OrderByDescending(o => o.level).ToList();
        else
            return lstKungFuSoi.OrderBy(o => o.level).ToList();
    }
    
    /// <summary>
    /// point_type is read as an array, and its first two values are compared after subtracting 1,
    /// so a point_type of {1, 4} matches type 0 or 3; each entry therefore needs at least two
    /// values. With type -1, items also match when their level equals quality. Unlike the other
    /// helpers, type and quality have no defaults.
    /// </summary>
    public static List<CoPhuModel> getListCophuByTypeClass(int type, int quality, bool orderDescendingByLevel = true)
    {
        List<CoPhuModel> lstCophuSoi = new List<CoPhuModel>();
        if (type == -2)
        {
            foreach (KeyValuePair<int, CoPhuModel> entry in UserModel.User.dataCophu)
            {
                CoPhuModel coPhu = entry.Value;
                lstCophuSoi.Add(coPhu);
            }
        }
        else
        {
            foreach (KeyValuePair<int, CoPhuModel> entry in UserModel.User.dataCophu)
            { 
                CoPhuModel coPhu = entry.Value;
                int i = coPhu.point_type[0];
                int iii = coPhu.point_type[1];
                if ((i - 1) == type || (iii - 1) == type)
                {
                    lstCophuSoi.Add(coPhu);
                }
                else if (type == -1)
                {
                    if (coPhu.level == quality)
                    {
                        lstCophuSoi.Add(coPhu);
                    }
                }
            }
        }

        if (orderDescendingByLevel)
            return lstCophuSoi.OrderByDescending(o => o.level).ToList();
        else
            return lstCophuSoi.OrderBy(o => o.level).ToList();
    }
    
    /// <summary>
    /// Wraps any Creator so the adapter holds a single cell data type; the id sent back on a click
    /// is read from model.
    /// </summary>
    private class ItemEquipModel
    {
        public Creator model;
    }


    /// <summary>
    /// Acts only when the dropdown caption differs from the last one. Each known caption maps to a
    /// point_type code; for example, the caption that currentFills starts with maps to -2. An
    /// unknown caption is remembered but leaves currentFill unchanged. The new filter goes through
    /// getData, which may request the list again if it is not fully loaded.
    /// </summary>
    public void fillterData()
    {
        string nameCaption = fillter.captionText.text;
        if (!nameCaption.Equals(currentFills))
        {
            currentFills = nameCaption;
            if (nameCaption.Equals("Tất cả"))
                currentFill = -2;
            else if(nameCaption.Equals("Tấn công"))
                currentFill = 0;
            else if (nameCaption.Equals("Phòng thủ"))
                currentFill = 1;
            else if (nameCaption.Equals("Sinh lực"))
                currentFill = 2;
            else if (nameCaption.Equals("Nộ khí"))
                currentFill = 7;
            else if (nameCaption.Equals("Chính xác"))
                currentFill = 5;
            else if (nameCaption.Equals("Phòng bạo"))
                currentFill = 4;
            else if (nameCaption.Equals("Né tránh"))
                currentFill = 6;
            else if (nameCaption.Equals("Chí mạng"))
                currentFill = 3;

            getData();
        }
    }

    /// <summary>
    /// Fields are set right after instantiation, before Unity runs Start, so the first getData sees
    /// currentType; the ignore list and the click callback keep their defaults.
    /// </summary>
    public static GameObject ShowYourself(int currType, bool isCophuHeroPick = false)
    {
        GameObject popup = Instantiate(Util.createPrefab("Prefabs/EquipScene/PopupListGem")) as GameObject;
        popup.transform.SetParent(Util.CanvasPopupPanel);
        popup.GetComponent<PopupListGem>().currentType = currType;
        popup.GetComponent<PopupListGem>().isCophuHeroPick = isCophuHeroPick;
        return popup;
    }

    /// <summary>
    /// Show the selection popup, leaving out the items whose ids are ignored.
    /// </summary>
    /// <param name="onCellClickCallback">(Object itemId)</param>
    public static GameObject ShowYourSelf(int creatorType, List<int> ignoreId = null, OnPublicDataCallback onCellClickCallback = null)
    {
        // Unlike ShowYourself, this version always sets isCophuHeroPick to false and installs the
        // ignore list and the click callback, all before Start runs.
        GameObject popup = Util.createPrefabWithParent("Prefabs/EquipScene/PopupListGem", Util.CanvasPopupPanel);
        PopupListGem controller = popup.GetComponent<PopupListGem>();
        controller.currentType = creatorType;
        controller.isCophuHeroPick = false;
        controller.setIgnoreId(ignoreId);
        controller.onCellClickCB = onCellClickCallback;
        return popup;
    }
}
