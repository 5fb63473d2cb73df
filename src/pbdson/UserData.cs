using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A player as the server describes it: the login's answer for the player himself (figures,
	/// heroes, clan, the lent hero, the shield, the badges, the system messages), and the short
	/// form (name and heroes) for another player.
	/// </summary>
	[ProtoContract]
	public class UserData
	{
		[ProtoMember(1)]
		public string name = string.Empty;

		[ProtoMember(2)]
		public int level;

		[ProtoMember(3)]
		public int gold;

		[ProtoMember(4)]
		public int trophy;

		[ProtoMember(5)]
		public List<PbHero> aHero = new List<PbHero>();

		[ProtoMember(6)]
		public long clanId;

		[ProtoMember(7)]
		public string clanName = string.Empty;

		[ProtoMember(8)]
		public int idHeroSupport;

		[ProtoMember(9)]
		public string ownerHeroSupport = string.Empty;

		[ProtoMember(10)]
		public long timeSupportCD;

		[ProtoMember(11)]
		public long countDownShield;

		[ProtoMember(12)]
		public int newAchie;

		[ProtoMember(13)]
		public int newMission;

		[ProtoMember(14)]
		public int countUnReadMail;

		[ProtoMember(15)]
		public List<string> aMessage = new List<string>();

		/// <summary>
		/// The talisman upgrade's figures: [0] the price of the protection, [1] the item 42 one
		/// upgrade takes.
		/// </summary>
		[ProtoMember(16)]
		public CommonVector cophuConfig = new CommonVector();

		[ProtoMember(17)]
		public long silver;

		/// <summary>
		/// The player's id, the one his chat messages carry.
		/// </summary>
		[ProtoMember(18)]
		public int id;

		/// <summary>
		/// The battles the player can still fight and the seconds until the next comes back; the
		/// experience, prestige stars, VIP level and line-up power; the arena rank his trophies
		/// hold (0 for none).
		/// </summary>
		[ProtoMember(19)]
		public int strength;

		[ProtoMember(20)]
		public long strengthCD;

		[ProtoMember(21)]
		public int exp;

		[ProtoMember(22)]
		public int uydanh;

		[ProtoMember(23)]
		public int vip;

		[ProtoMember(24)]
		public long lucChien;

		[ProtoMember(25)]
		public int rankCup;

		/// <summary>
		/// The eight-trigram formation, two JSON arrays: the state of its eight slots (-1 locked, 0
		/// empty, else the hero in it), then its bonus percents by type.
		/// </summary>
		[ProtoMember(26)]
		public List<string> subTeam = new List<string>();
	}
}
