/*
 * Reward item that sets whether the name shows, hidden by default, before the base class fills it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemRewardController : BaseRewardItem
{
    public void InitData(RewardModel reward,bool isShowName = false)
    {
        ShowHideName(isShowName);
        base.InitData(reward);
    }
}
