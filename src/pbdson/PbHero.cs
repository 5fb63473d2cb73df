using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One hero of a player: which hero (heroId, a db_hero id), its level and stars, whether it is
	/// in the battle line-up and where, and the souls held of it.
	/// </summary>
	[ProtoContract]
	public class PbHero
	{
		[ProtoMember(1)]
		public int heroId;

		[ProtoMember(2)]
		public int level;

		[ProtoMember(3)]
		public int star;

		[ProtoMember(4)]
		public int starOver;

		[ProtoMember(5)]
		public bool isBattle;

		[ProtoMember(6)]
		public int number;

		[ProtoMember(7)]
		public int slotNumber;

		[ProtoMember(8)]
		public int soul;

		[ProtoMember(9)]
		public int stoneLevel;

		/// <summary>
		/// The ma-hoa points left to spend, and the hero's ma-hoa skills as pairs of skill (a
		/// db_newSkill id) and level.
		/// </summary>
		[ProtoMember(10)]
		public int starPoint;

		[ProtoMember(11)]
		public System.Collections.Generic.List<int> aSkillMaHoa = new System.Collections.Generic.List<int>();

		/// <summary>
		/// The hero's panel in a saved team's line-up (USE_TEAM).
		/// </summary>
		[ProtoMember(12)]
		public int position;

		/// <summary>
		/// The hero's full stats, bonuses included (HERO_FULL_INFO, a league team's
		/// LIENDAU_GET_LIST_TEAM); 0 when not sent.
		/// </summary>
		[ProtoMember(13)]
		public int attack;

		[ProtoMember(14)]
		public int defense;

		[ProtoMember(15)]
		public int hp;

		[ProtoMember(16)]
		public int anger;
	}
}
