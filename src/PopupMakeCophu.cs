using UnityEngine;

/// <summary>
/// The talisman refining popup that a refining material of the bag opens (items 33 to 41,
/// ItemUseScene.useItem): idItem is the material it refines with.
/// </summary>
public class PopupMakeCophu : MonoBehaviour
{
	public int idItem;

	public static void ShowYourself(int idItem)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/ItemUseScene/PopupMakeCophu", Util.CanvasPopupPanel);
		go.GetComponent<PopupMakeCophu>().idItem = idItem;
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
