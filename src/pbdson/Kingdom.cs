using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A kingdom of the kingdom war mini-game ("quốc chiến") as the server sends it.
	/// </summary>
	[ProtoContract]
	public class Kingdom
	{
	}
}
