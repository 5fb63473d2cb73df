using UnityEngine;

/// <summary>
/// The shield popup that the home screen's shield button opens (HomeScene.ShieldOnClick).
/// </summary>
public class PopupShield : MonoBehaviour
{
	public static void ShowYourself()
	{
		Util.createPrefabWithParent("Prefabs/HomeScene/PopupShield", Util.CanvasPopupPanel);
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
