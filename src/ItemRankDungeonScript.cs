using UnityEngine;
using UnityEngine.UI;

public class ItemRankDungeonScript : MonoBehaviour {
	public Text m_TextPlayerName;
	public Text m_TextClanName;
	public Text m_TextRank;
	public Text m_TextAi;
	public HeroHeadScript m_HeroHead;
	int m_PlayerId = -1;

	// Use this for initialization
	void Start () {
	    
	}
	/// <summary>
	/// mIndex is the rank shown; userId is the player opened on click.
	/// </summary>
	public void ShowInfo(PopupTopDungeonScript.TopDungeonPlayer topDungeonPlayer)
    {    
		m_TextPlayerName.text = topDungeonPlayer.name;
        m_TextAi.text = "Vòng: " +  topDungeonPlayer.mAi;
        m_HeroHead.SetHero(topDungeonPlayer.avaId);
		m_TextClanName.gameObject.SetActive(false);
		m_PlayerId = topDungeonPlayer.userId;
		m_TextRank.text = topDungeonPlayer.mIndex + string.Empty;
    }
    public void CellClick()
    {
    	Debug.Log("ID PLAYER: " + m_PlayerId);
        // m_PlayerId stays -1 until ShowInfo runs, so an early click opens nothing.
        if (m_PlayerId > 0)
        {
            PopupAccountBriefInfo.ShowYourSelf(m_PlayerId, -1, 0);
        }
    }
	// Update is called once per frame
	void Update () {
	
	}


}
