/*
 * Shows a popup that lets the player feed an item, either with hero souls (typeActive 1) or with
 * trophies or uydanh (typeActive 2 and 3), and shows how full the item is. initData sets up the
 * popup for one ItemModel, and Update calls advanceInfo every frame to recompute the progress bar
 * from the item's timer plus the amount chosen so far. In soul mode, each cell click in scrollSoul
 * moves one soul from listSoul into listSoulTmp; in the other modes, onAdd raises progress_starcup
 * by minpay. onNap asks for confirmation, sendData sends the chosen amounts, and ProcessKEvent
 * handles the server replies, resets the pending amounts and calls callback.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using System;
using pbdson;

public class PopupNapHonCupStar : GameStateListener
{

    public Text Title, nameItem, level, progress;
    public Image ProgressFull;
    public GameObject GroupHon, GroupCupStar;


    public Text lTotalTitle, lTotalQty, lMinpayTitle, lMinpayQty;
    public Image sTotalIcon, sMinpayIcon;

    /// <summary>
    /// minpay is the per-hour amount that one onAdd press adds; totalStarCup is the player's
    /// current trophy or uydanh count; progress_starcup is the amount added with onAdd and not yet
    /// sent to the server.
    /// </summary>
    private int minpay, totalStarCup, progress_starcup;

    public GameObject AddCupStarBtn;
    public HorizontalPoolGroup scrollSoul;

    /// <summary>
    /// listSoul holds the souls that can still be picked in scrollSoul; listSoulTmp holds the souls
    /// already picked, one entry per hero id with soul set to the number picked.
    /// </summary>
    public List<object> listSoul = new List<object>();
    public List<object> listSoulTmp = new List<object>();
    /// <summary>
    /// Number of souls picked since the last reset, counting every click, including repeats of the
    /// same hero.
    /// </summary>
    private int progress_soul;
    public Text lButton;
    int id;

    /// <summary>
    /// Recomputed by advanceInfo on every frame: true once the displayed progress reaches
    /// soulTotal, and it then blocks both onAdd and naphon.
    /// </summary>
    private bool isStopClick;
    private ItemModel itemCache;
    public OnPublicNoDataCallback callback;
    private string msg = string.Empty;

    /// <summary>
    /// itemCache and id must be set before advanceInfo runs, because advanceInfo looks the item up
    /// again by id through UserModel.
    /// </summary>
    public void initData(ItemModel mItem)
    {
        itemCache = mItem;
        id = mItem.id;
        nameItem.text = mItem.name;
        level.text = "Level: " + mItem.level;
        this.isStopClick = false;
        if (mItem.typeActive == 1)
        {


            Util.showGo(GroupHon);
            Util.hideGo(GroupCupStar);
            Util.hideGo(AddCupStarBtn);

            // Each pooled cell is bound to a HeroModel from listSoul, and clicking it routes to
            // naphon with that model.
            scrollSoul.howToUseCellData((GameObject go, object data) =>
            {
                ItemHeroUI item = go.GetComponent<ItemHeroUI>();
                item.InitData((HeroModel)data);

                item.onclickCB = naphon;
            });
            // Called once here so the bar is filled before the first Update.
            advanceInfo();

            // When the soul list isn't loaded yet, it is requested; the LIST_SOUL reply in
            // ProcessKEvent then calls initCloneHero.
            if (!UserModel.getInstance().getAllSoul)
            {
                GGHttpRequest.Http.getSoulList();
            }
            else
            {
                initCloneHero();
            }

        }
        else if (mItem.typeActive > 1)
        {
            Util.hideGo(GroupHon);
            Util.showGo(GroupCupStar);
            Util.showGo(AddCupStarBtn);

            //type 2, 3
            minpay = (int)(3600 * mItem.soulTotal / mItem.timeTotal);
            lMinpayQty.text = (string.Empty + minpay);


        }



        // Only sets labels, icons and the confirmation text; a typeActive outside 1 to 3 leaves
        // them as they are in the prefab.
        switch (mItem.typeActive)
        {
            case 1:
                Title.text = "Nạp Hồn";
                lButton.text = "Nạp Hồn";
                msg = "Bạn sẽ mất những tàn hồn này khi nạp.";
                break;
            case 2:
                sTotalIcon.sprite = Util.createSprite("Images/HomeScene/icon_tropy");
                sMinpayIcon.sprite = Util.createSprite("Images/HomeScene/icon_tropy");
                // The trophy count from baseInfo is the pool that onAdd draws from; case 3 does
                // the same with uydanh.
                totalStarCup = UserModel.getInstance().baseInfo.trophy;
                Title.text = "Nạp Cúp";
                lButton.text = "Nạp Cúp";
                lTotalTitle.text = "Tổng số Cúp";
                lTotalQty.text = (string.Empty + totalStarCup);
                lMinpayTitle.text = "Số Cúp một lần nạp";

                msg = "Bạn sẽ mất số cúp này khi nạp.";
                break;

            case 3:
                sTotalIcon.sprite = Util.createSprite("Images/Common/Icon/star");
                sMinpayIcon.sprite = Util.createSprite("Images/Common/Icon/star");
                totalStarCup = UserModel.getInstance().baseInfo.uydanh;
                Title.text = "Nạp Sao";
                lButton.text = "Nạp Sao";
                lTotalTitle.text = "Tổng số Sao";
                lTotalQty.text = (string.Empty + totalStarCup);
                lMinpayTitle.text = "Số Sao một lần nạp";


                msg = "Bạn sẽ mất số sao này khi nạp.";
                break;
        }

        GetComponent<TweenPopup>().onShow();
    }
    /// <summary>
    /// Both branches compute the displayed level the same way and differ only in whether the
    /// pending amount is progress_starcup or progress_soul. While timeExp is positive, the item is
    /// treated as draining at a per-hour rate for each whole hour of (timeTotal - timeExp.Time).
    /// </summary>
    public void advanceInfo()
    {
        ItemModel item = UserModel.getInstance().getItem(id);

        if (item.typeActive > 1)
        {
            int soulTmpProgress;
            if (item.timeExp > 0)
            {
                // Example: soulTotal 100 and timeTotal 36000 give a rate of 10 per hour with no
                // remainder. With timeExp.Time 28800, elapsed is 7200 / 3600 = 2 hours, so the
                // level is pending + 100 - 20 = pending + 80.
                int elapTmp = (int)(item.timeTotal - item.timeExp.Time) / 3600;
                int quantityFper60mTmp = (int)(3600 * item.soulTotal / item.timeTotal);
                // The rate is rounded up when 3600 * soulTotal doesn't divide evenly, for example
                // soulTotal 7 over 36000 gives 0 and then 1.
                int quantityFper60mTmp2 = (3600 * item.soulTotal) % item.timeTotal == 0 ? quantityFper60mTmp : quantityFper60mTmp + 1;

                soulTmpProgress = progress_starcup + item.soulTotal - (quantityFper60mTmp2 * elapTmp);

            }
            else
            {
                soulTmpProgress = progress_starcup;
            }

            // The level is clamped to soulTotal, and reaching it sets isStopClick so that further
            // additions are refused.
            if (soulTmpProgress >= item.soulTotal)
            {
                soulTmpProgress = item.soulTotal;
                if (!isStopClick)
                {
                    isStopClick = true;
                }
            }
            else
            {
                if (isStopClick)
                {
                    isStopClick = false;
                }
            }

            progress.text = soulTmpProgress + "/" + item.soulTotal;
            // The cast to float makes this a fraction from 0 to 1 after clamping, for example 80 /
            // 100 gives 0.8.
            ProgressFull.fillAmount = (float)soulTmpProgress / item.soulTotal;
        }
        else if (item.typeActive == 1)
        {
            // Same calculation as above, with the souls picked so far as the pending amount.
            int soulTmpProgress;
            if (item.timeExp > 0)
            {
                int elapTmp = (int)(item.timeTotal - item.timeExp.Time) / 3600;
                int quantityFper60mTmp = (int)(3600 * item.soulTotal / item.timeTotal);

                int quantityFper60mTmp2 = (3600 * item.soulTotal) % item.timeTotal == 0 ? quantityFper60mTmp : quantityFper60mTmp + 1;

                soulTmpProgress = progress_soul + item.soulTotal - (quantityFper60mTmp2 * elapTmp);

            }
            else
            {
                soulTmpProgress = progress_soul;
            }

            if (soulTmpProgress >= item.soulTotal)
            {
                soulTmpProgress = item.soulTotal;
                if (!isStopClick)
                {
                    isStopClick = true;
                }
            }
            else
            {
                isStopClick = false;
            }

            progress.text = soulTmpProgress + "/" + item.soulTotal;
            ProgressFull.fillAmount = (float)soulTmpProgress / item.soulTotal;
        }

    }

    public void onClose()
    {
        GetComponent<TweenPopup>().onHide();
    }

    /// <summary>
    /// Each press adds one minpay to the pending amount, and the label shows the total minus
    /// everything pending, for example 500 trophies after two presses of 2 shows 496.
    /// </summary>
    public void onAdd()
    {
        if (!isStopClick)
        {
            progress_starcup += minpay;
            lTotalQty.text = (string.Empty + (totalStarCup - progress_starcup));
        }
        else
        {
            Toast.show("Đã đầy. Không thể nạp thêm!", 1.5f);
        }
    }

    /// <summary>
    /// Cup and star mode needs at least one onAdd press before confirming; soul mode always
    /// confirms, and sendData refuses an empty pick afterwards.
    /// </summary>
    public void onNap()
    {
        if (itemCache.typeActive > 1)
        {
            if (progress_starcup > 0)
            {
                PopupConfirm.showYourSelf(
                msg+" Bạn có chắc chắn không?",
                "Đồng ý",
                "Hủy",
                (object a) => {
                    sendData();
                }
                );
            }
            else
            {
                Toast.show("Số lượng nạp không đủ", 1.5f);
            }
        }
        else if (itemCache.typeActive == 1)
        {
            PopupConfirm.showYourSelf(
            msg + " Bạn có chắc chắn không?",
            "Đồng ý",
            "Hủy",
            (object a) => {
                    sendData();
            }
            );
        }
    }



    /*------------------- start init data SOUL-------------------*/

    public void initCloneHero()
    {
        // Rebuilds the pickable list from scratch and drops any pending picks, so a LIST_SOUL
        // reply discards the current selection.
        listSoul.Clear();
        listSoulTmp.Clear();
        progress_soul = 0;

        foreach (KeyValuePair<int, HeroModel> kv in UserModel.getInstance().dataHeroSoul)
        {
            if (kv.Value.soul > 0)
            {
                // Only heroes holding at least one soul are listed, and each is added as a
                // ShallowCopy result, which naphon and addSoulTmp then decrement.
                listSoul.Add(kv.Value.ShallowCopy());
            }
        }

        scrollSoul.setAdapter(listSoul, true);
    }

    /* end*/
    /*------------------- SOUL -------------------*/
    /*Func SelectSoul*/
    public void naphon(object objData)
    {
        // The data object is the listSoul entry itself, so decrementing its soul and removing it
        // by reference both act on the list the scroll shows.
        HeroModel item = (HeroModel)objData;
        if (!isStopClick)
        {
            progress_soul += 1;

            addSoulTmp(item);

            // An entry whose last soul was picked leaves the list, and the adapter is refreshed so
            // the cell disappears.
            if (item.soul == 0)
            {
                listSoul.Remove(item);
            }
            scrollSoul.setAdapter(listSoul, false);
        }
        else
        {
            Toast.show("Hồn khí đầy. Không thể nạp thêm!", 1.5f);
        }
    }

    /// <summary>
    /// Picks from one hero are merged by id. Example: clicking hero 7 twice leaves one listSoulTmp
    /// entry with soul 2 and lowers the listSoul entry by 2.
    /// </summary>
    private void addSoulTmp(HeroModel mSoul)
    {
        bool check = false;
        for (int i = 0; i < listSoulTmp.Count; i++)
        {
            var item = (HeroModel)listSoulTmp[i];
            if (mSoul.id == item.id)
            {
                item.soul++;

                check = true;
                break;
            }
        }

        if (!check)
        {
            var newSoul = mSoul.ShallowCopy();
            newSoul.soul = 1;

            listSoulTmp.Add(newSoul);
        }
        mSoul.soul--;
    }

   

    //send data
    private void sendData()
    {
        // Cup and star mode sends the pending total with the type read again from UserModel; soul
        // mode sends the picked souls.
        if (itemCache.typeActive > 1)
        {
            ItemModel item = UserModel.getInstance().getItem(id);
            GGHttpRequest.getInstance().feed_starcup(id, progress_starcup, item.typeActive);
        }
        else if (itemCache.typeActive == 1)
        {
            // Parallel arrays: listId[i] and listNum[i] describe the same listSoulTmp entry.
            int[] listId = new int[listSoulTmp.Count];
            int[] listNum = new int[listSoulTmp.Count];

            for (int i = 0; i < listSoulTmp.Count; i++)
            {
                var itemTmp = ((HeroModel)listSoulTmp[i]);
                listId[i] = itemTmp.id;
                listNum[i] = itemTmp.soul;
            }


            // No picks means no request, only a toast.
            if (listId.Length == 0)
            {
                Toast.show("Bạn cần phải dùng tàn hồn để nạp hồn", 1.5f);
            }
            else
            {
                GGHttpRequest.getInstance().feed_soul(id, listId, listNum);
            }


        }




    }

    /*------------------- end SOUL -------------------*/

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Per-frame refresh, so the bar follows the timer and isStopClick stays current.
        advanceInfo();
    }

    /// <summary>
    /// Both feed replies update the item's timeExp, reset the pending amount and then call callback
    /// if one was given.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.FEED_STARCUP)
        {
            // Reply layout: aLong[0] is the new trophy or uydanh count, aLong[1] is the new
            // timeExp and aLong[2] is the item id.
            CommonVector mSrc = GGHttpRequest.parse<CommonVector>(data);
            int n_starcup = (int)mSrc.aLong[0];
            long timeExp = mSrc.aLong[1];
            ItemModel mItem = UserModel.getInstance().getItem((int)mSrc.aLong[2]);
            mItem.timeExp =((TimeStruct)timeExp);

            switch (mItem.typeActive)
            {
                case 1:
                    break;
                case 2:
                    UserModel.getInstance().baseInfo.trophy = n_starcup;
                    totalStarCup = UserModel.getInstance().baseInfo.trophy;
                    break;
                case 3:
                    UserModel.getInstance().baseInfo.uydanh = n_starcup;
                    totalStarCup = UserModel.getInstance().baseInfo.uydanh;
                    break;
                default:
                    break;
            }
            // Clearing the pending amount lets advanceInfo show the server's timer alone from the
            // next frame.
            progress_starcup = 0;
            lTotalQty.text = (string.Empty + totalStarCup);
            Toast.show("Nạp thành công!", 1.5f);

            if (callback != null)
            {
                callback();
            }
        }
        else if (eventId == XConstant.LIST_SOUL)
        {
            // The soul list has arrived, so the pickable list can now be built.
            initCloneHero();
        }
        else if (eventId == XConstant.FEED_SOUL)
        {
            // Reply layout: aLong[0] is the new timeExp and aLong[1] is the item id.
            CommonVector mSrc = GGHttpRequest.parse<CommonVector>(data);
            long timeExp = mSrc.aLong[0];
            // This local id hides the field id for the rest of the branch.
            int id = (int)mSrc.aLong[1];


            ItemModel mItem = UserModel.getInstance().getItem(id);
            mItem.timeExp= ((TimeStruct)timeExp);
            // listSoul is left as it is, since the souls that were sent were already removed from
            // it while picking.
            progress_soul = 0;
            listSoulTmp.Clear();
           
            Toast.show("Nạp hồn thành công!", 1.5f);
            if (callback != null)
            {

                callback();
            }
        }
    }

    public static void showYourself(ItemModel model, OnPublicNoDataCallback callback = null)
    {
        var preFabPopup = Util.createPrefab("Prefabs/InventoryScene/PopupNapHonCupStar");
        var obj = (GameObject)GameObject.Instantiate(preFabPopup);

        obj.transform.SetParent(Util.CanvasPopupPanel);

        var PopupScript = obj.GetComponent<PopupNapHonCupStar>();
        PopupScript.initData(model);
        // callback is assigned after initData, which is enough because it is read only when a feed
        // reply arrives.
        PopupScript.callback = callback;
    }
}
