/*
 * Carries several heroes (PbHero) as one protobuf message, in field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	[ProtoContract]
	public class ListPbHero
	{
		[ProtoMember(1)]
		public List<PbHero> aHero = new List<PbHero>();
	}
}
