using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One gem of the player's in the gem list (PopupListGem): its icon, name, level, the stat it
/// gives and the hero it is set in. A tap hands the gem's id to onClickCB, when the list set one.
/// </summary>
public class EquipGem : MonoBehaviour
{
	public Image iconGem;
	public Image border;
	public Image iconStart;
	public Text labelName;
	public Text labelLevel;
	public Text labelStart;
	public Text labelHero;

	/// <summary>
	/// The list popup the cell is in.
	/// </summary>
	[NonSerialized]
	public GameObject ParentObject;

	/// <summary>
	/// The hero's gem slot the list was opened for.
	/// </summary>
	public int slotEquip;

	public OnPublicDataCallback onClickCB;

	int gemId;

	public void fillData(GemModel gem, int slotEquip)
	{
		this.slotEquip = slotEquip;
		gemId = gem.id;
		iconGem.sprite = Util.createSpriteGem(gem.resKey);
		border.sprite = Util.getItemBorder(1);
		iconStart.sprite = Util.getSpriteIconByType(gem.point_type);
		labelName.text = gem.name;
		labelLevel.text = gem.level.ToString();
		labelStart.text = gem.getCurrentPoint().ToString();
		labelHero.text = gem.idHero > 0 ? GGDataBase.getInstanse().getHero(gem.idHero).name : string.Empty;
	}

	public void gemClick()
	{
		if (onClickCB != null)
		{
			onClickCB(gemId);
		}
	}
}
