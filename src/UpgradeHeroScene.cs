using UnityEngine;
using UnityEngine.UI;
using pbdson;

/// <summary>
/// The screen that evolves the hero UserModel.currentHeroId: its souls, its nurture
/// (HeroUpPowerPopup), its next star (PopupSaoUpgrade) and the free soul (PopupSoulFree);
/// back_Scene is the scene it was opened from, to go back to. The star upgrade's answer
/// (UPGRADE_HERO_NEW: aLong the hero's new star, the souls left) updates the hero.
/// </summary>
public class UpgradeHeroScene : GameStateListener
{
	public static string back_Scene = string.Empty;

	[SerializeField]
	private Text m_TxtSoul;
	[SerializeField]
	private Text m_TxtStar;

	void Start()
	{
		refeshSoul();
	}

	/// <summary>
	/// Shows again the souls the player holds of the current hero.
	/// </summary>
	public void refeshSoul()
	{
		m_TxtSoul.text = "Tàn hồn: " + UserModel.User.getHeroSoul(UserModel.User.currentHeroId).soul;
		m_TxtStar.text = "Sao: " + UserModel.User.getHero(UserModel.User.currentHeroId).star;
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		if (eventId == XConstant.UPGRADE_HERO_NEW)
		{
			CommonVector result = GGHttpRequest.parse<CommonVector>(data);
			UserModel.User.getHero(UserModel.User.currentHeroId).star = (int)result.aLong[0];
			UserModel.User.getHeroSoul(UserModel.User.currentHeroId).soul = (int)result.aLong[1];
			refeshSoul();
		}
	}

	public void onBoiduongClick()
	{
		HeroUpPowerPopupScript.showYourSelf(UserModel.User.getHero(UserModel.User.currentHeroId));
	}

	public void onUpgradeStarClick()
	{
		GameObject popup = Util.createPrefabWithParent("Prefabs/UpgradeHeroScene/PopupSaoUpgrade", Util.CanvasPopupPanel);
		popup.GetComponent<PopupSaoUpgrade>().fillData(UserModel.User.getHero(UserModel.User.currentHeroId));
	}

	public void onSoulFreeClick()
	{
		GameObject popup = Util.createPrefabWithParent("Prefabs/UpgradeHeroScene/PopupSoulFree", Util.CanvasPopupPanel);
		popup.GetComponent<PopupSoulFree>().heroId = UserModel.User.currentHeroId;
	}
}
