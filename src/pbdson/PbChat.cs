using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One chat message from the server: its id, the sender (userId, screenName, avatar, clanIcon),
	/// the text, the type (6 a challenge, 7 a duel's result), the time sent (reqTime, milliseconds
	/// since 1970) and, for a duel only, info: aLong = [result, avatar of the first fighter, avatar
	/// of the second], aString = [name of the first, name of the second].
	/// </summary>
	[ProtoContract]
	public class PbChat
	{
		[ProtoMember(1)]
		public int msgId;

		[ProtoMember(2)]
		public int userId;

		[ProtoMember(3)]
		public string screenName = string.Empty;

		[ProtoMember(4)]
		public string message = string.Empty;

		[ProtoMember(5)]
		public int type;

		[ProtoMember(6)]
		public long reqTime;

		[ProtoMember(7)]
		public int avatar;

		[ProtoMember(8)]
		public int clanIcon;

		[ProtoMember(9)]
		public CommonVector info;
	}
}
