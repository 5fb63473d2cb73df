using UnityEngine;

/// <summary>
/// The lucky spin popup that the home screen opens (HomeScene.LuckySpinClick).
/// </summary>
public class PopupLuckySpin : MonoBehaviour
{
	public static void ShowYourself()
	{
		Util.createPrefabWithParent("Prefabs/HomeScene/PopupLuckySpin", Util.CanvasPopupPanel);
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
