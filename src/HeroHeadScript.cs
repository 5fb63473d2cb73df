using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A hero's head in its border, given the hero or only its id (an avatar); no hero shows the empty
/// head.
/// </summary>
public class HeroHeadScript : MonoBehaviour
{
	public Image imgHead;
	public Image imgBorder;

	public void SetHero(HeroModel hero)
	{
		if (hero == null)
		{
			imgHead.sprite = Util.createSprite("Images/Common/Icon/item_none");
			imgBorder.sprite = Util.getHeroBorder(0);
			return;
		}
		imgHead.sprite = Util.getSpriteHeroHead(hero.resKey);
		imgBorder.sprite = Util.getHeroBorder(hero.classType);
	}

	public void SetHero(int heroId)
	{
		SetHero(GGDataBase.getInstanse().getHero(heroId));
	}
}
