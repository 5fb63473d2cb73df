/*
 * Keeps leaderboard entries grouped by an int rank type. A group is created on its first add and
 * emptied on refresh.
 */
using System.Collections.Generic;

public class RankModel
{
	public const int RANK_CUP = 0;

	public const int RANK_LEVEL = 1;

	public const int RANK_GOLD = 2;

	public const int RANK_SILVER = 3;

	public const int RANK_COMMON = 10;

	private Dictionary<int, List<ListTopPlayerModel>> listRank = new Dictionary<int, List<ListTopPlayerModel>>();

	public void AddRankItem(int typeRank, ListTopPlayerModel item)
	{
		if (!listRank.ContainsKey(typeRank))
		{
			listRank.Add(typeRank, new List<ListTopPlayerModel>());
		}
		listRank[typeRank].Add(item);
	}

	/// <summary>
	/// Returns a new list, so callers can change it without affecting the stored group. An unknown
	/// type gives an empty list.
	/// </summary>
	public List<ListTopPlayerModel> getListPoolRank(int typeRank)
	{
		List<ListTopPlayerModel> list = new List<ListTopPlayerModel>();
		if (listRank.ContainsKey(typeRank))
		{
			for (int i = 0; i < listRank[typeRank].Count; i++)
			{
				list.Add(listRank[typeRank][i]);
			}
		}
		return list;
	}

	/// <summary>
	/// An unknown type counts as 0.
	/// </summary>
	public int CountListRank(int typeRank)
	{
		if (!listRank.ContainsKey(typeRank))
		{
			return 0;
		}
		return listRank[typeRank].Count;
	}

	/// <summary>
	/// Empties the group but keeps its key, so later adds reuse it. Unknown types are ignored.
	/// </summary>
	public void RefreshListTop(int typeRank)
	{
		if (listRank.ContainsKey(typeRank))
		{
			listRank[typeRank].Clear();
		}
	}
}
