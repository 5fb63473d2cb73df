using System.Collections.Generic;

public class StoneModel : Creator
{
	public Dictionary<int, int> stoneQty = new Dictionary<int, int>();
}
