/*
 * Fills one row of a ranking list from a TopPlayerModel and reports clicks on it. InitItem keeps
 * the player id and the full name in private fields so OnItemClick can pass them to
 * m_HeroClickCallback. The visible name is shortened by Util.SpilitString, the info and medal
 * icons appear only when their names are non-empty, and the background alternates with rank
 * parity.
 */
using UnityEngine;
using UnityEngine.UI;
using pbdson;

public class ItemRankTop : MonoBehaviour
{
	public Text name;
	public Text point;
	public Text rank_lb;
	public Text rankNumber;
	public HeroUIScript avatar;
	public Image iconType;
	public Image iconRank;
	public Image bgr_item;

	private int mPlayerId;
	private string mName = string.Empty;
	public System.Action<int, string> m_HeroClickCallback;

	public void InitItem (TopPlayerModel mTop, int typeRank = 0)
	{
		mPlayerId = mTop.playerId;
		mName = mTop.screen_name;
		name.text = Util.SpilitString(mTop.screen_name, 16);
		rank_lb.text = mTop.rank.ToString();
		rankNumber.text = string.Empty + mTop.medalInfo;
		avatar.setItemAllTexture (100, mTop.avatarId);

		Util.hideGo (iconRank.gameObject);

		point.text = mTop.detail.ToString();

		if (mTop.iconInfo.Equals(string.Empty)) {
			// Alpha 0 hides the icon but keeps its object active, unlike the medal icon below,
			// which is deactivated.
			iconType.color = new Color (1, 1, 1, 0);
		} else {
			iconType.color = new Color (1, 1, 1, 1);

			iconType.sprite = Util.createSprite ("Images/Common/Icon/" + mTop.iconInfo);
		}

		if (mTop.iconMedal.Equals(string.Empty)) {
			Util.hideGo (iconRank.gameObject);
		} else {
			iconRank.sprite = Util.createSprite("Images/RankScene/" + mTop.iconMedal);
			Util.showGo (iconRank.gameObject);
		}

		// Even ranks get im_bgr2 and odd ranks get im_bgr3, e.g. rank 1 gets im_bgr3 and rank 2
		// gets im_bgr2.
		if (mTop.rank % 2 == 0) {
			bgr_item.sprite = Util.createSprite ("Images/Common/Background/im_bgr2");
		} else {
			bgr_item.sprite = Util.createSprite ("Images/Common/Background/im_bgr3");
		}
	}

	public void OnItemClick()
	{
		if (m_HeroClickCallback != null) {
			m_HeroClickCallback (mPlayerId, mName);
		}
	}

	void Start ()
	{
	}

	void Update ()
	{
	}
}
