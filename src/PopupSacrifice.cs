using UnityEngine;

/// <summary>
/// The blood sacrifice popup that the huyết tế panel opens (PanelHuyetTe.onBtnClick): type is the
/// stat (1 attack, 2 defence, 3 health), refillCallback what the panel runs to show the levels
/// again once it closes.
/// </summary>
public class PopupSacrifice : MonoBehaviour
{
	public int type;

	public OnPublicNoDataCallback refillCallback;

	public static void showYourSelf(int type, OnPublicNoDataCallback refillCallback)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/Scene/MiniGame/PopupSacrifice", Util.CanvasPopupPanel);
		PopupSacrifice popup = go.GetComponent<PopupSacrifice>();
		popup.type = type;
		popup.refillCallback = refillCallback;
	}

	public void closeClick()
	{
		if (refillCallback != null)
		{
			refillCallback();
		}
		Destroy(gameObject);
	}
}
