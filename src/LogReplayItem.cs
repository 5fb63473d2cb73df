/*
 * A row for one replay log entry. initData shows the model's name, avatar, power and level and
 * stores the model, and onClick hands it to onItemClickCallback.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class LogReplayItem : GameStateListener {

	public OnPublicDataCallback onItemClickCallback;
	
	public Image m_Ava;
	public Text m_Power;
	public Text m_Level;
	public Text m_name;
	public LogReplayModel model;
	
	private object data;

	public List<Image> lst_HeroErmy = new List<Image>();
	// Use this for initialization
	void Start () {	
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void onClick(){
		// Clicks before initData, or without a callback set, do nothing.
		if(onItemClickCallback != null && data != null) {
			onItemClickCallback(data);
		} 
	}
	
	public void	initData(LogReplayModel achi){
		this.model = achi;
		this.data = achi;
		m_name.text = achi.name;
		m_Ava.sprite = Util.getSpriteHeroHead (achi.idHeroAvatar);
		m_Power.text = "LC: "+achi.powerPoint;
		m_Level.text = ""+achi.level;
	}
}
