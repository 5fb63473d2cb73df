using UnityEngine;

/// <summary>
/// The commission popup that the home screen opens (HomeScene.CommissionClick).
/// </summary>
public class PopupCommission : MonoBehaviour
{
	public static void ShowYourself()
	{
		Util.createPrefabWithParent("Prefabs/HomeScene/PopupCommission", Util.CanvasPopupPanel);
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
