using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One group of a leaderboard tab: its name, the seconds until it is counted again and how
	/// that countdown shows, the icon of the figure it ranks by, and its players in rank order.
	/// </summary>
	[ProtoContract]
	public class PbTopUsers
	{
		[ProtoMember(1)]
		public string name = string.Empty;

		[ProtoMember(2)]
		public long countDown;

		[ProtoMember(3)]
		public int showType;

		[ProtoMember(4)]
		public string iconInfo = string.Empty;

		[ProtoMember(5)]
		public List<PbTopUserInfo> aUser = new List<PbTopUserInfo>();
	}
}
