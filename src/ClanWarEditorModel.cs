/*
 * Holds the clan war editor's shared state: the clan's members, five teams of hero slots, and the
 * clan id and name. One lazily built instance is reached through Instance. reset drops that
 * instance, so the next access builds a fresh model and reads the user's clan again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClanHeroBattle {
    public HeroModel mHero;
    public string name;
    public int userID;
}

public class ClanTeam {
    public List<ClanHeroBattle> lstHero = new List<ClanHeroBattle>();
}


public class ClanWarEditorModel  {

    public List<HeroMemberModel> lstMember = new List<HeroMemberModel>();
    public List<ClanTeam> lstTeam = new List<ClanTeam>();
    public string clanName;

    public int clanID;
    public static ClanWarEditorModel instance;

    /// <summary>
    /// Every model starts with exactly five empty teams, for the player's own clan.
    /// </summary>
    public ClanWarEditorModel()
    {
        // When the user has no clan, clanID stays 0 and clanName stays null.
        if (UserModel.User.userClan != null)
        {
            clanID = (int)UserModel.User.userClan.clanId;
            clanName = UserModel.User.userClan.clanname;
        }
        lstTeam.Add(new ClanTeam());
        lstTeam.Add(new ClanTeam());
        lstTeam.Add(new ClanTeam());
        lstTeam.Add(new ClanTeam());
        lstTeam.Add(new ClanTeam());
    }
    public static ClanWarEditorModel Instance
    {
        get
        {
            if (instance == null)
                instance = new ClanWarEditorModel();
            return instance;
        }
    }

    public static void reset()
    {
        instance = null;
    }

    /// <summary>
    /// Returns true when any member's choseHero already equals heroId, after showing a toast that
    /// names the first such member.
    /// </summary>
    public bool checkHeroBattle(int heroId) {
        for (int i = 0; i < lstMember.Count; i++) {
            if (lstMember[i].choseHero == heroId) {
                Toast.show(lstMember[i].mData.baseInfo.screenname + " đã sử dung tướng này rồi", 1.5f);
                return true;
            }
        }
        return false;
    }
}
