using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One hero's head in the league's hero picker: a tap checks or unchecks it and tells
/// m_HeroSwitchCheckStateCb; SetCheck only shows the state. A hero that another team already
/// uses shows that team's number.
/// </summary>
public class HeroHeadLienDau : MonoBehaviour
{
	public delegate void DelegateHeroSwitchCheckState(bool check, int heroId);

	public DelegateHeroSwitchCheckState m_HeroSwitchCheckStateCb;

	public HeroModel m_HeroModel;

	[SerializeField]
	private HeroHeadScript m_HeroHead;

	[SerializeField]
	private GameObject m_GoCheck;

	[SerializeField]
	private Text m_TxtTeam;

	private bool m_Check;

	public void fillData(HeroModel heroModel)
	{
		m_HeroModel = heroModel;
		m_HeroHead.SetHero(heroModel.id);
		ClearHeadSelection();
	}

	public void onClick()
	{
		SetCheck(!m_Check);
		if (m_HeroSwitchCheckStateCb != null)
		{
			m_HeroSwitchCheckStateCb(m_Check, m_HeroModel.id);
		}
	}

	public void SetCheck(bool check)
	{
		m_Check = check;
		m_GoCheck.SetActive(check);
	}

	public void SetTeamId(int teamId)
	{
		Util.showGo(m_TxtTeam.gameObject);
		m_TxtTeam.text = "Đội " + (teamId + 1);
	}

	public void ClearHeadSelection()
	{
		SetCheck(false);
		Util.hideGo(m_TxtTeam.gameObject);
	}
}
