/*
 * Drives a clan formation editor that keeps five team formations and lets a leader fill each one
 * with five heroes taken from clan members' rosters. Start creates the five empty formations and,
 * after a short delay, sends two actions in one request; ProcessKEvent handles the replies,
 * building member rosters and a one-per-id hero grid from the member list, and filling
 * mLstTeamFormation from the saved JSON. The team dropdown chooses which formation
 * PanelFormationLeader shows. The panel holds the live edits for m_CurrentTeamIndex, while the
 * other teams stay in mLstTeamFormation until a save copies the panel's list back and serializes
 * all formations as JSON.
 */
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EditorClanScene : GameStateListener
{
    /// <summary>
    /// Index of the team shown in the panel, and -1 until Start sets it to 0. It is compared with
    /// TeamFormation.m_TeamIndex and is also used as a list position, which works because Start
    /// creates the formations in index order.
    /// </summary>
    [HideInInspector]
    public int m_CurrentTeamIndex = -1;

    /// <summary>
    /// Holds one clan member's identity and hero roster. HeroOfMemberSelected looks a member up by
    /// mUsername.
    /// </summary>
    private class ClanMemberHeroData
    {
        public string mUsername = string.Empty;
        public string mScreenName = string.Empty;
        public List<HeroModel> mLstHeroModel;

        public ClanMemberHeroData(string username, string screenname)
        {
            mUsername = username;
            mScreenName = screenname;
            mLstHeroModel = new List<HeroModel>();
        }

        public void SetListHeroModel(List<HeroModel> lstHeroModel)
        {
            mLstHeroModel = lstHeroModel;
        }
    }

    private class HeroSlotInfo
    {
        public int mHeroId = -1;
        public int mSlotIndex = -1;
        public string mUsernameOwner = string.Empty;
    }

    /// <summary>
    /// Holds one of the five teams. GetJsonDataForFormation writes its heroes only when
    /// m_ListHeroInTeam holds exactly five; any other count is written as empty arrays.
    /// </summary>
    public class TeamFormation
    {
        public int m_TeamIndex = -1;
        public List<HeroModel> m_ListHeroInTeam = new List<HeroModel>();
        public TeamFormation(int teamIndex)
        {
            m_TeamIndex = teamIndex;
        }
    }

    /// <summary>
    /// Pairs one hero's name with its owner, as produced by GetListMemberAndHeroContributed.
    /// </summary>
    public class MemberHero
    {
        public string mHeroName = string.Empty;
        public string mUserNameOwner = string.Empty;
        public string mScreenNameOwner = string.Empty;

        public MemberHero(string heroName, string usernameOwner, string screenameOwner)
        {
            mHeroName = heroName;
            mUserNameOwner = usernameOwner;
            mScreenNameOwner = screenameOwner;
        }
    }

    /// <summary>
    /// Set just before code changes mDropTeam.value, so the DropBoxValueChange call this raises is
    /// skipped once instead of being handled as a user switch. Unity's Dropdown raises its change
    /// event only when the value actually differs.
    /// </summary>
    private bool m_IgnoreNextDropValueChanged = false;
    /// <summary>
    /// ProcessKEvent appends members here without clearing first; initTestData clears before it
    /// fills.
    /// </summary>
    private List<ClanMemberHeroData> mLstMemberHeros = new List<ClanMemberHeroData>();
    /// <summary>
    /// Holds the five formations for indexes 0 to 4, created in Start. LoadFormationFromJsonData
    /// replaces entries by position.
    /// </summary>
    private List<TeamFormation> mLstTeamFormation = new List<TeamFormation>();
    /// <summary>
    /// Reset to false whenever a team is loaded into the panel.
    /// </summary>
    private bool mShowInfomationOnCard = false;

    public Dropdown mDropTeam;
    /// <summary>
    /// Set in Awake to the instance that woke most recently.
    /// </summary>
    public static EditorClanScene mInstance;
    public Text labelClanName;
    public PanelFormationLeader m_PanelFormation;
    public PopupGridHeros m_PopupGridHeros;

    protected override void Awake()
    {
        base.Awake();
        mInstance = this;
    }

    /// <summary>
    /// The formations are created before the request coroutine starts, so LoadFormationFromJsonData
    /// can index mLstTeamFormation[0..4] when the reply arrives.
    /// </summary>
    void Start()
    {
        labelClanName.text = string.Empty + ClanWarEditorModel.Instance.clanName;
        m_CurrentTeamIndex = 0;

        for (int i = 0; i < 5; i++)
        {
            mLstTeamFormation.Add(new TeamFormation(i));
        }

        // Matches the dropdown to m_CurrentTeamIndex. If the dropdown already shows 0, no change
        // event fires.
        mDropTeam.value = 0;
        StartCoroutine(delayLoadMemberOfClan());

    }

    /// <summary>
    /// Waits half a second, then sends the member-list action and the saved-formation action
    /// together, both keyed by the clan id. The replies come back through ProcessKEvent under the
    /// same event ids.
    /// </summary>
    private IEnumerator delayLoadMemberOfClan()
    {
        yield return new WaitForSeconds(0.5f);

        List<pbdson.Action> lstAction = new List<pbdson.Action>();

        pbdson.CommonVector cvListHeroOfMember = new pbdson.CommonVector();
        cvListHeroOfMember.aLong.Add(ClanWarEditorModel.Instance.clanID);

        lstAction.Add(GGHttpRequest.Http.genAction(XConstant.CLAN_EVENT_LIST_MEMBER, cvListHeroOfMember));

        pbdson.CommonVector cvSavedFormation = new pbdson.CommonVector();
        cvSavedFormation.aLong.Add(ClanWarEditorModel.Instance.clanID);
        lstAction.Add(GGHttpRequest.Http.genAction(XConstant.CLAN_SAVED_FORMATION, cvSavedFormation));

        GGHttpRequest.Http.sendSomeRequest(lstAction);
    }

    /// <summary>
    /// Builds local sample data without the server: three members, username_1 to username_3, each
    /// owning shallow copies of database heroes 1 to 25. Each copy's attack is multiplied by the
    /// member number, so member 2's copies have double atk. The grid is then fed one hero per id.
    /// </summary>
    private IEnumerator initTestData()
    {
        yield return new WaitForSeconds(0.5f);

        mLstMemberHeros.Clear();
        int numMember = 3;
        for (int i = 0; i < numMember; i++)
        {
            // create user
            string username = "username_" + (i + 1);
            string screename = "User " + (i + 1);
            ClanMemberHeroData member = new ClanMemberHeroData(username, screename);

            // create hero
            List<HeroModel> lstHero = new List<HeroModel>();
            for (int j = 1; j < 26; j++)
            {
                HeroModel rawHero = GGDataBase.getInstanse().getHero(j);
                HeroModel hero = rawHero.ShallowCopy();
                hero.m_UsernameOwner = username;
                hero.m_ScreennameOwner = screename;
                hero.atk *= (i + 1);
                lstHero.Add(hero);
            }

            member.SetListHeroModel(lstHero);

            // add to list
            mLstMemberHeros.Add(member);
        }

        // invidually chọn các hero unique để hiển thị 
        List<int> lstHeroInsterted = new List<int>();
        List<HeroModel> lstUniqueHeroModel = new List<HeroModel>();

        foreach (ClanMemberHeroData member in mLstMemberHeros)
        {
            // Lấy tất cả heros của member ra hiển thị dưới dạng flat dùng lazydisplay scoll
            List<HeroModel> lstHeros = member.mLstHeroModel;
            foreach (HeroModel hero in lstHeros)
            {
                // The first member to list a hero id wins, so with this sample data the grid shows
                // member 1's copies at base atk.
                if (!lstHeroInsterted.Contains(hero.resKey))
                {
                    lstHeroInsterted.Add(hero.resKey);
                    lstUniqueHeroModel.Add(hero);
                }
            }
        }

        Debug.Log("------ list unique heros :" + lstUniqueHeroModel.Count);
        m_PopupGridHeros.SetListHeros(lstUniqueHeroModel);
    }

    /// <summary>
    /// Collects hero ids across every formation. For the current team it reads the panel instead of
    /// the stored list, because edits are not copied back until a save. An id appears more than
    /// once if several teams hold it.
    /// </summary>
    public List<int> GetListHeroIdHasUsed()
    {
        List<int> lstHeroIds = new List<int>();

        foreach (TeamFormation ft in mLstTeamFormation)
        {
            if (ft.m_TeamIndex == m_CurrentTeamIndex)
            {
                List<HeroModel> lstHero = m_PanelFormation.GetListTeamHeros();
                foreach (HeroModel hero in lstHero)
                {
                    lstHeroIds.Add(hero.resKey);
                }
            }
            else
            {
                foreach (HeroModel hero in ft.m_ListHeroInTeam)
                {
                    lstHeroIds.Add(hero.resKey);
                }
            }
        }

        return lstHeroIds;
    }

    /// <summary>
    /// Walks the teams the same way as GetListHeroIdHasUsed, giving one name-and-owner entry for
    /// each hero in each team.
    /// </summary>
    public List<MemberHero> GetListMemberAndHeroContributed()
    {
        List<MemberHero> lstMembHeros = new List<MemberHero>();

        foreach (TeamFormation ft in mLstTeamFormation)
        {
            if (ft.m_TeamIndex == m_CurrentTeamIndex)
            {
                List<HeroModel> lstHero = m_PanelFormation.GetListTeamHeros();
                foreach (HeroModel hero in lstHero)
                {
                    MemberHero mh = new MemberHero(hero.name, hero.m_UsernameOwner, hero.m_ScreennameOwner);
                    lstMembHeros.Add(mh);
                }
            }
            else
            {
                foreach (HeroModel hero in ft.m_ListHeroInTeam)
                {
                    MemberHero mh = new MemberHero(hero.name, hero.m_UsernameOwner, hero.m_ScreennameOwner);
                    lstMembHeros.Add(mh);
                }
            }
        }

        return lstMembHeros;
    }


    /// <summary>
    /// Returns at most one hero per member: the first hero in that member's roster whose resKey
    /// equals heroId. Members who don't own it add nothing, so the list is empty when nobody does.
    /// </summary>
    public List<HeroModel> GetListHeroModel(int heroId)
    {
        List<HeroModel> lstHeroModel = new List<HeroModel>();

        foreach (ClanMemberHeroData member in mLstMemberHeros)
        {
            List<HeroModel> lstHeros = member.mLstHeroModel;
            foreach (HeroModel hero in lstHeros)
            {
                if (heroId == hero.resKey)
                {
                    lstHeroModel.Add(hero);
                    break;
                }
            }
        }
        return lstHeroModel;
    }

    void Update()
    {

    }

    /// <summary>
    /// Finds the hero with this id in the named member's roster and passes that member's own
    /// instance to the panel, which places it at the last clicked slot. If no member or hero
    /// matches, nothing is added.
    /// </summary>
    public void HeroOfMemberSelected(string usernameOwner, int heroId)
    {
        HeroModel heroModel = null;
        foreach (ClanMemberHeroData member in mLstMemberHeros)
        {
            if (member.mUsername.Equals(usernameOwner))
            {
                List<HeroModel> lstHeros = member.mLstHeroModel;
                foreach (HeroModel hero in lstHeros)
                {
                    if (heroId == hero.resKey)
                    {
                        heroModel = hero;
                        break;
                    }
                }
            }
        }

        if (heroModel != null)
        {
            Debug.Log("----------- Set hero of member:" + heroModel.m_ScreennameOwner);
            m_PanelFormation.AddHero(heroModel);
        }
    }
    /// <summary>
    /// Stores only a full team of five. The panel's list replaces the current formation's list,
    /// then all formations are serialized and sent. With fewer heroes a toast is shown and nothing
    /// changes locally or on the server.
    /// </summary>
    public void ButtonSaveClick()
    {
        // Lưu vào mLstTeamFormation
        List<HeroModel> lstHeroModels = m_PanelFormation.GetListTeamHeros();

        int numHeroInTeam = lstHeroModels.Count;
        if (numHeroInTeam != 5)
        {
            Toast.show("Hãy chọn đủ 5 tướng cho đội hình", 1.5f);
            return;
        }

        foreach (TeamFormation ft in mLstTeamFormation)
        {
            if (ft.m_TeamIndex == m_CurrentTeamIndex)
            {
                // Stores the list that GetListTeamHeros built for this call, so later panel edits
                // don't change its membership. The HeroModel objects inside are still the ones the
                // cards hold.
                ft.m_ListHeroInTeam = lstHeroModels;
                break;
            }
        }

        string jsonData = GetJsonDataForFormation();
        Debug.Log(jsonData);
        GGHttpRequest.getInstance().clanSaveLeaderFormationSelected(jsonData);
    }

    public void ButtonToggleShowCardInfo()
    {
        mShowInfomationOnCard = !mShowInfomationOnCard;
        m_PanelFormation.ShowInfomationOnCard(mShowInfomationOnCard);
    }

    /// <summary>
    /// Lấy tất cả các đội hình và toàn bộ hero trong đội hình đó
    /// Data definition
    ///  - Json Object: "teams" - Json Array of teams:
    ///         - Default team: "team": Json Array of <hero_id, slot, atk, def, hp, accurate, flee, crit, block> (repeat 5)    
    /// </summary>>
    /// <returns></returns>
    private string GetJsonDataForFormation()
    {
        // Writes one entry per formation in list order. Each entry has "team", a flat int array
        // with nine values per hero, and "owner", the owner usernames in the same hero order. A
        // full team therefore writes 45 numbers and 5 names.
        JSONClass rootObj = new JSONClass();
        rootObj.Add("name", new JSONData(ClanWarEditorModel.Instance.clanName));
        JSONArray lstFormations = new JSONArray();
        rootObj.Add("teams", lstFormations);

        // Counts only teams written in full, so a team that follows an empty one logs a number
        // smaller than its position.
        int teamIndex = 0;
        foreach (TeamFormation ft in mLstTeamFormation)
        {
            if (ft.m_ListHeroInTeam.Count != 5)
            {
                // Add default team formation
                JSONClass jsonDefaultTeam = new JSONClass();
                jsonDefaultTeam.Add("team", new JSONArray());
                jsonDefaultTeam.Add("owner", new JSONArray());
                lstFormations.Add(jsonDefaultTeam);
                continue;
            }

            Debug.Log("------- Team idx: " + teamIndex);

            JSONClass jsonTeam = new JSONClass();
            JSONArray jsonFormation = new JSONArray();
            JSONArray jsonOwnerFormation = new JSONArray();
            jsonTeam.Add("team", jsonFormation);
            jsonTeam.Add("owner", jsonOwnerFormation);
            lstFormations.Add(jsonTeam);


            foreach (HeroModel hm in ft.m_ListHeroInTeam)
            {
                int heroId = hm.resKey;
                int slot = hm.slotNumber;
                string ownerName = hm.m_UsernameOwner;
                string ownerScreenname = hm.m_ScreennameOwner;


                // Owners go in a separate array, so a reader pairs owner j with the nine numbers
                // starting at j*9.
                jsonOwnerFormation.Add(ownerName);

                int atk = hm.atk;
                int def = hm.def;
                int hp = hm.hp;
                int anger = hm.anger;
                int accurate = hm.accurate;
                int flee = hm.flee;
                int crit = hm.crit;
                int block = hm.block;

                // The order here must match the offsets read back in LoadFormationFromJsonData.
                // Anger is not written, so a loaded hero keeps the database copy's anger.
                int[] arrInfo = new int[] { heroId, slot, atk, def, hp, accurate, flee, crit, block };
                for (int i = 0; i < arrInfo.Length; i++)
                {
                    JSONData df = new JSONData(arrInfo[i]);
                    jsonFormation.Add(df);
                }
            }
            teamIndex++;
        }

        string jsonData = rootObj.ToString();
        return jsonData;
    }

    /// <summary>
    /// Rebuilds formations from the JSON written by GetJsonDataForFormation. If the teams array has
    /// any length other than five, it shows a toast and changes nothing. A team whose arrays are
    /// not exactly 45 numbers and 5 owners is skipped, which leaves that formation as it was. Each
    /// loaded hero is a shallow copy of the database hero with the stored slot, stats and owner
    /// applied.
    /// </summary>
    private void LoadFormationFromJsonData(string jsonData)
    {
        Debug.Log("JSON saved: " + jsonData);

        JSONClass jsonObj = JSONNode.Parse(jsonData).AsObject;

        /// Get json array -> jsonArr count = teams / cheat 5
        JSONArray lstFormation = jsonObj["teams"].AsArray;

        int numTeam = lstFormation.Count;

        if (numTeam != 5)
        {
            Toast.show("Lỗi tải cấu trúc dữ liệu đội hình (Err 001)", 1.5f);
            return;
        }

        for (int i = 0; i < numTeam; i++)
        {
            JSONClass jsonFormation = lstFormation[i].AsObject;

            JSONArray heroFormation = jsonFormation["team"].AsArray;
            JSONArray ownerFormation = jsonFormation["owner"].AsArray;

            // With nine values per hero, hero j occupies indexes j*9 to j*9+8; for j = 2 that is
            // 18 to 26.
            int numInfo = 9;
            if ((heroFormation.Count != 5 * numInfo) ||
               (ownerFormation.Count != 5))
            {
                continue;
            }

            // Replaces the entry by position, which relies on Start having already filled the list
            // with five entries.
            TeamFormation ft = new TeamFormation(i);
            mLstTeamFormation[i] = ft;
            for (int j = 0; j < 5; j++)
            {
                // Get username
                string username = ownerFormation[j];

                // than get heroinfo
                int heroId = heroFormation[j * numInfo].AsInt;
                int slot = heroFormation[j * numInfo + 1].AsInt;
                int atk = heroFormation[j * numInfo + 2].AsInt;
                int def = heroFormation[j * numInfo + 3].AsInt;
                int hp = heroFormation[j * numInfo + 4].AsInt;
                int accurate = heroFormation[j * numInfo + 5].AsInt;
                int flee = heroFormation[j * numInfo + 6].AsInt;
                int crit = heroFormation[j * numInfo + 7].AsInt;
                int block = heroFormation[j * numInfo + 8].AsInt;

                HeroModel rawHero = GGDataBase.getInstanse().getHero(heroId);
                HeroModel hero = rawHero.ShallowCopy();
                hero.slotNumber = slot;
                hero.atk = atk;
                hero.def = def;
                hero.hp = hp;
                hero.accurate = accurate;
                hero.flee = flee;
                hero.crit = crit;
                hero.block = block;
                hero.m_UsernameOwner = username;
                hero.m_ScreennameOwner = username;
                ft.m_ListHeroInTeam.Add(hero);
            }
        }

        // Moves the dropdown to team 0 and loads that team directly, with no save check. If the
        // dropdown is not on 0, the change raises DropBoxValueChange and the flag makes that call
        // skip. If it is already on 0, no event fires and the flag stays false.
        m_IgnoreNextDropValueChanged = mDropTeam.value != 0;
        mDropTeam.value = 0;
        OnDropBoxValueChange(false);
    }

    /// <summary>
    /// Handles dropdown changes. It skips one programmatic change flagged by
    /// m_IgnoreNextDropValueChanged; otherwise it switches teams and checks the old team first.
    /// </summary>
    public void DropBoxValueChange()
    {
        Debug.Log("---------- Drop box value changed :" + m_IgnoreNextDropValueChanged);
        if (m_IgnoreNextDropValueChanged)
        {
            m_IgnoreNextDropValueChanged = false;
            return;
        }

        OnDropBoxValueChange(true);
    }

    /// <summary>
    /// m_CurrentTeamIndex still holds the old team here and mDropTeam.value the new one. With the
    /// check on, the old team's panel contents decide what happens: one to four heroes asks for
    /// confirmation, five saves and then switches, and zero clears the stored team and then
    /// switches.
    /// </summary>
    public void OnDropBoxValueChange(bool checkCurrentFomationValid)
    {
        if (checkCurrentFomationValid)
        {
            List<HeroModel> heros = m_PanelFormation.GetListTeamHeros();
            int teamCount = heros.Count;
            if (teamCount > 0 && teamCount < 5)
            {
                string title = "Không chọn đủ 5 tướng. Đội hình này sẽ không được lưu?";

                // The first callback sets the dropdown back to the old team, and the flag keeps
                // that change from coming back in here. The second callback accepts the switch,
                // which drops the partial team because it was never copied into mLstTeamFormation.
                PopupConfirm.showYourSelf(
                   title,
                    "Sửa tiếp", "Đồng ý",
                    (e) =>
                    {
                        m_IgnoreNextDropValueChanged = true;
                        mDropTeam.value = m_CurrentTeamIndex;
                    },
                    null,
                    (e) =>
                    {
                        m_CurrentTeamIndex = mDropTeam.value;
                        loadTeamToPanelForamtion(m_CurrentTeamIndex);
                    },
                    null);
            }
            else if (teamCount == 5)
            {
                // Lưu team đội hình và load đội hình
                ButtonSaveClick();
                m_CurrentTeamIndex = mDropTeam.value;
                loadTeamToPanelForamtion(m_CurrentTeamIndex);
            }
            else if (teamCount == 0)
            {
                // Xóa hết đội hình hiện thời
                foreach (TeamFormation ft in mLstTeamFormation)
                {
                    if (ft.m_TeamIndex == m_CurrentTeamIndex)
                    {
                        ft.m_ListHeroInTeam.Clear();
                        break;
                    }
                }
                m_CurrentTeamIndex = mDropTeam.value;
                loadTeamToPanelForamtion(m_CurrentTeamIndex);
            }
        }
        else
        {
            // Load đội hình
            m_CurrentTeamIndex = mDropTeam.value;
            loadTeamToPanelForamtion(m_CurrentTeamIndex);
        }
    }

    /// <summary>
    /// Resets the card-info flag and the info panel, then shows the stored heroes of teamIdx. An
    /// index past the list returns early and leaves the cards as they were.
    /// </summary>
    private void loadTeamToPanelForamtion(int teamIdx)
    {
        Debug.Log("------- Show data for team: " + teamIdx);

        // reset show information
        mShowInfomationOnCard = false;

        // reset panel hero infomation
        m_PanelFormation.ClearPanelHeroInfo();

        if (teamIdx >= mLstTeamFormation.Count)
        {
            return;
        }

        TeamFormation ft = mLstTeamFormation[teamIdx];
        List<HeroModel> lstHeroModels = ft.m_ListHeroInTeam;
        m_PanelFormation.SetHeros(lstHeroModels);
    }

    public void loadSavedFormation()
    {
        GGHttpRequest.getInstance().clanEventBattleInfor(ClanWarEditorModel.Instance.clanID);
    }

    /// <summary>
    /// Resets ClanWarEditorModel, then reloads this scene by name; the name must match a scene in
    /// the build settings.
    /// </summary>
    public void reload()
    {
        ClanWarEditorModel.reset();
        SceneManager.LoadScene("EditorClanScene");
    }

    /// <summary>
    /// Handles the two replies requested in delayLoadMemberOfClan. The member-list reply becomes
    /// one ClanMemberHeroData per user, with each parsed hero tagged with its owner's name. The
    /// grid then gets one hero per resKey, and the first owner found wins.
    /// </summary>
    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);
        if (eventId == XConstant.CLAN_SAVED_FORMATION)
        {
            pbdson.CommonVector cv = GGHttpRequest.parse<pbdson.CommonVector>(data);
            // Expects the reply to hold at least one string; the first one is the formation JSON.
            string jsonData = cv.aString[0];

            LoadFormationFromJsonData(jsonData);
        }
        else if (eventId == XConstant.CLAN_EVENT_LIST_MEMBER)
        {
            pbdson.ListUserData cv = GGHttpRequest.parse<pbdson.ListUserData>(data);

            for (int j = 0; j < cv.uData.Count; j++)
            {
                pbdson.UserData userData = cv.uData[j];
                string username = userData.name;
                string screenname = userData.name;
                ClanMemberHeroData member = new ClanMemberHeroData(username, screenname);

                List<HeroModel> lstHeros = new List<HeroModel>();
                int numHero = userData.aHero.Count;
                for (int i = 0; i < numHero; i++)
                {
                    pbdson.PbHero pbHero = cv.uData[j].aHero[i];
                    HeroModel hero = HeroModel.parse(pbHero, false);
                    hero.m_UsernameOwner = username;
                    hero.m_ScreennameOwner = screenname;
                    lstHeros.Add(hero);
                }

                member.SetListHeroModel(lstHeros);

                mLstMemberHeros.Add(member);
            }

            // Load all available heros

            // invidually chọn các hero unique để hiển thị 
            List<int> lstHeroInsterted = new List<int>();
            List<HeroModel> lstUniqueHeroModel = new List<HeroModel>();

            // Rescans every member, including any added by earlier replies, so the grid reflects
            // the whole accumulated roster.
            foreach (ClanMemberHeroData member in mLstMemberHeros)
            {
                // Lấy tất cả heros của member ra hiển thị dưới dạng flat dùng lazydisplay scoll
                List<HeroModel> lstHeros = member.mLstHeroModel;
                foreach (HeroModel hero in lstHeros)
                {
                    if (!lstHeroInsterted.Contains(hero.resKey))
                    {
                        lstHeroInsterted.Add(hero.resKey);
                        lstUniqueHeroModel.Add(hero);
                    }
                }
            }

            Debug.Log("------ list unique heros :" + lstUniqueHeroModel.Count);
            m_PopupGridHeros.SetListHeros(lstUniqueHeroModel);
        }
    }
}
