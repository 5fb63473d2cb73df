using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The screen that evolves the hero UserModel.currentHeroId; back_Scene is the scene it was
/// opened from, to go back to.
/// </summary>
public class UpgradeHeroScene : MonoBehaviour
{
	public static string back_Scene = string.Empty;

	[SerializeField]
	private Text m_TxtSoul;

	/// <summary>
	/// Shows again the souls the player holds of the current hero.
	/// </summary>
	public void refeshSoul()
	{
		m_TxtSoul.text = "Tàn hồn: " + UserModel.User.getHeroSoul(UserModel.User.currentHeroId).soul;
	}
}
