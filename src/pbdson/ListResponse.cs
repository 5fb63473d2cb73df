using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// The batch of replies that answers one POST.
	/// </summary>
	[ProtoContract]
	public class ListResponse
	{
		[ProtoMember(1)]
		public List<Response> aResponse = new List<Response>();
	}
}
