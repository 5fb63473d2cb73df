/*
 * Drives the BattlegroundScene mini-game hub tab by tab against GameServer.Server through Play,
 * checking screen lines and the client models in UserModel.User. OpenTab clicks a hub tab cell by
 * zero-based index, while MiniGameScene.idTabBegin, set before the scene loads, picks the tab the
 * hub opens on. Several tests replace a cached model such as miniUongRuou or miniChieuHon between
 * tab switches, to show when a panel reuses its cache and when it asks the server again. Worlds
 * edited before a Play starts change single replies, such as a claim or the ballot count in the
 * bag.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using pbdson;
using Xunit;

/// <summary>
/// The mini-game hub (BattlegroundScene, MiniGameScene) and its tabs: wine, gift code, soul
/// summon, blood sacrifice and the king's vote, through the player and the server stand-in.
/// </summary>
public class MiniGameTests
{
	/// <summary>
	/// Every tab cell has this same name; the [index] suffix picks one, and without it the path
	/// names the first cell.
	/// </summary>
	const string Tab = "Canvas/MiniGameScene/m_PoolTab/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
	const string Panels = "Canvas/MiniGameScene/m_TfParent/";
	const string Candidates = Panels + "PanelMG_5/scrollView/m_ScrollRect/content/m_CellPrefabs_0(Clone)";

	/// <summary>
	/// Clicks hub tab index, counting from zero, and waits 0.6 s for its replies.
	/// </summary>
	static string OpenTab(Play play, int index)
	{
		return play.Do("call " + Tab + "[" + index + "]:TabMiniGameScript.onClick");
	}

	[Fact]
	public void TheHubOpensAtTheFirstTabAndTheWineIsDrunk()
	{
		using (Play play = new Play())
		{
			play.Do("load BattlegroundScene");
			string screen = Play.Show();
			// Both names are found among the tab cells, and the first panel shows a claim button
			// on its left side.
			Assert.Contains(Tab + "/m_TxtName  Text: \"Uống Rượu\"", screen);
			Assert.Contains(Tab + "/m_TxtName  Text: \"Bầu Vua\"", screen);
			Assert.NotNull(Play.Line(screen, Panels + "PanelMG_1/m_GoGetLeft"));
			Assert.Contains("PanelMG_1/m_TxtTimeRight  Text: \"Nhận vào lúc <color=#a5cc25>18h00 - 19h00</color>\"", screen);
			Assert.True(UserModel.User.m_IsnoteHoatdong);

			// Claiming the left side marks it received, removes its button, sets strength to 30
			// and clears the notice flag m_IsnoteHoatdong.
			play.Do("call PanelMG_1.onClickBtn left");
			screen = Play.Show();
			Assert.Contains("PanelMG_1/m_TxtTimeLeft  Text: \"Đã nhận\"", screen);
			Assert.Null(Play.Line(screen, Panels + "PanelMG_1/m_GoGetLeft"));
			Assert.Contains("Thể lực : <color=red>30</color> Điểm", screen);
			Assert.Equal(30, UserModel.User.baseInfo.strength);
			Assert.False(UserModel.User.m_IsnoteHoatdong);
		}
	}

	[Fact]
	public void TheWineWindowsFollowTheCacheAndAnExpiredClaimWaitsAgain()
	{
		JObject world = Play.World();
		// A single 0 in MG_FOOD_RECEIVE's aLong; with it, the right-side claim below ends in the
		// expiry message.
		world["MG_FOOD_RECEIVE"]["value"]["aLong"] = new JArray(0);
		using (Play play = new Play(world))
		{
			play.Do("load BattlegroundScene");
			// A fresh status is used as it is when the tab is opened again.
			UserModel.User.miniUongRuou = new MiniUongRuou(2);
			UserModel.User.miniUongRuou.setLastRequestTime();
			OpenTab(play, 1);
			OpenTab(play, 0);
			Assert.True(Play.Shown(Panels + "PanelMG_1/m_GoGetRight"));
			Assert.False(Play.Shown(Panels + "PanelMG_1/m_GoGetLeft"));
			Assert.True(UserModel.User.m_IsnoteHoatdong);

			// With MiniUongRuou(-1), onRefreshData marks the left side received and clears the
			// notice flag.
			UserModel.User.miniUongRuou = new MiniUongRuou(-1);
			play.Do("call PanelMG_1.onRefreshData");
			Assert.Contains("PanelMG_1/m_TxtTimeLeft  Text: \"Đã nhận\"", Play.Show());
			Assert.False(UserModel.User.m_IsnoteHoatdong);

			// The window has passed: both sides wait, and the status is asked for again.
			play.Do("call PanelMG_1.onClickBtn right");
			string screen = Play.Show();
			Assert.Contains("Text: \"Đã hết hạn nhận thưởng!\"", screen);
			Assert.Contains("PanelMG_1/m_TxtTimeLeft  Text: \"Nhận vào lúc <color=#a5cc25>12h00 - 13h00</color>\"", screen);
			// After the expiry the model is null, so reopening the tab requests it again; it comes
			// back with index 1 and the left button.
			Assert.Null(UserModel.User.miniUongRuou);
			OpenTab(play, 1);
			OpenTab(play, 0);
			Assert.Equal(1, UserModel.User.miniUongRuou.index);
			Assert.True(Play.Shown(Panels + "PanelMG_1/m_GoGetLeft"));
		}
	}

	[Fact]
	public void AGiftCodeIsSentOnlyWhenTyped()
	{
		using (Play play = new Play())
		{
			// The hub starts at the tab that idTabBegin names, then forgets it.
			MiniGameScene.idTabBegin = 2;
			play.Do("load BattlegroundScene");
			Assert.Equal(1, MiniGameScene.idTabBegin);
			// With the input empty, sendGiftCode opens no popup.
			play.Do("call PanelMG_2.sendGiftCode");
			Assert.False(Play.Shown("CanvasPopup/PopupGif(Clone)"));

			// A typed code brings the gift popup with x20.000 and clears the input.
			play.Do("type " + Panels + "PanelMG_2/inputGiftCode TANTHU2024");
			play.Do("call PanelMG_2.sendGiftCode");
			string screen = Play.Show();
			Assert.Contains("PopupGif(Clone)/title  Text: \"Quà Giftcode\"", screen);
			Assert.Contains("m_TxtNumber  Text: \"x20.000\"", screen);
			Assert.Contains("PanelMG_2/inputGiftCode  InputField: \"\"", screen);
		}
	}

	[Fact]
	public void ASoulSummonIsFreeOffCooldownAndAsksBeforeGold()
	{
		using (Play play = new Play())
		{
			// idTabBegin counts from 1 while OpenTab counts from 0: idTabBegin 3 and OpenTab(play,
			// 2) both reach PanelMG_3.
			MiniGameScene.idTabBegin = 3;
			play.Do("load BattlegroundScene");
			// The cooldown shows once a second has passed since the status came.
			Play.Until(() => Play.Show().Contains("PanelMG_3/labelTime3  Text: \"00:59:5"));
			Assert.Contains("PanelMG_3/labelGold3  Text: \"120\"", Play.Show());

			// The spin on cooldown costs gold: cancelling sends nothing.
			play.Do("call PanelChieuHon.quaySoul3");
			Assert.Contains("Bạn đã chắc chắn chiêu hồn với <color=#ffff00>120</color> vàng?", Play.Show());
			play.Do("call PopupConfirm.onButton2Click");
			Assert.False(Play.Shown("CanvasPopup/SoulReceive(Clone)"));

			// quaySoul1 is free here: it returns Hoàng Lân and hero 4, replaces the free button
			// with the gold one and sets time1 to 86400 s.
			play.Do("call PanelChieuHon.quaySoul1");
			string screen = Play.Show();
			string names = "Hoàng Lân, " + GGDataBase.DB.getHero(4).name;
			Assert.Contains("SoulReceive(Clone)/m_TxtHeroes  Text: \"" + names + "\"", screen);
			Assert.Null(Play.Line(screen, Panels + "PanelMG_3/btnSoul1"));
			Assert.NotNull(Play.Line(screen, Panels + "PanelMG_3/btnSoulGold1"));
			Assert.Equal(86400, UserModel.User.miniChieuHon.time1.Time);

			// The status is asked for again only once its ten seconds have run out.
			UserModel.User.miniChieuHon.gold1 = 77;
			OpenTab(play, 0);
			OpenTab(play, 2);
			Assert.Contains("PanelMG_3/labelGold1  Text: \"77\"", Play.Show());
			UserModel.User.miniChieuHon = new MiniChieuHon();
			OpenTab(play, 0);
			OpenTab(play, 2);
			Assert.Contains("PanelMG_3/labelGold1  Text: \"50\"", Play.Show());
		}
	}

	[Fact]
	public void TheSacrificeShowsLevelsAndOpensOnlyWhenUnlocked()
	{
		using (Play play = new Play())
		{
			// A tab past the last one opens the first.
			MiniGameScene.idTabBegin = 9;
			play.Do("load BattlegroundScene");
			Assert.True(Play.Shown(Panels + "PanelMG_1"));
			// OpenTab 3 is the sacrifice panel, PanelMG_4. Its first stat is at level 2 with 30
			// points; the second is inactive and has no points row.
			OpenTab(play, 3);
			string screen = Play.Show();
			Assert.Contains("PanelMG_4/m_TxtLvls_0  Text: \"Cấp độ: 2\"", screen);
			Assert.Contains("PanelMG_4/m_TxtPoints_0  Text: \"30\"", screen);
			Assert.Contains("PanelMG_4/m_TxtLvls_1  Text: \"Chưa kích hoạt\"", screen);
			Assert.Null(Play.Line(screen, Panels + "PanelMG_4/m_GoPoints_1"));

			// def needs level 25 and the player is at 12, so only the message shows.
			play.Do("call PanelHuyetTe.onBtnClick def");
			Assert.Contains("Text: \"Bạn cần phải đạt cấp 25\"", Play.Show());
			Assert.False(Play.Shown("CanvasPopup/PopupSacrifice(Clone)"));

			// The hero and soul lists come first, then the popup of that stat.
			play.Do("call PanelHuyetTe.onBtnClick atk");
			// Both flags true means both lists were fetched; the popup's type is 1 for atk.
			Assert.True(UserModel.User.getAllHero && UserModel.User.getAllSoul);
			PopupSacrifice popup = UnityEngine.Object.FindObjectOfType<PopupSacrifice>();
			Assert.Equal(1, popup.type);
		}
	}

	[Fact]
	public void ASacrificeGivesTheChosenHeroesAndSoulsForItsFeeAndRefillsThePanel()
	{
		using (Play play = new Play())
		{
			MiniGameScene.idTabBegin = 4;
			play.Do("load BattlegroundScene");
			play.Do("call PanelHuyetTe.onBtnClick atk");
			const string popup = "CanvasPopup/PopupSacrifice(Clone)/";
			const string cell = "CanvasPopup/PopupListHero(Clone)/m_VPool/m_ScrollRect/content/m_CellPrefabs_0(Clone):CardHeroItemScript.onClick";
			// The atk popup starts at 40 of 100 points, and sacrificing with nothing chosen only
			// warns.
			Assert.Contains(popup + "m_TxtPoint  Text: \"40/100\"", Play.Show());
			play.Do("call PopupSacrifice.onBtnClick sacrifice");
			Assert.Contains("Text: \"Bạn phải chọn tướng hoặc tàn hồn để huyết tế!\"", Play.Show());

			// Hoàng Lân (the first hero out of battle) and Bảo Ngọc's 12 souls: 50 + 20 gold.
			play.Do("call PopupSacrifice.onBtnClick hero");
			play.Do("call " + cell);
			play.Do("call PopupSacrifice.onBtnClick soul");
			play.Do("call " + cell);
			string screen = Play.Show();
			Assert.Contains(popup + "m_TxtSouls  Text: \"Bảo Ngọc x12\"", screen);
			Assert.Contains(popup + "m_TxtFee  Text: \"70\"", screen);
			// Gold 60 is below the fee of 70, so the sacrifice is refused. With 500 it goes ahead
			// and leaves 500 - 70 = 430.
			UserModel.User.baseInfo.gold = 60;
			play.Do("call PopupSacrifice.onBtnClick sacrifice");
			Assert.Contains("Text: \"Bạn không đủ vàng!\"", Play.Show());
			UserModel.User.baseInfo.gold = 500;
			play.Do("call PopupSacrifice.onBtnClick sacrifice");
			// onButton1Click confirms; the points then read 15/100 and hero 3 is no longer owned.
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Contains(popup + "m_TxtPoint  Text: \"15/100\"", Play.Show());
			Assert.Equal(430, UserModel.User.baseInfo.gold);
			Assert.False(UserModel.User.hasHero(3));

			// Closing refreshes the panel, and the first stat has risen to level 3 with 45 points.
			play.Do("call PopupSacrifice.onBtnClick close");
			screen = Play.Show();
			Assert.Contains("PanelMG_4/m_TxtLvls_0  Text: \"Cấp độ: 3\"", screen);
			Assert.Contains("PanelMG_4/m_TxtPoints_0  Text: \"45\"", screen);
		}
	}

	[Fact]
	public void AVoteNeedsABallotAndTheKingOrNoNomineeChangesTheTitle()
	{
		using (Play play = new Play())
		{
			// idTabBegin 5 opens the king vote, PanelMG_5, whose candidate league names are cut
			// short with "...".
			MiniGameScene.idTabBegin = 5;
			play.Do("load BattlegroundScene");
			string screen = Play.Show();
			Assert.Contains("PanelMG_5/title  Text: \"Bầu chọn Quốc Vương mới\"", screen);
			Assert.Contains(Candidates + "/lleague  Text: \"Liên minh: Thiên L...\"", screen);
			// Voting asks for confirmation, then fails because the bag holds no ballot item.
			play.Do("call " + Candidates + "[0]:ItemCandidate.onClick");
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Contains("Text: \"Không đủ vật phẩm phiếu bầu\"", Play.Show());

			PanelCandidate panel = UnityEngine.Object.FindObjectOfType<PanelCandidate>();
			// fillData is called with hand-built vectors. The first makes the title show the
			// current king with league Kim Ưng; the second makes it show that there is no nominee
			// list.
			CommonVector king = new CommonVector();
			king.aLong.AddRange(new long[] { 101, 1 });
			king.aString.AddRange(new[] { "Hắc Long", "Kim Ưng" });
			panel.fillData(king);
			Play.Settle();
			screen = Play.Show();
			Assert.Contains("PanelMG_5/title  Text: \"Quốc Vương hiện tại\"", screen);
			Assert.Contains("PanelMG_5/lleague  Text: \"Liên minh: Kim Ưng\"", screen);

			CommonVector none = new CommonVector();
			none.aLong.AddRange(new long[] { 0, -1 });
			none.aString.AddRange(new[] { "Chưa có Quốc Vương", "" });
			panel.fillData(none);
			// Read from the component, because no frames ran after the second fillData.
			Assert.Equal("Không có danh sách đề cử", panel.title.text);
		}
	}

	[Fact]
	public void AVoteSortsTheCandidatesByTheirNewCount()
	{
		JObject world = Play.World();
		((JArray)world["ITEM_TUIDO"]["value"]["aLong"]).Add(44);
		((JArray)world["ITEM_TUIDO"]["value"]["aLong"]).Add(2);
		using (Play play = new Play(world))
		{
			MiniGameScene.idTabBegin = 5;
			play.Do("load BattlegroundScene");
			play.Do("call " + Candidates + "[0]:ItemCandidate.onClick");
			play.Do("call PopupConfirm.onButton1Click");
			string screen = Play.Show();
			// One of the two ballots is spent and x1.000 is shown. The vote lines come in the
			// order 30 then 13, sorted by the new counts.
			Assert.Equal(1, UserModel.User.getItemUse(44).count);
			Assert.Contains("m_TxtNumber  Text: \"x1.000\"", screen);
			// Each lvote line's text sits between its first pair of quotes, which Split('"')[1]
			// takes.
			string[] votes = screen.Split('\n').Where(l => l.StartsWith(Candidates + "/lvote")).ToArray();
			Assert.Equal(new[] { "Số phiếu: 30", "Số phiếu: 13" }, votes.Select(l => l.Split('"')[1]));
		}
	}
}
