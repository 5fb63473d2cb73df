using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One group of rewards, as a flat reward list (see RewardModel.parseListReward).
	/// </summary>
	[ProtoContract]
	public class BonusProto
	{
		[ProtoMember(1)]
		public List<long> aDetail = new List<long>();
	}
}
