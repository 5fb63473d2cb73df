public class HorseFoodModel
{
	public int id;

	public int resKey;

	public string name;

	public string desc;

	public int exp;

	public int type;

	public int gold;
}
