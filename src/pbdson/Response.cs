using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One reply: the XConstant id it answers (or ACT_TOAST for a message) and its encoded message.
	/// </summary>
	[ProtoContract]
	public class Response
	{
		[ProtoMember(1)]
		public int id;

		[ProtoMember(2)]
		public byte[] data = new byte[0];
	}
}
