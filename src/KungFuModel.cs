public class KungFuModel : Creator
{
	public float point;

	public float rate;

	public int point_type;

	public int type;

	public int numberSoulRequired;
}
