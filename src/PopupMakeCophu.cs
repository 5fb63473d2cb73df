using UnityEngine;
using UnityEngine.UI;
using pbdson;

/// <summary>
/// The talisman refining popup that a refining material of the bag opens (items 33 to 41,
/// ItemUseScene.useItem): idItem is the material, which makes one talisman of its type at its level
/// (Util.getCophuId, Util.getLvlCophu). The reply shows the talisman made in Popup_Ghep_Cophu.
/// </summary>
public class PopupMakeCophu : GameStateListener
{
	public int idItem;

	public Image m_IconItem, m_IconCophu;
	public Text m_TxtItemName, m_TxtItemNum, m_TxtCophuName, m_TxtCophuLevel;

	public static void ShowYourself(int idItem)
	{
		GameObject go = Util.createPrefabWithParent("Prefabs/ItemUseScene/PopupMakeCophu", Util.CanvasPopupPanel);
		go.GetComponent<PopupMakeCophu>().fillData(idItem);
	}

	public void fillData(int id)
	{
		idItem = id;
		ItemUseModel item = UserModel.getInstance().getItemUse(id);
		m_IconItem.sprite = Util.createSpriteItemUse(id);
		m_TxtItemName.text = item.name;
		m_TxtItemNum.text = "" + item.count;
		int cophuId = Util.getCophuId(id);
		m_IconCophu.sprite = Util.createSpriteCophu(cophuId, Util.getLvlCophu(id));
		m_TxtCophuName.text = Util.getNameCophu(cophuId);
		m_TxtCophuLevel.text = "Cấp độ: " + Util.strLvlCophu(Util.getLvlCophu(id));
	}

	/// <summary>
	/// One material makes one talisman; without one nothing is sent.
	/// </summary>
	public void makeClick()
	{
		if (UserModel.getInstance().getItemUse(idItem).count > 0)
		{
			GGHttpRequest.getInstance().CophuTinhluyen(idItem);
		}
		else
		{
			Toast.show("Bạn không đủ nguyên liệu để tinh luyện!", 1.5f);
		}
	}

	public void closeClick()
	{
		Destroy(gameObject);
	}

	public override void ProcessKEvent(int actionId, byte[] data)
	{
		base.ProcessKEvent(actionId, data);
		if (actionId == XConstant.COPHU_TINHLUYEN)
		{
			// COPHU_TINHLUYEN reply: [0] the material left, [1] and [2] the percents of the new
			// talisman's two stats.
			CommonVector resp = GGHttpRequest.parse<CommonVector>(data);
			UserModel.getInstance().getItemUse(idItem).count = (int)resp.aLong[0];
			m_TxtItemNum.text = "" + resp.aLong[0];
			// The new talisman comes with the talisman list, asked for again when next needed.
			UserModel.getInstance().getAllCophu = false;
			ItemUseScene itemUseScene = FindObjectOfType<ItemUseScene>();
			if (itemUseScene != null)
			{
				itemUseScene.fillData(true);
			}
			Popup_Ghep_Cophu.showYourSelf(idItem, (int)resp.aLong[1], (int)resp.aLong[2]);
		}
	}
}
