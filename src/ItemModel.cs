public class ItemModel : Creator
{
	public float point;

	public int pointType;

	public float ratePoint;

	public int quality;

	public int classType;

	public int soulTotal;

	public long timeTotal;

	public int effectActive;

	public int typeActive;

	public int numberTypeActive;
}
