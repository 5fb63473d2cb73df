/*
 * Tests the arena, its auto mode, the support hero and the rank scene against GameServer.Server
 * through Play. Arena resets the PvP models and the saved auto settings before booting, opens the
 * arena from the bottom menu and accepts the shield warning, so each test starts from the same
 * client state. AutoWorld raises the login to level 70 and VIP 5, the rule for entering auto mode.
 * Client-only steps use Tap, which runs two frames and ignores the output; requests use Play.Do or
 * Play.Until. Swipe reaches SwipeDetector's non-public handlers through reflection, and a world
 * with an extra TOP_PLAYER reply checks which reply the rank tab keeps.
 */
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The arena, the auto PvP and the leaderboards, through the player and the server stand-in; then
/// the rules they rest on.
/// </summary>
public class PvpTests
{
	const string Auto = "CanvasPopup/PopupPvpAutoMode(Clone)";

	/// <summary>A typed command that sends nothing, then two frames.</summary>
	static void Tap(string command)
	{
		// Unlike the Tap in LineUpTests, this one does not check the output.
		Player.Execute(command);
		Play.Frames(2);
	}

	/// <summary>The arena from the home screen, its shield warning closed.</summary>
	static Play Arena(JObject world = null)
	{
		// PvpModel and PvpResultModel are reached through static calls outside any Play, so they
		// are reset before booting; the PlayerPrefs key holding the auto settings is deleted for
		// the same reason.
		PvpModel.resetData();
		PvpResultModel.resetData();
		PlayerPrefs.DeleteKey("pvp_auto_confing");
		Play play = new Play(world);
		play.Do("call MenuBottomScript.pvpBtnClicked");
		// Closes the shield warning that opening the arena shows.
		Tap("call PopupConfirm.onButton1Click");
		return play;
	}

	static JObject AutoWorld()
	{
		JObject world = Play.World();
		world["LOGIN"]["value"]["level"] = 70;
		world["LOGIN"]["value"]["vip"] = 5;
		return world;
	}

	static void Swipe(string direction)
	{
		// Looks up OnSwipeRight or OnSwipeLeft by name among the non-public instance methods and
		// invokes it with no arguments on the scene's SwipeDetector.
		typeof(SwipeDetector).GetMethod("OnSwipe" + direction, BindingFlags.NonPublic | BindingFlags.Instance)
			.Invoke(Object.FindObjectOfType<SwipeDetector>(), null);
		Play.Settle();
	}

