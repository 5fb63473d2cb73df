/*
 * Plain data for one quest, whose progress is pointCurr out of pointMax (default 1).
 */
using System.Collections.Generic;

public class QuestModel
{
	public int idItem;

	public int tabId;

	public string content;

	public string title;

	public int received;

	public int pointCurr;

	public int pointMax = 1;

	public List<long> listReward = new List<long>();
}
