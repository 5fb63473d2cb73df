using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The icon of a thing a player can hold, drawn by its kind (a creatorType): its picture, its
/// border and the mask over it; a tap on it runs the callback its list gave.
/// </summary>
public class BaseItemUI : MonoBehaviour
{
	[SerializeField]
	protected Image m_ImgItem;
	[SerializeField]
	protected Image m_ImgBorder;
	[SerializeField]
	protected Image m_ImgMask;

	OnPublicDataCallback clickCallback;

	public void onClickCallback(OnPublicDataCallback callback)
	{
		clickCallback = callback;
	}

	/// <summary>
	/// The tap on the icon: runs the callback, given this icon.
	/// </summary>
	public void onClick()
	{
		if (clickCallback != null)
		{
			clickCallback(this);
		}
	}

	/// <summary>
	/// The pictures of the thing resKey of kind type. level picks the border: an item's quality,
	/// a gem's or kung fu's border tier, a hero's level, a charm's or a stone's level (a charm's
	/// border is the tier above); a horse (101) and its souls (19) show the horse's card. isSoul
	/// marks the icon of its souls (pieces) with the soul mask; otherwise there is no mask.
	/// typeMaterial, the kind of a material, has no picture of its own here.
	/// </summary>
	public ItemTexture parseFromType(int type, int resKey, int level, int typeMaterial, bool isSoul)
	{
		ItemTexture texture = new ItemTexture();
		texture.borderSprite = Util.getItemBorder(level);
		switch (type)
		{
			case 1:
				texture.iconSprite = Util.createSpriteItemUse(resKey);
				break;
			case 2:
				texture.iconSprite = Util.createSpriteGem(resKey);
				break;
			case 3:
				texture.iconSprite = Util.getSpriteItem(resKey);
				break;
			case 6:
			case 100:
				texture.iconSprite = Util.getSpriteHeroHead(resKey);
				texture.borderSprite = Util.getHeroBorder(level);
				break;
			case 8:
			case 9:
				texture.iconSprite = Util.createSpriteKungfu(resKey);
				break;
			case 12:
				texture.iconSprite = Util.createSpriteCophu(resKey, level);
				texture.borderSprite = Util.getItemBorder(level + 1);
				break;
			case 15:
			case 16:
				texture.iconSprite = Util.getSpriteStone(resKey, level);
				break;
			case 19:
			case 101:
				texture.iconSprite = Util.getSpriteHorseCard(resKey);
				break;
			default:
				texture.iconSprite = Util.createSprite("Images/Common/Icon/item_" + type);
				break;
		}
		if (isSoul)
		{
			texture.maskSprite = Util.createSprite("Images/Common/Icon/mask_soul");
		}
		return texture;
	}
}
