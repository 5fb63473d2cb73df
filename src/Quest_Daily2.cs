using System.Collections.Generic;
using pbdson;
using UnityEngine;

/// <summary>
/// The recurring-quest tab of AchievementScene ("TUẦN HOÀN"): InitInbox, called when the tab is
/// shown, asks for the quests, and the reply QUEST_LIST draws them, one ItemQuestController row a
/// quest. The reply holds one vector a quest: aString[0] the title; aLong the quest id, its state
/// (0 under way, 1 to claim, 2 claimed, 3 cancelled), the points done, the points needed, then its
/// rewards as a preview list.
/// </summary>
public class Quest_Daily2 : GameStateListener
{
	[SerializeField]
	VerticalPoolGroup m_VPool;

	bool isInitPool = false;

	public void InitInbox()
	{
		GGHttpRequest.getInstance().getQuestList();
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		if (eventId == XConstant.QUEST_LIST)
		{
			List<object> adapter = new List<object>();
			foreach (CommonVector vector in GGHttpRequest.parse<ListCommonVector>(data).aVector)
			{
				adapter.Add(parseQuest(vector));
			}
			initPool();
			m_VPool.setAdapter(adapter, isAppend: false);
		}
	}

	static QuestModel parseQuest(CommonVector vector)
	{
		QuestModel quest = new QuestModel();
		quest.title = vector.aString[0];
		quest.idItem = (int)vector.aLong[0];
		quest.received = (int)vector.aLong[1];
		quest.pointCurr = (int)vector.aLong[2];
		quest.pointMax = (int)vector.aLong[3];
		quest.listReward.AddRange(vector.aLong.GetRange(4, vector.aLong.Count - 4));
		return quest;
	}

	void initPool()
	{
		if (isInitPool)
		{
			return;
		}
		isInitPool = true;
		m_VPool.howToUseCellData(delegate(GameObject go, object data)
		{
			go.GetComponent<ItemQuestController>().InitItem((QuestModel)data, false);
		});
	}
}
