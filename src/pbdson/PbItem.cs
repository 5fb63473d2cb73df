using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One piece of equipment of a player: its own id, which item it is (itemId, a db_item id),
	/// its level and the levels above the cap, the hero wearing it (0 when none), its stat at its
	/// level, the inlay's bonus in percent, the seconds left of its charge (0 when none) and its
	/// appraisal entries as pairs of type and point.
	/// </summary>
	[ProtoContract]
	public class PbItem
	{
		[ProtoMember(1)]
		public int id;

		[ProtoMember(2)]
		public int itemId;

		[ProtoMember(3)]
		public int level;

		[ProtoMember(4)]
		public int overLvl;

		[ProtoMember(5)]
		public int idHero;

		[ProtoMember(6)]
		public float point;

		[ProtoMember(7)]
		public float specPoint;

		[ProtoMember(8)]
		public long timeExp;

		[ProtoMember(9)]
		public List<int> aIdentity = new List<int>();
	}
}
