/*
 * Builds reward popups and reward item rows. The ShowYourself overloads instantiate the PopupGif
 * prefab and fill it from a ListBonusProto, a CommonVector or a list of RewardModel. ShowYouself
 * uses the PopupGifConfirm prefab and also stores an id for a click callback. The static show and
 * show2 helpers create one ItemGif or ItemRewardController per reward under a parent. initGift and
 * initGift2 clear that parent first. When close is called, the hide tween runs, then callBack
 * executes, then the object is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using pbdson;

public class PopupGif : MonoBehaviour 
{
	public Transform parent;
	int height = 145;
	float posY;

	public UnityEngine.UI.Text title;	

	/// <summary>
	/// Runs after the hide tween completes and before the popup is destroyed.
	/// </summary>
	public weldarel.CallFunc callBack;

	public OnPublicDataCallback onClickCallback;

	public void close(){
		
		GetComponent<TweenPopup>().onHide (delegate(System.Object a) {
			if(callBack != null){
				callBack.execute();
			}
			Destroy (gameObject);
		}, null);
	}

	/// <summary>
	/// Id passed to onClickCallback; ShowYouself sets it from sId.
	/// </summary>
	int data;


	/// <summary>
	/// Without onClickCallback the click is ignored and the popup stays open; with it, the popup is
	/// destroyed immediately, without the hide tween or callBack.
	/// </summary>
	public void onClick () {
		if (onClickCallback != null) {
			onClickCallback.Invoke(data);
			Destroy (this.gameObject);
		}
	}

	public static ItemGif CreateItemReward (Transform parent)
	{
		Object prefab = Util.createPrefab ("Prefabs/ItemUseScene/ItemGif");
		GameObject instance = Instantiate (prefab) as GameObject;
		// SetParent keeps the world transform by default, so the local scale is reset to one
		// afterwards to undo any scaling from the canvas.
		instance.transform.SetParent (parent);
		instance.transform.localScale = Vector2.one;
		ItemGif model = instance.GetComponent<ItemGif> ();
		return model;
	}
	public static ItemRewardController CreateItemReward2 (Transform parent)
	{
		// Same as CreateItemReward but uses the shared ItemReward prefab and its
		// ItemRewardController.
		Object prefab = Util.createPrefab ("Prefabs/Common/ItemReward");
		GameObject instance = Instantiate (prefab) as GameObject;
		instance.transform.SetParent (parent);
		instance.transform.localScale = Vector2.one;
		ItemRewardController model = instance.GetComponent<ItemRewardController> ();
		return model;
	}

	//danh cho item use
	public static void ShowYourself(ListBonusProto bonus, bool review = true, weldarel.CallFunc callback = null)
	{
		Object prefab = Util.createPrefab("Prefabs/ItemUseScene/PopupGif");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(Util.CanvasPopupPanel);
		PopupGif popup = go.GetComponent<PopupGif>();
		// review is passed on to RewardModel.parseListReward for every bonus entry.
		popup.fillData(bonus, review);
		if (callback != null) {
			popup.callBack = callback;
		}
	}

	//danh cho item use
	public static void ShowYourself(CommonVector bonus, bool review = true, weldarel.CallFunc callback = null)
	{
		Object prefab = Util.createPrefab("Prefabs/ItemUseScene/PopupGif");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(Util.CanvasPopupPanel);
		PopupGif popup = go.GetComponent<PopupGif>();
		popup.fillData(bonus, review);
		if (callback != null) {
			popup.callBack = callback;
		}
	}

	public static void ShowYouself(int sId, int imgprice,int numberPrice, int numberIteamRemain, CommonVector bonus, bool review = true, weldarel.CallFunc callback = null, OnPublicDataCallback Callback = null){ // callback phai la id skin
		// Uses the confirm variant of the prefab; sId is kept in data and handed to Callback when
		// onClick fires.
		Object prefab = Util.createPrefab("Prefabs/ItemUseScene/PopupGifConfirm");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(Util.CanvasPopupPanel);
		PopupGif popup = go.GetComponent<PopupGif>();
		popup.fillData(bonus, review);
		popup.data = sId;
		if (callback != null) {
			popup.callBack = callback;
		}
		if(Callback != null){
			popup.onClickCallback = Callback;
		}
	}
		

	//danh cho item use
	public static void initGift(List<RewardModel> listReward, Transform parent, string name = "")
	{
		// Unity defers Destroy to the end of the frame, so childCount does not shrink inside the
		// loop and every existing child is removed. For example, with 3 old children, indices 0, 1
		// and 2 are each destroyed, and the new rows added by show are kept.
		if (parent.childCount > 0) {
			for (int i =0; i < parent.childCount;i ++) {
				Destroy (parent.GetChild (i).gameObject);
			}
		}
		show (listReward, parent);
	}

	public static void initGift2(List<RewardModel> listReward, Transform parent,string name = "")
	{
		if (parent.childCount > 0) {
			for (int i =0; i < parent.childCount;i ++) {
				Destroy (parent.GetChild (i).gameObject);
			}
		}
		// Same as initGift but builds ItemRewardController rows through show2.
		show2 (listReward, parent);
	}

	public static void ShowYourself(List<RewardModel> lstReward, weldarel.CallFunc callback = null)
	{
		Object prefab = Util.createPrefab("Prefabs/ItemUseScene/PopupGif");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(Util.CanvasPopupPanel);
		PopupGif popup = go.GetComponent<PopupGif>();
		popup.fillData(lstReward);
		if (callback != null) {
			popup.callBack = callback;
		}
	}
		
	public void fillData(List<RewardModel> lstReward){
		// This overload leaves the title text as the prefab has it.
		show(lstReward, parent);
	}
	// tat ca cac bonus cho use item deu dung ban nay, khac thi dung ban tren
	public void fillData(ListBonusProto bonus, bool review){
		title.text = bonus.title;
		// Each bonus entry's aDetail list is parsed separately and appended under the same parent,
		// so all entries appear in one list in order.
		for (int i=0; i<bonus.aBonus.Count; i++) {
			List<RewardModel> listReward = RewardModel.parseListReward(bonus.aBonus[i].aDetail, review);
			show2 (listReward, parent);
		}
	}

	public void fillData(CommonVector common, bool review){
		// aLong is parsed into rewards; the title is set only if aString has at least one entry.
		List<RewardModel> lstReward = RewardModel.parseListReward (common.aLong, review);
		if (common.aString.Count > 0) {
			title.text = common.aString [0];
		}
		show (lstReward, parent);
	}

	public static void show(List<RewardModel> listReward, Transform parent){
		for (int i=0; i<listReward.Count; i++) {
			RewardModel m = listReward [i];
			ItemGif item = CreateItemReward (parent);
			item.InitData (m);

		}
	}

	public static void show2(List<RewardModel> listReward, Transform parent){
		for (int i=0; i<listReward.Count; i++) {
			RewardModel m = listReward [i];
			ItemRewardController item = CreateItemReward2 (parent);
			// Rows made here are initialised with false as InitData's second argument, unlike the
			// ItemGif rows made by show.
			item.InitData (m, false);

		}
	}

	public List<RewardModel> getListReward (List<RewardModel> listReward)
	{		
		List<int> lst = new List<int>();
		// Returns the rewards sorted by creatorType in ascending order; the list must not be
		// empty, because sortList[0] is read.
		List<RewardModel> sortList = listReward.OrderBy (o => o.creatorType).ToList();
		int creatorType = sortList [0].creatorType;
		int currentId = 0;
		for (int i = 0; i < sortList.Count; i++) {
			
		}

		List<List<RewardModel>> lstReward = new List<List<RewardModel>> ();
		List<RewardModel> rwList = new List<RewardModel> ();


		return sortList;
	}

	void Awake () 
	{  
	}

	// Use this for initialization
	void Start ()
	{

		
		
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
