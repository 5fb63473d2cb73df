using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// The batch of requests that one POST carries.
	/// </summary>
	[ProtoContract]
	public class ListAction
	{
		[ProtoMember(1)]
		public List<Action> aAction = new List<Action>();
	}
}
