/*
 * Shows the player's rank icon, name and trophies from UserModel once at Start, and opens the rank
 * help popup from helpRank.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankInfor : MonoBehaviour
{
	public Image rankIcon;
	public Text labelName;
	public Text labelCup;
	public Text labelRankName;

	void Start ()
	{
		rankIcon.sprite = Util.getRankIcon (UserModel.getInstance ().rankCup);
		labelName.text = UserModel.getInstance ().baseInfo.screenname;
		if (UserModel.getInstance ().rankCup > 0)
		{
			// This number is overwritten a few lines below by the rank name-and-number text, so
			// only that text remains.
			labelRankName.text = UserModel.getInstance().rankCup.ToString ();
		}

		labelCup.text = Util.FormatThreeDot(UserModel.getInstance().baseInfo.trophy);
	
		labelRankName.text = "Hạng: " + Util.getRankName(UserModel.getInstance().rankCup) + " " + Util.getRankNumber(UserModel.getInstance().rankCup);
	}

	public void helpRank ()
	{
		Util.createPrefabWithParent ("Prefabs/RankScene/PopupRankHelp", Util.CanvasPopupPanel);
	}

	void Update ()
	{
		
	}
}
