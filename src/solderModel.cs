/// <summary>
/// One soldier of a castle battle: the player's id and screen name, as BATTLE_PLAYER lists them.
/// </summary>
public class solderModel
{
	public int idSolder;
	public string sceneName;
}
