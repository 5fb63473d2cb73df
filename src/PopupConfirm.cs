using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A message with one or two buttons. Each button runs its callback, if any, with its data and
/// then closes the popup; an empty second label leaves the second button out.
/// </summary>
public class PopupConfirm : MonoBehaviour
{
	[SerializeField]
	private Text m_TxtMessage;
	[SerializeField]
	private Text m_TxtButton1;
	[SerializeField]
	private Text m_TxtButton2;
	[SerializeField]
	private GameObject m_GoButton2;

	private OnPublicDataCallback callback1;
	private object data1;
	private OnPublicDataCallback callback2;
	private object data2;

	public static void showYourSelf(string message, string button1, string button2 = "", OnPublicDataCallback callback1 = null, object data1 = null, OnPublicDataCallback callback2 = null, object data2 = null)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/Common/PopupConfirm", Util.CanvasPopupPanel);
		PopupConfirm popup = go.GetComponent<PopupConfirm>();
		popup.m_TxtMessage.text = message;
		popup.m_TxtButton1.text = button1;
		popup.m_TxtButton2.text = button2;
		if (string.IsNullOrEmpty(button2))
		{
			Util.hideGo(popup.m_GoButton2);
			Util.hideGo(popup.m_TxtButton2.gameObject);
		}
		popup.callback1 = callback1;
		popup.data1 = data1;
		popup.callback2 = callback2;
		popup.data2 = data2;
	}

	public void onButton1Click()
	{
		if (callback1 != null)
		{
			callback1(data1);
		}
		Destroy(gameObject);
	}

	public void onButton2Click()
	{
		if (!m_GoButton2.activeSelf)
		{
			return;
		}
		if (callback2 != null)
		{
			callback2(data2);
		}
		Destroy(gameObject);
	}
}
