/// <summary>
/// Plain data pairing an item id with its silver sell price.
/// </summary>
public class PriceItemModel
{
	public int id;

	public long silverSell;
}
