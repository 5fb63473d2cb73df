using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the bag's grid (ItemUseScene): a thing the player holds, with its icon, name and
/// how many. A tap opens its details (PopupItemView), whose use buttons hand it to onClick (use
/// one) and onClickX10 (use up to ten).
/// </summary>
public class ItemUse : MonoBehaviour
{
	public ItemUIScript iconItem;
	public Text labelName;

	public OnPublicDataCallback onClick;
	public OnPublicDataCallback onClickX10;

	Creator data;
	int count;

	public void initData(Creator item)
	{
		data = item;
		count = countOf(item);
		labelName.text = item.name;
		// A skin's picture goes by the skin's id and a stone's border by its level, as in their
		// details.
		if (item is StoneModel)
		{
			iconItem.setStoneAllTexture(item.creatorType, item.resKey, ((StoneModel)item).level);
		}
		else
		{
			iconItem.setItemAllTexture(item.creatorType, item is SkinModel ? item.id : item.resKey);
		}
		if (count >= 0)
		{
			iconItem.fillTextNum(count);
		}
		else
		{
			iconItem.fillTextString(string.Empty);
		}
	}

	/// <summary>
	/// How many the player holds: of a usable item, a stone at its level, a horse's souls
	/// (creatorType 19), horse food or equipment, an appraisal scroll or its fragments, a skin's
	/// pieces (creatorType 23); -1 for what is held once (a horse, a skin), so no number is shown.
	/// </summary>
	static int countOf(Creator item)
	{
		if (item is ItemUseModel)
		{
			return ((ItemUseModel)item).count;
		}
		if (item is HorseModel && item.creatorType == 19)
		{
			return ((HorseModel)item).numberSoul;
		}
		if (item is SkinModel && item.creatorType == 23)
		{
			return ((SkinModel)item).number;
		}
		if (item is StoneModel)
		{
			return ((StoneModel)item).number;
		}
		if (item is HorseFoodModel)
		{
			return ((HorseFoodModel)item).number;
		}
		if (item is HorseEquipModel)
		{
			return ((HorseEquipModel)item).number;
		}
		if (item is ScrollModel)
		{
			return ((ScrollModel)item).number;
		}
		if (item is ScrollFragmentModel)
		{
			return ((ScrollFragmentModel)item).number;
		}
		return -1;
	}

	public void itemClick()
	{
		PopupItemView.ShowYourself(data, true, count, onClick, onClickX10);
	}
}
