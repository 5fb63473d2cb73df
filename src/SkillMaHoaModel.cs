public class SkillMaHoaModel
{
	public int id;

	public string skillName;

	public int reqPoint;

	public string desc;

	public float point;

	public float rate;

	public int maxLevel;
}
