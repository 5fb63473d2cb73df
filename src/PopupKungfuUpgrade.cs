using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The martial skill upgrade popup that the skill details open (PopupGemInfor.upgradeGem): id is
/// the player's skill, upgradeSuccessCallback what the opener runs once it is upgraded. Other
/// skills put in the material slots are used up, each for a level.
/// </summary>
public class PopupKungfuUpgrade : GameStateListener
{
	public int id;

	public Action upgradeSuccessCallback;

	// The player's kung fu put in the material slots (KungFuSlot), to be used up by the upgrade.
	public List<KungFuModel> materials = new List<KungFuModel>();

	public Text nameKungfu, level, labelStart;
	public Image iconKungfu, iconStart;
	public List<KungFuSlot> slots;

	private KungFuModel mKungFu;

	/// <summary>
	/// A material slot gives its kung fu back: it is no longer to be used up.
	/// </summary>
	public void subKungFu(KungFuModel kungfu)
	{
		materials.Remove(kungfu);
		foreach (KungFuSlot slot in slots.Where(s => s.mKungFu == kungfu))
		{
			slot.GetComponentInChildren<Text>().text = string.Empty;
		}
		initData();
	}

	/// <summary>
	/// Picks a skill from the list (not this one, nor one already in a slot) into the first empty
	/// slot.
	/// </summary>
	public void addKungFu()
	{
		KungFuSlot slot = slots.FirstOrDefault(s => s.mKungFu == null);
		if (slot == null)
		{
			Toast.show("Đã đủ võ công nguyên liệu!", 1.5f);
			return;
		}
		List<int> ignore = materials.Select(k => k.id).ToList();
		ignore.Add(id);
		PopupListGem.ShowYourSelf((int)Enum_AllItemType.KUNG_FU, ignore, (data) =>
		{
			slot.mKungFu = UserModel.getInstance().getKungFu((int)data);
			slot.GetComponentInChildren<Text>().text = slot.mKungFu.name + " " + slot.mKungFu.level;
			materials.Add(slot.mKungFu);
			initData();
		});
	}

	/// <summary>
	/// The skill now and after the upgrade with the materials chosen.
	/// </summary>
	void initData()
	{
		mKungFu = UserModel.getInstance().getKungFu(id);
		int next = mKungFu.level + materials.Count;
		nameKungfu.text = mKungFu.name;
		iconKungfu.sprite = Util.createSpriteKungfu(mKungFu.resKey);
		iconStart.sprite = Util.getSpriteIconByType(mKungFu.point_type);
		level.text = "Cấp: " + mKungFu.level + " → " + next;
		labelStart.text = mKungFu.getCurrentPoint() + "%<color='#00ff00'> → " + mKungFu.getPointAt(next) + "%</color>";
	}

	public void upgrade()
	{
		if (materials.Count == 0)
		{
			Toast.show("Chọn võ công nguyên liệu!", 1.5f);
			return;
		}
		GGHttpRequest.getInstance().upgradeKungfu(id, materials.Select(k => k.id).ToList());
	}

	public override void ProcessKEvent(int actionId, byte[] data)
	{
		base.ProcessKEvent(actionId, data);
		if (actionId == XConstant.UPGRADE_KUNGFU)
		{
			// The reply: the skill's new level; the materials are used up and the slots emptied.
			mKungFu.level = (int)parse<pbdson.CommonVector>(data).aLong[0];
			foreach (KungFuModel kungfu in materials)
			{
				UserModel.getInstance().dataKungfu.Remove(kungfu.id);
			}
			foreach (KungFuSlot slot in slots)
			{
				slot.subKungFu();
			}
			initData();
			Toast.show("Nâng cấp thành công!", 1.5f);
			if (upgradeSuccessCallback != null)
			{
				upgradeSuccessCallback();
			}
		}
	}

	public static void ShowYourself(int id, Action upgradeSuccessCallback)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/InventoryScene/PopupKungfuUpgrade", Util.CanvasPopupPanel);
		PopupKungfuUpgrade popup = go.GetComponent<PopupKungfuUpgrade>();
		popup.id = id;
		popup.upgradeSuccessCallback = upgradeSuccessCallback;
		popup.initData();
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}
}
