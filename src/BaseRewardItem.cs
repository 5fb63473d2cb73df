/*
 * Fills a reward cell from a RewardModel. InitData first looks up the icon and the name, checking
 * the reward's class and then its creatorType. It then writes the number as a level for gems and
 * items, or as a count for everything else. A tap runs the callback set by onClickCallback with
 * the value stored beside it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward cell: the reward's icon, its name and its number (a count, or the level of a gem or
/// a piece of equipment).
/// </summary>
public class BaseRewardItem : MonoBehaviour
{
	[SerializeField]
	private Image m_ImgIcon;
	[SerializeField]
	private Text m_TxtName;
	[SerializeField]
	private Text m_TxtNumber;

	public void InitData(RewardModel reward)
	{
		m_ImgIcon.sprite = getSprite(reward);
		m_TxtName.text = getName(reward);
		// Gems and equipment show numb_show as a level, so numb_show 3 reads "Cấp 3". Every other
		// reward reads as an "x" count.
		if (reward is GemReward || reward is ItemReward)
		{
			m_TxtNumber.text = "Cấp " + reward.numb_show;
		}
		else
		{
			m_TxtNumber.text = "x" + Util.FormatThreeDot(reward.numb_show);
		}
	}

	/// <summary>
	/// Both fields stay null until onClickCallback is called, and a tap does nothing before then.
	/// </summary>
	OnPublicDataCallback clickCallback;
	object clickData;

	/// <summary>
	/// What a tap on the cell runs, and the value it is given (the cell's reward, as a list
	/// passes it).
	/// </summary>
	public void onClickCallback(OnPublicDataCallback callback, object data = null)
	{
		clickCallback = callback;
		clickData = data;
	}

	public void onClick()
	{
		if (clickCallback != null)
		{
			clickCallback(clickData);
		}
	}

	public void ShowHideName(bool show)
	{
		m_TxtName.gameObject.SetActive(show);
	}

	/// <summary>
	/// Class checks run first and the first match wins. A reward of any other class falls through
	/// to its creatorType.
	/// </summary>
	static Sprite getSprite(RewardModel reward)
	{
		if (reward is ItemUseReward)
		{
			return Util.createSpriteItemUse(reward.resKey);
		}
		if (reward is GemReward)
		{
			return Util.createSpriteGem(reward.resKey);
		}
		if (reward is ItemReward)
		{
			return Util.getSpriteItem(reward.resKey);
		}
		if (reward is HeroSouldReward)
		{
			return Util.getSpriteHeroHead(reward.resKey);
		}
		if (reward is KungfuReward || reward is KungfuSoulReward)
		{
			return Util.createSpriteKungfu(reward.resKey);
		}
		if (reward is SilverReward)
		{
			return Util.createSprite("Images/Common/Icon/item_silver");
		}
		if (reward is GoldReward)
		{
			return Util.createSprite("Images/Common/Icon/item_gold");
		}
		// A stone (15) or its souls (16), drawn at level 1: a reward holds no level.
		if (reward.creatorType == 15 || reward.creatorType == 16)
		{
			return Util.getSpriteStone(reward.resKey, 1);
		}
		if (reward.creatorType == 101 || reward.creatorType == 19)
		{
			return Util.getSpriteHorseCard(reward.resKey);
		}
		// For example, creatorType 20 loads "Images/Common/Icon/item_20".
		return Util.createSprite("Images/Common/Icon/item_" + reward.creatorType);
	}

	/// <summary>
	/// Uses the same order as getSprite, class first and then creatorType, and reads names from the
	/// GGDataBase tables.
	/// </summary>
	static string getName(RewardModel reward)
	{
		if (reward is ItemUseReward)
		{
			return GGDataBase.getInstanse().getItemUse(reward.resKey).name;
		}
		if (reward is GemReward)
		{
			return GGDataBase.getInstanse().getGem(reward.resKey).name;
		}
		if (reward is ItemReward)
		{
			return GGDataBase.getInstanse().getItem(reward.resKey).name;
		}
		if (reward is HeroSouldReward)
		{
			return "Hồn " + GGDataBase.getInstanse().getHero(reward.resKey).name;
		}
		if (reward is KungfuReward || reward is KungfuSoulReward)
		{
			return GGDataBase.getInstanse().getKungFu(reward.resKey).name;
		}
		if (reward is SilverReward)
		{
			return "Bạc";
		}
		if (reward is GoldReward)
		{
			return "Vàng";
		}
		GGDataBase db = GGDataBase.getInstanse();
		// The stone, horse-food and horse-equipment tables are checked with ContainsKey first, so
		// a missing key drops to the later cases and finally to reward.name.
		if ((reward.creatorType == 15 || reward.creatorType == 16) && db.dataStone.ContainsKey(reward.resKey))
		{
			return db.dataStone[reward.resKey].name;
		}
		if (reward.creatorType == 101 || reward.creatorType == 19)
		{
			return db.getHorse(reward.resKey).name;
		}
		if (reward.creatorType == 20 && db.horseFood.ContainsKey(reward.resKey))
		{
			return db.horseFood[reward.resKey].name;
		}
		if (reward.creatorType == 21 && db.horseEquip.ContainsKey(reward.resKey))
		{
			return db.horseEquip[reward.resKey].name;
		}
		return reward.name;
	}
}
