/*
 * Item detail popup that shows a Creator's name, description, icon and count, and optional use
 * buttons. initData picks the text, icon and visible buttons from the item's runtime type and from
 * ranges of id or creatorType. It also stores the callbacks that UseItem and UseItemX10 invoke.
 * ProcessKEvent handles server replies to use actions: it lowers m_CountItem by the amount
 * consumed, refreshes the number on the icon and closes the popup once the count reaches zero. The
 * static ShowYourself overloads instantiate the prefab and call initData.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using pbdson;

public class PopupItemView : GameStateListener
{
	public Text  labelName;
	public Text  labelDesc;

	public ItemUIScript iconItem;
	
	public GameObject btnPanel;

	public GameObject m_Btn_Use;
	public GameObject m_Btn_UseX10;

	private OnPublicDataCallback useItemCallback;
	private OnPublicDataCallback useItemCallbackX10;

	private Creator dataItem;
	/// <summary>
	/// Remaining count shown on the icon; -1 means no count was given.
	/// </summary>
	private int m_CountItem;
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void initData(Creator mItem, bool isUse, OnPublicDataCallback callback = null,OnPublicDataCallback callbackX10 = null, string labelItemUse = "Sử dụng", string labelItemUse10 = "Sử dụng x10")
	{	
		m_Btn_Use.GetComponentInChildren<Text> ().text = labelItemUse;
		m_Btn_UseX10.GetComponentInChildren<Text> ().text = labelItemUse10;

		// Delegates with countItem -1, so the icon shows no number, and any later decrement in
		// ProcessKEvent drops the count to zero or below and closes the popup.
		initData (mItem,isUse,-1, callback,callbackX10, labelItemUse, labelItemUse10);
	}

	public void initData(Creator mItem, bool isUse, int countItem, OnPublicDataCallback callback = null,OnPublicDataCallback callbackX10 = null, string labelItemUse = "", string labelItemUse10 = "")
	{
		dataItem = mItem;
		m_CountItem = countItem;

		m_Btn_Use.GetComponentInChildren<Text> ().text = labelItemUse;
		m_Btn_UseX10.GetComponentInChildren<Text> ().text = labelItemUse10;

		// With isUse, both buttons are first hidden and the type branches below show the ones that
		// apply. Without it, the whole panel is hidden and the callbacks are cleared, so UseItem
		// only runs its close check.
		if (isUse) {
			Util.showGo(btnPanel);
			this.useItemCallback = callback;
			this.useItemCallbackX10 = callbackX10;

			Util.hideGo (m_Btn_Use);
			Util.hideGo (m_Btn_UseX10);
				
		} else {
			Util.hideGo(btnPanel);
			this.useItemCallback = null;
			this.useItemCallbackX10 = null;
		}

		labelName.text = mItem.name;		
		
		if (mItem is ItemUseModel) {
			// Items with ids 13 to 17 get a fixed description instead of their own desc.
			if(mItem.id >= 13 && mItem.id <= 17){
				labelDesc.text = "Túi quà";
			}else{
				labelDesc.text = mItem.desc;
			}

			iconItem.setItemAllTexture(1, mItem.resKey);
			int id = mItem.id;
			// Ids 1 to 3 and 12 get both the single and the x10 button; other use items get only
			// the single button.
			if ((id >= 1 && id <= 3) || id==12) {
				Util.showGo(m_Btn_Use);
				Util.showGo (m_Btn_UseX10);
			} else {		
				Util.showGo(m_Btn_Use);

			}

		} else if (mItem is GemModel) {
			labelDesc.text = mItem.desc;
			iconItem.setItemAllTexture(2, mItem.resKey);
		} else if(mItem is StoneModel){
			StoneModel stoneModel = (StoneModel)mItem;
			labelDesc.text = stoneModel.desc;
			iconItem.setStoneAllTexture(stoneModel.creatorType, stoneModel.resKey, stoneModel.level);
		} else if(mItem is HorseModel){
			HorseModel horseModel = (HorseModel) mItem;
			// For creatorType 19 the Use button appears only with isUse. Type 19 shows
			// desc_horse_soul, type 101 shows desc, and any other type leaves labelDesc as it was.
			if(mItem.creatorType == 19 && isUse){
				Util.showGo (m_Btn_Use);
			}
			if(mItem.creatorType == 19){
				labelDesc.text = horseModel.desc_horse_soul;

			}else if(mItem.creatorType == 101){
				labelDesc.text = horseModel.desc;
			}
			iconItem.setItemAllTexture(mItem.creatorType, mItem.resKey);
		} else if(mItem is SkinModel){
			SkinModel skinModel = (SkinModel) mItem;
			HeroModel heroModel = GGDataBase.getInstanse().getHero(skinModel.idHero);
			// creatorType 23 is a skin fragment and gets the Use button. Any other skin is a full
			// outfit, and countItem is forced to -1 so no number is shown.
			if(mItem.creatorType == 23){
				Util.showGo (m_Btn_Use);
				string descFragSkin = "- Dùng cho " + heroModel.name + ".\n - Cần 10 mảnh hợp thành trang phục hoàn chỉnh.";
				labelDesc.text = descFragSkin;
				labelName.text = "Mảnh trang phục " + skinModel.name;

			} else {
				string descSkin = "- Dùng cho " + heroModel.name + ".\n - Vào màn hình tướng để sử dụng.";
				labelDesc.text = descSkin;
				labelName.text = "Trang phục " + skinModel.name;
				Util.showGo (iconItem.gameObject);
				countItem = -1;
			}

			// Skin icons are looked up by the skin id, not by resKey.
			iconItem.setItemAllTexture(mItem.creatorType, (int)skinModel.id);
		} else if(mItem is ScrollModel) {
			ScrollModel model = (ScrollModel)mItem;
			// Full scrolls hide the Use button, while scroll fragments below show it.
			Util.hideGo(m_Btn_Use);
			labelDesc.text = model.desc;
			iconItem.setItemAllTexture(mItem.creatorType, mItem.resKey, -1, mItem.typeMaterial, false);
		}else if (mItem is ScrollFragmentModel) {
			ScrollFragmentModel model = (ScrollFragmentModel)mItem;
			Util.showGo(m_Btn_Use);
			labelDesc.text = model.desc;
			iconItem.setItemAllTexture(mItem.creatorType, mItem.resKey, -1, mItem.typeMaterial, false);
		} else {
			labelDesc.text = mItem.desc;
			iconItem.setItemAllTexture(mItem.creatorType, mItem.resKey, -1, mItem.typeMaterial, false);
		}

		// A count of zero is still shown as a number; only negative values clear the text.
		if (countItem >= 0) {
			iconItem.fillTextNum(countItem);
		} else {
			iconItem.fillTextString(string.Empty);
		}

		GetComponent<TweenPopup> ().onShow (delegate(System.Object obj) {

			// After the show tween, item 12 starts the UseHeroCard guide.
			if(mItem.id == 12){
				GuideManager.getInstance().initGuideScene("UseHeroCard");
			}

		}, null);
	}

	public void UseItem ()
	{
		if (this.useItemCallback != null) {
			this.useItemCallback.Invoke (dataItem);
 		}
	
		// After the callback, ids 63 to 71 and 74 to 76 close the popup at once. Other ids stay
		// open until a server reply in ProcessKEvent updates the count or closes the popup.
		if((dataItem.id >=63 && dataItem.id <= 71) || (dataItem.id >=74 && dataItem.id <= 76) ){
			CloseClick();
		}			
	}

	public void UseItemX10 ()
	{
		if (this.useItemCallbackX10 != null) {
			// Unlike UseItem, this never closes the popup itself; closing depends on the reply.
			this.useItemCallbackX10.Invoke (dataItem);
		}

	}

	public void CloseClick ()
	{
		GetComponent<TweenPopup> ().onHide (null, null);
	}

	public static void ShowYourself(Creator mItem, bool isUse, OnPublicDataCallback callback = null, OnPublicDataCallback callbackX10 = null, string labelItemUse="Sử dụng", string labelItemUse10="Sử dụng x10")
	{
		Object prefab = Util.createPrefab("Prefabs/ItemUseScene/PopupItemView");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(Util.CanvasPopupPanel);
		go.GetComponent<PopupItemView> ().initData (mItem, isUse, callback, callbackX10, labelItemUse, labelItemUse10);
	}
	public static void ShowYourself(Creator mItem, bool isUse, int countItem, OnPublicDataCallback callback = null, OnPublicDataCallback callbackX10 = null, string labelItemUse="Sử dụng", string labelItemUse10="Sử dụng x10")
	{
		Object prefab = Util.createPrefab("Prefabs/ItemUseScene/PopupItemView");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(Util.CanvasPopupPanel);
		go.GetComponent<PopupItemView> ().initData (mItem, isUse, countItem, callback, callbackX10, labelItemUse, labelItemUse10);
	}

	public override void ProcessKEvent (int actionId, byte[] data)
	{
		base.ProcessKEvent (actionId, data);
		// The reply's aLong[0] is the number consumed. For example, a count of 5 with a reply of 3
		// shows 2 and stays open, while a reply of 5 reaches 0 and closes.
		if (actionId == XConstant.ITEM_MO_HOM) {
			CommonVector a = GGHttpRequest.parse<CommonVector> (data);
			var lstItem = a.aLong;
			int countItemUse = (int)lstItem[0];
			m_CountItem = m_CountItem - countItemUse;
			iconItem.fillTextNum(m_CountItem);
			if(m_CountItem <= 0){
				CloseClick();
			}
		} else if(actionId == XConstant.ITEM_CALL_HERO || actionId == XConstant.ITEM_UONG_RUOU || actionId == XConstant.ITEM_SHIELD || actionId == XConstant.ITEM_COMBO) {
			// Each of these replies consumes exactly one item.
			m_CountItem--;
			iconItem.fillTextNum(m_CountItem);
			if(m_CountItem <= 0){
				CloseClick();
			}
		} else if(actionId == XConstant.CALL_SKIN) {
			// Skin and horse calls close the popup without updating the count.
			CloseClick();
		} else if(actionId == XConstant.CALL_CARD_HERO) {
			CommonVector a = GGHttpRequest.parse<CommonVector> (data);
			// The reply holds three values per summoned hero, so 6 longs means 2 cards were
			// consumed; integer division drops any remainder.
			int countHero = (a.aLong.Count) / 3;
			m_CountItem = m_CountItem - countHero;
			iconItem.fillTextNum(m_CountItem);
			if(m_CountItem <= 0){
				CloseClick();
			}
		} else if(actionId == XConstant.CALL_HORSE) {
			CloseClick();
		} else if(actionId == XConstant.TRANSFER_IDENTIFY_ITEM || actionId == XConstant.SPLIT_HERO_RESULT
			|| actionId == XConstant.SPLIT_HOANGKIM_RESULT || actionId == XConstant.SPLIT_HOANGKIM_RESULT_NEW
			  || actionId == XConstant.TAYDIEM_MAHOA_RESULT || actionId == XConstant.THE_DOINGOC_RESULT)
		{
			
			m_CountItem--;
			iconItem.fillTextNum(m_CountItem);
			if(m_CountItem <= 0){
				CloseClick();
			}
		} else if(actionId == XConstant.THUHOI_NGUA_RESULT || actionId == XConstant.RECOVERY_HERO_SOUL_RESULT 
			|| actionId == XConstant.SPLIT_STONE_HERO_RESULT || actionId == XConstant.RECOVERY_BOIDUONG_RESULT
			|| actionId == XConstant.THE_DOIVOCONG_RESULT || actionId == XConstant.RESET_SKILL_GUILD_RESULT
			|| actionId == XConstant.COPHU_TINHLUYEN) {
			m_CountItem--;
			iconItem.fillTextNum(m_CountItem);
			if(m_CountItem <= 0){
				CloseClick();
			}
		} else if(actionId == XConstant.GIAMDINH_LIST_SCROLL_ITEM && dataItem is ScrollFragmentModel) {

			ScrollFragmentModel model = (ScrollFragmentModel) dataItem;
			int idScroll = model.id;
			ListPbScroll pb = GGHttpRequest.parse<ListPbScroll> (data);
			List<PbScroll> lst = pb.aScroll;
			// -999 marks that no matching entry was found; the count then stays unchanged.
			int countScroll = -999;
			for (int i = 0; i < lst.Count; i++) {
				PbScroll pbScroll = lst[i];
				int id = pbScroll.id;
				int number = pbScroll.number;
				int type = pbScroll.type;
				Debug.Log("-----------  ItemView Id scroll: " + id + " type: " + type + "  number: " + number);
				// The entry must match the fragment's id and have type 4; its number replaces the
				// count instead of being subtracted.
				if(idScroll == id && type == 4){
					countScroll = number;
					break;
				}
			}
			if(countScroll >= 0){
				this.m_CountItem = countScroll;
				iconItem.fillTextNum (countScroll);
			}
			if(m_CountItem <= 0){
				CloseClick();
			}
		}
	}
}
