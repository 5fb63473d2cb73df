using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The older clan-war team editor: the cards of the team's slots (EditorCardHero, dragged to swap
/// places), the hero of the chosen slot, and the popup that picks a member's hero for an empty slot.
/// card is the card being dragged, cardSwitch the card under it, currentSlot the chosen slot.
/// </summary>
public class EditorScene : MonoBehaviour
{
	[NonSerialized]
	public EditorCardHero card;
	[NonSerialized]
	public EditorCardHero cardSwitch;
	[NonSerialized]
	public int currentSlot;

	public EditorCardHero[] lstSlot;
	public PopupChoseHeroMember popupChoseHero;
	public Text labelName;
	public Text labelLucChien;
	public int currentTeam;

	EditorCardHero cardAt(int slot)
	{
		foreach (EditorCardHero c in lstSlot)
		{
			if (c.slotNumber == slot)
			{
				return c;
			}
		}
		return null;
	}

	/// <summary>
	/// Puts the hero picked in the catalogue into the chosen slot and closes the picker.
	/// </summary>
	public void updateHeroToSlot(int heroId)
	{
		EditorCardHero c = cardAt(currentSlot);
		if (c == null)
		{
			return;
		}
		HeroModel hero = GGDataBase.getInstanse().getHero(heroId);
		c.heroId = heroId;
		c.mHero = hero;
		c.hasHero = true;
		c.imgHero.sprite = Util.getSpriteHeroCard(heroId);
		c.imgIcon.sprite = Util.getClassType(hero.classType);
		c.labelLucChien.text = "LC: " + hero.getLucChien();
		popupChoseHero.close();
		updateNumberAtk();
		fillData(currentSlot);
	}

	/// <summary>
	/// Shows the hero of that slot, or dashes for an empty one.
	/// </summary>
	public void fillData(int slot)
	{
		EditorCardHero c = cardAt(slot);
		if (c == null || !c.hasHero)
		{
			labelName.text = "--";
			labelLucChien.text = "LC: --";
			return;
		}
		labelName.text = c.mHero.name;
		labelLucChien.text = "LC: " + c.mHero.getLucChien();
	}

	/// <summary>
	/// Chooses an empty slot and opens the picker on the heroes of the clan members.
	/// </summary>
	public void changeSlot(int slot)
	{
		currentSlot = slot;
		popupChoseHero.showChangeHero(slot);
		popupChoseHero.fillData(currentTeam);
	}

	/// <summary>
	/// Numbers the slots that hold a hero 1, 2, 3... in slot order: the order they attack in.
	/// </summary>
	public void updateNumberAtk()
	{
		int index = 1;
		for (int slot = 0; slot < lstSlot.Length; slot++)
		{
			EditorCardHero c = cardAt(slot);
			if (c != null && c.hasHero)
			{
				c.imgNumber.sprite = Util.createSprite("Images/SortCardScene/" + index);
				index++;
			}
		}
	}
}
