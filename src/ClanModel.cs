/// <summary>
/// A clan ("liên minh"): its id and name.
/// </summary>
public class ClanModel
{
	public long clanId;

	public string clanname;
}
