using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The silver that trophies bring (RANK_SILVER_INFOR, kept in UserModel): the silver the rank
/// adds, the silver added so far, and the total.
/// </summary>
public class PopupTrophyInfor : MonoBehaviour
{
	[SerializeField]
	private Text m_TxtSilverAddRank;
	[SerializeField]
	private Text m_TxtSilverAdded;
	[SerializeField]
	private Text m_TxtTotalSilverRank;

	void Start()
	{
		m_TxtSilverAddRank.text = Util.FormatThreeDot(UserModel.User.silverAddRank);
		m_TxtSilverAdded.text = Util.FormatThreeDot(UserModel.User.silverAdded);
		m_TxtTotalSilverRank.text = Util.FormatThreeDot(UserModel.User.totalSilverRank);
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
