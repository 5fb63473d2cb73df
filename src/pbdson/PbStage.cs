using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A stage's outcome: its level, the vip figure and the awards it gave, as reward numbers in the
	/// layout RewardModel reads. The recovery replies reuse it: level holds the hero's new stars
	/// and vip the cards left.
	/// </summary>
	[ProtoContract]
	public class PbStage
	{
		[ProtoMember(1)]
		public int level;

		[ProtoMember(2)]
		public int vip;

		[ProtoMember(3)]
		public List<int> awards = new List<int>();
	}
}
