/*
 * Pre-battle search screen. Start shows the player's rank, name, silver and search cost, then
 * fills hero cards from the battle lineup plus a support hero. recieveSilver requests rank silver
 * info; the reply, handled in ProcessKEvent, updates the user model and opens a trophy info popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;

public class FindBattle : GameStateListener
{

    // Use this for initialization
    void Start()
    {
        iconRank.sprite = Util.getRankIcon(UserModel.getInstance().rankCup, false);

        labelLvlMe.text = "" + Util.getRankNumber(UserModel.getInstance().rankCup);
        labelNameMe.text = UserModel.User.baseInfo.screenname;
        List<HeroModel> listHero = UserModel.getInstance().getHeroBattle();


        int size = listHero.Count;

        for (int i = 0; i < listHero.Count; i++)
        {
            // Cards are filled in lineup order, so heroPvp needs at least as many entries as the
            // lineup has heroes.
            heroPvp[i].initHeroCard(listHero[i].resKey);

        }

        labelSilver.text = Util.FormatThreeDot(GGDataBase.getInstanse().getSilverFindPvp(UserModel.User.baseInfo.level));
        // Slot 5 is filled separately with the support hero through initHeroSp, which applies no
        // skin.
        heroPvp[5].initHeroSp(UserModel.User.heroSupport.idHero);


        labelSilverMe.text = Util.FormatThreeDot(UserModel.User.baseInfo.silver);
    }


    public CardPvp[] heroPvp;

    public Text labelLvlMe;
    public Text labelNameMe;
    public Text labelSilver;
    public Text labelSilverMe;
    public Image iconRank;

    public void recieveSilver()
    {
        GGHttpRequest.getInstance().rankSilverInfor();
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.RANK_SILVER_INFOR)
        {
            // The reply carries three longs, narrowed to int and stored in silverAddRank,
            // silverAdded and totalSilverRank in that order.
            CommonVector comm = GGHttpRequest.parse<CommonVector>(data);

            UserModel.getInstance().silverAddRank = (int)comm.aLong[0];
            UserModel.getInstance().silverAdded = (int)comm.aLong[1];
            UserModel.getInstance().totalSilverRank = (int)comm.aLong[2];

            GameObject gobj = Util.createPrefabWithParent("Prefabs/HomeScene/PopupTrophyInfor", Util.CanvasPopupPanel);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
