/// <summary>
/// The player's own figures, as the server sends them at login.
/// </summary>
public class BaseInfo
{
	public int id;

	public string screenname;

	public int level;

	public int trophy;

	public long silver;

	public long gold;

	// The battles the player can still fight, and the seconds until the next one comes back.
	public int strength;

	public int strengthCD;
}
