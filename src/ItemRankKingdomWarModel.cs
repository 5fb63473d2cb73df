/// <summary>
/// One row of the kingdom-war ranking (USER_RANK_TOP): the player, their place, points and nation.
/// </summary>
public class ItemRankKingdomWarModel
{
	public int uId;
	public int mIndex;
	public int point;
	public string name;
	public string mNuoc;
	// The ranking carries no avatar: the row shows the empty head.
	public int avaId;

	public ItemRankKingdomWarModel(int uId, int pos, int point, string name, int nation)
	{
		this.uId = uId;
		mIndex = pos;
		this.point = point;
		this.name = name;
		mNuoc = nationName(nation);
	}

	/// <summary>
	/// The nation codes of the kingdom war: 1 Ngô, 2 Ngụy, 3 Thục.
	/// </summary>
	public static string nationName(int nation)
	{
		switch (nation)
		{
			case 1:
				return "Ngô";
			case 2:
				return "Ngụy";
			case 3:
				return "Thục";
		}
		return string.Empty + nation;
	}
}
