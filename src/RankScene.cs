/*
 * Shows ranking lists in tabs. Start asks for tab names, and TOP_LIST_TAB_NAME builds one TopTab
 * per id and opens the first. TabOnclick marks the tab and syncs SwipeDetector's index, then
 * requests that tab's rows if the cache has expired or fills from cache. TOP_LIST_INFOR stores
 * rows in UserModel.rankUser by tab id, and fillData flattens them into scrollView. Update follows
 * swipes through tabClick and tells SwipeDetector whether a popup is open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using pbdson;

public class RankScene : GameStateListener {

	#region Define
	public class TopTab {
		public int tabId;
		public string nameTab;
		public TopTab () {
		}
    }
        
    #endregion

    #region Constants
    public const int TOP_TROPHY = 1;
	public const int TOP_LEVEL = 2;
	public const int TOP_GOLD = 3;
	public const int TOP_SILVER = 4;
    #endregion

    #region Pool Group Declaration
    [SerializeField]
    private HorizontalPoolGroup m_PoolTab;
	/// <summary>
	/// -1 until a tab opens, so no tab is lit at first. Together with currentTab, it stops the tab
	/// already shown from being reloaded.
	/// </summary>
	private int idTabNow;
	/// <summary>
	/// Set only by the TOP_LIST_TAB_NAME reply and null before it.
	/// </summary>
	private List<object> adapter;
    #endregion

    #region Views Declarations
    public VerticalPoolGroup scrollView;
    #endregion

	int currentTab;
	int currTypeRank;
	List<ListTopPlayerModel> listTop = new List<ListTopPlayerModel> ();

	/// <summary>
	/// Static indexes shared with the swipe logic. tabIndexListDragNow is an adapter position, not
	/// a tab id.
	/// </summary>
	public static int tabDragnow;
	public static int maxTab;
	public static int tabIndexListNow;
	public static int tabIndexListDragNow;

	public string nameTD = string.Empty;

	void Start()
    {
		idTabNow = -1;
		GGHttpRequest.getInstance ().topTabName ();

		initPool();

		m_PoolTab.howToUseCellData((go, data) =>
        {
			TopTab topData = (TopTab)data;
			TabScript tab = go.GetComponent<TabScript> ();
			tab.setData (topData.tabId, topData.nameTab);
			tab.onClickCallback (TabOnclick);
			tab.turnOff ();
			// Cells are rebuilt from data, so the lit state is reapplied from idTabNow each time.
			if (tab.tabId == idTabNow) {
				tab.turnOn ();
			}
        });
    }

	private void TabOnclick(object data)
	{
		int tabId = (int)data;
		if (currentTab == tabId)
			return;
		
		currentTab = tabId;

		if (idTabNow == tabId) {
			return;
		}
		idTabNow = tabId;
		// Finds the adapter position of the id: ids [5, 2, 9] with tab 2 give index 1, which
		// SwipeDetector and scrollTo use. An unknown id keeps the previous index.
		for (int i = 0; i < adapter.Count; i++) {
			TopTab topTab = (TopTab)adapter [i];
			if (topTab.tabId == tabId) {
				tabIndexListDragNow = i;
			}
        }
		tabIndexListNow = tabIndexListDragNow;
		SwipeDetector.maxTab = adapter.Count;
		SwipeDetector.idTab = tabIndexListDragNow;

		m_PoolTab.setAdapter (adapter,false);
		// On expiry the TOP_LIST_INFOR reply calls fillData itself.
		if (UserModel.getInstance ().ExpiredTimeCache (tabId)) {
			GGHttpRequest.getInstance().topInfo(tabId);
		} else {
			fillData ();
		}

		m_PoolTab.scrollTo (tabIndexListDragNow, 0f, false);
    }
        
    void initPool()
	{
		scrollView.howToUseCellData ((go, data) => {
			ItemRankTop itemTopInfor = go.GetComponent<ItemRankTop>();
			TopPlayerModel topModel = (TopPlayerModel)data;
				
			itemTopInfor.InitItem(topModel, currentTab);

				// Keeps the clicked name in nameTD so CHALLENGE_BATTLE can name the opposing team.
				itemTopInfor.m_HeroClickCallback = (playerId, name) => {
					PopupAccountBriefInfo.ShowYourSelf(playerId, 0, 0);
					nameTD = name;
				};
		});
    }

   private void fillData()
   {
		// currentTab holds the tab id, which is the key the rows were stored under.
		listTop = UserModel.getInstance ().rankUser.getListPoolRank (currentTab);
		EventFillter ();
    }

	public void EventFillter ()
	{

		List<object> adapter = new List<object> ();
		// Groups are flattened in order, and ranks restart at 1 in each group.
		for (int i = 0; i < listTop.Count; i++) {
			ListTopPlayerModel topPlayerM = listTop [i];
			for (int j = 0; j < topPlayerM.listUser.Count; j++) {
				adapter.Add (topPlayerM.listUser [j]);
			}
		}
		scrollView.setAdapter (adapter,true);
	}


	void Update ()
	{
		updateTime ();
		// A new coroutine starts each frame. Each waits 0.5 s, reads SwipeDetector.idTab and opens
		// that tab if it differs from idTabNow.
		StartCoroutine (tabClick ());
		GameObject popup = GameObject.Find ("CanvasPopup");
		if (popup == null) {
			return;
		}
		// GetComponentInChildren returns the canvas's own Transform first, so childCount counts
		// popups placed directly under CanvasPopup. With none, swipes are allowed.
		Transform totalP = popup.GetComponentInChildren<Transform>();
		int child = totalP.childCount;
		if (child == 0) {
			SwipeDetector.isCheckPopup = true;
		} else {
			SwipeDetector.isCheckPopup = false;
		}
	}

	IEnumerator tabClick(){
		yield return new WaitForSeconds (0.5f);
		// Errors such as a null adapter before the tab names arrive, or an index out of range, are
		// swallowed, and a later frame checks again.
		try{
		tabIndexListDragNow = SwipeDetector.idTab;
		TopTab tabdrag = (TopTab)adapter [tabIndexListDragNow];
		tabDragnow = tabdrag.tabId;

			if (tabDragnow != idTabNow)
			{
				TabOnclick (tabDragnow);
			}
		}catch{
		}
	}

    void updateTime()
    {
    }
        
	void updateFillter()
	{
	}

    public override void ProcessKEvent (int eventId , byte[] data)
	{
		base.ProcessKEvent (eventId, data);

	    if (eventId == XConstant.TOP_PLAYER)
	    {
			ListTopUser topUser = GGHttpRequest.parse<ListTopUser>(data);
			// TOP_PLAYER always stores under key 10 with cache value 30. fillData shows these rows
			// only when currentTab is 10.
			UserModel.getInstance().rankUser.RefreshListTop(10);
			for (int j = 0; j < topUser.aTop.Count; j ++) {
				
				ListUser lUser = topUser.aTop [j];
				ListTopPlayerModel rank = new ListTopPlayerModel ();		
				rank.topName = topUser.aTop [j].name;
				for (int i = 0; i < lUser.aUser.Count; i++) {
					TopPlayerModel topInfor = new TopPlayerModel ();
					topInfor.updateData (lUser.aUser [i]);
					topInfor.rank = i + 1;
					rank.listUser.Add (topInfor);
				}
				UserModel.getInstance ().rankUser.AddRankItem (10, rank);
				UserModel.getInstance ().setDataCache (10, 30, null);
			}
			
		fillData();
		}else
			// new rank
			if (eventId == XConstant.TOP_LIST_TAB_NAME)
	    {
			CommonVector common = GGHttpRequest.parse<CommonVector>(data);
			List<int> tabid = new List<int>();
			for (int i = 0; i < common.aLong.Count; i++)
				tabid.Add((int)common.aLong[i]);

			List<string> nameTab = new List<string>();
			for (int i = 0; i < common.aString.Count; i++)
					nameTab.Add(common.aString[i]);
			adapter = new List<object>();

			for (int i = 0; i < tabid.Count; i++)
			{
				TopTab item = new TopTab();
				item.tabId = tabid[i];
				item.nameTab = nameTab[i];
				adapter.Add(item);
			}
			if (adapter.Count > 0) {
				TopTab tabOpen = (TopTab)adapter [0];
				TabOnclick (tabOpen.tabId);
			}
	    }else
			if (eventId == XConstant.TOP_LIST_INFOR)
	    {

				int tabId = 0;
				PbListTopUser topUser = GGHttpRequest.parse<PbListTopUser>(data);
				// The tab id comes from the reply, so a late reply is stored under its own tab
				// while fillData still shows currentTab.
				tabId = topUser.tabId;
				currTypeRank = tabId;
				UserModel.getInstance().rankUser.RefreshListTop(currTypeRank);
				for (int j = 0; j < topUser.aTop.Count; j ++) {
					PbTopUsers lUser = topUser.aTop [j];
					ListTopPlayerModel rank = new ListTopPlayerModel ();		
					rank.topName = topUser.aTop [j].name;
					rank.timeCountdown = topUser.aTop [j].countDown;
					rank.typeCountdown = topUser.aTop [j].showType;
					string iconInfo = string.Empty;
					iconInfo = topUser.aTop [j].iconInfo;
					for (int i = 0; i < lUser.aUser.Count; i++) {
						TopPlayerModel topInfor = new TopPlayerModel ();
						topInfor.updateDataNew(lUser.aUser [i], iconInfo);
						topInfor.rank = i + 1;
						rank.listUser.Add (topInfor);
					}
					UserModel.getInstance ().rankUser.AddRankItem (tabId, rank);
					// Runs once per group with cache value 60 for that tab.
					UserModel.getInstance ().setDataCache (tabId, 60, null);
				}

				fillData();
			}else
			if (eventId == XConstant.CHALLENGE_BATTLE)
			{

				PbBattleInfo battleInfo = GGHttpRequest.parse<PbBattleInfo>(data);

				// A challenge started from a player popup: the return scene is HomeScene and the
				// enemy team is named from nameTD.
				BattleModel.resetData (true);
				BattleModel.getInstance().parseData (battleInfo);

				BattleModel.getInstance().backScene = "HomeScene";
				BattleModel.getInstance().nameTeam2 = nameTD;
				LoadScene("BattleScene", false);
			}
      

	}

}
