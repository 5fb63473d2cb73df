using UnityEngine;
using UnityEngine.UI;
using pbdson;

/// <summary>
/// Another player's brief profile, opened from a name in a list or in the chat: the player's id,
/// and the id of the challenge message it was opened from (-1 when none). It asks the server for
/// the player (TOP_PLAYER_INFOR, a UserData) and shows his name, level, trophies, clan, line-up
/// power and heroes. Opened with a message id (0 from the ranking), it offers the challenge
/// (CHALLENGE_BATTLE), which the screen beneath plays.
/// </summary>
public class PopupAccountBriefInfo : GameStateListener
{
	public int userId;

	public int msgId;

	public int type;

	[SerializeField]
	private Text m_TxtName;
	[SerializeField]
	private Text m_TxtLevel;
	[SerializeField]
	private Text m_TxtTrophy;
	[SerializeField]
	private Text m_TxtClan;
	[SerializeField]
	private Text m_TxtLucChien;
	[SerializeField]
	private HeroHeadScript[] m_LstHero;
	[SerializeField]
	private GameObject m_BtnChallenge;

	void Start()
	{
		m_BtnChallenge.SetActive(msgId >= 0);
		GGHttpRequest.getInstance().topPlayerInfor(userId);
	}

	public static void ShowYourSelf(int userId, int msgId, int type)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/Common/PopupAccountBriefInfo", Util.CanvasPopupPanel);
		PopupAccountBriefInfo popup = go.GetComponent<PopupAccountBriefInfo>();
		popup.userId = userId;
		popup.msgId = msgId;
		popup.type = type;
	}

	public void challengeClick()
	{
		if (msgId < 0)
		{
			return;
		}
		GGHttpRequest.getInstance().challengeBattle(userId, msgId);
		Destroy(gameObject);
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		if (eventId == XConstant.TOP_PLAYER_INFOR)
		{
			UserData user = GGHttpRequest.parse<UserData>(data);
			m_TxtName.text = user.name;
			m_TxtLevel.text = "Cấp: " + user.level;
			m_TxtTrophy.text = Util.FormatThreeDot(user.trophy);
			m_TxtClan.text = user.clanName;
			m_TxtLucChien.text = "LC: " + Util.FormatThreeDot(user.lucChien);
			for (int i = 0; i < m_LstHero.Length; i++)
			{
				m_LstHero[i].gameObject.SetActive(i < user.aHero.Count);
				if (i < user.aHero.Count)
				{
					m_LstHero[i].SetHero(user.aHero[i].heroId);
				}
			}
		}
	}
}
