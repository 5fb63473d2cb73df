/*
 * Runs the home screen's jobs through Play: the first screen after the status replies, the
 * recovery-event popup, the gift box, the trophy, the line-up slots, the support hero, and the
 * buttons to other popups and scenes. Checks read the Play.Show dump, UserModel.User or found
 * components; one test also counts the server messages a Recorder saw. Two static flags on
 * HomeScene show their popups once a process, so the tests expecting those popups reset them
 * first.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The home screen's jobs, through the player and the server stand-in, as typed commands.
/// </summary>
public class HomeTests
{
	/// <summary>
	/// The slot index is appended, as in m_HeroEquip_2.
	/// </summary>
	const string Slots = "Canvas/HomeScene/m_HSHeroes/m_HeroEquip_";

	[Fact]
	public void HomeShowsTheStatusBatchBadgesHeroesAndMessages()
	{
		// The system messages show once a process; the tests share one.
		HomeScene.m_ShowServerMessage = false;
		using (new Play())
		{
			// The countdowns show once a second has passed since the replies came.
			Play.Until(() => Play.Show().Contains("timeKingdomDisplay  Text: \"01:"));
			string screen = Play.Show();
			// Thousands are separated with a dot: 1520 shows as 1.520.
			Assert.Contains("labelTrophy  Text: \"1.520\"", screen);
			// 01:30:00 less the seconds passed; the regex allows up to ten.
			Assert.Matches("timeKingdomDisplay  Text: \"01:(29:5\\d|30:00)\"", screen);
			Assert.Matches("protectedTimeDisplay  Text: \"00:59:5\\d|01:00:00\"", screen);
			Assert.Contains("gift_box_notify  Text: \"2\"", screen);
			Assert.NotNull(Play.Line(screen, "Canvas/HomeScene/inbox_notify"));
			Assert.NotNull(Play.Line(screen, "Canvas/HomeScene/achievement_notify"));
			Assert.NotNull(Play.Line(screen, "Canvas/HomeScene/m_note_thuan"));
			Assert.NotNull(Play.Line(screen, "Canvas/HomeScene/m_note_hoatdong"));
			// The mission badge is the one left off.
			Assert.Null(Play.Line(screen, "Canvas/HomeScene/mission_notify"));
			Assert.Contains(Slots + "0/m_TxtName  Text: \"Lạc Phong\"", screen);
			Assert.Contains(Slots + "1/m_TxtName  Text: \"Trần Vũ\"", screen);
			Assert.NotNull(Play.Line(screen, Slots + "2/m_GoAdd"));
			// Slot 5 stays locked until level 15.
			Assert.Contains(Slots + "5/m_TxtLock  Text: \"Cấp 15\"", screen);
			Assert.Contains("m_TxtMessage  Text: \"Bảo trì lúc 2 giờ sáng thứ Hai.\"", screen);
		}
	}

	[Fact]
	public void TheRecoveryEventsShowOnceAndARecoveryRedrawsThem()
	{
		// The recovery events show once a process; the tests share one.
		HomeScene.m_ShowLookBackEvent = false;
		using (Play play = new Play())
		{
			// The popup's rows share this path, and a [n] suffix picks the nth row.
			string row = "CanvasPopup/PopupLookBack(Clone)/m_Content/ItemLookBack(Clone)";
			string screen = Play.Show();
			Assert.Contains(row + "/name_txt  Text: \"Uống Rượu\"", screen);
			Assert.Contains(row + "/fee_txt  Text: \"50 Tìm lại\"", screen);
			Assert.Contains(row + "/reward_layout/ItemReward(Clone)/m_TxtNumber  Text: \"x3.000\"", screen);
			// The second event has no recoveries left and says so.
			play.Do("call " + row + "[1]:ItemLookBack.LookBackClick");
			Assert.Contains("Text: \"Đã hết lượt tìm lại!\"", Play.Show());
			ItemLookBack first = Object.FindObjectsOfType<ItemLookBack>().First();
			play.Do("call " + row + "[0]:ItemLookBack.LookBackClick");
			// A recovery redraws the list: the old row is destroyed, which Unity's == reports as
			// null, and two rows are built anew.
			Assert.True(first == null);
			Assert.Equal(2, Object.FindObjectsOfType<ItemLookBack>().Length);
			play.Do("call PopupLookBack.onClose");
			play.Do("call MenuBottomScript.onSortHeroCardScene");
			play.Do("call MenuBottomScript.onHomeSceneClick");
			// Once shown in this process, the popup does not come back when home is opened again.
			Assert.False(Play.Shown("CanvasPopup/PopupLookBack(Clone)"));
		}
	}

	[Fact]
	public void TheGiftBoxOpensItsRewardsOrSaysThereAreNone()
	{
		using (Play play = new Play())
		{
			play.Do("call HomeScene.onGifBox");
			string screen = Play.Show();
			Assert.Contains("PopupGif(Clone)/title  Text: \"Quà hộp thư\"", screen);
			Assert.Contains("m_TxtNumber  Text: \"x5.000\"", screen);
			Assert.Contains("m_TxtName  Text: \"Rương Đồng\"", screen);
			Assert.Equal(1, UserModel.User.newBonus);
		}
		JObject world = Play.World();
		// A gift count of zero.
		world["CHECK_GIFT_BOX"]["value"]["aLong"] = new JArray(0);
		using (Play play = new Play(world))
		{
			play.Do("call HomeScene.onGifBox");
			Assert.Contains("Text: \"Bạn không có phần thưởng nào\"", Play.Show());
			// With no gifts, a message shows and the popup is not opened.
			Assert.False(Play.Shown("CanvasPopup/PopupGif(Clone)"));
		}
	}

	[Fact]
	public void TheTrophyButtonShowsTheRankSilver()
	{
		using (Play play = new Play())
		{
			play.Do("call HomeScene.onTrophyClick");
			string screen = Play.Show();
			Assert.Contains("PopupTrophyInfor(Clone)/m_TxtSilverAdded  Text: \"1.500\"", screen);
			Assert.Contains("PopupTrophyInfor(Clone)/m_TxtTotalSilverRank  Text: \"30.000\"", screen);
		}
	}

	[Fact]
	public void AHeroPickedForAnEmptySlotFillsIt()
	{
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			play.Do("call " + Slots + "2:HeroEquipScript.onAddClick");
			string cell = "CanvasPopup/PopupListHero(Clone)/m_VPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
			Assert.Contains(cell + "/NameHero  Text: \"Hoàng Lân\"", Play.Show());
			play.Do("call " + cell + ":CardHeroItemScript.onClick");
			Assert.Contains(Slots + "2/m_TxtName  Text: \"Hoàng Lân\"", Play.Show());
			// Hoàng Lân is hero 3, and he is now in battle.
			Assert.True(UserModel.User.getHero(3).isBattle);
			// The line-up changed: a hero of a slot opens his equipment after one HERO_FULL_INFO.
			play.Do("call " + Slots + "0:HeroEquipScript.onHeroClick");
			Play.Until(() => Play.SceneIs("EquipScene"));
			// Exactly one HERO_FULL_INFO is sent after the line-up change.
			Assert.Single(server.Sent(XConstant.HERO_FULL_INFO));
		}
	}

	[Fact]
	public void TheSupportHeroNeedsAClanAndShowsTheLentHero()
	{
		using (Play play = new Play())
		{
			play.Do("call HSHeroesScript.onSpClick");
			string screen = Play.Show();
			Assert.Contains("PopupSpHeroInfo(Clone)/m_userSp  Text: \"Bạch Hổ\"", screen);
			Assert.Contains("PopupSpHeroInfo(Clone)/m_heroName  Text: \"Trần Vũ\"", screen);
		}
		JObject world = Play.World();
		// No clan, so the support hero is refused.
		world["LOGIN"]["value"]["clanId"] = 0;
		using (Play play = new Play(world))
		{
			play.Do("call HSHeroesScript.onSpClick");
			Assert.Contains("Bạn phải vào liên minh để bắt đầu sử dụng tướng hỗ trợ!", Play.Show());
		}
	}

	[Fact]
	public void TheHomeButtonsOpenWhatTheyName()
	{
		using (Play play = new Play())
		{
			// All five buttons run first and the popups are checked afterwards, since the asserts
			// find every one still open.
			foreach (string button in new[] { "ShieldOnClick", "GameRateClick", "LuckySpinClick", "CommissionClick", "EventClick" })
			{
				play.Do("call HomeScene." + button);
			}
			play.Do("call MenuBottomScript.NapClick");
			// The store purchase ends in a failure text in this run.
			play.Do("call PopupBenifetStoreIAP.buyClick");
			string screen = Play.Show();
			foreach (string popup in new[] { "PopupShield", "PopupTimeInGame", "PopupLuckySpin", "PopupCommission", "PopupGameEvents" })
			{
				Assert.NotNull(Play.Line(screen, "CanvasPopup/" + popup + "(Clone)"));
			}
			Assert.Contains("m_TxtResult  Text: \"Thanh toán không thành công!\"", screen);

			play.Do("call HomeScene.onAchievementClick");
			Assert.True(Play.SceneIs("AchievementScene"));
			play.Do("call MenuBottomScript.onHomeSceneClick");
			Assert.True(Play.SceneIs("HomeScene"));
			play.Do("call HomeScene.kingdomClick");
			Assert.True(Play.SceneIs("KingdomWarScene"));
			// PvP opens here at the default level, unlike the level 9 case in HomeRulesTests.
			play.Do("call MenuBottomScript.pvpBtnClicked");
			Assert.True(Play.SceneIs("PvpScene"));
		}
	}
}
