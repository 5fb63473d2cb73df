using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// One request: an XConstant id and its parameters.
	/// </summary>
	[ProtoContract]
	public class Action
	{
		[ProtoMember(1)]
		public int id;

		[ProtoMember(2)]
		public CommonVector data = new CommonVector();
	}
}
