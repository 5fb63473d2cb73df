/*
 * Shows an item's stats and a row of identification boxes, each filled from the item's identity
 * list. When the server answers GIAMDINH_IDENTIFY_ITEM, the new identity list is copied onto the
 * cached item and initData redraws everything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupGiamDinhItem : GameStateListener
{
	public Text m_TextName;
	public Text m_TextDesc;
	public Image iconItem;
	public Image iconBorder;
	public Text m_TextLevel;
	public Image iconStats;
	public Text m_TextPoint;

	private ItemModel dataCache;
	private int heroID;

	public Action m_ItemReloadCallback;

	public List<GiamDinhBox> m_LstGiamDinhBox; 

	public void OnButtonCloseClick()
	{
		// m_ItemReloadCallback runs right after onHide is called, without waiting for the delegate
		// that destroys the popup.
		this.GetComponent<TweenPopup>().onHide(delegate (object a) {
			Destroy(gameObject);
		});
		if (m_ItemReloadCallback != null)
		{
			m_ItemReloadCallback();
		}
	}

	// Update is called once per frame
	void Update () {
		
	}

	void Start()
	{
		int index = 0;
		foreach(GiamDinhBox box in m_LstGiamDinhBox)
		{
			// Boxes are numbered 0, 1, 2 and so on in list order. This happens in Start, after
			// showYourSelf's initData has already filled them.
			box.m_BoxIndex = index;
			index++;
		}

		this.GetComponent<TweenPopup>().onShow();
	}

	public void initData(int heroId,ItemModel mItem)
	{
		this.dataCache = mItem;
		this.heroID = heroId;

		m_TextName.text = mItem.name;
		m_TextDesc.text = mItem.desc;

		this.iconItem.sprite = Util.getSpriteItem(mItem.resKey);
		this.iconBorder.sprite = Util.getItemBorder(mItem.quality);

		m_TextLevel.text = mItem.level.ToString();
		this.iconStats.sprite = Util.getSpriteIconByType(mItem.pointType);
		m_TextPoint.text = mItem.point.ToString("0") + UIText.StringColor("(+"+mItem.ratePoint+")", "#00ff00");

		int cnt = m_LstGiamDinhBox.Count;
		for (int i = 0; i < cnt; i ++)
		{
			GiamDinhBox box = m_LstGiamDinhBox[i];
			IdentityInfo info = null;
			// Boxes beyond the identity list get null, e.g. four boxes and one entry leave boxes 1
			// to 3 with null info.
			if (i < mItem.mLstIdentityInfo.Count)
			{
				info = mItem.mLstIdentityInfo[i];
			}
			box.SetIdentityInfo(heroId,mItem.id,info);
		}
	}

	public override void ProcessKEvent (int actionId, byte[] data)
	{
		base.ProcessKEvent (actionId, data);
		if (XConstant.GIAMDINH_IDENTIFY_ITEM == actionId)
		{
			pbdson.PbItem msg = GGHttpRequest.parse<pbdson.PbItem> (data);
			ItemModel m = ItemModel.parse(msg);

			// Only mLstIdentityInfo is taken from the parsed item, so every other field of
			// dataCache keeps its earlier value.
			dataCache.mLstIdentityInfo = m.mLstIdentityInfo;
			this.initData(heroID,dataCache);
		}
	}

	public static GameObject showYourSelf(int heroId,ItemModel item)
	{
		GameObject go = Util.createPrefabWithParent ("Prefabs/InventoryScene/PopupGiamDinhItem", Util.CanvasPopupPanel);
		PopupGiamDinhItem scr = go.GetComponent<PopupGiamDinhItem> ();
		scr.initData(heroId,item);
		Debug.Log("-------- item giam dinh: "+item.id);
		return go;
	}
}
