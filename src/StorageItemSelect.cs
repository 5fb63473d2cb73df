using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One martial skill (currentType 8) or talisman (currentType 12) in a pick list (PopupListGem,
/// PopupListVoCongChangeScript): its icon, name, level, stats and the hero who has it. A tap hands
/// its id to onClickCB when the list set one; without one, a talisman not picked for a hero
/// (isCophuHeroPick false) goes to the open talisman upgrade popup and the list closes.
/// </summary>
public class StorageItemSelect : MonoBehaviour
{
	public Image iconItem;
	public Image border;
	public Image iconStart;
	public Image iconStart1;
	public Text labelName;
	public Text labelLevel;
	public Text labelStart;
	public Text labelStart1;
	public Text labelHero;

	/// <summary>
	/// The list popup the cell is in.
	/// </summary>
	[NonSerialized]
	public Transform ParentObject;

	public int currentType;

	/// <summary>
	/// True when the talisman is picked for a hero to wear.
	/// </summary>
	public bool isCophuHeroPick;

	/// <summary>
	/// The hero's slot the list was opened for.
	/// </summary>
	public int slotEquip;

	public OnPublicDataCallback onClickCB;

	int id;

	/// <summary>
	/// A martial skill of the player's.
	/// </summary>
	public void fillData(KungFuModel kungfu, int slotEquip)
	{
		this.slotEquip = slotEquip;
		showKungfu(kungfu, kungfu.level, kungfu.getCurrentPoint());
		labelHero.text = heroName(kungfu.idHero);
	}

	/// <summary>
	/// A martial skill of the game's (db_kungfu) as it would be at that level.
	/// </summary>
	public void fillData2(KungFuModel kungfu, int level)
	{
		showKungfu(kungfu, level, kungfu.point + kungfu.rate * (level - 1));
		labelHero.text = string.Empty;
	}

	/// <summary>
	/// A talisman of the player's: its two stats, whose types count from 1.
	/// </summary>
	public void fillData(CoPhuModel cophu, int slotEquip)
	{
		this.slotEquip = slotEquip;
		id = cophu.id;
		iconItem.sprite = Util.createSpriteCophu(cophu.resKey, cophu.level);
		border.sprite = Util.getItemBorder(cophu.level + 1);
		labelName.text = cophu.name;
		labelLevel.text = cophu.level.ToString();
		iconStart.sprite = Util.getSpriteIconByType(cophu.point_type[0] - 1);
		labelStart.text = cophu.point[0] + "%";
		Util.showGo(iconStart1.gameObject);
		Util.showGo(labelStart1.gameObject);
		iconStart1.sprite = Util.getSpriteIconByType(cophu.point_type[1] - 1);
		labelStart1.text = cophu.point[1] + "%";
		labelHero.text = heroName(cophu.idHero);
	}

	void showKungfu(KungFuModel kungfu, int level, float percent)
	{
		id = kungfu.id;
		iconItem.sprite = Util.createSpriteKungfu(kungfu.resKey);
		border.sprite = Util.getItemBorder(kungfu.type);
		labelName.text = kungfu.name;
		labelLevel.text = level.ToString();
		iconStart.sprite = Util.getSpriteIconByType(kungfu.point_type);
		labelStart.text = percent + "%";
		Util.hideGo(iconStart1.gameObject);
		Util.hideGo(labelStart1.gameObject);
	}

	static string heroName(int idHero)
	{
		return idHero > 0 ? GGDataBase.getInstanse().getHero(idHero).name : string.Empty;
	}

	public void itemClick()
	{
		if (onClickCB != null)
		{
			onClickCB(id);
		}
		else if (currentType == 12 && !isCophuHeroPick)
		{
			PopupUpgradeCophu upgrade = FindObjectOfType<PopupUpgradeCophu>();
			if (upgrade != null)
			{
				upgrade.setCophu(id);
			}
			ParentObject.GetComponent<PopupListGem>().close();
		}
	}
}
