/// <summary>
/// One achievement award entry, as five integers: type, id, count, item type and level.
/// </summary>
public class AchievementAwardItem
{
	public int type;

	public int id;

	public int count;

	public int type_item;

	public int level;
}
