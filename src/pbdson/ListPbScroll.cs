/*
 * Carries several scroll holdings (PbScroll) as one protobuf message, in field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	[ProtoContract]
	public class ListPbScroll
	{
		[ProtoMember(1)]
		public List<PbScroll> aScroll = new List<PbScroll>();
	}
}
