using KingdomWar;
using UnityEngine;
using UnityEngine.UI;
using UnityEngineInternal;

public class ItemRankKingdomwar: MonoBehaviour {
	public Text m_TextPlayerName;
	public Text m_TextClanName;
	public Text m_TextRank;
	public Text m_TextNuoc;
	public Text m_TextDiem;
	public HeroHeadScript m_HeroHead;
	private int m_PlayerId = -1;

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The rank text shows mIndex; the player id is handed to the profile popup on click. The
	/// clan name is always hidden.
	/// </summary>
	public void ShowInfo(ItemRankKingdomWarModel topDungeonPlayer) {
		this.m_TextPlayerName.text = topDungeonPlayer.name;
		this.m_TextNuoc.text = "Nước: " + topDungeonPlayer.mNuoc;
		this.m_TextDiem.text = "Điểm: " + topDungeonPlayer.point;
		this.m_HeroHead.SetHero(topDungeonPlayer.avaId);
		this.m_TextClanName.gameObject.SetActive (false);
		
		this.m_PlayerId = topDungeonPlayer.uId;
		this.m_TextRank.text = topDungeonPlayer.mIndex + "";
	}
	public void CellClick() {
	    Debug.Log("ID PLAYER: " + m_PlayerId);
		// Ids of 0 or less, including the unset -1, open no profile.
		if (m_PlayerId > 0) {
			PopupAccountBriefInfo.ShowYourSelf(m_PlayerId, -1, 0);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
