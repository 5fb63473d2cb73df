using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opened while the support hero request is cooling down: the time left, and a button to ask the
/// clan again before it ends (PopupClanReqMsg).
/// </summary>
public class PopupClanSpRequest : MonoBehaviour
{
	[SerializeField]
	private Text m_TxtTime;

	public static void showYourSelf()
	{
		Util.createPrefabWithParent("Prefabs/Clan/PopupClanSpRequest", Util.CanvasPopupPanel);
	}

	public void requestClick()
	{
		PopupClanReqMsg.showReqHeroSp();
		Destroy(gameObject);
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}

	void Update()
	{
		m_TxtTime.text = Timer.calculatingTimeDisplay(UserModel.User.heroSupport.timeCD.Time, "mm/ss");
	}
}
