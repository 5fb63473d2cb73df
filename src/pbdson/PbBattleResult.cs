using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// How a battle the server fought ended: the team that won (1 the attacker's) and the rewards
	/// it brought, as reward numbers in the layout RewardModel reads.
	/// </summary>
	[ProtoContract]
	public class PbBattleResult
	{
		[ProtoMember(1)]
		public int teamWin;

		[ProtoMember(2)]
		public List<long> aBonus = new List<long>();
	}
}
