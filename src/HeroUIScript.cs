using UnityEngine;

/// <summary>
/// A hero's picture: the head of a hero or of an avatar (avatars are hero heads), with the card
/// border of its level when one is given; a tap runs the callback, as for an item's icon.
/// </summary>
public class HeroUIScript : BaseItemUI
{
	public int idHero;

	public void turnOn()
	{
		gameObject.SetActive(true);
	}

	public void turnOff()
	{
		gameObject.SetActive(false);
	}

	public void setIdHero(int idHero)
	{
		this.idHero = idHero;
	}

	/// <summary>
	/// type is the picture's kind as the item pictures take it (6 a hero, 100 an avatar); both are
	/// drawn as the head of hero id. A level of 0 or more shows its border, -1 none. typeMaterial,
	/// an item's material kind, has no hero picture and is not read. isSoul marks the picture of
	/// the hero's souls with the soul mask.
	/// </summary>
	public void setItemAllTexture(int type, int id, int level = -1, int typeMaterial = -1, bool isSoul = false)
	{
		if (isSoul)
		{
			m_ImgMask.sprite = Util.createSprite("Images/Common/Icon/mask_soul");
			Util.showGo(m_ImgMask.gameObject);
		}
		else
		{
			Util.hideGo(m_ImgMask.gameObject);
		}
		m_ImgItem.sprite = Util.getSpriteHeroHead(id);
		if (level >= 0)
		{
			m_ImgBorder.sprite = Util.getHeroBorder(level);
			Util.showGo(m_ImgBorder.gameObject);
		}
		else
		{
			Util.hideGo(m_ImgBorder.gameObject);
		}
	}
}
