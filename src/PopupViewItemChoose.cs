using UnityEngine;

/// <summary>
/// The look at one choice of a choose-one gift: confirming it hands the reward to the callback
/// and closes the popup; closing it chooses nothing.
/// </summary>
public class PopupViewItemChoose : MonoBehaviour
{
	public ItemRewardController itemReward;

	RewardModel reward;
	OnPublicDataCallback chooseCallback;

	public void onChoose()
	{
		if (chooseCallback != null)
		{
			chooseCallback(reward);
		}
		Destroy(gameObject);
	}

	public void onClose()
	{
		Destroy(gameObject);
	}

	public static void ShowYourSelf(RewardModel reward, OnPublicDataCallback callback)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/ItemUseScene/PopupViewItemChoose", Util.CanvasPopupPanel);
		PopupViewItemChoose popup = go.GetComponent<PopupViewItemChoose>();
		popup.reward = reward;
		popup.chooseCallback = callback;
		popup.itemReward.InitData(reward, true);
	}
}
