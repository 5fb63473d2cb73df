using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The league panel's first view: a line for each of the three defence teams, its heroes' names.
/// </summary>
public class GroupLienDauMain : UnityEngine.MonoBehaviour
{
	public List<Text> m_LstTxtTeam;

	public void LoadTeamDef()
	{
		List<List<HeroModel>> lstTeam = GetComponentInParent<PanelLiendau>().m_LstHeroTeamDef;
		for (int i = 0; i < m_LstTxtTeam.Count && i < lstTeam.Count; i++)
		{
			m_LstTxtTeam[i].text = "Đội " + (i + 1) + ": " + string.Join(", ", lstTeam[i].ConvertAll(hero => hero.name));
		}
	}
}
