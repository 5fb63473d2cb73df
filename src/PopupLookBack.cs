using System.Collections.Generic;
using pbdson;
using UnityEngine;

/// <summary>
/// The events the player missed and may still recover (RECOVERY_EVENT), one ItemLookBack row each.
/// A vector an event: aLong [type, recoveries left, gold fee, seconds left, then the rewards as
/// creatorType, resKey, number], aString [name]. A recovery's reply, the list again, redraws it.
/// </summary>
public class PopupLookBack : GameStateListener
{
	public Transform m_Content;

	List<GameObject> lstRow = new List<GameObject>();

	public static void ShowYourself(ListCommonVector list)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/HomeScene/PopupLookBack", Util.CanvasPopupPanel);
		go.GetComponent<PopupLookBack>().fillData(list);
	}

	void fillData(ListCommonVector list)
	{
		foreach (GameObject row in lstRow)
		{
			Destroy(row);
		}
		lstRow.Clear();
		foreach (CommonVector cm in list.aVector)
		{
			RecoveryEventModel model = new RecoveryEventModel();
			model.type = (int)cm.aLong[0];
			model.maxTimes = (int)cm.aLong[1];
			model.feeGold = cm.aLong[2];
			model.timeCountdown = (TimeStruct)cm.aLong[3];
			model.lstReward = RewardModel.parseListReward(cm.aLong.GetRange(4, cm.aLong.Count - 4));
			model.nameRecovery = cm.aString[0];
			GameObject go = Util.createPrefabWithParent("Prefabs/HomeScene/ItemLookBack", m_Content);
			go.GetComponent<ItemLookBack>().InitData(model);
			lstRow.Add(go);
		}
	}

	public void onClose()
	{
		Destroy(gameObject);
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		if (eventId == XConstant.RECOVERY_EVENT)
		{
			fillData(GGHttpRequest.parse<ListCommonVector>(data));
		}
	}
}
