using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen that evolves the hero UserModel.currentHeroId: its souls, its nurture
/// (HeroUpPowerPopup), its next star (PopupSaoUpgrade) and the free soul (PopupSoulFree);
/// back_Scene is the scene it was opened from, to go back to.
/// </summary>
public class UpgradeHeroScene : MonoBehaviour
{
	public static string back_Scene = string.Empty;

	[SerializeField]
	private Text m_TxtSoul;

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
