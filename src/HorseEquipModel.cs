public class HorseEquipModel
{
	public int id;

	public int resKey;

	public string name;

	public string desc;

	public int gold;
}
