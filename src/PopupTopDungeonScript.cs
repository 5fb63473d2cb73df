/*
 * Shows the dungeon duel ranking in a pooled scroll view. ShowYourself creates the popup, calls
 * TweenPopup.onShow and requests the ranking. The reply comes back through ProcessKEvent as
 * TOP_SONGDAU and becomes a list of TopDungeonPlayer rows. The binder set up in Start passes each
 * row to an ItemRankDungeonScript.
 */
using UnityEngine;
using System.Collections.Generic;
using pbdson;
using UnityEngine.UI;


public class PopupTopDungeonScript : GameStateListener
{
	public VerticalPoolGroup m_ScrollViewPool;

	/// <summary>
	/// One ranking row. mAi holds the level as text, mIndex the rank (from 1), userId the player.
	/// </summary>
	public class TopDungeonPlayer
	{
		public int mIndex;
		public int userId;
		public string mAi = string.Empty;
		public string name = string.Empty;
		public int avaId;
		/// <summary>
		/// userId is not a constructor argument, so callers set it afterwards.
		/// </summary>
		public TopDungeonPlayer(int idx, int level, string name,int avaId){
			mIndex = idx;
			mAi =string.Empty + level;
			this.name = string.Empty + name;
			this.avaId = avaId;
		}
	}
	// Use this for initialization
	void Start ()
	{
		// The cast relies on the pool holding only TopDungeonPlayer rows, which ProcessKEvent is
		// the one to supply.
		m_ScrollViewPool.howToUseCellData(delegate(GameObject go, object data) {
			ItemRankDungeonScript itemTopUserDungeon = go.GetComponent<ItemRankDungeonScript>();
			TopDungeonPlayer awardRank = (TopDungeonPlayer)data;
			itemTopUserDungeon.ShowInfo(awardRank);
		});
	}
	public void LoadData()
	{
		GGHttpRequest.getInstance().topDungeon();
	}

    public static PopupTopDungeonScript ShowYourself() {
        GameObject goPopup = Instantiate(Util.createPrefab("Prefabs/Dungeon/PopupTopDungeon")) as GameObject;
        goPopup.transform.SetParent(Util.CanvasPopupPanel);
        PopupTopDungeonScript popup = goPopup.GetComponent<PopupTopDungeonScript>();
        goPopup.GetComponent<TweenPopup>().onShow();
		popup.LoadData();
        return popup;
    }

    public void ButtonCloseClick() {
        Destroy(gameObject);
    }

    public override void ProcessKEvent(int actionId, byte[] data)
    {
        base.ProcessKEvent(actionId, data);
        if (actionId == XConstant.TOP_SONGDAU)
        {
            var pbInfo = GGHttpRequest.parse<ListCommonVector>(data);
            var lstPbTopUser = pbInfo.aVector;
			List<object> lstTop = new List<object>();
			for (int i = 0; i < lstPbTopUser.Count; i++) {
				var topUserInfo = lstPbTopUser[i];
				// Each vector holds the user id, avatar id and level in aLong, and the screen name
				// in aString[0].
				int userId = (int)topUserInfo.aLong[0];
				int avaId = (int)topUserInfo.aLong[1];
				int level = (int)topUserInfo.aLong[2];
                string screenName = topUserInfo.aString[0];
				
				// The rank follows reply order, so the second vector gets mIndex 2.
				lstTop.Add(new TopDungeonPlayer(i + 1,level,  screenName,avaId) { userId = userId });

			}
			m_ScrollViewPool.setAdapter(lstTop, force: true);
        }
    }
    // Update is called once per frame
    void Update() {

    }
}
