using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The league's attack teams against an opponent: his name and, on each tab, his team's heroes
/// beside the player's attack team on sword slots. LoadTeamAtk asks the server for the attack teams
/// against him.
/// </summary>
public class GroupLienDauAttack : GroupLienDauTeams
{
	public Text m_TxtOpponent;
	public List<HeroHeadScript> m_LstOppHead;

	private List<List<HeroModel>> m_LstHeroTeamAtk = new List<List<HeroModel>>();
	private List<List<int>> m_LstOppTeamHero = new List<List<int>>();

	protected override List<List<HeroModel>> Teams
	{
		get { return m_LstHeroTeamAtk; }
	}

	protected override int TypeTeam
	{
		get { return 2; }
	}

	public void SetOpponentInfo(string username, string screenname, List<List<int>> lstOppTeamHero)
	{
		m_OppUsername = username;
		m_TxtOpponent.text = screenname;
		m_LstOppTeamHero = lstOppTeamHero;
	}

	public void LoadTeamAtk()
	{
		GGHttpRequest.Http.getTeamAtkLienDau(m_OppUsername);
	}

	protected override void ShowTeam()
	{
		base.ShowTeam();
		List<int> lstOppHero = m_CurrentTabIdx >= 0 && m_CurrentTabIdx < m_LstOppTeamHero.Count ? m_LstOppTeamHero[m_CurrentTabIdx] : new List<int>();
		for (int i = 0; i < m_LstOppHead.Count; i++)
		{
			m_LstOppHead[i].gameObject.SetActive(i < lstOppHero.Count);
			if (i < lstOppHero.Count)
			{
				m_LstOppHead[i].SetHero(lstOppHero[i]);
			}
		}
	}

	public override void ProcessKEvent(int actionId, byte[] data)
	{
		if (actionId == XConstant.LIENDAU_GET_LIST_TEAM)
		{
			pbdson.ListUserData listUserData = parse<pbdson.ListUserData>(data);
			if (listUserData.uData.Count == 3 && listUserData.uData[0].gold == TypeTeam)
			{
				m_LstHeroTeamAtk = PanelLiendau.ParseTeams(listUserData.uData);
				ShowTeam();
			}
		}
	}
}
