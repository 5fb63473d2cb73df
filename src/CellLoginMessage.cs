using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One server message in PopupListMessage.
/// </summary>
public class CellLoginMessage : MonoBehaviour
{
	[SerializeField]
	private Text m_TxtMessage;

	public void SetMessage(string message)
	{
		m_TxtMessage.text = message;
	}
}
