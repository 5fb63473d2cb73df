using UnityEngine;

/// <summary>
/// The popup that the home screen's game-rate button opens (HomeScene.GameRateClick).
/// </summary>
public class PopupTimeInGame : MonoBehaviour
{
	public static void ShowYourself()
	{
		Util.createPrefabWithParent("Prefabs/HomeScene/PopupTimeInGame", Util.CanvasPopupPanel);
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
