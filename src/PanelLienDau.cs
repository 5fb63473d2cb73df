/*
 * Hosts the league screen by sliding one content object between a main view and a team view, where
 * a defence group or an attack group is active. Start requests player info and the player's own
 * defence teams unless three are already held, and adds the hero list when it is not yet loaded.
 * The team reply must hold exactly three teams, marked as type 1 by the first entry's gold field.
 * The teams are then parsed into m_LstHeroTeamDef, and the main and defence groups load from it.
 */
using UnityEngine;
using pbdson;
using System.Collections.Generic;

public class PanelLiendau : BasePanel {
	#region public variable
	public GameObject m_GroupMain;
	public GameObject m_GroupDef;
	public GameObject m_GroupAttack;
	public GameObject m_GoContent;
	public GameObject m_GoPointDef;
	#endregion

	#region private variable
	[HideInInspector]
	public List<List<HeroModel>> m_LstHeroTeamDef = new List<List<HeroModel>>();
	#endregion
	
	// Use this for initialization
	void Start () 
	{
		// A count of exactly three means the teams are already loaded, and no request is sent.
		if (m_LstHeroTeamDef.Count != 3) {
			// Lay doi hinh
			// Send request get main info	
			List<pbdson.Action> lstActionSend = new List<pbdson.Action>();

			// Get player info
			lstActionSend.Add(GGHttpRequest.Http.genAction(XConstant.LIENDAU_MAIN_INFO, null));

			// Get own team formation
			pbdson.CommonVector cv = new pbdson.CommonVector();
			// The single value 1 selects which team list is asked for, and it matches the typeTeam
			// value that ProcessKEvent accepts.
			cv.aLong.Add(1);
			lstActionSend.Add(GGHttpRequest.Http.genAction(XConstant.LIENDAU_GET_LIST_TEAM, cv));

			if (!UserModel.User.getAllHero) {
				lstActionSend.Add(GGHttpRequest.Http.genAction(XConstant.HERO_LIST, null));
			}

			GGHttpRequest.Http.sendSomeRequest(lstActionSend);
		}
			
		m_GroupDef.SetActive(true);
		m_GroupAttack.SetActive(false);
	}

	void OnEnable()
	{
	}

	public void ShowGroupMain()
	{
		iTweenHelper.MoveGameObject(m_GoContent, Vector2.zero, 0.3f, iTween.EaseType.linear);
	}
	
	// Recvice request from checkopponent panel lien dau
	// show group def --> onclick --> show group attack
	public void ShowGroupDef()
	{
		iTweenHelper.MoveGameObject(m_GoContent, (Vector2)m_GoPointDef.transform.localPosition, 0.3f, iTween.EaseType.linear);
		m_GroupDef.SetActive(true);
		m_GroupAttack.SetActive(false);
		GroupLienDauDef groupLienDauDef = m_GroupDef.GetComponent<GroupLienDauDef>();
		// Setting the current tab to -1 before TabTeamClick(0) makes the click start from no
		// selected tab rather than from whichever tab was last open.
		groupLienDauDef.m_CurrentTabIdx = -1;
		groupLienDauDef.TabTeamClick(0);
		groupLienDauDef.m_TabsTeam.SetTabActive(0);
	}


	// from other panel request check opponent ok show def
	public void ShowGroupAttack(string username, string screenname, List<List<int>> lstOppTeamHero)
	{
		iTweenHelper.MoveGameObject(m_GoContent, (Vector2)m_GoPointDef.transform.localPosition, 0.3f, iTween.EaseType.linear);
		m_GroupAttack.SetActive(true);
		m_GroupDef.SetActive(false);
		GroupLienDauAttack groupLienDauAttack = m_GroupAttack.GetComponent<GroupLienDauAttack>();
		groupLienDauAttack.m_CurrentTabIdx = -1;
		groupLienDauAttack.TabTeamClick(0);
		groupLienDauAttack.m_TabsTeam.SetTabActive(0);
		// Opponent data is set before LoadTeamAtk, so that loading can use it.
		groupLienDauAttack.SetOpponentInfo(username, screenname, lstOppTeamHero);
		groupLienDauAttack.LoadTeamAtk();
	}

	#region implemented abstract members of BasePanel

	public override void initData (int idTab)
	{
		base.initData (idTab);
	}

	#endregion

	public void ResetPosition()
	{
		// Set about start location
		m_GoContent.GetComponent<RectTransform>().localPosition = Vector2.zero;
		// Close group
		m_GroupAttack.SetActive(false);
		m_GroupDef.SetActive(false);
	}
	public override void ProcessKEvent (int actionId, byte[] data)
	{
		base.ProcessKEvent (actionId, data);

		if (actionId == XConstant.LIENDAU_GET_LIST_TEAM) {
			pbdson.ListUserData listUserData = GGHttpRequest.parse<pbdson.ListUserData>(data);
			Debug.Log("----------- Num formation def lien dau: " + listUserData.uData.Count);
			// Any count other than three is treated as a failed load: a toast is shown and the
			// existing teams are kept.
			if (listUserData.uData.Count != 3) {
				Toast.show("Lỗi tải dữ liệu đội hình", 1.5f);
				// Đội hình load thất bại
			} else {
				List<UserData> lstUserData = listUserData.uData;
				for (int i = 0; i < lstUserData.Count; i++) {
					Debug.Log("--------aaaa adafasdfasdfsdf: " + lstUserData[i].gold);
				}

				// The gold field of the first entry carries the team type. Only type 1 replaces
				// m_LstHeroTeamDef and reloads the two groups.
				int typeTeam = lstUserData[0].gold;
				Debug.Log("------- Type Team at panel lien dau: " + typeTeam);
				if (typeTeam == 1) {
					// Fill 
					m_LstHeroTeamDef = ParseTeams(lstUserData);

					m_GroupMain.GetComponent<GroupLienDauMain>().LoadTeamDef();
					m_GroupDef.GetComponent<GroupLienDauDef>().LoadTeamDef();
				}
			}
		}
	}

	/// <summary>
	/// The three teams of a LIENDAU_GET_LIST_TEAM reply.
	/// </summary>
	public static List<List<HeroModel>> ParseTeams(List<UserData> lstUserData)
	{
		// Reads exactly the first three entries, so a shorter list throws. The caller checks the
		// count first.
		List<List<HeroModel>> lstTeam = new List<List<HeroModel>>();
		for (int i = 0; i < 3; i++) {
			List<HeroModel> lstHeroModel = new List<HeroModel>();

			foreach(pbdson.PbHero pbHero in lstUserData[i].aHero) {
				HeroModel hModel = HeroModel.parse(pbHero, false);
				// Slot and combat stats are copied from the PbHero onto the parsed model,
				// replacing whatever HeroModel.parse set for those fields.
				hModel.slotNumber = pbHero.position;
				hModel.atk = pbHero.attack;
				hModel.def = pbHero.defense;
				hModel.hp = pbHero.hp;
				hModel.anger = pbHero.anger;
				lstHeroModel.Add(hModel);
			}
			lstTeam.Add(lstHeroModel);
		}
		return lstTeam;
	}

	// Update is called once per frame
	void Update () {
	}
}
