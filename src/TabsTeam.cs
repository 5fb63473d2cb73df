using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The team tabs of a league group, a TabScript each (tabId = the team); the active one is lit.
/// </summary>
public class TabsTeam : MonoBehaviour
{
	public List<TabScript> m_LstTab;

	public void SetTabActive(int idx)
	{
		for (int i = 0; i < m_LstTab.Count; i++)
		{
			if (i == idx)
			{
				m_LstTab[i].turnOn();
			}
			else
			{
				m_LstTab[i].turnOff();
			}
		}
	}
}
