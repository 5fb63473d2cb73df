using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A leaderboard tab (TOP_LIST_INFOR): the tab's id and its groups.
	/// </summary>
	[ProtoContract]
	public class PbListTopUser
	{
		[ProtoMember(1)]
		public int tabId;

		[ProtoMember(2)]
		public List<PbTopUsers> aTop = new List<PbTopUsers>();
	}
}
