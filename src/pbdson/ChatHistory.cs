using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// A channel's messages newer than the time asked for, oldest first; number is the player's
	/// speakers left, in the reply to a message sent where speakers are spent.
	/// </summary>
	[ProtoContract]
	public class ChatHistory
	{
		[ProtoMember(1)]
		public List<PbChat> aChat = new List<PbChat>();

		[ProtoMember(2)]
		public int number;
	}
}
