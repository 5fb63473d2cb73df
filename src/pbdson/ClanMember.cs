using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A clan member as the server describes him: his figures, his place in the clan (0 member to
	/// 3 leader), his donations and troops, and the time of his last action (0 or less: never
	/// online).
	/// </summary>
	[ProtoContract]
	public class ClanMember
	{
		[ProtoMember(1)]
		public int id;

		[ProtoMember(2)]
		public string name = string.Empty;

		[ProtoMember(3)]
		public int level;

		[ProtoMember(4)]
		public int trophy;

		[ProtoMember(5)]
		public int warPoint;

		[ProtoMember(6)]
		public bool isNew;

		[ProtoMember(7)]
		public int clanDonated;

		[ProtoMember(8)]
		public int curDonated;

		[ProtoMember(9)]
		public string kungfuClan = string.Empty;

		[ProtoMember(10)]
		public int receiveTroop;

		[ProtoMember(11)]
		public int sendTroop;

		[ProtoMember(12)]
		public int position;

		[ProtoMember(13)]
		public long lastAction;

		[ProtoMember(14)]
		public int rankTrophy;

		[ProtoMember(15)]
		public int vip;

		[ProtoMember(16)]
		public int avatar;
	}
}
