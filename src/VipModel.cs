/// <summary>
/// A plain holder of two public numbers, a level and a koin count, with no logic of its own.
/// </summary>
public class VipModel
{
	public int level;

	public int koin;
}
