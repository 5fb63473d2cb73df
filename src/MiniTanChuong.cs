/*
 * Seize mini-game cache holding a list of HeroSeize entries, each with a slot index, hero id,
 * level, rank and name.
 */
using System.Collections.Generic;

public class MiniTanChuong : MiniGame
{
	public int seizeId;

	public bool seizeDone;

	public List<HeroSeize> lstSeize = new List<HeroSeize>();

	public bool showSeize = true;
}
public class HeroSeize
{
	public int index;

	public int heroId;

	public int level;

	public int rank;

	public string name;
}
