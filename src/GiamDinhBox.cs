using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One appraisal entry of an item in PopupGiamDinhItem (its place m_BoxIndex): the bonus it gives
/// and how much, or, while it is not appraised, the button that appraises it.
/// </summary>
public class GiamDinhBox : MonoBehaviour
{
	public int m_BoxIndex;

	public Image m_ImgType;
	public Text m_TxtPoint;
	public GameObject m_BtnIdentify;

	int heroId;
	int itemId;
	bool appraised;

	/// <summary>
	/// The entry of item itemId, worn by heroId; null or of type 0 when it is not appraised yet.
	/// </summary>
	public void SetIdentityInfo(int heroId, int itemId, IdentityInfo info)
	{
		this.heroId = heroId;
		this.itemId = itemId;
		appraised = info != null && info.mIdentityType != 0;
		if (appraised)
		{
			Util.showGo(m_ImgType.gameObject);
			m_ImgType.sprite = ItemInventory.getSpriteIconIdentity(info.mIdentityType);
			m_TxtPoint.text = "+" + info.mPoint;
			Util.hideGo(m_BtnIdentify);
		}
		else
		{
			Util.hideGo(m_ImgType.gameObject);
			m_TxtPoint.text = "Chưa giám định";
			Util.showGo(m_BtnIdentify);
		}
	}

	/// <summary>
	/// The appraise button: asks the server to appraise this entry; an entry already appraised
	/// stays as it is.
	/// </summary>
	public void IdentifyClick()
	{
		if (appraised)
		{
			Toast.show("Ô này đã được giám định", 1.5f);
			return;
		}
		GGHttpRequest.Http.giamDinhIdentifyItem(heroId, itemId, m_BoxIndex);
	}
}
