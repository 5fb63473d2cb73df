using System.Collections.Generic;

public class CoPhuModel : Creator
{
	public List<int> point_type = new List<int>();
}
