using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A list of kingdom members, as a search of the kingdom war mini-game returns it.
	/// </summary>
	[ProtoContract]
	public class ListKingdomMember
	{
	}
}
