using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A cell of the drop-map list (PopupMapByStone): the map's name and the mission, and whether it
/// is open; a tap hands the model to onItemClickCallback.
/// </summary>
public class MapStoneScript : MonoBehaviour
{
	public Text m_TxtMap;
	public Text m_TxtMission;
	public GameObject m_GoLock;

	public OnPublicDataCallback onItemClickCallback;

	MapByStoneModel model;

	public void fillData(MapByStoneModel model)
	{
		this.model = model;
		m_TxtMap.text = GGDataBase.getInstanse().getMap(model.mapId).name;
		m_TxtMission.text = "Ải " + model.missionId;
		m_GoLock.SetActive(model.status == 0);
	}

	public void onClick()
	{
		if (onItemClickCallback != null)
		{
			onItemClickCallback(model);
		}
	}
}
