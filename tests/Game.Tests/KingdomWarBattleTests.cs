/*
 * The tests start a Play, sometimes on an edited copy of world.json, open the kingdom map through
 * OpenKingdom, send typed calls and read the text dump from Play.Show, matching lines by object
 * path and shown value. Battle and Team hold the path prefixes of the two cloned popups, and Card
 * builds a team card's path inside Team. In the team test a Recorder keeps what the player sends,
 * so the rank requests can be checked by their arguments. The last test builds a ranking row from
 * bare components and never starts the player.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The kingdom war's castle battle, its team, ranking and military rank, through the player and
/// the server stand-in; then the ranking row's rule.
/// </summary>
public class KingdomWarBattleTests
{
	/// <summary>
	/// Path prefix of the castle battle popup in the screen dump; each line adds a child path, two
	/// spaces and the shown value.
	/// </summary>
	const string Battle = "CanvasPopup/PopupBattleKingofWar(Clone)/";
	const string Team = "CanvasPopup/PopupChangeHeroKingofWar(Clone)/";

	/// <summary>
	/// The panel number appears twice in the path: Card(2) gives Team + "lstPanel_2/2/card".
	/// </summary>
	static string Card(int panel)
	{
		return Team + "lstPanel_" + panel + "/" + panel + "/card";
	}

	/// <summary>
	/// Opens the map and blocks until the road status names the capital, so the calls that follow
	/// find the scene's objects; Play.Until throws after ten seconds if that never happens.
	/// </summary>
	static void OpenKingdom(Play play)
	{
		play.Do("call HomeScene.kingdomClick");
		Play.Until(() => Play.Show().Contains("statusRoad  Text: \"Đang ở thành: Kinh Thành\""));
	}

	[Fact]
	public void ACastleBattleShowsBothSidesAndTheAttackIsFought()
	{
		using (Play play = new Play())
		{
			OpenKingdom(play);
			// Asks for castle 4's battle; the popup is read only after a soldier name shows, which
			// means the reply has filled it.
			play.Do("call KingdomWarScene.Battle 4");
			Play.Until(() => Play.Show().Contains("txt_Name  Text: \"Hạ Hầu Đôn\""));
			string screen = Play.Show();
			Assert.Contains(Battle + "txt_number_def  Text: \"Số quân công: 5\"", screen);
			Assert.Contains(Battle + "txt_number_def2  Text: \"Số quân thủ: 3\"", screen);
			Assert.Contains(Battle + "txt_Point2  Text: \"Ngụy: 40 điểm\"", screen);
			Assert.Contains(Battle + "nation2  Text: \"<color=yellow>Ngụy</color>\"", screen);
			// Three attackers and two defenders, one soldier each.
			Assert.Equal(5, screen.Split('\n').Count(l => l.StartsWith(Battle + "Content/PanelCenter/Mid/solder(Clone)/txt_Name")));
			play.Do("call PopupBattleKingdomWarScript.battleShowPlayer");
			// The player's soldier charges; the fight itself is played by the battle scene.
			Play.Until(() => Play.SceneIs("BattleScene"));
		}
	}

	[Fact]
	public void TheLastClashIsReplayedOnItsOwnSoldiersWithItsWinner()
	{
		JObject world = Play.World();
		// Each soldier list comes twice, the second as a later refresh: Chu Du first, Lục Tốn gone.
		JToken later = world["BATTLE_PLAYER"].DeepClone();
		// The edited copy's first list gets new ids and new names together, so each id stays
		// paired with its name: 102 with the first name, 101 with the second.
		later["value"]["aVector"][0]["aLong"] = new JArray(102, 101);
		later["value"]["aVector"][0]["aString"] = new JArray("Chu Du", "Tiểu Long");
		// The message becomes an array holding the original and then the edited copy, and the test
		// expects them to arrive in that order.
		world["BATTLE_PLAYER"] = new JArray(world["BATTLE_PLAYER"], later);
		using (Play play = new Play(world))
		{
			OpenKingdom(play);
			play.Do("call KingdomWarScene.Battle 4");
			// Runs 200 frames of 1/30 s, about 6.7 s of game time, without waiting for replies,
			// before the replay is waited for with a 30 s limit.
			Play.Frames(200);
			// The refresh replays the last clash: attacker Chu Du (102) beat Tào Nhân (201), win 0.
			Play.Until(() => Play.Show().Contains("Spine: Die"), 30);
			string screen = Play.Show();
			// Only the defender's aniNguy animation may show Die; the attacker's aniNgo must not,
			// which is how an attacker's win appears.
			Assert.Contains(Battle + "Content/PanelCenter/Mid/solder(Clone)/aniNguy  Spine: Die", screen);
			Assert.DoesNotContain("aniNgo  Spine: Die", screen);
			// Assert.Single on each name shows that the refresh replaced the soldiers instead of
			// adding a second set.
			Assert.Single(screen.Split('\n'), l => l.EndsWith("txt_Name  Text: \"Chu Du\""));
			Assert.Single(screen.Split('\n'), l => l.EndsWith("txt_Name  Text: \"Tiểu Long\""));
		}
	}

	[Fact]
	public void AFallenCastleClosesTheBattle()
	{
		JObject world = Play.World();
		// Emptying the second vector of the battle reply is what this test expects to mark the
		// castle as taken.
		world["BATTLE_PLAYER"]["value"]["aVector"][1] = new JObject();
		using (Play play = new Play(world))
		{
			OpenKingdom(play);
			play.Do("call KingdomWarScene.Battle 4");
			Play.Until(() => Play.Show().Contains("Toast/m_TxtUI  Text: \"Thành đã được chiếm!\""));
			// Gives the popup real time to close after the toast before the dump is searched for
			// its prefix.
			Play.Settle();
			Assert.DoesNotContain(Battle, Play.Show());
		}
	}

	[Fact]
	public void TheTeamTheRankingAndTheMilitaryRankComeFromTheServer()
	{
		JObject world = Play.World();
		// A rank not reached yet: its salary cannot be claimed.
		world["CIVIL_MILITARY_STATUS"]["value"]["aVector"][0]["aLong"][5] = 0;
		using (Play play = new Play(world))
		using (Recorder server = new Recorder(play.Server))
		{
			OpenKingdom(play);
			play.Do("call KingdomWarScene.dantran");
			string screen = Play.Show();
			// Laid out by the kingdom-war slots, numbered by filled panels.
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/5", screen);
			Assert.Contains(Card(2) + "/imgHero  Image: Images/Hero/Card/1", screen);
			Assert.Contains(Card(2) + "/imgNumber  Image: Images/SortCardScene/2", screen);
			Assert.Contains(Team + "labelAtk  Text: \"2100\"", screen);
			// Hero 1 (war panel 2, line-up slot 0) replaced by hero 3: the new hero takes panel 2.
			play.Do("call PopupChangeHeroKingofWarScript.fillData 1");
			play.Do("call PopupChangeHeroKingofWarScript.btnClick changeHero");
			// Taps the first hero in the list opened by changeHero, and that hero replaces the one
			// chosen by fillData.
			play.Do("call CanvasPopup/PopupListHero(Clone)/m_VPool/m_ScrollRect/content/m_CellPrefabs_0(Clone):CardHeroItemScript.onClick");
			screen = Play.Show();
			Assert.Contains(Card(2) + "/imgHero  Image: Images/Hero/Card/3", screen);
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/5", screen);
			Play.Frames(2);
			// The drag runs as begin on card 0, enter on card 2, end on card 0; the test expects
			// the entered card to become the drop target.
			play.Do("call " + Card(0) + ":SortCardKingdomWar.OnBeginDrag 0,0");
			play.Do("call " + Card(2) + ":SortCardKingdomWar.OnPointerEnter 0,0");
			play.Do("call " + Card(0) + ":SortCardKingdomWar.OnEndDrag 0,0");
			// The cards swap panels: hero 3 now leads.
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/3", Play.Show());
			play.Do("call PopupChangeHeroKingofWarScript.onSortHeroCardDone");
			Assert.Contains("Toast/m_TxtUI  Text: \"Lưu đội hình thành công!\"", Play.Show());
			play.Do("call PopupChangeHeroKingofWarScript.CloseClick");

			play.Do("call KingdomWarScene.rankClick");
			screen = Play.Show();
			// Each player once, with their place and nation.
			Assert.Single(screen.Split('\n'), l => l.EndsWith("m_TextPlayerName  Text: \"Tiểu Long\""));
			Assert.Contains("m_TextRank  Text: \"2\"", screen);
			Assert.Contains("m_TextNuoc  Text: \"Nước: Ngô\"", screen);
			Assert.Contains("labelPoint  Text: \"Điểm chiến tích: 120\"", screen);
			// The season tab shows the season's points and only its rows, asked for once.
			play.Do("call CanvasPopup/PopupRankKingofWar(Clone)/tabGroups/Tab_1:TabScript.onClick");
			screen = Play.Show();
			Assert.Contains("labelPoint  Text: \"Điểm chiến tích: 3400\"", screen);
			Assert.Single(screen.Split('\n'), l => l.EndsWith("lstForm_1/m_ScrollViewPoolAll/m_ScrollRect/content/m_CellPrefabs_0(Clone)/m_TextPlayerName  Text: \"Tiểu Long\""));
			Assert.DoesNotContain("lstForm_0", screen);
			// The popup's dropdown, cloned from the prefab, asks for each nation's season rows once.
			play.Do("call CanvasPopup/PopupRankKingofWar(Clone)/fillter:Dropdown.set_value 2");
			Assert.Contains("fillter/captionText  Text: \"Thục\"", Play.Show());
			// The request's second value is the dropdown value plus one: value 2 sends {0, 3} and
			// value 1 sends {0, 2}.
			Assert.Equal(new long[] { 0, 3 }, server.Sent(XConstant.USER_RANK_TOP).Last());
			play.Do("call CanvasPopup/PopupRankKingofWar(Clone)/fillter:Dropdown.set_value 1");
			Assert.Equal(new long[] { 0, 2 }, server.Sent(XConstant.USER_RANK_TOP).Last());
			// The count of rank requests so far; going back to value 2 must not raise it, so rows
			// already fetched for a nation are reused.
			int asked = server.Sent(XConstant.USER_RANK_TOP).Count;
			play.Do("call CanvasPopup/PopupRankKingofWar(Clone)/fillter:Dropdown.set_value 2");
			Assert.Equal(asked, server.Sent(XConstant.USER_RANK_TOP).Count);
			play.Do("call PopupRankKingdomWarScript.closeClick");

			play.Do("call KingdomWarScene.chucquanClick");
			screen = Play.Show();
			Assert.Contains("txt_DiemChienTich  Text: \"350/500\"", screen);
			// The salary is shown with a dot between the thousands, so 5000 reads x5.000.
			Assert.Contains("m_TfBonus/ItemReward(Clone)/m_TxtNumber  Text: \"x5.000\"", screen);
			// With aLong[5] set to zero the claim must not open the reward popup.
			play.Do("call PopupArchiveScript.receiveBongloc");
			Assert.DoesNotContain("PopupGif(Clone)", Play.Show());
		}
	}

	[Fact]
	public void ATeamPickedFromTheGridHoldsOnlyThePickedHeroes()
	{
		using (Play play = new Play())
		{
			OpenKingdom(play);
			play.Do("call KingdomWarScene.dantran");
			// Opens the hero grid inside the team popup, where the second head is clicked before
			// the first.
			play.Do("call PopupChangeHeroKingofWarScript.ButtonGoToSelectClick");
			string head = Team + "m_GoPopupSelectHeros/m_SelectHeros/m_TfScrollContent/m_PrefabHeroHead(Clone)";
			play.Do("call " + head + "[1]:HeroHeadLienDau.onClick");
			play.Do("call " + head + "[0]:HeroHeadLienDau.onClick");
			// Confirming rebuilds the team from the picks in click order: the first pick takes
			// panel 0, and the second takes panel 1 with the number 2.
			play.Do("call PopupGridSelectHeros.ButtonOkClick");
			string screen = Play.Show();
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/2", screen);
			Assert.Contains(Card(1) + "/imgNumber  Image: Images/SortCardScene/2", screen);
			// The old team's card in panel 2 is hidden and neither numbered nor saved.
			Assert.Contains(Card(2) + "  Alpha: 0", screen);
			// The card object stays active and is only transparent, so GameObject.Find still
			// reaches its script.
			Assert.False(GameObject.Find(Card(2)).GetComponent<SortCardKingdomWar>().hasHero);
		}
	}

	[Fact]
	public void ARankingRowShowsThePlayersPlaceAndNation()
	{
		// Each field that ShowInfo writes gets a fresh component first, the head's two images
		// included.
		GameObject go = new GameObject("row");
		ItemRankKingdomwar row = go.AddComponent<ItemRankKingdomwar>();
		row.m_TextPlayerName = new GameObject("name").AddComponent<Text>();
		row.m_TextClanName = new GameObject("clan").AddComponent<Text>();
		row.m_TextRank = new GameObject("rank").AddComponent<Text>();
		row.m_TextNuoc = new GameObject("nuoc").AddComponent<Text>();
		row.m_TextDiem = new GameObject("diem").AddComponent<Text>();
		row.m_HeroHead = new GameObject("head").AddComponent<HeroHeadScript>();
		row.m_HeroHead.imgHead = new GameObject("imgHead").AddComponent<Image>();
		row.m_HeroHead.imgBorder = new GameObject("imgBorder").AddComponent<Image>();
		// As the asserts read the arguments, 7 is the rank, 720 the points and 2 the nation; the
		// first value is not checked.
		row.ShowInfo(new ItemRankKingdomWarModel(3002, 7, 720, "Tiểu Long", 2));
		Assert.Equal("7", row.m_TextRank.text);
		Assert.Equal("Nước: Ngụy", row.m_TextNuoc.text);
		Assert.Equal("Điểm: 720", row.m_TextDiem.text);
		Assert.False(row.m_TextClanName.gameObject.activeSelf);
	}
}
