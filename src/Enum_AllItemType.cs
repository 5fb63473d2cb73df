/// <summary>
/// The kinds of things a player holds that the item screens tell apart, by the creatorType the
/// item models carry.
/// </summary>
public enum Enum_AllItemType
{
	GEM = 2,
	TRANG_BI = 3,
	KUNG_FU = 8,
	CO_PHU = 12
}
