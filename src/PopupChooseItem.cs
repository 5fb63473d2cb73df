/*
 * Popup that lists reward choices in a pooled grid. ShowYourSelf instantiates the prefab and calls
 * InitPopup, which registers how each cell is bound and then feeds the rewards to the grid.
 * Tapping a cell opens PopupViewItemChoose for that reward. Confirming there reports the reward's
 * creatorType and resKey through openCB and destroys this popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;


public class PopupChooseItem : MonoBehaviour
{
	// Object cần thiết
	public GridPoolGroup 	gridPool;
	
	//callback
	public delegate void openChestCallback(int createType, int idItemSelected);
	/// <summary>
	/// Set by InitPopup and invoked only from the confirm step of the detail view.
	/// </summary>
	public openChestCallback openCB;

	int currIdSelected;
	ItemModel currModel;
	List<object> lstPoolData = new List<object> ();
	int currTypeItemInBox = -1;

	public void InitPopup (int idItem, List<RewardModel> lstReward, openChestCallback callback = null)
	{
		openCB = callback;
		// The cell binder has to be registered before ParseListItem calls setAdapter, so every
		// created cell gets its reward and click handler.
		gridPool.howToUseCellData (delegate(GameObject go,System.Object data) {
			ItemRewardController itemReward = go.GetComponent<ItemRewardController> ();
			RewardModel model = (RewardModel)data;
			itemReward.InitData (model,true);
			itemReward.onClickCallback(delegate(System.Object data1) {
				// If no callback was passed, tapping a cell does nothing.
				if(callback != null){					
					RewardModel model1 = (RewardModel)data1;
					PopupViewItemChoose.ShowYourSelf(model1, delegate(System.Object data2) {								
						openCB.Invoke (model1.creatorType, model1.resKey);	
					// Destroys this chooser; the detail view's own lifetime is handled by that
					// popup.
					Destroy(gameObject);
					});							
				}						
			}, model);
		});
		ParseListItem (lstReward);
	}

	void ParseListItem (List<RewardModel> lstReward)
	{		
		// An empty list leaves the grid without an adapter, so the popup shows no cells.
		if (lstReward.Count > 0) {
			lstPoolData.AddRange (lstReward.OfType<object>());
			gridPool.setAdapter (lstPoolData, true);			
		}
	}

	// Use this for initialization
	void Start ()
	{		
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void CloseClick ()
	{
		GetComponent<TweenPopup> ().onHide (null, null);
	}

	public static void ShowYourSelf(int idItem, List<RewardModel> lstReward, openChestCallback callback=null)
	{
		Object prefab = Util.createPrefab("Prefabs/ItemUseScene/PopupChooseItem");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(Util.CanvasPopupPanel);
		go.GetComponent<PopupChooseItem>().InitPopup(idItem, lstReward, callback);
	}
}
