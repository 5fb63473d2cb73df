public class KungFuModel : Creator
{
	public float point;

	public float rate;

	public int point_type;

	public int type;

	public int numberSoulRequired;

	/// <summary>
	/// The player's copy: its level (from 1) and the hero who knows it (0 when none).
	/// </summary>
	public int level;

	public int idHero;

	public KungFuModel()
	{
		creatorType = 8;
	}

	/// <summary>
	/// The percent it gives: point at level 1, rate more each level above (point 10, rate 2 at
	/// level 3 gives 14).
	/// </summary>
	public float getCurrentPoint()
	{
		return getPointAt(level);
	}

	/// <summary>
	/// The percent it gives at that level.
	/// </summary>
	public float getPointAt(int level)
	{
		return point + rate * (level - 1);
	}

	/// <summary>
	/// A player's kung fu as the server sends it: id, kung fu (db_kungfu id), level, hero who
	/// knows it.
	/// </summary>
	public static KungFuModel parse(pbdson.CommonVector v)
	{
		KungFuModel kungfu = GGDataBase.getInstanse().getKungFu((int)v.aLong[1]).ShallowCopy();
		kungfu.id = (int)v.aLong[0];
		kungfu.resKey = (int)v.aLong[1];
		kungfu.level = (int)v.aLong[2];
		kungfu.idHero = (int)v.aLong[3];
		return kungfu;
	}

	public KungFuModel ShallowCopy()
	{
		return (KungFuModel)MemberwiseClone();
	}
}
