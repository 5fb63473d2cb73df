/*
 * Moves the identification from one equipment item, the source, to another, the receiver, spending
 * the use-item fetched with id 107. selectSender lists only items that have an identity entry with
 * mIdentityType above 0, fetching the item list first when it is not cached. The ITEM_LIST reply
 * runs getList, which waits half a second in a coroutine and opens the same filtered picker.
 * selectReceiver needs a source first and excludes only id 0 and the source. TruyenGiamDinh
 * requires both items and asks for confirmation. The transfer reply resets both slots, updates the
 * count, marks the item caches stale and requests the item list again, so the source picker
 * reopens.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pbdson;
using weldarel;

public class PopupTruyenGiamDinhScript : GameStateListener
{

    public GameObject empty1, empty2;
    public GameObject gemobj1, gemobj2;

    /// <summary>
    /// While true, the selection and transfer methods return at once. It is set during an item-list
    /// fetch and cleared by getListDelay and the transfer reply.
    /// </summary>
    bool blockView = false;
    bool isSender = false, isReceiver = false;
    ItemUseModel itmChuyenHon;
    public Text labelDesc;
    public Text labelItemName;
    public Image imgItem;
    public Text labelQtyItem;

    public Image item1;
    public Image boder1;
    public Text sendername1;

    public Image item2;
    public Image boder2;
    public Text sendername2;

    /// <summary>
    /// idItemChon is the source and idItemNhan the receiver, passed in that order by sendData.
    /// </summary>
    private int idItemChon, idItemNhan;

    void Start()
    {

    }

    void Update()
    {

    }

    public void closePopup()
    {
        Destroy(this.gameObject);
    }


    public void selectReceiver()
    {
        if (blockView)
        {
            return;
        }
        // A receiver can only be picked once a source is chosen, because the source id is needed
        // for the ignore list.
        if (!isSender)
        {
            Toast.show("Cần chọn trang bị nguyên liệu!", 1.5f);
            return;
        }
        List<int> ignoreItem = new List<int>();
        ignoreItem.Clear();
        List<ItemModel> tmp = new List<ItemModel>();
        foreach (KeyValuePair<int, ItemModel> entry in UserModel.User.dataItem)
        {
            
            ItemModel entmp = entry.Value;
            int i = entmp.id;
            int quality = entmp.quality;
            // Only id 0 is excluded here, so any identified or unidentified item can receive.
            if(i == 0)
            {
                ignoreItem.Add(i);
            }
        }
        // The source item is excluded so an item cannot transfer to itself.
        ignoreItem.Add(idItemChon);
        PopupListItem.showYourSelf(ignoreItem, delegate(System.Object data1)
        {
            int id = ((ItemModel)data1).id;

            idItemNhan = id;
            initReceiver(id);
        });
                
    }
    public void selectSender()
    {
        if (blockView)
        {
            return;
        }
        
        if (!UserModel.getInstance().getAllItem)
        {
            blockView = true;
            GGHttpRequest.getInstance().getItemList();
        }
        else 
        {
            List<int> ignoreItem = new List<int>();
            ignoreItem.Clear();
            List<ItemModel> tmp = new List<ItemModel>();
            foreach (KeyValuePair<int, ItemModel> entry in UserModel.User.dataItem)
            {
                ItemModel entmp = entry.Value;
                int i = entmp.id;
                int quality = entmp.quality;
                bool check = false;
                // An item qualifies only if some identity entry has a type above 0. Types [0, 2]
                // qualify, while [0] or an empty list do not.
                if (entmp.mLstIdentityInfo.Count > 0)
                {
                    foreach (IdentityInfo i1 in entmp.mLstIdentityInfo)
                    {
                        if (i1.mIdentityType > 0)
                        {
                            check = true; break;
                        }

                    }
                }

                // Id 0 and items with no qualifying identity are hidden from the picker.
                if (i == 0 || !check)
                {
                    ignoreItem.Add(i);
                }
            }
            PopupListItem.showYourSelf(ignoreItem, delegate(System.Object data1)
            {
                int id = ((ItemModel)data1).id;
                idItemChon = id;
                initSender(id);
            });
        }
        
    }

    /// <summary>
    /// Marks the receiver as chosen and shows its name, icon and quality border in the second slot.
    /// </summary>
    public void initReceiver(int id)
    {
        isReceiver = true;
        Util.showGo(gemobj2);
        Util.hideGo(empty2);

        ItemModel itmModel = UserModel.User.getItem(id);

        sendername2.text = itmModel.name;
        item2.sprite = Util.getSpriteItem(itmModel.resKey);
        boder2.sprite = Util.getItemBorder(itmModel.quality);
    }

    /// <summary>
    /// Choosing a new source also clears the receiver display and the isReceiver flag, so a
    /// receiver has to be chosen again.
    /// </summary>
    public void initSender(int id)
    {
        isSender = true;
        isReceiver = false;
        Util.hideGo(empty1);
        Util.showGo(gemobj1);

        Util.hideGo(gemobj2);
        Util.showGo(empty2);
        ItemModel itmModel = UserModel.User.getItem(id);

        sendername1.text = itmModel.name;
        item1.sprite = Util.getSpriteItem(itmModel.resKey);
        boder1.sprite = Util.getItemBorder(itmModel.quality);
    }


    public void TruyenGiamDinh()
    {
        if (blockView)
        {
            return;
        }
        // Each missing choice gets its own toast, and the confirmation only appears when both
        // items are set.
        if (isSender)
        {
            if (isReceiver)
            {
                PopupConfirm.showYourSelf("Truyền giám định sẽ mất thẻ truyền giám định và thay đổi giám định trang bị. Bạn có chắc chắn không?", "Đồng ý", "Hủy",
                delegate{
                    sendData();
                });
            }
            else
            {
                Toast.show("Bạn phải chọn trang bị muốn truyền sang!", 1.5f);
            }
        }
        else
        {
            Toast.show("Bạn phải chọn trang bị!", 1.5f);
        }
    }

    public void sendData()
    {
        // The count is checked locally before sending; the reply carries the new count.
        if (itmChuyenHon.count > 0)
        {
            GGHttpRequest.getInstance().transferIdentifyItem(idItemChon, idItemNhan);
        }
        else
        {
            Toast.show("Bạn đã hết vật phẩm để truyền giám định!", 1.5F);
        }
    }

    /// <summary>
    /// Runs after every ITEM_LIST event. After the wait it unblocks input and builds the same
    /// filtered source list as selectSender from the refreshed dataItem.
    /// </summary>
    private IEnumerator getListDelay()
    {
        //Dang thao tac voi du lieu kho qua, doi mot chut
        yield return new WaitForSeconds(0.5f);
        blockView = false;
        List<int> lstIgnoreId = new List<int>();
        lstIgnoreId.Clear();
        List<ItemModel> tmp = new List<ItemModel>();
        foreach (KeyValuePair<int, ItemModel> entry in UserModel.User.dataItem)
        {

            ItemModel entmp = entry.Value;
            int i = entmp.id;
            int quality = entmp.quality;
            bool check = false;
            if (entmp.mLstIdentityInfo.Count > 0)
            {
                foreach (IdentityInfo i1 in entmp.mLstIdentityInfo)
                {
                    if (i1.mIdentityType > 0)
                    {
                        check = true; break;
                    }

                }
            }

            if (i == 0 || !check)
            {
                lstIgnoreId.Add(i);
            }
        }
        PopupListItem.showYourSelf(lstIgnoreId, delegate(System.Object data1)
        {
            isSender = true;
            int id = ((ItemModel)data1).id;
            idItemChon = id;
            initSender(id);
        });
    }

    public void getList()
    {
            StartCoroutine(getListDelay());
        
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);

        if (actionId == XConstant.TRANSFER_IDENTIFY_ITEM)
        {
            CommonVector result = GGHttpRequest.parse<CommonVector>(data);
            // Reply layout: aLong[0] is the remaining item count.
            int qty = (int)result.aLong[0];
            itmChuyenHon.count = qty;
            isReceiver = false;
            isSender = false;
            Util.showGo(empty1);
            Util.hideGo(gemobj1);

            Util.showGo(empty2);
            Util.hideGo(gemobj2);

            setQtyItem(itmChuyenHon.count);
            // Both flags are cleared so the items and use-items reload with the transferred
            // identification.
            UserModel.getInstance().getAllItem = false;
            UserModel.getInstance().getAllItemUse = false;
            // This fetch's ITEM_LIST reply runs getList, which opens the source picker again.
            GGHttpRequest.getInstance().getItemList();
            blockView = false;
            Toast.show("Truyền giám định thành công, Vào trang bị để xem!", 1.5f);
        }
        else if (actionId == XConstant.ITEM_LIST)
        {
            // Every ITEM_LIST event opens the source picker, whether it came from selectSender or
            // from the transfer reply.
            getList();
        }
    }

    /// <summary>
    /// Loads the use-item record that sendData checks and the reply updates, so this must run
    /// before any transfer.
    /// </summary>
    public void initData()
    {
        imgItem.sprite = Util.createSprite("Images/Common/Icon/item_giamdinh");
        itmChuyenHon = UserModel.getInstance().getItemUse(107);
        setQtyItem(itmChuyenHon.count);

        labelItemName.text = itmChuyenHon.name;
        labelDesc.text = itmChuyenHon.desc;
    }

    /// <summary>
    /// Builds the popup under the shared popup canvas and runs initData.
    /// </summary>
    public static void showYourself()
    {
        UnityEngine.Object bh = Util.createPrefab("Prefabs/ItemUseScene/PopupTruyenGiamDinh");
        GameObject b = Instantiate(bh) as GameObject;
        b.transform.SetParent(Util.CanvasPopupPanel);
        PopupTruyenGiamDinhScript popup = b.GetComponent<PopupTruyenGiamDinhScript>();
        popup.initData();
    }

    public void setQtyItem(int qty)
    {
        labelQtyItem.text = string.Empty + qty;
    }
}
