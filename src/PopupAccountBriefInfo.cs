using UnityEngine;

/// <summary>
/// Another player's brief profile, opened from a name in a list or in the chat: the player's id,
/// and the id of the challenge message it was opened from (-1 or 0 when none).
/// </summary>
public class PopupAccountBriefInfo : MonoBehaviour
{
	public int userId;

	public int msgId;

	public int type;

	public static void ShowYourSelf(int userId, int msgId, int type)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/Common/PopupAccountBriefInfo", Util.CanvasPopupPanel);
		PopupAccountBriefInfo popup = go.GetComponent<PopupAccountBriefInfo>();
		popup.userId = userId;
		popup.msgId = msgId;
		popup.type = type;
	}
}
