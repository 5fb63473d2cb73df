/// <summary>
/// A ma-hoa (devil mode) skill of db_newSkill: its value at level 1 (point) and what each level
/// adds (rate), the points the hero must have put into skills of its side (attack ids below 101,
/// defence the others) before it can be raised, its highest level; and, for a hero's own, its
/// level.
/// </summary>
public class SkillMaHoaModel
{
	public int id;

	public string skillName;

	public int reqPoint;

	public string desc;

	public float point;

	public float rate;

	public int maxLevel;

	public int level;

	public SkillMaHoaModel ShallowCopy()
	{
		return (SkillMaHoaModel)MemberwiseClone();
	}
}
