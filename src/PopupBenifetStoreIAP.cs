using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The store of paid packs, opened on a tab (MenuBottomScript.NapClick opens tab 2). There is no
/// store to pay through: a purchase is answered unpaid and gives nothing.
/// </summary>
public class PopupBenifetStoreIAP : MonoBehaviour
{
	public int tabId;

	[SerializeField]
	private Text m_TxtResult;

	public static void ShowYourself(int tabId)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/Store/PopupBenifetStoreIAP", Util.CanvasPopupPanel);
		go.GetComponent<PopupBenifetStoreIAP>().tabId = tabId;
	}

	public void buyClick()
	{
		m_TxtResult.text = "Thanh toán không thành công!";
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
