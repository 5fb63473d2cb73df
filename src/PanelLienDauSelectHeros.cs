/*
 * Lets the player pick heroes for a league team from a scroll list of every owned hero. The list
 * is built only once. Each head reports check changes back, and the panel keeps at most five
 * checked ids by unchecking the oldest. Other panels preset the checked heroes, clear the
 * selection, or tag heroes that already belong to another team.
 */
using System.Collections.Generic;
using UnityEngine;
using pbdson;

public class PanelLienDauSelectHeros : MonoBehaviour {

	#region public variable
	[SerializeField]
	private GameObject m_PrefabHeroHead = null;
	private bool m_LoadedHeros;
	[SerializeField]
	private Transform m_TfScrollContent = null;
	#endregion

	#region private variable
	private List<GameObject> m_LstGoHerosHead = new List<GameObject>();
	public List<int> m_LstIdHeroCheck = new List<int>();
	#endregion

	// Use this for initialization
	void Start () {
	}

	public void LoadAllHeros()
	{
		// Load all heroes at the first
		if (!m_LoadedHeros) {
			List<HeroModel> lstHero = new List<HeroModel>();
			List<HeroModel> lstHeroSoulDefStatus = new List<HeroModel>();
			// ADD HERO

			foreach(KeyValuePair<int, HeroModel> pair in UserModel.User.dataHero)
			{
				HeroModel hero = pair.Value;
				lstHero.Add(hero);
			}

			m_LstGoHerosHead.Clear();
			m_LoadedHeros = true;

			foreach (HeroModel heroModel in lstHero) {
				GameObject go = Instantiate(m_PrefabHeroHead, m_TfScrollContent);
				m_LstGoHerosHead.Add(go);
				HeroHeadLienDau heroHead = go.GetComponent<HeroHeadLienDau>();
				heroHead.fillData(heroModel);
				heroHead.m_HeroSwitchCheckStateCb = HeroHeadCheckStateChanged;
			}
		}
	}

	public void HeroHeadCheckStateChanged(bool check, int heroId)
	{
		if (check == false) {
			m_LstIdHeroCheck.Remove(heroId);
		} else {
			if (!m_LstIdHeroCheck.Contains(heroId)) {
				m_LstIdHeroCheck.Add(heroId);

				// Ids are kept in the order they were checked. A sixth check unchecks the earliest
				// one and keeps the last five. For example, checking 1 to 6 in turn leaves 2 to 6.
				if (m_LstIdHeroCheck.Count > 5) {
					int count = m_LstIdHeroCheck.Count - 5;
					for (int i = 0; i < count; i++) {
						UncheckHero(m_LstIdHeroCheck[i]);
					}

					m_LstIdHeroCheck = m_LstIdHeroCheck.GetRange(count, 5);
				}
			}
		}

		Debug.Log("------ NUM HERO CHECK :" + m_LstIdHeroCheck.Count);
	}

	public void ClearHeadSelection()
	{
		m_LstIdHeroCheck.Clear();
		foreach (GameObject go in m_LstGoHerosHead) {
			HeroHeadLienDau heroHead = go.GetComponent< HeroHeadLienDau >();
			heroHead.ClearHeadSelection();
		}
	}

	public void SetListHerosCheck(List<HeroModel> lstHeroCheck)
	{
		m_LstIdHeroCheck.Clear();

		List<int> lstIdHeroCheck = new List<int>();
		foreach (HeroModel hero in lstHeroCheck) {
			lstIdHeroCheck.Add(hero.id);
		}

		// Only heroes that have a head are checked and added, so ids missing from the list are
		// dropped.
		foreach (GameObject go in m_LstGoHerosHead) {
			HeroHeadLienDau heroHead = go.GetComponent< HeroHeadLienDau >();
			if (lstIdHeroCheck.Contains(heroHead.m_HeroModel.id)) {
				heroHead.SetCheck(true);
				m_LstIdHeroCheck.Add(heroHead.m_HeroModel.id);
			}
		}
	}

	public void UncheckHero(int heroId)
	{
		foreach (GameObject go in m_LstGoHerosHead) {
			HeroHeadLienDau heroHead = go.GetComponent< HeroHeadLienDau >();
			if (heroId == heroHead.m_HeroModel.id) {
				heroHead.SetCheck(false);
			}
		}
	}

	public void SetListHerosOtherTeam(int teamId, List<HeroModel> lstHeroTeam)
	{
		List<int> lstIdHeroOtherDefTeam = new List<int>();
		foreach (HeroModel hero in lstHeroTeam) {
			lstIdHeroOtherDefTeam.Add(hero.id);
		}

		// Get list id hero in other team id
		foreach (GameObject go in m_LstGoHerosHead) {
			HeroHeadLienDau heroHead = go.GetComponent< HeroHeadLienDau >();
			if (lstIdHeroOtherDefTeam.Contains(heroHead.m_HeroModel.id)) {
				// This hero in def team 3
				heroHead.SetTeamId(teamId);
			}
		}
	}
}
