using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A town of the town raid and defence mini-game ("thủ thành"): its owner's name and level, the
	/// silver it holds, its kind (1 village, 2 market town, 3 fortress), the seconds of defence
	/// left and the raids it has suffered.
	/// </summary>
	[ProtoContract]
	public class Tower
	{
		[ProtoMember(1)]
		public string username = string.Empty;

		[ProtoMember(2)]
		public int level;

		[ProtoMember(3)]
		public long silver;

		[ProtoMember(4)]
		public int type;

		[ProtoMember(5)]
		public int countdown;

		[ProtoMember(6)]
		public List<DefenseLog> attacker = new List<DefenseLog>();
	}
}
