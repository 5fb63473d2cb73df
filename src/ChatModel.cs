using System.Collections.Generic;

/// <summary>
/// One chat message as the chat lists keep it: who sent it (userId, screenName, avatarId,
/// clanIcon), its text, its type (6 a challenge, 7 a duel's result), when it was sent (reqTime,
/// in milliseconds) and, for a duel, the result and the two fighters' names and avatars.
/// </summary>
public class ChatModel
{
	public int msgId;

	public int index;

	public int type;

	public int userId;

	public string screenName = string.Empty;

	public string message = string.Empty;

	public int avatarId;

	public int clanIcon;

	public long reqTime;

	public int result;

	public List<string> lstName = new List<string>();

	public List<int> lstAvaId = new List<int>();
}
