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
}
