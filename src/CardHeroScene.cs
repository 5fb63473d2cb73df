/*
 * Hosts the two-tab hero screen, a hero tab and a soul tab, each with its own form. Choosing a tab
 * by click or swipe requests that list from the server if UserModel lacks it, or fills the form
 * once if it has it. Server replies reach ProcessKEvent, which fills the matching list. Static
 * fields and SwipeDetector share the current tab position; Update syncs them each frame and sets
 * SwipeDetector.isCheckPopup true only while the popup canvas is empty.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;

public class CardHeroScene : GameStateListener
{
	[SerializeField]
	private TabScript tabHero;
	[SerializeField]
	private TabScript tabPieceSoul;
	[SerializeField]
	private GameObject FormHero;
	[SerializeField]
	private GameObject FormPieceSoul;

	private int currentTab = -1;
	private bool isFillHero = false;
	private bool isFillSoul = false;
	[SerializeField]
	private GameObject txtNoHero;
	[SerializeField]
	private GameObject txtNoSoul;

	public List<TabScript> adapter;

	public static int tabDragnow = 0;
	public static int maxTab = 0; 
	public static int tabIndexListNow = 0;

	public static int tabIndexListDragNow = 0;


	private void tabClick (object data)
	{
		int tabId = (int)data;
		if (tabId == currentTab)
			return;

		currentTab = tabId;

		// Hứng different giữa ID và INDEX rồi gán cái index vào sự kiện kéo. Có thể chỉ dùng 1 giá trị nhưng sẽ bị ảnh hưởng quá nhiều Code nên viết thêm dòng này thôi
		for (int i = 0; i < adapter.Count; i++)
		{
			TabScript tabtest = adapter[i];
			if (tabtest.tabId == tabId)
			{
				tabIndexListDragNow = i;
			}
		}
		// SwipeDetector tracks the tab's position in adapter, not its id; if adapter listed the
		// soul tab first, tabId 1 would yield index 0.
		tabIndexListNow = tabIndexListDragNow;
		SwipeDetector.maxTab = adapter.Count;
		SwipeDetector.idTab = tabIndexListDragNow;

		tabHero.turnOff();
		tabPieceSoul.turnOff();

		if (currentTab == tabHero.tabId)
		{
			// When the list is absent only the request goes out; the HERO_LIST reply later fills
			// the form through ProcessKEvent.
			if (!UserModel.getInstance().getAllHero)
			{
				GGHttpRequest.getInstance().getHeroList();
			}
			else if (!isFillHero)
			{
				fillHeroList();
			}
			tabHero.turnOn();
			showGo(FormHero);
			hideGo(FormPieceSoul);
		}

		if (currentTab == tabPieceSoul.tabId)
		{
			if (!UserModel.getInstance().getAllSoul)
			{
				GGHttpRequest.getInstance().getSoulList();
			}
			else if (!isFillSoul)
			{
				fillHeroSoul();
			}
			tabPieceSoul.turnOn();
			showGo(FormPieceSoul);
			hideGo(FormHero);
		}

	}

	public static void showGo(GameObject go)
	{
		if (go == null)
			return;

		if (!go.activeSelf)
		{
			go.gameObject.SetActive(true);
		}
	}

	public static void hideGo(GameObject go)
	{
		if (go == null)
			return;

		if (go.activeSelf)
		{
			go.SetActive(false);
		}
	}

	void Start()
	{
		tabHero.setData(0, "TƯỚNG");
		tabPieceSoul.setData(1, "TÀN HỒN");
		tabPieceSoul.onClickCallback(tabClick);
		tabHero.onClickCallback(tabClick);
		tabClick(tabHero.tabId);

		List<string[]> lst = new List<string[]>();
	}

	void Update()
	{
		try
		{
			// A swipe changes SwipeDetector.idTab; an index outside adapter throws and is
			// swallowed by the empty catch, leaving the tab as it is.
			tabIndexListDragNow = SwipeDetector.idTab;
			TabScript tabDrag = adapter[tabIndexListDragNow];
			tabDragnow = (int)tabDrag.tabId;
			if(tabDragnow != currentTab)
			{
				tabClick(tabDragnow);
			}
		}catch{}

		GameObject CanvasPopup = GameObject.Find ("CanvasPopup");
		// GetComponentInChildren checks the object itself first, so this is CanvasPopup's own
		// transform and childCount counts its open popups.
		Transform childItem = CanvasPopup.GetComponentInChildren<Transform> ();

		int child = childItem.childCount;
		if (child == 0)
		{
			SwipeDetector.isCheckPopup = true;
		}
		else
		{
			SwipeDetector.isCheckPopup = false;
		}

	}


	public void fillHeroList()
	{
		List<HeroModel> lst = 
			UserModel.getInstance().dataHero.Values
				.OrderBy((HeroModel o) => o.name)
				.ToList();

		CardHeroFormScript.showYourSelf(lst, delegate(object data1)
		{
			string data = (string)data1;
		});
		isFillHero = true;
	}

	public void fillHeroSoul()
	{
		
		List<HeroModel> lst = 
			UserModel.User.dataHeroSoul.Values
				.OrderBy((HeroModel o) => o.name)
				.ToList();
	
		// Both branches open the soul form, so an empty list still refreshes it while txtNoSoul
		// covers the empty state.
		if (lst.Count == 0) {
			txtNoSoul.gameObject.SetActive(true);
			CardSoulFormScript.showYourSelfSoul(lst, delegate(object data1) {
				string data = (string)data1;
			});
		} else {
			txtNoSoul.gameObject.SetActive(false);
			CardSoulFormScript.showYourSelfSoul(lst, delegate(object data1) {
				string data = (string)data1;
			});
		}
		isFillSoul = true;
	}

	public override void ProcessKEvent(int eventId, byte[] data)
	{
		base.ProcessKEvent(eventId, data);
		if (eventId == XConstant.RANK_SILVER_INFOR)
		{
			pbdson.CommonVector vec = GGHttpRequest.parse<pbdson.CommonVector>(data);
			// The payload must carry at least three longs, read in order into these three silver
			// fields.
			UserModel.getInstance().silverAddRank = (int)vec.aLong[0];
			UserModel.getInstance().silverAdded = (int)vec.aLong[1];
			UserModel.getInstance().totalSilverRank = (int)vec.aLong[2];
		}
		else if (eventId == XConstant.HERO_LIST)
		{
			fillHeroList();
		}
		else if (eventId == XConstant.LIST_SOUL)
		{
			fillHeroSoul();
		}
	}

}
