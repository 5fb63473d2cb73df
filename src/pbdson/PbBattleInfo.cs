using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A battle the server has fought, for the battle scene to play: the player who attacked and
	/// the two line-ups, the attacker's first.
	/// </summary>
	[ProtoContract]
	public class PbBattleInfo
	{
		[ProtoMember(1)]
		public int attackerId;

		[ProtoMember(2)]
		public List<PbHero> aTeam1 = new List<PbHero>();

		[ProtoMember(3)]
		public List<PbHero> aTeam2 = new List<PbHero>();

		/// <summary>
		/// How the battle ended.
		/// </summary>
		[ProtoMember(4)]
		public PbBattleResult result = new PbBattleResult();

		/// <summary>
		/// The kind of battle (BattleConfig's BATTLE_* numbers) and, in PvP, the silver each
		/// fallen enemy hero brings.
		/// </summary>
		[ProtoMember(5)]
		public int battleType;

		[ProtoMember(6)]
		public long silverPerHero;
	}
}
