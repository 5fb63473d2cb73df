/// <summary>
/// A horse food (db_horse_food): the experience it gives a horse, its kind and its price in gold;
/// as the player's, how many of it the player holds (GET_LIST_HORSE).
/// </summary>
public class HorseFoodModel : Creator
{
	public int exp;

	public int type;

	public int gold;

	public int number;

	public HorseFoodModel()
	{
		creatorType = 20;
	}

	public HorseFoodModel ShallowCopy()
	{
		return (HorseFoodModel)MemberwiseClone();
	}
}
