using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The upgrade popup of a piece of equipment: a level for the silver GGDataBase prices it at.
/// upgradeSuccessCallback is what the opener wants run after an upgrade goes through.
/// </summary>
public class PopupUpItem : GameStateListener
{
	public System.Action upgradeSuccessCallback;

	public Text labelName, labelLevel, labelStart, labelSilver;
	public Image iconItem, border, iconStart;

	private ItemModel mItem;
	private int silverUpgrade;

	public static GameObject showYourSelf(ItemModel item)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/InventoryScene/PopupUpItem", Util.CanvasPopupPanel);
		go.GetComponent<PopupUpItem>().initData(item);
		return go;
	}

	/// <summary>
	/// The item now and a level up (ratePoint more), and the silver it takes of the player's.
	/// </summary>
	void initData(ItemModel item)
	{
		mItem = item;
		silverUpgrade = GGDataBase.getInstanse().getSilverUpgradeItem(item.pointType, item.quality, item.level);
		labelName.text = item.name;
		iconItem.sprite = Util.getSpriteItem(item.resKey);
		border.sprite = Util.getItemBorder(item.quality);
		iconStart.sprite = Util.getSpriteIconByType(item.pointType);
		labelLevel.text = "Cấp: " + item.level + " → " + (item.level + 1);
		labelStart.text = item.point.ToString("0.#") + "<color='#00ff00'> → " + (item.point + item.ratePoint).ToString("0.#") + "</color>";
		labelSilver.text = Util.FormatVan(silverUpgrade) + "/" + Util.FormatVan(UserModel.getInstance().baseInfo.silver) + " bạc";
	}

	public void upgrade()
	{
		if (UserModel.getInstance().baseInfo.silver < silverUpgrade)
		{
			Toast.show("Không đủ bạc!", 1.5f);
			return;
		}
		GGHttpRequest.getInstance().upgradeItem(mItem.id);
	}

	public override void ProcessKEvent(int actionId, byte[] data)
	{
		base.ProcessKEvent(actionId, data);
		if (actionId == XConstant.UPGRADE_ITEM)
		{
			// The reply: the item's new level and the silver left.
			pbdson.CommonVector resp = parse<pbdson.CommonVector>(data);
			int newLevel = (int)resp.aLong[0];
			mItem.point += mItem.ratePoint * (newLevel - mItem.level);
			mItem.level = newLevel;
			UserModel.getInstance().baseInfo.silver = resp.aLong[1];
			Toast.show("Nâng cấp thành công!", 1.5f);
			initData(mItem);
			if (upgradeSuccessCallback != null)
			{
				upgradeSuccessCallback();
			}
		}
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
