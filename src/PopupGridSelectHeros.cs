using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The grid of all the player's heroes to pick a team from (at most five, the oldest pick dropped
/// first); OK hands the ids picked, in the order picked, to m_ListSelectHerosCb and hides the grid,
/// which its opener keeps for the next time.
/// </summary>
public class PopupGridSelectHeros : MonoBehaviour
{
	public delegate void DelegateListHeroSelected(List<int> lstHeroId);

	public DelegateListHeroSelected m_ListSelectHerosCb;

	[SerializeField]
	private PanelLienDauSelectHeros m_SelectHeros;

	public void LoadAllHeros()
	{
		m_SelectHeros.LoadAllHeros();
	}

	public void ClearHeadSelection()
	{
		m_SelectHeros.ClearHeadSelection();
	}

	public void ButtonOkClick()
	{
		gameObject.SetActive(false);
		if (m_ListSelectHerosCb != null)
		{
			m_ListSelectHerosCb(new List<int>(m_SelectHeros.m_LstIdHeroCheck));
		}
	}

	public void ButtonCloseClick()
	{
		gameObject.SetActive(false);
	}
}
