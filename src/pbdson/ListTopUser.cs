using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// The older leaderboard reply (TOP_PLAYER): its groups.
	/// </summary>
	[ProtoContract]
	public class ListTopUser
	{
		[ProtoMember(1)]
		public List<ListUser> aTop = new List<ListUser>();
	}
}
