using System.Collections.Generic;

public class CoPhuModel : Creator
{
	public List<int> point_type = new List<int>();

	/// <summary>
	/// The player's copy: its level, the hero wearing it (0 when none) and the percents of its two
	/// stats, in the order of point_type.
	/// </summary>
	public int level;

	public int idHero;

	public List<int> point = new List<int> { 0, 0 };

	public CoPhuModel()
	{
		creatorType = 12;
	}

	public void setPoint(List<int> points)
	{
		point = new List<int>(points);
	}

	/// <summary>
	/// A player's charm as the server sends it: id, charm (db_amulet id), level, hero wearing it,
	/// then the percents of its two stats.
	/// </summary>
	public static CoPhuModel parse(pbdson.CommonVector v)
	{
		CoPhuModel cophu = GGDataBase.getInstanse().getCophu((int)v.aLong[1]).ShallowCopy();
		cophu.id = (int)v.aLong[0];
		cophu.resKey = (int)v.aLong[1];
		cophu.level = (int)v.aLong[2];
		cophu.idHero = (int)v.aLong[3];
		cophu.setPoint(new List<int> { (int)v.aLong[4], (int)v.aLong[5] });
		return cophu;
	}

	public CoPhuModel ShallowCopy()
	{
		return (CoPhuModel)MemberwiseClone();
	}
}
