/*
 * Process-wide chat cache. For each channel (world, clan, link server, support and kingdom war) it
 * keeps a message list, a last-request time and a refresh timer. Instance creates the object on
 * first use, and Reset drops it so the next access starts empty.
 */
using System.Collections.Generic;

public class MiniModel
{
	private static MiniModel instance;

	public long chatWorldLastReqTime;

	public long chatClanLastReqTime;

	public long chatLinkServerLastReqTime;

	public long chatSupportLastReqTime;

	public bool updateReviewChat;

	public List<ChatModel> lstChatWorld = new List<ChatModel>();

	public List<ChatModel> lstChatSupport = new List<ChatModel>();

	public List<ChatModel> lstChatClan = new List<ChatModel>();

	public List<ChatModel> lstChatLinkServer = new List<ChatModel>();

	public TimeStruct refreshChatWorld = (TimeStruct)0L;

	public TimeStruct refreshChatSupport = (TimeStruct)0L;

	public TimeStruct refreshChatLinkServer = (TimeStruct)0L;

	public TimeStruct refreshChatClan = (TimeStruct)0L;

	public long chatKingdomWarLastReqTime;

	public List<ChatModel> lstChatKingdomWar = new List<ChatModel>();

	public TimeStruct refreshChatKingdomWar = (TimeStruct)0L;

	public static MiniModel Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new MiniModel();
			}
			return instance;
		}
	}

	public static void Reset()
	{
		instance = null;
	}

	/// <summary>
	/// Sets avatarId to newAvatarId on every message in the list sent by userId. Messages that
	/// already have that avatar are left as they are.
	/// </summary>
	public void CheckAvatarId(List<ChatModel> lstChat, int userId, int newAvatarId)
	{
		for (int i = 0; i < lstChat.Count; i++)
		{
			if (lstChat[i].userId == userId && lstChat[i].avatarId != newAvatarId)
			{
				lstChat[i].avatarId = newAvatarId;
			}
		}
	}
}
