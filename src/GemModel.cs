public class GemModel : Creator
{
	public int point;

	public int point_type;
}
