using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A tab of the mini-game strip, named after its mini game in db_minigame: a tap passes its tabId
/// to the click callback; turnOn and turnOff show it selected or not.
/// </summary>
public class TabMiniGameScript : MonoBehaviour
{
	public int tabId;

	[SerializeField]
	private Image m_ImgOn;
	[SerializeField]
	private Image m_ImgOff;
	[SerializeField]
	private Text m_TxtName;

	private OnPublicDataCallback onClickCB;

	public void fillData(int idTab)
	{
		string name;
		GGDataBase.DB.dataMiniGame.tabMiniGame.TryGetValue(idTab, out name);
		tabId = idTab;
		m_TxtName.text = name;
	}

	public void onClickCallback(OnPublicDataCallback callback)
	{
		onClickCB = callback;
	}

	public void onClick()
	{
		if (onClickCB != null)
		{
			onClickCB(tabId);
		}
	}

	public void turnOn()
	{
		Util.showGo(m_ImgOn.gameObject);
		Util.hideGo(m_ImgOff.gameObject);
	}

	public void turnOff()
	{
		Util.showGo(m_ImgOff.gameObject);
		Util.hideGo(m_ImgOn.gameObject);
	}
}
