using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One raid on the player's defended town: the raider's name, the silver taken (0 or less for a
	/// failed raid) and the time of the raid (milliseconds since 1970).
	/// </summary>
	[ProtoContract]
	public class DefenseLog
	{
		[ProtoMember(1)]
		public string screenname = string.Empty;

		[ProtoMember(2)]
		public long silver;

		[ProtoMember(3)]
		public long time;
	}
}
