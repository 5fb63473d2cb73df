/*
 * Lists the items of one merchant shop in a pooled scroll view. ShowYourself sets idShop before
 * LoadData requests that shop's list. The reply arrives through ProcessKEvent, which turns each
 * entry into a MerchantModel and hands the models to the pool. The cell binder set up in Start
 * passes idShop and each model to an AwardMerchantScript. A BUY_MERCHANT event reloads the list so
 * that it reflects the purchase.
 */
using UnityEngine;
using System.Collections.Generic;
using pbdson;
using System;
using UnityEngine.UI;


public class PopupMerchantListScript : GameStateListener {
    public int idShop;
    public VerticalPoolGroup m_ScrollViewPool;

    // Use this for initialization
    void Start() {
        m_ScrollViewPool.howToUseCellData(delegate(GameObject go, object data) {
            AwardMerchantScript itemTopUserDungeon = go.GetComponent<AwardMerchantScript>();
            MerchantModel awardRank = (MerchantModel)data;
            itemTopUserDungeon.initAward(idShop,awardRank);
        });
    }

    public  void LoadData() {
        GGHttpRequest.getInstance().getListMerchant(idShop, 1);
    }

    public static PopupMerchantListScript ShowYourself(int shopId) {
        GameObject goPopup =  Instantiate(Util.createPrefab("Prefabs/Dungeon/PopupMerchantList")) as GameObject;
        goPopup.transform.SetParent(Util.CanvasPopupPanel);
        PopupMerchantListScript popup = goPopup.GetComponent<PopupMerchantListScript>();
        goPopup.GetComponent<TweenPopup>().onShow();
        popup.idShop = shopId;
        popup.LoadData();
        return popup;
    }

    public void ButtonCloseClick() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Each reply is matched by actionId, and other actions are left to the base handler.
    /// </summary>
    public override void ProcessKEvent(int actionId, byte[] data) {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.LIENDAU_TOP_PLAYER) {
            PbTopUsers pbInfo = GGHttpRequest.parse<PbTopUsers>(data);
            List<PbTopUserInfo> lstPbTopUser = pbInfo.aUser;
            Debug.Log(" ------ num top:" + lstPbTopUser.Count);
            List<object> lstTop = new List<object>();
            for (int i = 0; i < lstPbTopUser.Count; i++) {
                PbTopUserInfo pbtopUserInfo = lstPbTopUser[i];
            }
            m_ScrollViewPool.setAdapter(lstTop, force: true);
        } else if (actionId == XConstant.LIST_MERCHANT) {
            ListCommonVector pbInfo = GGHttpRequest.parse<ListCommonVector>(data);
            List<object> lstTop = new List<object>();
            for (int i = 0; i < pbInfo.aVector.Count; i++) {
                CommonVector commonVector = pbInfo.aVector[i];
                // Each vector holds the item id, the price and a third value read as dia, followed
                // by the reward data. For example, [101, 500, 20, r1, r2] gives idItem 101, gold
                // 500 and listReward [r1, r2].
                int itemId = (int)commonVector.aLong[0];
                long price = commonVector.aLong[1];
                long dia = commonVector.aLong[2];
                // Removing the first three entries in place leaves only the rewards, and
                // listReward is that same list object.
                commonVector.aLong.RemoveAt(0);
                commonVector.aLong.RemoveAt(0);
                commonVector.aLong.RemoveAt(0);
                MerchantModel merchant = new MerchantModel();
                merchant.idItem = itemId;
                merchant.gold = price;
                merchant.listReward = commonVector.aLong;
                lstTop.Add(merchant);
            }
            if (lstTop != null) {
                m_ScrollViewPool.setAdapter(lstTop, force: true);                
            }
        } else if (actionId == XConstant.BUY_MERCHANT) {
            LoadData();
        }
    }


    // Update is called once per frame
    void Update() {

    }
}
