/*
 * Renders one check-in day cell and decides what a tap does. initData stores the day and ticks it
 * when its number is below AchievementScene.dayToCheck. It then picks the icon and quantity text
 * for the concrete reward type. onClick compares the day with dayToCheck and todayReceived; only
 * today's unclaimed day ticks the cell and calls getDiemdanhReward.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckinItem : GameStateListener
{

    public Image item;
    public Image ticker;
    public Text vipLb;
    public Text quantityLb;
    public AchievementScene.DiemDanhHangNgay day;

    // Use this for initialization
    void Start()
    {

    }

    public void initData(AchievementScene.DiemDanhHangNgay day)
    {
        this.day = day;
        // Example: with dayToCheck 5, days 1 to 4 show the tick and days 5 onward do not.
        if (day.day < AchievementScene.dayToCheck)
        {
            ticker.gameObject.SetActive(true);
        }
        else
        {
            ticker.gameObject.SetActive(false);
        }
        createSprite();
    }

    public string formatNumber(long point)
    {
        // Integer division truncates and the comparisons are strict: 1500 gives 1K and 2999999
        // gives 2M, while exactly 1000 stays 1000.
        if (point > 1000000000)
        {
            return (point / 1000000000) + "B";
        }
        else if (point > 1000000)
        {
            return (point / 1000000) + "M";
        }
        else if (point > 1000)
        {
            return (point / 1000) + "K";
        }
        return "" + point;
    }

    public void createSprite()
    {
        RewardModel reward = day.mItem;
        // vipLb is always set. quantityLb is cleared first, so reward types with no quantity
        // branch show empty text.
        vipLb.text = UIText.StringColor("V" + day.vipId, "yellow") + "x2";
        quantityLb.text = string.Empty;
        // For star, kungfu soul, trophy and exp rewards no branch sets item.sprite, so the image
        // keeps the sprite it already had.
        if(reward is ItemUseReward)
        {
            ItemUseReward item1 = (ItemUseReward)reward;
            item.sprite = Util.createSpriteItemUse(item1.resKey);
            quantityLb.text = "x" + item1.count;
        }
        else if(reward is GemReward)
        {
            GemReward gem = (GemReward)reward;
            item.sprite = Util.createSpriteGem(gem.resKey);
            quantityLb.text = "cấp " + gem.level;
        }
        else if(reward is ItemReward)
        {
            ItemReward item1 = (ItemReward)reward;
            item.sprite = Util.getSpriteItem(item1.resKey);
        }
        else if(reward is SilverReward)
        {
            SilverReward sil = (SilverReward)reward;
            item.sprite = Util.createSprite("Images/Common/Icon/item_silver");
            // Silver is abbreviated through formatNumber, while gold is shown in full.
            quantityLb.text = "x" + formatNumber(sil.silver);
        }
        else if(reward is GoldReward)
        {
            GoldReward gold = (GoldReward)reward;
            item.sprite = Util.createSprite("Images/Common/Icon/item_gold");
            quantityLb.text = "x" + gold.gold;
        }else if(reward is HeroSouldReward)
        {
            HeroSouldReward hero = (HeroSouldReward)reward;
            item.sprite = Util.getSpriteHeroHead(hero.resKey);
            quantityLb.text = "Hồn x" + hero.count;
        }else if(reward is StarReward)
        {
            StarReward star = (StarReward)reward;
        }else if(reward is KungfuReward)
        {
            KungfuReward kung = (KungfuReward)reward;
            item.sprite = Util.createSpriteKungfu(kung.resKey);
        }
        else if (reward is KungfuSoulReward)
        {
            KungfuSoulReward kungSoul = (KungfuSoulReward)reward;
        }else if(reward is TrophyReward)
        {
            TrophyReward trophy = (TrophyReward)reward;
        }else if(reward is ExpReward)
        {
            ExpReward exp = (ExpReward)reward;
        }
    }

    public void onClick()
    {
        // Checks run in order: past day, future day, then today already claimed (todayReceived 1).
        // Only today's open day reaches the reward call, and the tick is shown at once, before any
        // reply.
        if(day.day < AchievementScene.dayToCheck)
        {
            Toast.show("Bạn đã nhận thưởng của ngày này rồi!", 1.5f);
        }else if(day.day > AchievementScene.dayToCheck)
        {
            Toast.show("Chưa điểm danh đến ngày này!", 1.5f);
        }else if(AchievementScene.todayReceived == 1)
        {
            Toast.show("Chưa đến ngày điểm danh nhận thưởng!", 1.5f);
        }else
        {
            ticker.gameObject.SetActive(true);
            GGHttpRequest.getInstance().getDiemdanhReward();
        }
    }
}