	[Fact]
	public void TheArenaFindsAnOpponentAndTheFightAppliesTheResult()
	{
		PvpModel.resetData();
		using (Play play = new Play())
		{
			play.Do("call MenuBottomScript.pvpBtnClicked");
			string screen = Play.Show();
			// The first view shows the warning, a search cost of 650, own silver of 25.000 and the
			// player's battle hero cards.
			Assert.Contains("m_TxtMessage  Text: \"Thách đấu sẽ làm mất khiên bảo vệ của bạn\"", screen);
			Assert.Contains("contentFirst/labelSilver  Text: \"650\"", screen);
			Assert.Contains("contentFirst/labelSilverMe  Text: \"25.000\"", screen);
			Assert.Contains("contentFirst/labelLvlMe  Text: \"2\"", screen);
			Assert.Contains("contentFirst/heroPvp_5/iconHero  Image: Images/Hero/Card/2", screen);

			Tap("call PopupConfirm.onButton1Click");
			// pvpFind switches to the opponent view, with contentSecond in place of contentFirst;
			// an empty enemy slot shows item_none.
			play.Do("call PvpScene.pvpFind");
			screen = Play.Show();
			Assert.NotNull(Play.Line(screen, "Canvas/PvpScene/contentSecond"));
			Assert.Null(Play.Line(screen, "Canvas/PvpScene/contentFirst"));
			Assert.Contains("labelNameEnemy  Text: \"Hắc Phong\"", screen);
			Assert.Contains("labelClanEnemy  Text: \"Liên minh: Bạch Mã Bang\"", screen);
			Assert.Contains("lbLCEnemy  Text: \"LC: 18.250\"", screen);
			Assert.Contains("labelTrophyAdd  Text: \"24\"", screen);
			Assert.Contains("silverMe  Text: \"2,4 vạn\"", screen);
			Assert.Contains("heroIconEnemy_0  Image: Images/Hero/Head/3", screen);
			Assert.Contains("heroIconEnemy_3  Image: Images/Common/Icon/item_none", screen);

			// togSp is set on before the fight, and afterwards heroSupport.idHero is -1.
			Tap("call Canvas/PvpScene/togSp:Toggle.set_isOn true");
			play.Do("call PvpScene.pvpChien");
			// The fight loads BattleScene with PvpScene as the way back. Silver, trophies,
			// strength and the 24 cups shown as labelTrophyAdd are then asserted.
			Assert.True(Play.SceneIs("BattleScene"));
			Assert.Equal(-1, UserModel.User.heroSupport.idHero);
			Assert.Equal("PvpScene", BattleModel.getInstance().backScene);
			Assert.Equal("Hắc Phong", BattleModel.getInstance().nameTeam2);
			Assert.Equal(25550, UserModel.User.baseInfo.silver);
			Assert.Equal(1544, UserModel.User.baseInfo.trophy);
			Assert.Equal(9, UserModel.User.baseInfo.strength);
			Assert.Equal(24, PvpResultModel.getInstance().cup);
			Assert.True(PvpResultModel.getInstance().isShow);

			// Back in the arena the opponent fought is not shown again.
			play.Do("load PvpScene");
			screen = Play.Show();
			Assert.Null(Play.Line(screen, "Canvas/PvpScene/contentSecond"));
			Assert.Contains("contentFirst/labelSilverMe  Text: \"25.550\"", screen);
			Assert.Null(Play.Line(screen, "CanvasPopup/PopupConfirm(Clone)"));

			// showHelpCup stays on the client; recieveSilver sends a request and opens the trophy
			// info with a total of 30.000.
			Tap("call PvpScene.showHelpCup");
			play.Do("call FindBattle.recieveSilver");
			screen = Play.Show();
			Assert.NotNull(Play.Line(screen, "CanvasPopup/PopupHelpCup(Clone)"));
			Assert.Contains("PopupTrophyInfor(Clone)/m_TxtTotalSilverRank  Text: \"30.000\"", screen);
		}
	}

	[Fact]
	public void NoSilverOrNoStrengthRefusesTheSearchAndTheWineGivesStrengthBack()
	{
		JObject world = Play.World();
		// Silver 100 is below the 650 a search costs, so the search is refused and the opponent
		// view never opens.
		world["LOGIN"]["value"]["silver"] = 100;
		using (Play play = Arena(world))
		{
			play.Do("call PvpScene.pvpFind");
			Assert.Contains("Text: \"Bạn không đủ bạc để khiêu chiến\"", Play.Show());
			Assert.False(Play.Shown("Canvas/PvpScene/contentSecond"));
		}
		world = Play.World();
		// Strength 0: the refusal offers wine. Confirming opens item 8's view with the bag's
		// count, and using one sets strength to ITEM_UONG_RUOU's first value and removes one wine.
		world["LOGIN"]["value"]["strength"] = 0;
		using (Play play = Arena(world))
		{
			play.Do("call PvpScene.pvpFind");
			Assert.Contains("Text: \"Bạn đã hết thể lực. Dùng rượu để tăng thể lực!\"", Play.Show());
			// The count is read before use, so the drop by one can be checked.
			int wine = UserModel.User.getItemUse(8).count;
			Tap("call PopupConfirm.onButton1Click");
			Assert.Contains("PopupItemView(Clone)/iconItem/m_TxtNum  Text: \"" + wine + "\"", Play.Show());
			play.Do("call PopupItemView.UseItem");
			Assert.Contains("Text: \"Uống rượu thành công\"", Play.Show());
			Assert.Equal((int)world["ITEM_UONG_RUOU"]["value"]["aLong"][0], UserModel.User.baseInfo.strength);
			Assert.Equal(wine - 1, UserModel.User.getItemUse(8).count);
			play.Do("call PvpScene.pvpFind");
			Assert.Contains("labelNameEnemy  Text: \"Hắc Phong\"", Play.Show());
		}
	}

