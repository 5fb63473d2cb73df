/*
 * One popup serves both gems and kung-fu. Each ShowYourself overload instantiates the prefab,
 * fills it through the matching initData, and records currentType, the slot and an optional change
 * callback. changeGem and upgradeGem then branch on currentType to open the list or upgrade popup
 * for that kind, and both destroy this popup afterwards.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class PopupGemInfor : GameStateListener
{
	public Text nameGem, detailGem, labelStart,level;
	public Image iconGem, iconStart, border;
	public GameObject btnChange;

	private OnPublicDataCallback onChangeClickCB;

	/// <summary>
	/// upgradeGem passes this unchanged to PopupGemUpgrade or PopupKungfuUpgrade.
	/// </summary>
	public Action upgradeSuccessCallback;
	
	public string backScene = "EquipScene";

	public int slotGem;
	public int id, currentType;

	/// <summary>
	/// A supplied change callback takes the place of the list popup. Without one, the gem path
	/// opens PopupListGem with 2 and the kung-fu path with the KUNG_FU value, and each gets
	/// slotGem.
	/// </summary>
	public void changeGem()
	{
		if (onChangeClickCB != null)
		{
			onChangeClickCB(id);
		}
		else if (currentType == (int)Enum_AllItemType.GEM)
		{
			GameObject pop = PopupListGem.ShowYourself(2,false);
			pop.GetComponent<PopupListGem>().slotEquip = slotGem;
		}
		else
		{
			GameObject pop = PopupListGem.ShowYourself((int)Enum_AllItemType.KUNG_FU,false);
			pop.GetComponent<PopupListGem>().slotEquip = slotGem;
		}
		GameObject.Destroy(gameObject);
	}

	public void upgradeGem()
	{
		if (currentType == (int)Enum_AllItemType.GEM)
		{
			PopupGemUpgrade.ShowYourself(id,upgradeSuccessCallback);
			GameObject.Destroy(gameObject);
		}
		else
		{
			PopupKungfuUpgrade.ShowYourself(id,upgradeSuccessCallback);
			GameObject.Destroy(gameObject);
		}
	}

	public void close()
	{
		this.GetComponent<TweenPopup>().onHide();
	}

	public void initData(GemModel mGem)
	{
		nameGem.text = mGem.name;
		detailGem.text = mGem.desc;
		iconGem.sprite = Util.createSpriteGem(mGem.resKey);
		border.sprite = Util.getItemBorder(1);
		level.text = "Cấp: "+mGem.level;
		iconStart.sprite = Util.getSpriteIconByType(mGem.point_type);
		// Shows the current value followed by the gain to the next level in green, e.g. current 40
		// and next 55 give 40+15.
		labelStart.text = mGem.getCurrentPoint()+"<color='#00ff00'>+"+(mGem.getNextPoint()-mGem.getCurrentPoint())+"</color>";
		id = mGem.id;
	}

	public void initData(KungFuModel mKungfu)
	{
		nameGem.text = mKungfu.name;
		detailGem.text = mKungfu.desc;
		iconGem.sprite = Util.createSpriteKungfu(mKungfu.resKey);
		Util.showGo(border.gameObject);
		border.sprite = Util.getItemBorder(mKungfu.type);
		level.text = "Cấp: "+mKungfu.level;
		iconStart.sprite = Util.getSpriteIconByType(mKungfu.point_type);
		// Unlike the gem label, the green part here is the kung-fu rate, not a difference between
		// two point values.
		labelStart.text = mKungfu.getCurrentPoint()+"%<color='#00ff00'> +"+mKungfu.rate+"%</color>";
		id = mKungfu.id;
	}

	void Start () {
		// The fields set by ShowYourself are already in place when Start runs. Inside
		// InventoryScene the change button is hidden.
		if (this.isSameScene(SceneName.InventoryScene))
			btnChange.SetActive(false);
		this.GetComponent<TweenPopup>().onShow();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public static GameObject ShowYourself(KungFuModel mKungfu , string scene_back, OnPublicDataCallback onChangeClickCallback = null)
	{
		UnityEngine.Object prefab = Util.createPrefab("Prefabs/InventoryScene/PopupGemInfo");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(Util.CanvasPopupPanel);
		PopupGemInfor scri = go.GetComponent<PopupGemInfor>();
		scri.initData(mKungfu);
		// This overload always uses slot 0.
		scri.slotGem = 0;
		scri.currentType = (int)Enum_AllItemType.KUNG_FU;
		scri.backScene = scene_back;
		scri.onChangeClickCB = onChangeClickCallback;
		return go;
	}

	public static GameObject ShowYourself(GemModel mGem ,int slotGem ,string scene_back, OnPublicDataCallback onChangeClickCallback = null)
	{
		UnityEngine.Object prefab = Util.createPrefab("Prefabs/InventoryScene/PopupGemInfo");
		GameObject go = Instantiate(prefab) as GameObject;
		go.transform.SetParent(Util.CanvasPopupPanel);
		PopupGemInfor scri = go.GetComponent<PopupGemInfor>();
		scri.initData(mGem);
		scri.slotGem = slotGem;
		scri.currentType = (int)Enum_AllItemType.GEM;
		scri.backScene = scene_back;
		scri.onChangeClickCB = onChangeClickCallback;
		return go;
	}
}
