/*
 * Shows a pooled, scrolling list of hero cards and reports the clicked card's data through a
 * callback. One showYourSelf overload takes hero ids to skip and builds the list from the user's
 * heroes. When those are not loaded, it asks the server first and builds the list again when
 * HERO_LIST arrives. The other overload takes a ready list and fills it directly. initPool binds
 * cells once, and the click handler reads onCellClickCB at click time, so callers can set it after
 * filling. The static helpers pick heroes that are in battle, in the arrangement or at level 0,
 * either as models or as ids to skip.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using pbdson;
using Facebook.Unity;
using Stores;
using System;

public class PopupListHeroBatQuai : GameStateListener {

	[SerializeField]
	private VerticalPoolGroup m_VPool;
	[SerializeField]
	private GameObject txtNoHero;

	private OnPublicDataCallback onCellClickCB;
    public OnPublicNoDataCallback onGhoBatQuaiClickCB;
	private bool isInitPool;
	private List<int> lstIgnoreHero = new List<int> ();
	private List<object> adapter = new List<object> ();

	public void onClose(){
		gameObject.GetComponent<TweenPopup>().onHide(null,null);
	}

	/// <summary>
	/// A null or empty list leaves nothing to skip; the previous list is cleared either way.
	/// </summary>
	public void setIgnoreHero(List<int> lst){
		lstIgnoreHero.Clear ();
		if (lst == null || lst.Count <= 0) {
			return;
		}
		lstIgnoreHero.AddRange (lst);
	}

	public void getAllHero(){
		// When heroes are not loaded yet, only the request is sent; the HERO_LIST event calls this
		// method again to build the list.
		if (!UserModel.User.getAllHero) {
			GGHttpRequest.Http.getHeroList ();
			return;
		}else{
            List<HeroModel> lst = new List<HeroModel>();
            foreach (KeyValuePair<int, HeroModel> item in UserModel.User.dataHero) {
                HeroModel tmp = item.Value;
                if (!lstIgnoreHero.Contains(tmp.id))
                {
                    lst.Add(tmp);
                }
            }

            List<HeroModel> sorted = lst.OrderBy(o=>o.name).ToList();
			fillData(sorted);

			GuideManager.getInstance ().initGuideScene ("PopupListHeroBatQuai");
			return;
		}
	}

	public void getAllHeroSoul(){
		if (!UserModel.User.getAllSoul) {
			GGHttpRequest.Http.getSoulList ();
		}else{
			List<HeroModel> sorted = UserModel.User.dataHeroSoul.Values.OrderBy(o=>o.name).ToList();
			fillData(sorted);
		}
	}
	/// <summary>
	/// Only this overload toggles the no-hero text; the string[] overload leaves it as it was.
	/// </summary>
	private void fillData(List<HeroModel> lst){
		initPool ();
		adapter.Clear ();
		for (int i = 0; i < lst.Count; i++) {
			adapter.Add (lst [i]);
		}
		if (adapter.Count == 0) {
			txtNoHero.gameObject.SetActive (true);
		}else{
			txtNoHero.gameObject.SetActive (false);
		}

		m_VPool.setAdapter (adapter,false);
	}
	public void fillData(List<string[]> lst){
		initPool ();
		adapter.Clear ();
		for (int i = 0; i < lst.Count; i++) {
			adapter.Add (lst [i]);
		}
		m_VPool.setAdapter (adapter,false);
	}
	private void initPool(){
		// The binder is registered once per popup; later fills only swap the adapter.
		if (isInitPool) {
			return;
		}
		isInitPool = true;
		// index is captured by the binder and counts up over every hero cell bound, across
		// refills.
		int index = 0;
		m_VPool.howToUseCellData ((GameObject go, object data) => {
			CardHeroItemScript scr = go.GetComponent<CardHeroItemScript> ();
			if (data is HeroModel) {
				scr.fillData ((HeroModel)data, index);
				index++;
			} else if (data is string[]) {
			}
			// The click handler passes the cell's bound data, not the card's own argument. It then
			// hides the popup through TweenPopup, whether or not a callback is set.
			scr.onItemClickCallback = (object tmp) => {

				if (onCellClickCB != null) {
					onCellClickCB (data);
					
				}
				onClose();
				
			};
		});
	}

	void Start () {
	}

   

    public void onClickGho() {
        // The popup is destroyed only when a callback is set; with none, the click does nothing.
        if (onGhoBatQuaiClickCB != null)
        {
            onGhoBatQuaiClickCB();
            Destroy(gameObject);
        }
    }
	void Update () {
	}

	public void closeClick(){
		Destroy (gameObject);
	}

	public override void ProcessKEvent(int eventId, byte[] data){
		base.ProcessKEvent(eventId,data);


		if (eventId == XConstant.RANK_SILVER_INFOR) {
			CommonVector comm = GGHttpRequest.parse<CommonVector> (data);
			UserModel.getInstance ().silverAddRank = (int)comm.aLong [0];
			UserModel.getInstance ().silverAdded = (int)comm.aLong [1];
			UserModel.getInstance ().totalSilverRank = (int)comm.aLong [2];
		} else if (eventId == XConstant.HERO_LIST) {
			getAllHero ();
		} 
	}
    public static List<int> getListIgnoreHero(UserModel user)
    {
        List<int> lstIgnore = new List<int>();
        foreach (KeyValuePair<int, HeroModel> item in user.dataHero)
        {
            HeroModel tmp = item.Value;
            if (tmp.isBattle ||  tmp.isInBatquai() || tmp.level_hero == 0)
            {
                lstIgnore.Add(tmp.id);
            }

        }
        return lstIgnore;
    }

    public static List<HeroModel> getListHero(UserModel user)
    {
        List<HeroModel> lstIgnore = new List<HeroModel>();
        foreach (KeyValuePair<int, HeroModel> item in user.dataHero)
        {
            HeroModel tmp = item.Value;
            if (tmp.isBattle || tmp.isInBatquai() || tmp.level_hero == 0)
            {
                lstIgnore.Add(tmp);
            }

        }
        return lstIgnore;
    }

    /// <summary>
    /// Same rule as getListIgnoreHero, plus every one-star hero.
    /// </summary>
    public static List<int> getListIgnoreHeroTwoStar(UserModel user) {
        List<int> lstIgnore = new List<int>();
        foreach (KeyValuePair<int, HeroModel> item in user.dataHero) {
            HeroModel tmp = item.Value;
            if (tmp.isBattle || tmp.isInBatquai() || tmp.level_hero == 0 || tmp.star == 1) {
                lstIgnore.Add(tmp.id);
            }

        }
        return lstIgnore;
    }

	public static void showYourSelf(List<int> lstIgnoreHero = null,OnPublicDataCallback onCellClickCallback = null){
		GameObject obj = Util.createPrefabWithParent("Prefabs/SortHeroCard/PopupListHeroBatQuai",Util.CanvasPopupPanel);
		PopupListHeroBatQuai scr = obj.GetComponent<PopupListHeroBatQuai> ();
		scr.setIgnoreHero (lstIgnoreHero);
		// getAllHero may only send a request here, in which case the list fills when HERO_LIST
		// arrives.
		scr.getAllHero ();
		scr.onCellClickCB = onCellClickCallback;
	}

    public static void showYourSelf(List<HeroModel> lst, OnPublicDataCallback onCellClickCallback = null, OnPublicNoDataCallback onGoBQClickCallback = null) {
        GameObject obj = Util.createPrefabWithParent("Prefabs/SortHeroCard/PopupListHeroBatQuai", Util.CanvasPopupPanel);
        PopupListHeroBatQuai scr = obj.GetComponent<PopupListHeroBatQuai>();
        scr.fillData(lst);
        scr.onCellClickCB = onCellClickCallback;
        scr.onGhoBatQuaiClickCB = onGoBQClickCallback;
    }
}
