using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One player of a leaderboard: his id, name and avatar, the figure the board ranks by, and
	/// his medal (its text and icon name, empty for none).
	/// </summary>
	[ProtoContract]
	public class PbTopUserInfo
	{
		[ProtoMember(1)]
		public int id;

		[ProtoMember(2)]
		public string name = string.Empty;

		[ProtoMember(3)]
		public int avatarId;

		[ProtoMember(4)]
		public long detail;

		[ProtoMember(5)]
		public string medalInfo = string.Empty;

		[ProtoMember(6)]
		public string iconMedal = string.Empty;
	}
}
