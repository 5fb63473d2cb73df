/*
 * Models one clan member. It can be built by copying another MemberModel or from a pbdson
 * ClanMember message. GetNamePosition turns a position code from 0 to 3, the CLAN_ constants, into
 * its display title.
 */
using pbdson;

public class MemberModel : AModel
{
	public const int CLAN_MEMBER = 0;

	public const int CLAN_ELDER = 1;

	public const int CLAN_CO_LEADER = 2;

	public const int CLAN_LEADER = 3;

	public int id;

	public int trophy;

	public int warPoint;

	public bool isNew;

	public string name;

	public int level;

	public int clanDonated;

	public int currDonated;

	public string kungfuClan;

	public int receiveTroop;

	public int sendTroop;

	public int position;

	public int rankTrophy;

	public int VIP;

	public int avatar;

	public bool isOnline;

	/// <summary>
	/// Copies only id, trophy, warPoint, isNew, name, level, receiveTroop and sendTroop. Donations,
	/// kungfuClan, position, rank, VIP, avatar and online state keep their defaults.
	/// </summary>
	public MemberModel(MemberModel iMemberModel)
	{
		this.id = iMemberModel.id;
		this.trophy = iMemberModel.trophy;
		this.warPoint = iMemberModel.warPoint;
		this.isNew = iMemberModel.isNew;
		this.name = iMemberModel.name;
		this.level = iMemberModel.level;
		this.receiveTroop = iMemberModel.receiveTroop;
		this.sendTroop = iMemberModel.sendTroop;
	}

	public MemberModel(ClanMember iClanMember)
	{
		this.id = iClanMember.id;
		this.trophy = iClanMember.trophy;
		this.warPoint = iClanMember.warPoint;
		this.isNew = iClanMember.isNew;
		this.name = iClanMember.name;
		this.level = iClanMember.level;
		this.clanDonated = iClanMember.clanDonated;
		this.currDonated = iClanMember.curDonated;
		this.kungfuClan = iClanMember.kungfuClan;
		this.receiveTroop = iClanMember.receiveTroop;
		this.sendTroop = iClanMember.sendTroop;
		this.position = iClanMember.position;
		// Any positive lastAction counts as online; zero or a negative value means offline.
		this.isOnline = ((iClanMember.lastAction <= 0L) ? false : true);
		this.rankTrophy = iClanMember.rankTrophy;
		this.VIP = iClanMember.vip;
		this.avatar = iClanMember.avatar;
	}

	/// <summary>
	/// Unknown codes, such as negatives or values above 3, get the same title as position 0.
	/// </summary>
	public static string GetNamePosition(int position)
	{
		if (position == 0)
		{
			return "Thành viên";
		}
		if (position == 1)
		{
			return "Kỳ cựu";
		}
		if (position == 2)
		{
			return "Phó bang";
		}
		if (position == 3)
		{
			return "Bang chủ";
		}
		return "Thành viên";
	}
}
