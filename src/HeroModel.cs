public class HeroModel
{
	public int id;

	public int resKey;

	public string name;

	public string desc;

	public int hp;

	public int atk;

	public int def;

	public float sAtk;

	public float sDef;

	public float sHp;

	public int anger;

	public int crit;

	public int flee;

	public int accurate;

	public int block;

	public int classType;

	public string pskilldesc;

	public int fate;

	public int item;

	public int itemBonus;

	public int kungfu;

	public int kungfuBonus;

	public int newfate;

	public string newfatedesc;

	public HeroSkill normalAtk;

	public HeroSkill activeSkill;

	public int[] heroFriend;
}
