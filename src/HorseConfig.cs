/*
 * Requirements for a levelDotPha step: horse level, horse souls and equipment ids.
 */
using System.Collections.Generic;

public class HorseConfig
{
	public int levelDotPha;

	public int levelHorseRequire;

	public int soulHorseRequire;

	public List<int> lstEquipRequire = new List<int>();
}
