/// <summary>
/// Pairs a level with an array of silver values; holds data only.
/// </summary>
public class ItemUpgradeModel
{
	public int level;

	public int[] silver;
}
