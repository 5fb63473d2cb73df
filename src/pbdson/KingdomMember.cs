using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A player of a kingdom in the kingdom war and arena mini-games.
	/// </summary>
	[ProtoContract]
	public class KingdomMember
	{
	}
}
