using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A league team as its formation panel shows it: the heroes of the shown cards, each given the
/// slot its card stands on.
/// </summary>
public class TeamFormation
{
	public List<HeroModel> m_ListHeroInTeam = new List<HeroModel>();

	public void SetListCardFormation(List<GameObject> lstCardHero)
	{
		m_ListHeroInTeam.Clear();
		foreach (GameObject go in lstCardHero)
		{
			if (go.activeSelf)
			{
				CardHeroFormation card = go.GetComponent<CardHeroFormation>();
				card.m_HeroModel.slotNumber = card.m_SlotIdx;
				m_ListHeroInTeam.Add(card.m_HeroModel);
			}
		}
	}
}
