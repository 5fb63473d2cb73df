using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A battle slot of the line-up on the home screen: the hero in it, the add button of an empty
/// slot that is open, or the lock with the level that opens it. A tap on the hero passes the
/// hero id to the hero callback, a tap on add passes slotIndex to the add callback; only the
/// player's own slots (isMe) answer taps.
/// </summary>
public class HeroEquipScript : MonoBehaviour
{
	public bool isMe;
	public int levelUnlock;
	public int slotIndex;

	[SerializeField]
	private Image m_ImgHero;
	[SerializeField]
	private Text m_TxtName;
	[SerializeField]
	private Text m_TxtLevel;
	[SerializeField]
	private GameObject m_GoAdd;
	[SerializeField]
	private GameObject m_GoLock;
	[SerializeField]
	private Text m_TxtLock;

	private HeroModel hero;
	private OnPublicDataCallback heroClickCB;
	private OnPublicDataCallback addClickCB;

	/// <summary>
	/// Empties the slot and shows it locked, with its unlock level; fillData or checkShowAdd then
	/// show what the slot holds.
	/// </summary>
	public void showLock()
	{
		hero = null;
		showHero(false);
		Util.hideGo(m_GoAdd);
		showLockPart(true);
		m_TxtLock.text = "Cấp " + levelUnlock;
	}

	/// <summary>
	/// An empty slot shows add once the player's level reaches levelUnlock, and stays locked
	/// below it.
	/// </summary>
	public void checkShowAdd(int level)
	{
		if (level >= levelUnlock)
		{
			showLockPart(false);
			Util.showGo(m_GoAdd);
		}
		else
		{
			Util.hideGo(m_GoAdd);
			showLockPart(true);
		}
	}

	/// <summary>
	/// Shows the hero: the head of the skin it wears (idSkin), or its own, its name and level.
	/// </summary>
	public void fillData(HeroModel hero)
	{
		this.hero = hero;
		showLockPart(false);
		Util.hideGo(m_GoAdd);
		showHero(true);
		m_ImgHero.sprite = hero.idSkin > 0 ? Util.getSpriteHeadHeroSkin(hero.idSkin) : Util.getSpriteHeroHead(hero.id);
		m_TxtName.text = hero.name;
		m_TxtLevel.text = "Cấp " + hero.level_hero;
	}

	public void onHeroClickCallback(OnPublicDataCallback callback)
	{
		heroClickCB = callback;
	}

	public void onAddClickCallback(OnPublicDataCallback callback)
	{
		addClickCB = callback;
	}

	public void onHeroClick()
	{
		if (isMe && hero != null && heroClickCB != null)
		{
			heroClickCB(hero.id);
		}
	}

	public void onAddClick()
	{
		if (isMe && m_GoAdd.activeSelf && addClickCB != null)
		{
			addClickCB(slotIndex);
		}
	}

	void showHero(bool show)
	{
		m_ImgHero.gameObject.SetActive(show);
		m_TxtName.gameObject.SetActive(show);
		m_TxtLevel.gameObject.SetActive(show);
	}

	void showLockPart(bool show)
	{
		m_GoLock.SetActive(show);
		m_TxtLock.gameObject.SetActive(show);
	}
}
