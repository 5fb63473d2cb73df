using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One group of the older leaderboard reply (TOP_PLAYER): its name and its players in rank
	/// order.
	/// </summary>
	[ProtoContract]
	public class ListUser
	{
		[ProtoMember(1)]
		public string name = string.Empty;

		[ProtoMember(2)]
		public List<PbTopUserInfo> aUser = new List<PbTopUserInfo>();
	}
}
