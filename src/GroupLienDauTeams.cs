using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A group of the league panel that edits three teams, a tab each: the tab's team on the formation
/// panel (drag to arrange), the hero picker to change its heroes (those of the other teams marked
/// with their team), and save (GGHttpRequest.saveTeamLienDau).
/// </summary>
public abstract class GroupLienDauTeams : GameStateListener
{
	public TabsTeam m_TabsTeam;
	public PanelFormationLienDau m_PanelFormation;
	public PanelLienDauSelectHeros m_SelectHeros;
	[HideInInspector]
	public int m_CurrentTabIdx = -1;
	protected string m_OppUsername;

	/// <summary>
	/// The three teams, and their kind as LIENDAU_GET_LIST_TEAM names it (1 defence, 2 attack).
	/// </summary>
	protected abstract List<List<HeroModel>> Teams { get; }
	protected abstract int TypeTeam { get; }

	void Start()
	{
		foreach (TabScript tab in m_TabsTeam.m_LstTab)
		{
			tab.onClickCallback(data => {
				TabTeamClick((int)data);
				m_TabsTeam.SetTabActive((int)data);
			});
		}
		// A drop makes the team the formation's: its heroes on the slots their cards stand on.
		m_PanelFormation.mFormationChangedCb = formation => Teams[m_CurrentTabIdx] = new List<HeroModel>(formation.m_ListHeroInTeam);
	}

	protected List<HeroModel> CurrentTeam
	{
		get { return m_CurrentTabIdx >= 0 && m_CurrentTabIdx < Teams.Count ? Teams[m_CurrentTabIdx] : new List<HeroModel>(); }
	}

	public void TabTeamClick(int idx)
	{
		if (idx != m_CurrentTabIdx)
		{
			m_CurrentTabIdx = idx;
			ShowTeam();
		}
	}

	protected virtual void ShowTeam()
	{
		m_PanelFormation.SetHeros(CurrentTeam, true);
		Util.hideGo(m_SelectHeros.gameObject);
	}

	public void ButtonChooseHerosClick()
	{
		m_SelectHeros.LoadAllHeros();
		m_SelectHeros.ClearHeadSelection();
		for (int i = 0; i < Teams.Count; i++)
		{
			if (i != m_CurrentTabIdx)
			{
				m_SelectHeros.SetListHerosOtherTeam(i, Teams[i]);
			}
		}
		m_SelectHeros.SetListHerosCheck(CurrentTeam);
		Util.showGo(m_SelectHeros.gameObject);
	}

	/// <summary>
	/// The checked heroes become the team: those already in it keep their slot, the new ones take
	/// the free slots in order.
	/// </summary>
	public void ButtonChooseOkClick()
	{
		List<HeroModel> team = CurrentTeam;
		List<int> lstIdCheck = m_SelectHeros.m_LstIdHeroCheck;
		team.RemoveAll(hero => !lstIdCheck.Contains(hero.id));
		foreach (int heroId in lstIdCheck)
		{
			if (!team.Exists(hero => hero.id == heroId))
			{
				HeroModel hero = UserModel.User.dataHero[heroId].ShallowCopy();
				hero.slotNumber = 0;
				while (team.Exists(other => other.slotNumber == hero.slotNumber))
				{
					hero.slotNumber++;
				}
				team.Add(hero);
			}
		}
		ShowTeam();
	}

	public void ButtonSaveClick()
	{
		List<long> numbers = new List<long> { TypeTeam, m_CurrentTabIdx };
		foreach (HeroModel hero in m_PanelFormation.GetTeamFormation().m_ListHeroInTeam)
		{
			numbers.Add(hero.id);
			numbers.Add(hero.slotNumber);
		}
		GGHttpRequest.Http.saveTeamLienDau(numbers, m_OppUsername);
	}
}
