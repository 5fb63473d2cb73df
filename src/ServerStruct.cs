/// <summary>
/// One game server of the server list: its name, and whether it is new or the one the player
/// plays on.
/// </summary>
public class ServerStruct
{
	public string name;

	public bool isNew;

	public bool isPlaying;
}
