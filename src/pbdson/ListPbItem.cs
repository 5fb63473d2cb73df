/*
 * Carries several equipment pieces (PbItem) as one protobuf message, in field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	[ProtoContract]
	public class ListPbItem
	{
		[ProtoMember(1)]
		public List<PbItem> aItem = new List<PbItem>();
	}
}
