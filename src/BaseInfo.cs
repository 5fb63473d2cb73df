/// <summary>
/// The player's own figures, as the server sends them at login.
/// </summary>
public class BaseInfo
{
	public string screenname;

	public int level;

	public int trophy;
}