	[Fact]
	public void AutoPvpNeedsVip5AndLevel70ThenFightsTheCountSetAndKeepsIt()
	{
		using (Play play = Arena())
		{
			// The default world's level 12 is below the rule, so no auto popup opens.
			Tap("call PvpScene.pvpAuto");
			Assert.Contains("Text: \"Yêu cầu Vip 5 trở lên và cấp 70 trở lên mới có thể tham gia.\"", Play.Show());
			Assert.False(Play.Shown(Auto));
		}
		JObject world = AutoWorld();
		// Strength 3 with AutoWorld: 4 rounds are refused for lack of strength, and 2 are run.
		world["LOGIN"]["value"]["strength"] = 3;
		using (Play play = Arena(world))
		{
			Tap("call PvpScene.pvpAuto");
			// ActionClick with no count entered asks for one.
			Tap("call PopupPvpAutoMode.ActionClick");
			Assert.Contains("Text: \"Nhập số lượt đánh!\"", Play.Show());
			Tap("type " + Auto + "/timesAttack_Input 4");
			Tap("call PopupPvpAutoMode.ActionClick");
			Assert.Contains("Text: \"Không đủ thể lực!\"", Play.Show());
			Tap("type " + Auto + "/timesAttack_Input 2");
			play.Do("call PopupPvpAutoMode.ActionClick");
			// Until polls for up to 8 s for the run to finish. Then come two win lines, a reward
			// of x1.200, the button reading Xong, and no switch to BattleScene.
			Play.Until(() => Play.Show().Contains("status_txt  Text: \"Hoàn thành!\""), 8);
			string screen = Play.Show();
			Assert.Equal(2, screen.Split('\n').Count(l => l.EndsWith("/status_txt  Text: \"Thắng\"")));
			Assert.Contains("/nameEnemy  Text: \"Hắc Phong\"", screen);
			Assert.Contains("/reward_layout/ItemReward(Clone)/m_TxtNumber  Text: \"x1.200\"", screen);
			Assert.Contains(Auto + "/labelAction  Text: \"Xong\"", screen);
			Assert.False(Play.SceneIs("BattleScene"));

			// The count saved is the one entered, not the whole strength.
			Tap("call PopupPvpAutoMode.ActionClick");
			Assert.Contains(Auto + "/timesAttack_Input  InputField: \"2\"", Play.Show());
		}
	}

	[Fact]
	public void AutoPvpSkipsOpponentsItsSettingsRuleOutAndRunsForAPlayerWithoutClan()
	{
		JObject world = AutoWorld();
		// clanId 0 runs the auto mode for a player who has no clan.
		world["LOGIN"]["value"]["clanId"] = 0;
		using (Play play = Arena(world))
		{
			Tap("call PvpScene.pvpAuto");
			Tap("type " + Auto + "/timesAttack_Input 1");
			// With 30 in cup_Input the offered opponent is ruled out: three settles later the run
			// is still searching and shows no reward cell.
			Tap("type " + Auto + "/cup_Input 30");
			play.Do("call PopupPvpAutoMode.ActionClick");
			Play.Until(() => Play.Show().Contains("status_txt  Text: \"Đang tìm kiếm...\""), 3);
			Play.Settle();
			Play.Settle();
			Play.Settle();
			Assert.False(Play.Shown(Auto + "/gridReward/m_ScrollRect/content/m_CellPrefabs_0(Clone)"));

			// Stopping asks first; "Có" goes back to the settings.
			Tap("call PopupPvpAutoMode.ActionClick");
			Tap("call PopupConfirm.onButton2Click");
			Assert.True(Play.Shown(Auto + "/panelSetting"));
			// A value of 20 lets the opponent through, and the run completes.
			Tap("type " + Auto + "/cup_Input 20");
			play.Do("call PopupPvpAutoMode.ActionClick");
			Play.Until(() => Play.Show().Contains("status_txt  Text: \"Hoàn thành!\""), 5);
		}
	}

	[Fact]
	public void TheSupportHeroIsAskedForAgainAfterItsCooldownForGold()
	{
		JObject world = Play.World();
		// No support hero, a 300 s cooldown and 10 gold. A request is refused until gold reaches
		// 20.
		world["LOGIN"]["value"]["idHeroSupport"] = -1;
		world["LOGIN"]["value"]["timeSupportCD"] = 300;
		world["LOGIN"]["value"]["gold"] = 10;
		using (Play play = Arena(world))
		{
			// lTL reads 04:5x once the first seconds of the 300 s cooldown have passed.
			Play.Until(() => Play.Show().Contains("Canvas/PvpScene/lTL  Text: \"04:5"), 3);
			Tap("call PvpScene.supportInfor");
			Tap("call Clan_PopupConfirm.onConfirmClick");
			Assert.Contains("Text: \"Bạn cần có <color=yellow>20 vàng</color> để xin hỗ trợ\"", Play.Show());
			UserModel.User.baseInfo.gold = 20;
			Tap("call PvpScene.supportInfor");
			Tap("call Clan_PopupConfirm.onConfirmClick");
			Assert.Contains("m_TxtMessage  Text: \"Giúp tôi một tướng mạnh vào nhé!\"", Play.Show());
			// The confirm sends the request; no-reply text on the screen would fail the test.
			play.Do("call PopupConfirm.onButton1Click");
			Assert.DoesNotContain("Máy chủ chưa có câu trả lời", Play.Show());
		}
	}

