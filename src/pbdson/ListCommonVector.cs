/*
 * Carries several CommonVector messages as one protobuf message, in field 1.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	[ProtoContract]
	public class ListCommonVector
	{
		[ProtoMember(1)]
		public List<CommonVector> aVector = new List<CommonVector>();
	}
}
