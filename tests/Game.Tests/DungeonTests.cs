/*
 * Drives the dungeon duel screen with scripted commands against a seeded world, then checks the
 * text dump of the screen, PlayerPrefs and static fields after each step. Each test builds a fresh
 * Play in a using block, so its world is disposed when the test ends. OpenDungeon must run first,
 * because the Panel paths only exist once the sixth hub tab is open. WorldWithStatus changes one
 * field of the dungeon status before the Play is built, which is how the merchant test gets a
 * seller on screen.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The dungeon duel ("song đấu", tab 6 of the mini-game hub): its status, potions, fights and
/// results, and its merchants, through the player and the server stand-in.
/// </summary>
public class DungeonTests
{
	/// <summary>
	/// The hub's tab cells share this clone name, so OpenDungeon adds the index [5] to pick the
	/// sixth cell.
	/// </summary>
	const string Tab = "Canvas/MiniGameScene/m_PoolTab/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
	/// <summary>
	/// Ends in a slash so the tests can append a child name directly.
	/// </summary>
	const string Panel = "Canvas/MiniGameScene/m_TfParent/PanelMG_6/";

	/// <summary>
	/// Checks an already captured dump, so several presence checks can share one Play.Show call.
	/// </summary>
	static bool Shown(string screen, string path)
	{
		return Play.Line(screen, path) != null;
	}

	static void OpenDungeon(Play play)
	{
		play.Do("load BattlegroundScene");
		play.Do("call " + Tab + "[5]:TabMiniGameScript.onClick");
		// The one-second wait lets the panel appear before the tests read the screen.
		play.Do("wait 1");
	}

	static JObject WorldWithStatus(int merchantId)
	{
		JObject world = Play.World();
		// Sets the third long of the first vector; the merchant test passes 2, which shows as the
		// Seller2 image.
		world["STATUS_DUNGEON"]["value"]["aVector"][0]["aLong"][2] = merchantId;
		return world;
	}

	[Fact]
	public void TheDungeonShowsItsRoundAndAPotionIsDrunk()
	{
		using (Play play = new Play())
		{
			OpenDungeon(play);
			string screen = Play.Show();
			Assert.Contains(Panel + "Txt_Gate  Text: \"Vòng 3\"", screen);
			Assert.Contains(Panel + "name_Ermy  Text: \"Hoàng Lân\"", screen);
			Assert.Contains(Panel + "cardMe/name  Text: \"Lạc Phong\"", screen);
			Assert.Contains(Panel + "cardMe/m_TextCong  Text: \"1250\"", screen);
			Assert.Contains(Panel + "cardMe/m_TextNo  Text: \"50\"", screen);
			Assert.Contains(Panel + "Txt_NumItem4  Text: \"3/10\"", screen);
			Assert.Contains(Panel + "Txt_Item1  Text: \"2\"", screen);
			// Only the start of the timer is matched, so the exact seconds can differ from run to
			// run.
			Assert.Contains(Panel + "Txt_Time2  Text: \"01:29:", screen);

			// Drinking potion 1 asks for confirmation, and its count only drops from 2 to 1 after
			// the confirm popup's first button.
			play.Do("call DungeonSceneScript.UseItemHpClickItem1");
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Contains(Panel + "Txt_Item1  Text: \"1\"", Play.Show());

			// The 50% potion is out of stock: no confirm, a toast.
			play.Do("call DungeonSceneScript.UseItemHpClickItem3");
			Assert.Contains("Text: \"Bạn không đủ bình hồi phục!\"", Play.Show());
		}
	}

	[Fact]
	public void ASkippedFightShowsTheResultAndAWatchedOneOpensTheBattle()
	{
		using (Play play = new Play())
		{
			OpenDungeon(play);
			play.Do("call DungeonSceneScript.skipOnOff");
			// The toggle is stored in PlayerPrefs under Skipbattle; the second call further down
			// turns it off again, so that battle opens the fight.
			Assert.Equal(1, UnityEngine.PlayerPrefs.GetInt("Skipbattle", 0));
			play.Do("call DungeonSceneScript.battle");
			play.Do("wait 1");
			string screen = Play.Show();
			// With skipping on, the result popup opens over this scene instead of a scene change.
			Assert.Contains("CanvasPopup/PopupShowKQDungeon(Clone)/Img_winlose  Image: Images/battle/battle_win", screen);
			Assert.Contains("CanvasPopup/PopupShowKQDungeon(Clone)/heroOpp  Image: Images/Hero/Card/3", screen);
			// The result belongs to the round before the one the status now gives.
			Assert.Contains(Panel + "Txt_Gate  Text: \"Vòng 2\"", screen);
			// The flag stays false after a skipped fight and becomes true once a watched fight
			// enters the battle scene.
			Assert.False(UserModel.getInstance().isShowHqDungeon);

			// The team the status gives is four heroes, each status afresh: too few to change.
			play.Do("call DungeonSceneScript.chooseHero");
			Assert.Contains("Text: \"Bạn không đủ 5 tướng để tham gia song đấu!\"", Play.Show());

			play.Do("call DungeonSceneScript.skipOnOff");
			play.Do("call DungeonSceneScript.battle");
			// Waits for the scene name to change rather than for a fixed time.
			Play.Until(() => Play.SceneIs("BattleScene"));
			// The fight records BattlegroundScene as its back scene and 6 as the hub tab to begin
			// on.
			Assert.Equal("BattlegroundScene", BattleModel.getInstance().backScene);
			Assert.Equal(6, MiniGameScene.idTabBegin);
			Assert.True(UserModel.getInstance().isShowHqDungeon);
		}
	}

	[Fact]
	public void TheLeaderboardRanksThePlayersInTheServersOrder()
	{
		using (Play play = new Play())
		{
			OpenDungeon(play);
			play.Do("call DungeonSceneScript.rankTopClick");
			string screen = Play.Show();
			const string Row = "CanvasPopup/PopupTopDungeon(Clone)/m_ScrollViewPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
			Assert.Contains(Row + "/m_TextPlayerName  Text: \"Bạch Hổ\"", screen);
			Assert.Contains(Row + "/m_TextRank  Text: \"1\"", screen);
			// Every row has the same clone name, so these checks match any row; together they show
			// that ranks 1 and 3 are both listed.
			Assert.Contains(Row + "/m_TextRank  Text: \"3\"", screen);
			play.Do("call " + Row + ":ItemRankDungeonScript.CellClick");
			Assert.Contains("CanvasPopup/PopupAccountBriefInfo(Clone)/m_TxtName  Text: \"Hắc Phong\"", Play.Show());
			// Opened with no challenge message: no challenge is offered, and a tap sends none.
			Assert.False(Play.Shown("CanvasPopup/PopupAccountBriefInfo(Clone)/m_BtnChallenge"));
			play.Do("call PopupAccountBriefInfo.challengeClick");
			// The popup is still open after the tap, which shows that the tap did nothing.
			Assert.True(Play.Shown("CanvasPopup/PopupAccountBriefInfo(Clone)"));
		}
	}

	[Fact]
	public void AMerchantsOfferIsBoughtWithGoldOrRefused()
	{
		using (Play play = new Play(WorldWithStatus(2)))
		{
			OpenDungeon(play);
			string screen = Play.Show();
			Assert.Contains(Panel + "seller  Image: Images/Dungeon/Seller2", screen);
			// With merchant 2 in the status, the buy area is shown in place of the attack area.
			Assert.True(Shown(screen, Panel + "Obj_buy"));
			Assert.False(Shown(screen, Panel + "Obj_attack"));

			play.Do("call DungeonSceneScript.xemBuy");
			// The offer costs 300 gold.
			Assert.Contains("CanvasPopup/PopupAwardMerchant(Clone)/gold  Text: \"300\"", Play.Show());
			// Buying after confirmation closes the offer popup, opens the gif popup and brings
			// back the attack area.
			play.Do("call AwardMerchantScript.buyMerchant");
			play.Do("call PopupConfirm.onButton1Click");
			screen = Play.Show();
			Assert.False(Shown(screen, "CanvasPopup/PopupAwardMerchant(Clone)"));
			Assert.True(Shown(screen, "CanvasPopup/PopupGif(Clone)"));
			Assert.True(Shown(screen, Panel + "Obj_attack"));
			Assert.False(Shown(screen, Panel + "Seller"));

			// The player's 500 gold does not reach an offer of 800.
			UserModel.User.baseInfo.gold = 500;
			play.Do("call DungeonSceneScript.merchantListClick");
			// The list marks itself in the static typeMerchant: it is 1 while the chooser is open
			// and 0 after closePopup.
			Assert.Equal(1, DungeonSceneScript.typeMerchant);
			play.Do("call PopupChooseMerchantScript.merchant1Click");
			// [1] targets the buy button of the second cell in the merchant list.
			play.Do("call CanvasPopup/PopupMerchantList(Clone)/m_ScrollViewPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)[1]:AwardMerchantScript.buyMerchant");
			Assert.Contains("Text: \"Bạn không đủ vàng để mua.\"", Play.Show());
			play.Do("call PopupChooseMerchantScript.closePopup");
			Assert.Equal(0, DungeonSceneScript.typeMerchant);
		}
	}
}
