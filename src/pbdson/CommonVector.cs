using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// The general message of the protocol: numbers and strings whose meaning each request and
	/// reply fixes by position.
	/// </summary>
	[ProtoContract]
	public class CommonVector
	{
		[ProtoMember(1)]
		public List<long> aLong = new List<long>();

		[ProtoMember(2)]
		public List<string> aString = new List<string>();
	}
}
