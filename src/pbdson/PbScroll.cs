using ProtoBuf;

namespace pbdson
{
	/// <summary>
	/// What a player holds of one appraisal scroll (GIAMDINH_LIST_SCROLL_ITEM): the scroll (id, a
	/// db_scroll_identity id), how many (number) and in which form (type: 3 whole scrolls, 4 their
	/// fragments).
	/// </summary>
	[ProtoContract]
	public class PbScroll
	{
		[ProtoMember(1)]
		public int id;

		[ProtoMember(2)]
		public int number;

		[ProtoMember(3)]
		public int type;
	}
}
