using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A citadel of the citadel siege mini-game ("công thành") as the server sends it.
	/// </summary>
	[ProtoContract]
	public class Citadel
	{
	}
}
