using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using pbdson;

/// <summary>
/// The support hero request to the clan: a message the player may change, sent to the clan chat
/// as a request for a hero.
/// </summary>
public class PopupClanReqMsg : MonoBehaviour
{
	[SerializeField]
	private InputField m_InputMsg;

	public static void showReqHeroSp()
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/Clan/PopupClanReqMsg", Util.CanvasPopupPanel);
		go.GetComponent<PopupClanReqMsg>().m_InputMsg.text = "Giúp tôi một tướng mạnh vào nhé!";
	}

	/// <summary>
	/// Sends the message as the PvP screen's support request does: a clan message (CLAN_CHAT)
	/// with -1, 1 and the text.
	/// </summary>
	public void sendClick()
	{
		CommonVector param = new CommonVector();
		param.aLong.Add(-1);
		param.aLong.Add(1);
		param.aString.Add(m_InputMsg.text);
		GGHttpRequest.Http.sendSomeRequest(new List<Action> { GGHttpRequest.Http.genAction(XConstant.CLAN_CHAT, param) });
		Destroy(gameObject);
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
