/// <summary>
/// Pairs an avatar's id with its name, and nothing more.
/// </summary>
public class AvatarModel
{
	public int idAvatar;

	public string nameAvatar;
}
