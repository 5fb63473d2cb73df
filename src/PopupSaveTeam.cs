/*
 * Lets the player manage saved hero teams: pick one from a dropdown, rename it, save the current
 * lineup into it, add a slot or make it the active team. All data arrives through server
 * round-trips handled in ProcessKEvent. lstTeamCaches holds each team keyed by teamId, with its
 * dropdown position in indexSlot, and currOptionId is the selected position used to look teams up.
 * Start asks for the team list; the reply rebuilds the cache and dropdown, and a chosen team's
 * heroes are fetched when its cached list is empty and then shown from the cache.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using com.ootii.Messages;
using pbdson;
using System.Linq;

public class PopupSaveTeam : GameStateListener {

    public Dropdown listTeames;
    public InputField editNameTeam;
    public VerticalPoolGroup layoutElementTeam;
    public GameObject btn_Save;
    public GameObject btn_Use;
    public GameObject m_TipNull;
    public Text LC_text;

    /// <summary>
    /// Keyed by teamId; indexSlot mirrors each team's dropdown option index, so slots and options
    /// must stay in step.
    /// </summary>
    private Dictionary<int, TeamCacheModel> lstTeamCaches = new Dictionary<int, TeamCacheModel>();
    /// <summary>
    /// Stays -1 until a team list arrives; InputFieldChangedEvent treats a negative value as no
    /// selection.
    /// </summary>
    private int currOptionId = -1;
    /// <summary>
    /// When true, the next FillDataListTeam keeps currOptionId instead of selecting the team saved
    /// under USE_TEAM; it is reset to false there after use.
    /// </summary>
    private bool isRefresh = false;

	/// <summary>
	/// Options are added in cache enumeration order, which must match indexSlot for the lookups by
	/// slot to be right.
	/// </summary>
	public void FillDataListTeam()
    {
        listTeames.ClearOptions();

        List<string> options = new List<string>();
        foreach (TeamCacheModel entry in lstTeamCaches.Values)
        {
            options.Add(entry.teamName);
        }

        listTeames.AddOptions(options);

        if (options.Count > 0)
        {
            if (!isRefresh)
            {
                // USE_TEAM defaults to the first cached team's id, and getSlotByIdTeam falls back
                // to the first entry's slot when the saved id is not cached.
                listTeames.value = getSlotByIdTeam(PlayerPrefs.GetInt("USE_TEAM", lstTeamCaches.First().Value.teamId));
                currOptionId = getSlotByIdTeam(PlayerPrefs.GetInt("USE_TEAM", lstTeamCaches.First().Value.teamId));
            }
            listTeames.value = currOptionId;

            editNameTeam.text = listTeames.options[currOptionId].text;
            btn_Save.SetActive(true);

            // The selected team's heroes are requested on every fill; the reply is handled under
            // TEAM_INFO.
            GGHttpRequest.Http.TeamInfo(getIdTeamBySlot(currOptionId));
        }
        else
        {
            // With no teams, a placeholder option is shown and both buttons are hidden;
            // currOptionId is left unchanged.
            options.Add("<Trống...>");
            listTeames.AddOptions(options);

            btn_Save.SetActive(false);
            btn_Use.SetActive(false);
        }

        isRefresh = false;
    }

    /// <summary>
    /// The Use button and the empty tip are shown one at a time: Use appears only when the selected
    /// team has heroes. The label shows the team's stored lucChien, formatted by
    /// Util.FormatThreeDot.
    /// </summary>
    public void FillDataInfoTeam()
    {
        List<HeroModel> lstHero = new List<HeroModel>();
        lstHero = lstTeamCaches[getIdTeamBySlot(currOptionId)].lstHero;

        if (lstHero.Count > 0)
        {
            btn_Use.SetActive(true);
            m_TipNull.SetActive(false);
        }
        else
        {
            m_TipNull.SetActive(true);
            btn_Use.SetActive(false);
        }

        LC_text.text = Util.FormatThreeDot((long)lstTeamCaches[getIdTeamBySlot(currOptionId)].lucChien);

        layoutElementTeam.setAdapter(lstHero.OfType<System.Object>().ToList(), true);
    }

    /// <summary>
    /// An empty cached hero list means the heroes have not been fetched, so the server is asked;
    /// otherwise the cached heroes are shown without a request.
    /// </summary>
    public void DropDownEvent()
    {
        currOptionId = listTeames.value;
        editNameTeam.text = listTeames.options[currOptionId].text;

        if (lstTeamCaches[getIdTeamBySlot(currOptionId)].lstHero.Count <= 0)
        {
            GGHttpRequest.Http.TeamInfo(getIdTeamBySlot(currOptionId));
        }
        else
            FillDataInfoTeam();
    }

    /// <summary>
    /// An unchanged name does nothing. A non-empty new name asks for confirmation: cancel restores
    /// the option text, confirm sends ChangeNameTeam, and the cache and dropdown change only when
    /// CHANGE_NAME_TEAM returns. An empty name is reverted, and with no selection the field is
    /// cleared.
    /// </summary>
    public void InputFieldChangedEvent()
    {
        if (currOptionId >= 0 && listTeames.options[currOptionId].text.Equals(editNameTeam.text))
        {
            return;
        }

        if (!Util.IsStringEmpty(editNameTeam.text) && currOptionId >= 0)
        {
            PopupConfirm.showYourSelf(string.Format("Bạn muốn đổi tên đội hình thành <color='yellow'>{0}</color>?", editNameTeam.text),
                "Không", "Có", delegate(System.Object a) {
                                
                editNameTeam.text = listTeames.options[currOptionId].text;
            }, null, delegate(System.Object a) {

                GGHttpRequest.Http.ChangeNameTeam(getIdTeamBySlot(currOptionId), editNameTeam.text);
            }, null);
        }
        else if (Util.IsStringEmpty(editNameTeam.text) && currOptionId >= 0)
        {
            editNameTeam.text = listTeames.options[currOptionId].text;
        }
        else if (currOptionId < 0)
        {
            editNameTeam.text = string.Empty;
        }
    }

    /// <summary>
    /// Linear scan; returns 0 when no team has that slot.
    /// </summary>
    private int getIdTeamBySlot(int slot)
    {
        int id = 0;

        foreach (TeamCacheModel entry in lstTeamCaches.Values)
        {
            if (entry.indexSlot == slot)
            {
                id = entry.teamId;
                break;
            }
        }

        return id;
    }

    /// <summary>
    /// First() throws on an empty cache, so this must run only when teams exist, as
    /// FillDataListTeam makes sure.
    /// </summary>
    private int getSlotByIdTeam(int idTeam)
    {
        int id = lstTeamCaches.First().Value.indexSlot;

        foreach (TeamCacheModel entry in lstTeamCaches.Values)
        {
            if (entry.teamId == idTeam)
            {
                id = entry.indexSlot;
                break;
            }
        }

        return id;
    }

    /// <summary>
    /// Only the confirm button sends the request; the reply is handled under ADD_TEAM_SLOT.
    /// </summary>
    public void AddTeamSlot()
    {
        PopupConfirm.showYourSelf("Tạo đội hình mới sẽ mất <color='green'>1 viên âm dương thạch</color>\nBạn muốn thêm đội hình mới?",
            "Không", "Có", null, null, delegate(System.Object a)
            {
                GGHttpRequest.Http.AddTeamSlot();
            }, null);
    }

    /// <summary>
    /// The reply is handled under SAVE_TEAM, which reloads the whole team list.
    /// </summary>
    public void SaveTeam()
    {
        GGHttpRequest.Http.SaveTeam(getIdTeamBySlot(currOptionId));
    }

    public void UseTeam()
    {
        PopupConfirm.showYourSelf("Bạn muốn sử dụng đội hình này?",
            "Không", "Có", null, null, delegate(System.Object a)
            {
                GGHttpRequest.Http.UseTeam(getIdTeamBySlot(currOptionId));
            }, null);
    }

    public void CloseClick()
    {
        GetComponent<TweenPopup>().onHide(null, null);
    }

    /// <summary>
    /// The popup loads its own data in Start, so nothing is returned or set here.
    /// </summary>
    public static void ShowYourSelf()
    {
        GameObject popup = Util.createPrefabWithParent("Prefabs/EquipScene/PopupSaveTeam", Util.CanvasPopupPanel);
    }

	// Use this for initialization
	void Start () {
        
        // Registered before the status request so that any later setAdapter call can bind hero
        // cells.
        layoutElementTeam.howToUseCellData(delegate(GameObject go, object data) {
            Util.showGo(go);
            ElementTeamController cell = go.GetComponent<ElementTeamController>();
            cell.InitData((HeroModel)data);
        });

        GGHttpRequest.Http.GetStatusSaveTeam();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public override void ProcessKEvent(int eventId, byte[] data)
    {
        base.ProcessKEvent(eventId, data);

        if (eventId == XConstant.STATUS_SAVE_TEAM)
        {
            // The cache is rebuilt from scratch, which also drops hero lists so they are fetched
            // again; slot i is the team's position in the reply, with aLong and aString read as
            // parallel lists.
            lstTeamCaches.Clear();

            CommonVector teamInfos = GGHttpRequest.parse<CommonVector>(data);
            for (int i = 0; i < teamInfos.aLong.Count; i++)
            {
                TeamCacheModel model = new TeamCacheModel();
                model.indexSlot = i;
                model.teamId = (int)teamInfos.aLong[i];
                model.teamName = teamInfos.aString[i];
                lstTeamCaches.Add(model.teamId, model);
            }

            FillDataListTeam();
        }
        else if (eventId == XConstant.ADD_TEAM_SLOT)
        {
            // aLong[1] carries the new team id and aString[0] its name. The new team takes the
            // next slot and becomes selected; for example, with three teams cached it gets
            // indexSlot 3.
            CommonVector vector = GGHttpRequest.parse<CommonVector>(data);
            int gold = (int)vector.aLong[0];
            int teamId = (int)vector.aLong[1];
            string teamName = vector.aString[0];

            TeamCacheModel model = new TeamCacheModel();
            model.teamId = teamId;
            model.teamName = teamName;
            model.indexSlot = lstTeamCaches.Count;
            lstTeamCaches.Add(model.teamId, model);

            currOptionId = lstTeamCaches.Count - 1;
            isRefresh = true;

            FillDataListTeam();
        }
        else if (eventId == XConstant.SAVE_TEAM)
        {
            Toast.show("Lưu đội hình thành công!", 1.5f);
            // Keeps the current selection while the team list is reloaded.
            isRefresh = true;

            GGHttpRequest.Http.GetStatusSaveTeam();
        }
        else if (eventId == XConstant.TEAM_INFO)
        {
            if (data != null)
            {
                ListPbHero vector = GGHttpRequest.parse<ListPbHero>(data);
                Debug.Log(vector.aHero.Count);
                List<HeroModel> lstHero = new List<HeroModel>();
                // Sum of getLucChien over the returned heroes; it and the heroes are stored only
                // when the reply has at least one hero.
                float lucChien = 0f;
                foreach (PbHero h in vector.aHero)
                {
                    HeroModel mHero = HeroModel.parse(h);
                    lucChien += mHero.getLucChien();
                    lstHero.Add(mHero);
                }
                if (lstHero.Count > 0)
                {
                    lstTeamCaches[getIdTeamBySlot(currOptionId)].lstHero.AddRange(lstHero);
                    lstTeamCaches[getIdTeamBySlot(currOptionId)].lucChien = lucChien;
                }
            }

            // Runs even when data is null, showing whatever the cache holds.
            FillDataInfoTeam();
        }
        else if (eventId == XConstant.CHANGE_NAME_TEAM)
        {
            // Uses the field's text at the time the reply arrives.
            lstTeamCaches[getIdTeamBySlot(currOptionId)].teamName = editNameTeam.text;
            listTeames.options[currOptionId].text = editNameTeam.text;
            listTeames.RefreshShownValue();
        }
        else if (eventId == XConstant.USE_TEAM)
        {
            if (data != null)
            {
                // Every hero currently in battle is cleared first, then each returned hero is
                // added as in battle at the slot given by its position, so the old lineup does not
                // linger.
                List<HeroModel> lstHeroCurr = UserModel.User.getHeroBattle();
                foreach (HeroModel heroCurr in lstHeroCurr)
                {
                    heroCurr.isBattle = false;
                }

                ListPbHero vector = GGHttpRequest.parse<ListPbHero>(data);
                Debug.Log(vector.aHero.Count);
                foreach (PbHero h in vector.aHero)
                {
                    HeroModel mHero = HeroModel.parse(h);
                    mHero.isBattle = true;
                    mHero.slotNumber = h.position;
                    UserModel.User.addHero(mHero);
                }

                // The scene view is refreshed only when a SortCardScene exists.
                SortCardScene sortCardScene = FindObjectOfType<SortCardScene>();
                if (sortCardScene != null)
                {
                    sortCardScene.refreshAllSlot();
                    sortCardScene.SetTeamId(getIdTeamBySlot(currOptionId));
                }

                Toast.show("Sử dụng đội hình thành công!", 1.5f);
            }
        }
        else if (eventId == XConstant.UPDATE_BATQUAI)
        {
            CommonVector coms = GGHttpRequest.parse<CommonVector>(data);
            // Stores the returned strings as the user's subTeam.
            UserModel.getInstance().subTeam = coms.aString;
        }
    }
}

/// <summary>
/// An empty lstHero marks a team whose heroes have not been fetched; lucChien is set only together
/// with them.
/// </summary>
public class TeamCacheModel
{
    public int indexSlot;
    public int teamId;
    public string teamName;
    public float lucChien;
    public List<HeroModel> lstHero = new List<HeroModel>();
}
