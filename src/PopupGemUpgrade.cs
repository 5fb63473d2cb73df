using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The gem upgrade popup that the gem details open (PopupGemInfor.upgradeGem): id is the player's
/// gem, upgradeSuccessCallback what the opener runs once it is upgraded. A gem goes up a level by
/// using up another of the same gem at the same level that no hero holds.
/// </summary>
public class PopupGemUpgrade : GameStateListener
{
	public int id;

	public Action upgradeSuccessCallback;

	public Text nameGem, level, labelStart, labelMaterial;
	public Image iconGem, iconStart;

	private GemModel mGem;
	private GemModel material;

	public static void ShowYourself(int id, Action upgradeSuccessCallback)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/InventoryScene/PopupGemUpgrade", Util.CanvasPopupPanel);
		PopupGemUpgrade popup = go.GetComponent<PopupGemUpgrade>();
		popup.id = id;
		popup.upgradeSuccessCallback = upgradeSuccessCallback;
		popup.initData();
	}

	/// <summary>
	/// The gem now and at the next level, and whether a material is held ("1/1").
	/// </summary>
	void initData()
	{
		mGem = UserModel.getInstance().getGem(id);
		material = UserModel.getInstance().dataGem.Values.FirstOrDefault(g => g.id != id && g.resKey == mGem.resKey && g.level == mGem.level && g.idHero <= 0);
		nameGem.text = mGem.name;
		iconGem.sprite = Util.createSpriteGem(mGem.resKey);
		iconStart.sprite = Util.getSpriteIconByType(mGem.point_type);
		level.text = "Cấp: " + mGem.level + " → " + (mGem.level + 1);
		labelStart.text = mGem.getCurrentPoint() + "<color='#00ff00'> → " + mGem.getNextPoint() + "</color>";
		labelMaterial.text = mGem.name + " cấp " + mGem.level + ": " + (material != null ? 1 : 0) + "/1";
	}

	public void upgrade()
	{
		if (material == null)
		{
			Toast.show("Không đủ ngọc nguyên liệu!", 1.5f);
			return;
		}
		GGHttpRequest.getInstance().upgradeGem(id, material.id);
	}

	public override void ProcessKEvent(int actionId, byte[] data)
	{
		base.ProcessKEvent(actionId, data);
		if (actionId == XConstant.UPGRADE_GEM)
		{
			// The reply: the gem's new level; the material is used up.
			mGem.level = (int)parse<pbdson.CommonVector>(data).aLong[0];
			UserModel.getInstance().dataGem.Remove(material.id);
			Toast.show("Nâng cấp thành công!", 1.5f);
			initData();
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