	[Fact]
	public void TheLeaderboardsSwitchTabsByTapAndBySwipeAndOpenAPlayer()
	{
		using (Play play = new Play())
		{
			// RankScene opens on the first tab, where the first cell's long name is cut short with
			// "...", rank 3 and a medal icon.
			play.Do("load RankScene");
			string screen = Play.Show();
			Assert.Contains("Canvas/RankInfor/labelRankName  Text: \"Hạng: Bạc 2\"", screen);
			Assert.Contains("m_CellPrefabs_0(Clone)/name  Text: \"Lữ Bố Tái Thế...\"", screen);
			Assert.Contains("m_CellPrefabs_0(Clone)/rank_lb  Text: \"3\"", screen);
			Assert.Contains("m_CellPrefabs_0(Clone)/iconRank  Image: Images/RankScene/medal_1", screen);

			// The newest tab cell is the second tab; tapping it twice changes nothing more.
			Tap("call TabScript.onClick");
			Tap("call TabScript.onClick");
			screen = Play.Show();
			Assert.Contains("m_CellPrefabs_0(Clone)/name  Text: \"Vân Trường\"", screen);
			Assert.DoesNotContain("/name  Text: \"Tiểu Long\"", screen);

			// Right, Right, then Left ends on the second tab's list.
			Swipe("Right");
			Assert.Contains("m_CellPrefabs_0(Clone)/name  Text: \"Tiểu Long\"", Play.Show());
			Swipe("Right");
			Swipe("Left");
			Assert.Contains("m_CellPrefabs_0(Clone)/name  Text: \"Vân Trường\"", Play.Show());

			// The first rank item opens user 1001's profile with two heroes (no m_LstHero_2).
			// Challenging from it starts a battle that returns to HomeScene.
			play.Do("call ItemRankTop.OnItemClick");
			Assert.Equal(1001, Object.FindObjectOfType<PopupAccountBriefInfo>().userId);
			const string Profile = "CanvasPopup/PopupAccountBriefInfo(Clone)/";
			screen = Play.Show();
			Assert.Contains(Profile + "m_TxtClan  Text: \"Hắc Long Bang\"", screen);
			Assert.Contains(Profile + "m_TxtTrophy  Text: \"2.450\"", screen);
			Assert.Contains(Profile + "m_TxtLucChien  Text: \"LC: 28.600\"", screen);
			Assert.Contains(Profile + "m_LstHero_1/imgHead  Image: Images/Hero/Head/5", screen);
			Assert.DoesNotContain(Profile + "m_LstHero_2", screen);
			play.Do("call PopupAccountBriefInfo.challengeClick");
			Play.Until(() => Play.SceneIs("BattleScene"));
			Assert.Equal("Hắc Phong", BattleModel.getInstance().nameTeam2);
			Assert.Equal("HomeScene", BattleModel.getInstance().backScene);
		}
	}

	[Fact]
	public void TheOlderTopReplyKeepsTheTabShown()
	{
		JObject world = Play.World();
		// Between the first tab's list and the second's.
		((JArray)world["TOP_LIST_INFOR"]).Insert(1, new JObject
		{
			["id"] = "TOP_PLAYER",
			["type"] = "ListTopUser",
			["value"] = new JObject { ["aTop"] = new JArray(new JObject { ["name"] = "Top", ["aUser"] = new JArray(new JObject { ["id"] = 9, ["name"] = "Cũ" }) }) }
		});
		using (Play play = new Play(world))
		{
			play.Do("load RankScene");
			// The first tab still shows Tiểu Long, and one list is counted for RANK_COMMON.
			Assert.Contains("m_CellPrefabs_0(Clone)/name  Text: \"Tiểu Long\"", Play.Show());
			Assert.Equal(1, UserModel.User.rankUser.CountListRank(RankModel.RANK_COMMON));
		}
	}
}
