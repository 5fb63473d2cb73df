/// <summary>
/// Pairs a level with its experience figure, held as a long.
/// </summary>
public class LevelModel
{
	public int level;

	public long exp;
}
