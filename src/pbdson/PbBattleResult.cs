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

		/// <summary>
		/// Each team's figures, three numbers a hero: hero id, the damage it dealt, the damage it
		/// took.
		/// </summary>
		[ProtoMember(3)]
		public List<long> team1Statistic = new List<long>();

		[ProtoMember(4)]
		public List<long> team2Statistic = new List<long>();
	}
}
