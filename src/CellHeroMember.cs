/*
 * Binds one hero of a clan member to a row of texts and a head icon, and marks the row when the
 * member's username already appears in EditorClanScene's contributed list. SetCellInfo must run
 * first. It stores the owner name and hero id that OnClick later passes to m_HeroMemberSelectedCb,
 * and it sets the flag that makes OnClick show a toast instead of calling back.
 */
using UnityEngine;
using UnityEngine.UI;
using pbdson;
using System;
using UnityEngine.Events;

public class CellHeroMember : MonoBehaviour {

	public Text m_TextLucChien;
	public Text m_TextOwner;
	public Text m_TextAtk;
	public Text m_TextDef;
	public Text m_TextHp;
	public Text m_TextRage;
	public HeroHeadScript m_HeroHead;
	public Text m_TextNote;

	private bool m_HasContributed;
	public UnityAction<string, int> m_HeroMemberSelectedCb;
	string m_UsernameOwner;
	int m_HeroId;
	// Use this for initialization
	void Start () {
	
	}
	
	public void SetCellInfo(string username, string screenname, HeroModel hm)
	{
		m_UsernameOwner = username;
		m_HeroId = hm.resKey;
		m_HeroHead.SetHero(hm);
		m_TextLucChien.text = "LC: " + hm.getLucChien() + string.Empty;
		m_TextOwner.text = screenname;
		m_TextAtk.text = hm.getStrAtkPoint(1);
		m_TextDef.text = hm.getStrDefPoint(1);
		m_TextHp.text = hm.getStrHpPoint(1);
		m_TextRage.text = hm.getStrAngerPoint(1);
		m_HasContributed = false;
		m_TextNote.text = string.Empty;
		var lstMemberHerosContributed = EditorClanScene.mInstance.GetListMemberAndHeroContributed();
		// Only the first entry with the same owner name is used, and the note shows that entry's
		// hero name.
		foreach (var item in lstMemberHerosContributed)
		{
			if(item.mUserNameOwner.Equals(username))
			{
				m_HasContributed = true;
				m_TextNote.text ="Đã dùng tướng " + item.mHeroName;
				break;
			}
		}

	}
	public void OnClick()
	{
		if(m_HasContributed)
		{
			Toast.show("Mỗi thành viên chỉ được góp một tướng",1.5f);
			return;
		}
		if(m_HeroMemberSelectedCb!=null)
		{
			m_HeroMemberSelectedCb(m_UsernameOwner,m_HeroId);
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
