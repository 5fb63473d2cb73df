/// <summary>
/// The kinds of things (creatorType) that the cells name when they draw an icon.
/// </summary>
public static class CreatorType
{
	// A piece of equipment (db_item).
	public const int TYPE_ITEM = 3;
}
