using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// Rewards under a title, in groups.
	/// </summary>
	[ProtoContract]
	public class ListBonusProto
	{
		[ProtoMember(1)]
		public string title = string.Empty;

		[ProtoMember(2)]
		public List<BonusProto> aBonus = new List<BonusProto>();
	}
}
