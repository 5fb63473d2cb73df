/*
 * Plain data for one merchant entry and its reward list.
 */
using System.Collections.Generic;

public class MerchantModel
{
	public int idItem;

	public int tabId;

	public long gold;

	public long silve;

	public List<long> listReward = new List<long>();
}
