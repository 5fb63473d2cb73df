using pbdson;

/// <summary>
/// One row of the kingdom-war rewards table (AWARD_KINGDOMWAR): the rank it is for and its
/// rewards, the vector's aLong.
/// </summary>
public class ItemAwardKingdomWarModel
{
	public string rankId;
	public CommonVector comm;

	public ItemAwardKingdomWarModel(string rankId, CommonVector comm)
	{
		this.rankId = rankId;
		this.comm = comm;
	}
}
