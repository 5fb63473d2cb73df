using System.Collections.Generic;

public class StoneModel : Creator
{
	public Dictionary<int, int> stoneQty = new Dictionary<int, int>();

	// What the player holds of this stone (STONE_INVENTORY): its level, and how many stones
	// (creatorType 15) or souls of the stone (creatorType 16).
	public int level;

	public int number;

	public StoneModel()
	{
		creatorType = 15;
	}

	public StoneModel ShallowCopy()
	{
		return (StoneModel)MemberwiseClone();
	}
}
