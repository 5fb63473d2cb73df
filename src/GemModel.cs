public class GemModel : Creator
{
	public int point;

	public int point_type;

	/// <summary>
	/// The player's copy: its level and the hero it is set in (0 when none).
	/// </summary>
	public int level;

	public int idHero;

	public GemModel()
	{
		creatorType = 2;
	}

	/// <summary>
	/// A gem gives point a level: level 3 of a point-5 gem gives 15.
	/// </summary>
	public int getCurrentPoint()
	{
		return point * level;
	}

	public int getNextPoint()
	{
		return point * (level + 1);
	}

	/// <summary>
	/// A player's gem as the server sends it: id, gem (db_gem id), level, hero it is set in.
	/// </summary>
	public static GemModel parse(pbdson.CommonVector v)
	{
		GemModel gem = GGDataBase.getInstanse().getGem((int)v.aLong[1]).ShallowCopy();
		gem.id = (int)v.aLong[0];
		gem.resKey = (int)v.aLong[1];
		gem.level = (int)v.aLong[2];
		gem.idHero = (int)v.aLong[3];
		return gem;
	}

	public GemModel ShallowCopy()
	{
		return (GemModel)MemberwiseClone();
	}
}
