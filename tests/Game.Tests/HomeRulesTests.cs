/*
 * Checks home-screen rules by replacing server answers in Play.World() before Play starts, then
 * reading what home shows. Badges, game buttons and level gates are read with Play.Shown, along
 * with the m_IsnoteRen flag on UserModel.User. Commands are used only where a round trip or a
 * button click is needed.
 */
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The rules the home screen computes from the server's answers.
/// </summary>
public class HomeRulesTests
{

	[Fact]
	public void BadgesStayOffBelowTheirThresholds()
	{
		JObject world = Play.World();
		// Each answer here is replaced with one that leaves its badge off, whereas the default
		// world turns these badges on, as HomeTests shows.
		world["THUAN_STATUS"]["value"]["aLong"] = new JArray(4);
		world["KING_ITEM_STATUS"]["value"]["aLong"] = new JArray(100, 0, 50, 0, 300);
		world["MG_FOOD_STATUS"]["value"]["aLong"] = new JArray(0);
		// Card 1 is active and can still be received but card 3 is not active: no weekly-card badge.
		world["MONTHLY_CARD_STATUS"]["value"]["aVector"][0]["aLong"] = new JArray(1, 0, 0, 1, 0);
		world["LOGIN"]["value"]["countUnReadMail"] = 0;
		world["LOGIN"]["value"]["newAchie"] = 0;
		world["DIEMDANH_STATUS"]["value"]["aLong"][0] = 1;
		using (new Play(world))
		{
			Assert.False(Play.Shown("Canvas/HomeScene/m_note_thuan"));
			Assert.False(Play.Shown("Canvas/HomeScene/m_note_hoatdong"));
			Assert.False(Play.Shown("Canvas/HomeScene/inbox_notify"));
			Assert.False(Play.Shown("Canvas/HomeScene/achievement_notify"));
			Assert.False(UserModel.User.m_IsnoteRen);
		}
	}

	[Fact]
	public void AGameTurnedOffHidesItsButton()
	{
		// The world turns the lucky spin off.
		using (new Play())
		{
			Assert.True(Play.Shown("Canvas/HomeScene/m_quest7Day"));
			Assert.False(Play.Shown("Canvas/HomeScene/luckySpinBtn"));
		}
	}

	[Fact]
	public void TheKingdomButtonHidesWhenItsCountdownEnds()
	{
		JObject world = Play.World();
		// A countdown of 2: the button shows at first and hides once it runs out, waited for with
		// a limit of 5.
		world["CIVIL_STATUS"]["value"]["aLong"] = new JArray(2);
		using (new Play(world))
		{
			Assert.True(Play.Shown("Canvas/HomeScene/btnKingDom"));
			Play.Until(() => !Play.Shown("Canvas/HomeScene/btnKingDom"), 5);
			Assert.Contains("timeKingdomDisplay  Text: \"00:00:00\"", Play.Show());
		}
	}

	[Fact]
	public void TheGiftBoxCountIsNotAskedAgainWithinTenMinutes()
	{
		using (Play play = new Play())
		{
			// Opening the gift box fetches its count. Leaving home and coming back within ten
			// minutes shows the cached 1 instead of asking again.
			play.Do("call HomeScene.onGifBox");
			play.Do("call MenuBottomScript.onSortHeroCardScene");
			play.Do("call MenuBottomScript.onHomeSceneClick");
			Assert.True(Play.SceneIs("HomeScene"));
			// The server still counts two gifts, but the cached count is kept.
			Assert.Contains("gift_box_notify  Text: \"1\"", Play.Show());
		}
	}

	[Fact]
	public void BelowThePvpLevelTheTrophyShieldAndPvpAreClosed()
	{
		JObject world = Play.World();
		// Level 9 is one under the level 10 that the PvP message names.
		world["LOGIN"]["value"]["level"] = 9;
		using (Play play = new Play(world))
		{
			Assert.False(Play.Shown("Canvas/HomeScene/btnTrophy"));
			Assert.False(Play.Shown("Canvas/HomeScene/shield"));
			play.Do("call MenuBottomScript.pvpBtnClicked");
			Assert.True(Play.SceneIs("HomeScene"));
			Assert.Contains("Text: \"Bạn cần đạt cấp độ 10\"", Play.Show());
		}
	}
}
