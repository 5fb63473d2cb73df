using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The souls a soul summon brought (PanelChieuHon): the names of the heroes whose souls came.
/// </summary>
public class SoulReceive : MonoBehaviour
{
	[SerializeField]
	private Text m_TxtHeroes;

	public void initData(int[] heroIds)
	{
		List<string> names = new List<string>();
		foreach (int id in heroIds)
		{
			names.Add(GGDataBase.getInstanse().getHero(id).name);
		}
		m_TxtHeroes.text = string.Join(", ", names);
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
