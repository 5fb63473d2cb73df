using System.Collections.Generic;
using pbdson;

/// <summary>
/// A piece of equipment: the db_item entry (stat kind pointType, base point and ratePoint a
/// level, quality, class) and, for the player's own, its level, wearer and state.
/// </summary>
public class ItemModel : Creator
{
	public float point;

	public int pointType;

	public float ratePoint;

	public int quality;

	public int classType;

	public int soulTotal;

	public long timeTotal;

	public int effectActive;

	public int typeActive;

	public int numberTypeActive;

	/// <summary>
	/// The player's copy: its id is the player's own (resKey the db_item entry), its level, the
	/// levels above the cap (overLvl, shown in red), the hero wearing it (0 when none), the inlay's
	/// bonus in percent (specPoint) and the appraisal entries.
	/// </summary>
	public int level;

	public int overLvl;

	public int idHero;

	public float specPoint;

	public List<IdentityInfo> mLstIdentityInfo = new List<IdentityInfo>();

	/// <summary>
	/// What the item sells for, from the price list (SELL_ITEM_PRICE).
	/// </summary>
	public long silverSell;

	/// <summary>
	/// Ticked in the inventory's sell or dismantle mode.
	/// </summary>
	public bool isSell;

	/// <summary>
	/// An item that is charged (typeActive above 0) works while its time runs: the seconds left,
	/// 0 when it is spent. While it runs its point counts at effectActive percent.
	/// </summary>
	public TimeStruct timeExp;

	public ItemModel()
	{
		creatorType = 3;
	}

	public ItemModel ShallowCopy()
	{
		return (ItemModel)MemberwiseClone();
	}

	/// <summary>
	/// A player's item as the server sends it: the db_item entry of pb.itemId with the player's
	/// own figures; the appraisal entries are pairs of type and point.
	/// </summary>
	public static ItemModel parse(PbItem pb)
	{
		ItemModel item = GGDataBase.getInstanse().getItem(pb.itemId).ShallowCopy();
		item.id = pb.id;
		item.resKey = pb.itemId;
		item.level = pb.level;
		item.overLvl = pb.overLvl;
		item.idHero = pb.idHero;
		item.point = pb.point;
		item.specPoint = pb.specPoint;
		item.timeExp = pb.timeExp;
		item.isSell = false;
		item.mLstIdentityInfo = new List<IdentityInfo>();
		for (int i = 0; i + 1 < pb.aIdentity.Count; i += 2)
		{
			IdentityInfo info = new IdentityInfo();
			info.mIdentityType = pb.aIdentity[i];
			info.mPoint = pb.aIdentity[i + 1];
			item.mLstIdentityInfo.Add(info);
		}
		return item;
	}
}
