public class ShopItemModel
{
	public int shopId;

	public int item_id;

	public int shop_type;
}
