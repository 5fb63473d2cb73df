public class ShopItemModel
{
	public int shopId;

	public int item_id;

	public int shop_type;

	// What the offer is called, the thing it gives (creatorType, resKey, how many), its price and
	// sale price in the currency of price_type (a creatorType: 4 silver, 5 gold), and the buys
	// left (below 0 for no limit).
	public string name;

	public RewardModel infoItem = new RewardModel();

	public long price;

	public long priceSaleOff;

	public int price_type;

	public int numbCanBuy = -1;
}
