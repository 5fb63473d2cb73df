using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The kingdom war's chat: the messages of the kingdom war channel, oldest first, one
/// "name: message" line each. Opening it asks for the messages after the last one kept
/// (CHAT_LIST_KINGDOMWAR); KingdomWarScene adds them to the list, and the popup shows it again.
/// </summary>
public class PopupChatKingdomWarScript : GameStateListener
{
	public Text txt_Content;
	OnPublicDataCallback onClose;

	public void fillData()
	{
		List<string> lines = new List<string>();
		foreach (ChatModel chat in MiniModel.Instance.lstChatKingdomWar)
		{
			lines.Add(chat.screenName + ": " + chat.message);
		}
		txt_Content.text = string.Join("\n", lines);
	}

	public void btnClose()
	{
		if (onClose != null)
		{
			onClose(null);
		}
		Destroy(gameObject);
	}

	/// <summary>
	/// Opens the chat; onClose, when given, hears of its closing.
	/// </summary>
	public static void ShowYoursefl(OnPublicDataCallback onClose)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/KingdomWar/PopupChatKingdomWar", Util.CanvasPopupPanel);
		PopupChatKingdomWarScript script = go.GetComponent<PopupChatKingdomWarScript>();
		script.onClose = onClose;
		script.fillData();
		GGHttpRequest.getInstance().getHistoryChatKingdomWar(MiniModel.Instance.chatKingdomWarLastReqTime);
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		if (eventId == XConstant.CHAT_LIST_KINGDOMWAR)
		{
			fillData();
		}
	}
}
