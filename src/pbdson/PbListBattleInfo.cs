using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// The battles a request has fought, in order.
	/// </summary>
	[ProtoContract]
	public class PbListBattleInfo
	{
		[ProtoMember(1)]
		public List<PbBattleInfo> aBattle = new List<PbBattleInfo>();
	}
}
