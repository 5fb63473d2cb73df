/// <summary>
/// The player's own figures, as the server sends them at login.
/// </summary>
public class BaseInfo
{
	public int id;

	public string screenname;

	// The account's login name.
	public string username;

	// The hero whose head is the player's avatar.
	public int idAvatar;

	// The medal the player wears.
	public int idMedal;

	public int level;

	public int trophy;

	public long silver;

	public long gold;

	// The battles the player can still fight, and the seconds until the next one comes back.
	public int strength;

	public TimeStruct strengthCD;

	// The experience toward the next level, the prestige stars ("uy danh"), the VIP level and the
	// power of the battle line-up ("lực chiến").
	public int exp;

	public int uydanh;

	public int vipId;

	public long mLucChien;
}
