using System.Collections.Generic;

public class HorseModel : Creator
{
	public string skill_des;

	public string desc_horse_soul;

	public List<int> lstPointSkill = new List<int>();

	public int crit;

	public int atk;

	public int block;

	public int flee;

	public int accurate;

	public long gold;

	public List<int> lstFood = new List<int>();

	// The player's horse: its level and its stars ("+star" by its name).
	public int level;

	public int star;

	// The horse souls the player holds (a soul entry, creatorType 19).
	public int numberSoul;

	public HorseModel ShallowCopy()
	{
		return (HorseModel)MemberwiseClone();
	}
}
