/// <summary>
/// One battle of the replay log: the other player's name, avatar hero, power and level.
/// </summary>
public class LogReplayModel
{
	public string name = string.Empty;

	public int idHeroAvatar;

	public long powerPoint;

	public int level;
}
