/// <summary>
/// A horse equipment (db_horse_equip), the material of a horse's breakthrough, with its price in
/// gold; as the player's, how many of it the player holds (GET_LIST_HORSE).
/// </summary>
public class HorseEquipModel : Creator
{
	public int gold;

	public int number;

	public HorseEquipModel()
	{
		creatorType = 21;
	}

	public HorseEquipModel ShallowCopy()
	{
		return (HorseEquipModel)MemberwiseClone();
	}
}
