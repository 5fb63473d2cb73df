/*
 * Item detail popup for equipment, kung-fu, gem and CoPhuModel entries. Each showYourSelf overload
 * creates the prefab and calls the onUpdate overload for the entry's kind. That overload fills the
 * shared labels, stores dataCache and currentType, and plays the show tween. Update keeps timed
 * equipment stats current every frame. upgradeItem and phanra hide the popup and pass dataCache.id
 * to the next screen before destroying it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupItemInfor : GameStateListener
{
	private int currentType;
	/// <summary>
	/// Set only by the equipment overload of onUpdate. Update reads it only while currentType is
	/// TRANG_BI.
	/// </summary>
	private ItemModel mItem;
	public Text name, infor, attr, type,level,labelInlay;
	public Image avatar, border, icon , iconInlay;
	public GameObject flowing, upgradeBtn,deleteBtn;
	public TweenPopup tweenPopup;
	/// <summary>
	/// The entry last shown. Its id is what upgradeItem and phanra pass on.
	/// </summary>
	private Creator dataCache;


	public void onUpdate(ItemModel iModel)
	{
		name.text = iModel.name;
		infor.text = iModel.desc;
		currentType = (int)Enum_AllItemType.TRANG_BI;  //Trang bi
		mItem = iModel;
		dataCache = iModel;
		avatar.sprite = Util.getSpriteItem(iModel.resKey);
		border.sprite = Util.getItemBorder(iModel.quality);
		icon.sprite = Util.getSpriteIconByType(iModel.pointType);
		advanceInfo(mItem);
		level.text = iModel.level + "";

		Util.setFlowing(flowing,iModel);
		Util.setInlay(this.iconInlay.gameObject,iModel);
		this.iconInlay.sprite = Util.getSpriteNameKhamngoc(iModel.pointType);
		this.labelInlay.text = iModel.specPoint+"%";

		tweenPopup.onShow();
	}

	public void onUpdate(KungFuModel iModel)
	{
		dataCache = iModel;
		name.text = iModel.name;
		infor.text = iModel.desc;
		currentType = (int)Enum_AllItemType.KUNG_FU; //kungfu
		avatar.sprite = Util.createSpriteKungfu(iModel.resKey);
		border.sprite = Util.getItemBorder(iModel.type);
		icon.sprite = Util.getSpriteIconByType(iModel.point_type);
		attr.text = iModel.getCurrentPoint().ToString("0") + "%";
		level.text = iModel.level + "";
		// The rate is concatenated into the format string itself, so Format fills only {0}.
		type.text = string.Format("Loại : <color='#fed001'>{0}</color>\n +"+iModel.rate+"% mỗi cấp", Util.getNameStart(iModel.point_type));
		flowing.SetActive(false);
		iconInlay.gameObject.SetActive(false);
		tweenPopup.onShow();
	}

	public void onUpdate(GemModel iModel)
	{
		dataCache = iModel;
		name.text = iModel.name;
		infor.text = iModel.desc;
		currentType = (int)Enum_AllItemType.GEM; //ngoc
		avatar.sprite = Util.createSpriteGem(iModel.resKey);
		border.sprite = Util.getItemBorder(1);
		icon.sprite = Util.getSpriteIconByType(iModel.point_type);
		attr.text = iModel.getCurrentPoint().ToString("0") + "";
		level.text = iModel.level + "";
		type.text = string.Format("Loại : <color='#fed001'>{0}</color>\n +"+iModel.point+" mỗi cấp", Util.getNameStart(iModel.point_type));
		flowing.SetActive(false);
		iconInlay.gameObject.SetActive(false);
		tweenPopup.onShow();
	}

	
	public void onUpdate(CoPhuModel iModel)
	{
		dataCache = iModel;
		name.text = iModel.name;
		infor.text = iModel.desc;
		currentType = (int)Enum_AllItemType.CO_PHU; //Co phu
		avatar.sprite = Util.createSpriteCophu(iModel.resKey, iModel.level);
		// The border comes from level+1. Each point_type value is one above the icon index used,
		// so a stored 3 picks icon 2. The second bonus goes into the inlay icon and label, so both
		// arrays are read at indexes 0 and 1.
		border.sprite = Util.getItemBorder(iModel.level+1);
		level.text = iModel.level + "";
		type.text = "Cấp độ: <color='#fed001'>"+Util.strLvlCophu(iModel.level)+"</color>";

		Util.showGo(deleteBtn);
		iconInlay.gameObject.SetActive(true);

		icon.sprite = Util.getSpriteIconByType(iModel.point_type[0] - 1);
		iconInlay.sprite = Util.getSpriteIconByType(iModel.point_type[1] - 1);
		attr.text = iModel.point[0] + "%";
		labelInlay.text = iModel.point[1]+"%";
		tweenPopup.onShow();
	}

	public void onClose()
	{
		tweenPopup.onHide();
	}

	public void upgradeItem()
	{
		// All of this runs in the hide callback. InventorySceneControll may be absent, so every
		// reset is null-checked. Each upgrade screen gets the entry from UserModel by
		// dataCache.id, not dataCache itself. Equipment resets the inventory as soon as
		// PopupUpItem returns a panel, while gem, kung-fu and CoPhuModel reset through their
		// success callbacks.
		tweenPopup.onHide(delegate(object a) {
			InventorySceneControll inventoryScene = UnityEngine.Object.FindObjectOfType<InventorySceneControll>();
			if (currentType == (int)Enum_AllItemType.TRANG_BI)
			{
				GameObject panel = PopupUpItem.showYourSelf(UserModel.getInstance().getItem(dataCache.id));
				if(panel != null && inventoryScene != null)
				{
					inventoryScene.resetData();
				}
				
			}
			else if (currentType == (int)Enum_AllItemType.GEM)
			{
				GameObject panel = PopupGemInfor.ShowYourself(UserModel.getInstance().getGem(dataCache.id),0,SceneName.InventoryScene);
				panel.GetComponent<PopupGemInfor>().upgradeSuccessCallback = () =>
				{
					if (inventoryScene != null)
						inventoryScene.resetData();
				};
			}
			else if (currentType == (int)Enum_AllItemType.KUNG_FU)
			{
				GameObject panel = PopupGemInfor.ShowYourself(UserModel.getInstance().getKungFu(dataCache.id),SceneName.InventoryScene);
				panel.GetComponent<PopupGemInfor>().upgradeSuccessCallback = () =>
				{
					if (inventoryScene != null)
						inventoryScene.resetData();
				};
			}
			else if (currentType == (int)Enum_AllItemType.CO_PHU)
			{
				PopupUpgradeCophu.showYourSelf1(dataCache.id, delegate
				{
					if (inventoryScene != null)
						inventoryScene.resetData();
				});
			}

			GameObject.Destroy(gameObject);
		});
	}

	public void phanra()
	{
		tweenPopup.onHide(delegate(object a) {
			// Looks for an object named "Script" that carries InventorySceneControll.
			GameObject.Find("Script").GetComponent<InventorySceneControll>().phanraCophu(dataCache.id);
			GameObject.Destroy(gameObject);
		});
	}

	public void advanceInfo(ItemModel iM)
	{
		float point = iM.point;
		float ratePoint = iM.ratePoint;
		// Timed items scale both values by effectActive as a percentage, e.g. point 200 with
		// effectActive 50 shows 100.
		if (iM.timeExp > 0)
		{
			point = iM.point * (iM.effectActive / 100f);
			ratePoint = iM.ratePoint * (iM.effectActive/100f);
		}
		attr.text = point.ToString("0");
		type.text = string.Format("Loại : <color='#fed001'>{0}</color>\n +"+ratePoint+" điểm mỗi cấp", Util.getNameStart(iM.pointType));
	}

	void Update()
	{
		// Re-runs the flowing display and advanceInfo every frame, so timed equipment values
		// follow changes to mItem.
		if (currentType == (int)Enum_AllItemType.TRANG_BI) //update for advance item
		{
			Util.setFlowing(flowing,mItem);
			advanceInfo(mItem);
		}
		if (!isSameScene(SceneName.InventoryScene))
		{
			// Outside InventoryScene, the whole button group that holds upgradeBtn is hidden.
			Util.hideGo(upgradeBtn.transform.parent.gameObject);
		}
	}

	public static PopupItemInfor showYourSelf(Creator data)
	{
		GameObject go = Util.createPrefabWithParent ("Prefabs/InventoryScene/PopupItemInfor", Util.CanvasPopupPanel);
		PopupItemInfor scr = go.GetComponent<PopupItemInfor> ();

		if (data is ItemModel)
			scr.onUpdate((ItemModel)data);
		else if (data is KungFuModel)
			scr.onUpdate((KungFuModel)data);
		else if (data is CoPhuModel)
			scr.onUpdate((CoPhuModel)data);
		else if (data is GemModel)
			scr.onUpdate((GemModel)data);
		else if (data is ItemReward)
		{
			// Reward entries carry only a resKey, so the database template is looked up and a
			// ShallowCopy of it is shown. An unmatched type destroys the popup object, yet the
			// component is still returned.
			ItemModel itemView = GGDataBase.getInstanse().getItem(data.resKey).ShallowCopy();
			scr.onUpdate(itemView);
		}
		else if (data is KungfuReward || data is KungfuSoulReward)
		{
			KungFuModel kfView = GGDataBase.getInstanse().getKungFu(data.resKey).ShallowCopy();
			scr.onUpdate(kfView);
		}
		else if (data is CophuReward)
		{
			CoPhuModel coView  = GGDataBase.getInstanse().getCophu(data.resKey).ShallowCopy();
			scr.onUpdate(coView);
		}
		else if (data is GemReward)
		{
			GemModel gemView  = GGDataBase.getInstanse().getGem(data.resKey).ShallowCopy();
			scr.onUpdate(gemView);
		}
		else
		{
			GameObject.Destroy(go);
		}
		return scr;
	}

	public static void showYourSelf(int creatorType,int id)
	{
		GameObject go = Util.createPrefabWithParent ("Prefabs/InventoryScene/PopupItemInfor", Util.CanvasPopupPanel);
		PopupItemInfor scr = go.GetComponent<PopupItemInfor> ();

		// Looks the entry up in UserModel.User by id. Only equipment, kung-fu and CoPhuModel are
		// handled, and any other type destroys the popup.
		switch(creatorType)
		{
		case (int)Enum_AllItemType.TRANG_BI:
			ItemModel itemview = UserModel.User.getItem(id);
			scr.onUpdate(itemview);
			break;
		case (int)Enum_AllItemType.KUNG_FU:
			KungFuModel kfview = UserModel.User.getKungFu(id);
			scr.onUpdate(kfview);
			break;
		case (int)Enum_AllItemType.CO_PHU:
			CoPhuModel coview  = UserModel.User.getCophu(id);
			scr.onUpdate(coview);
			break;
		default:
			GameObject.Destroy(go);
			break;
		}
	}
}
