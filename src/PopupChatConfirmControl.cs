/*
 * Popup with a text field that sends a type 6 challenge message to world chat or clan chat,
 * depending on worldChat, and then closes itself. showYourself creates it under the popup canvas
 * and sets that flag.
 */
using UnityEngine;
using UnityEngine.UI;
public class PopupChatConfirmControl : MonoBehaviour
{
	public InputField input_chat;
	public bool worldChat = true;


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void CloseOnClick ()
	{
		GetComponent<TweenPopup> ().onHide (null, null);
	}

	public void ChallengeClick()
	{
        // Empty input sends nothing and leaves the popup open.
        if (string.IsNullOrEmpty(input_chat.text))
		{
			return;
		}
        // HTML tags are stripped so typed markup is not sent as rich text.
        var chatContent = UIText.StripHTMLTags(input_chat.text);
        if (worldChat)
        {
            // Type 6 is the message type that ChatItem shows a confirm button for to other users.
            GGHttpRequest.getInstance().sendChatWorldFigh(MiniModel.Instance.chatWorldLastReqTime, 6, chatContent);
			CloseOnClick ();
		}
		else
        {
            long clanId = -1;
            GGHttpRequest.Http.sendClanChat(clanId, 6, chatContent);
			CloseOnClick ();
		}

	}

	public static void showYourself(bool worldChat = true)
	{
        GameObject ob = Util.createPrefabWithParent("Prefabs/ChatScene/PopupChatConfirm", Util.CanvasPopupPanel);
		var pc = ob.GetComponent <PopupChatConfirmControl>();
		pc.worldChat = worldChat;
	}
}
