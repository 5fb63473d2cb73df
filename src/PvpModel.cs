/*
 * Shared PvP opponent snapshot. getInstance creates it on first use, resetData drops it, and parse
 * fills it from one CommonVector.
 */
using pbdson;

public class PvpModel
{
	public static int PVP_REVENGER = 1;

	public static PvpModel instance;

	public string username;

	public int level;

	public string name;

	public int attack;

	public int[] heroId;

	public long troyphyAdd;

	public long troyphySub;

	public long silverAdd;

	public long silverSub;

	public int pvpType;

	public bool attacked;

	public long lcEnemy;

	public long cupPvpEnemy;

	public long lcMe;

	public long cupPvpMe;

	public string clanName = string.Empty;

	public static PvpModel getInstance()
	{
		if (instance == null)
		{
			instance = new PvpModel();
		}
		return instance;
	}

	public static void resetData()
	{
		instance = null;
	}

	/// <summary>
	/// Long 0 is the user's silver, written straight to UserModel. Longs 1 and 2 are level and
	/// attack, and 3 to 7 are five hero ids. Longs 8 to 11 are the silver and trophy gains and
	/// losses, and 12 and 13 are lcMe and lcEnemy. Strings 0 to 2 are name, username and clanName.
	/// </summary>
	public void parse(CommonVector common)
	{
		UserModel.User.baseInfo.silver = common.aLong[0];
		level = (int)common.aLong[1];
		attack = (int)common.aLong[2];
		name = common.aString[0];
		username = common.aString[1];
		clanName = common.aString[2];
		int num = 3;
		heroId = new int[5];
		for (int i = 0; i < 5; i++)
		{
			heroId[i] = (int)common.aLong[num];
			num++;
		}
		for (int j = 0; j < 1; j++)
		{
			silverAdd = common.aLong[num];
			num++;
			silverSub = common.aLong[num];
			num++;
			troyphyAdd = common.aLong[num];
			num++;
			troyphySub = common.aLong[num];
			num++;
		}
		lcMe = common.aLong[num];
		num++;
		lcEnemy = common.aLong[num];
		num++;
		// The cup values are read only when the vector holds more than 14 longs.
		if (num < common.aLong.Count)
		{
			cupPvpMe = common.aLong[num];
			num++;
			cupPvpEnemy = common.aLong[num];
		}
	}
}
