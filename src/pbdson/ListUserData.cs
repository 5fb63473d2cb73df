using System.Collections.Generic;
using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// Several players in their short form (name and heroes): the clan members with their heroes
	/// (CLAN_EVENT_LIST_MEMBER), the saved defence teams of the league.
	/// </summary>
	[ProtoContract]
	public class ListUserData
	{
		[ProtoMember(1)]
		public List<UserData> uData = new List<UserData>();
	}
}
