/*
 * Displays one rank's reward row: the rank number and the rewards parsed from item.comm.aLong.
 * Reward cells are pooled as children of m_TfBonus.
 */
using UnityEngine;
using Valtalin.Pegasus.Platform;

using System.Collections.Generic;

public class ItemAwardKingdomWar : MonoBehaviour {
	public UnityEngine.UI.Text txt_Rank;
	[SerializeField]
	Transform m_TfBonus;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void ShowInfo(ItemAwardKingdomWarModel item)
	{
		txt_Rank.text =string.Empty+ item.rankId;
		List<RewardModel> parsedReward = RewardModel.parseListReward(item.comm.aLong,true);
		Debug.Log("LBBB"+parsedReward.Count);
		initPhanthuong(parsedReward);


	}

	public void initPhanthuong(List<RewardModel> m_LstRewardModel) {
		// Hiding every child first means cells left over from a longer earlier list stay hidden.
		foreach (Transform go in m_TfBonus) {
			Util.hideGo(go.gameObject);
		}
		foreach (RewardModel r in m_LstRewardModel) {
			GameObject go = null;
			// Reuses the first inactive child; a new ItemReward prefab is created only when none
			// is free.
			foreach (Transform g in m_TfBonus) {
				if (!g.gameObject.activeSelf) {
					go = g.gameObject;
					break;
				}
			}
			if (go == null) {
				go = Util.createPrefabWithParent("Prefabs/Common/ItemReward", m_TfBonus);
			}
			Util.showGo(go);
			ItemRewardController rewardController = go.GetComponent<ItemRewardController>();
			rewardController.InitData(r, false);
		}
	}
}
