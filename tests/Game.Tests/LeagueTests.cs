/*
 * Drives the league tab of the mini-game hub end to end: each test builds a Play, which starts
 * GameServer.Server on a world JSON and boots the player into HomeScene, then sends typed commands
 * and reads the screen dump from Play.Show. OpenLeague has to run first in each session, because
 * the defence, picker and attack paths all sit under the Panel path that it brings up. The defence
 * cards are reached two ways: by clone path with an [index] suffix for the drag commands, and by
 * sibling index for reading their order label. A world with one uData entry removed checks that a
 * bad load shows an error and leaves the team label empty.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The league teams ("liên đấu", tab 7 of the mini-game hub): the defence teams chosen, arranged
/// and saved, the attack teams against an opponent, through the player and the server stand-in.
/// </summary>
public class LeagueTests
{
	/// <summary>
	/// Every hub tab cell has this same clone name, so one is picked by the [index] suffix in the
	/// command. The index counts from zero, so [6] is the seventh cell.
	/// </summary>
	const string Tab = "Canvas/MiniGameScene/m_PoolTab/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
	const string Panel = "Canvas/MiniGameScene/m_TfParent/PanelMG_7/";
	const string Def = Panel + "m_GroupDef/";
	/// <summary>
	/// Without an index suffix this path names the first card found; Drag adds a suffix to choose a
	/// card.
	/// </summary>
	const string Card = Def + "m_PanelFormation/m_GoPanelSort/m_PrefabCardHero(Clone)";

	/// <summary>
	/// Loads the hub, clicks the league tab, then 'wait 1' gives the panel time to get its data.
	/// Play.Do also settles for 0.6 s after each command.
	/// </summary>
	static void OpenLeague(Play play)
	{
		play.Do("load BattlegroundScene");
		play.Do("call " + Tab + "[6]:TabMiniGameScript.onClick");
		play.Do("wait 1");
	}

	/// <summary>
	/// The three calls go to the same card in the order a real drag raises them. point goes into
	/// the command as text such as "0,0" or "900,900".
	/// </summary>
	static void Drag(Play play, int card, string point)
	{
		play.Do("call " + Card + "[" + card + "]:CardHeroFormation.OnBeginDrag");
		play.Do("call " + Card + "[" + card + "]:CardHeroFormation.OnDrag " + point);
		play.Do("call " + Card + "[" + card + "]:CardHeroFormation.OnEndDrag");
	}

	/// <summary>
	/// Reads the child by its sibling order under m_GoPanelSort, so it sees the live object after
	/// cards move.
	/// </summary>
	static Transform CardAt(int index)
	{
		return GameObject.Find(Def + "m_PanelFormation/m_GoPanelSort").transform.GetChild(index);
	}

	/// <summary>
	/// The labelOrder text of that card, which is the fighting order it shows, e.g. "1" for the
	/// hero that was just chosen.
	/// </summary>
	static string Order(int card)
	{
		return CardAt(card).Find("labelOrder").GetComponent<UnityEngine.UI.Text>().text;
	}

	[Fact]
	public void ADefenceTeamIsChosenArrangedAndSaved()
	{
		using (Play play = new Play())
		{
			OpenLeague(play);
			// Before any change, the main group lists team 1 with its two heroes.
			Assert.Contains(Panel + "m_GroupMain/m_LstTxtTeam_0  Text: \"Đội 1: Lạc Phong, Trần Vũ\"", Play.Show());

			// Opens the defence group, switches to the second team tab (m_LstTab_1) and opens the
			// hero picker.
			play.Do("call PanelLiendau.ShowGroupDef");
			play.Do("call " + Def + "m_TabsTeam/m_LstTab_1:TabScript.onClick");
			play.Do("call GroupLienDauDef.ButtonChooseHerosClick");
			string picker = Play.Show();
			// Lạc Phong stands in team 1; Hoàng Lân, of this team, is checked.
			Assert.Contains(Def + "m_SelectHeros/m_TfScrollContent/m_PrefabHeroHead(Clone)/m_TxtTeam  Text: \"Đội 1\"", picker);
			Assert.NotNull(Play.Line(picker, Def + "m_SelectHeros/m_TfScrollContent/m_PrefabHeroHead(Clone)/m_GoCheck"));
			Assert.Contains(Def + "m_SelectHeros/m_TfScrollContent/m_PrefabHeroHead(Clone)/m_HeroHead/imgHead  Image: Images/Hero/Head/5", picker);

			// Clicks the fourth picker cell (index 3) and confirms with OK; the chosen hero's card
			// appears with order 1.
			play.Do("call " + Def + "m_SelectHeros/m_TfScrollContent/m_PrefabHeroHead(Clone)[3]:HeroHeadLienDau.onClick");
			play.Do("call GroupLienDauDef.ButtonChooseOkClick");
			Assert.Contains(Card + "/labelName  Text: \"Mộ Dung Tuyết\"", Play.Show());
			Assert.Contains(Card + "/m_HeroHead/imgHead  Image: Images/Hero/Head/5", Play.Show());
			Assert.Equal("1", Order(1));

			// The new hero, on the free slot 0, is dragged to slot 2: it fights after Hoàng Lân.
			Drag(play, 1, "0,0");
			Assert.Equal("2", Order(1));
			// After the drop the card is anchored at 0,0, the point it was dragged to.
			Assert.Equal(new Vector2(0, 0), CardAt(1).GetComponent<RectTransform>().anchoredPosition);
			// Another tab and back, then the picker's OK: the dragged order stays.
			play.Do("call " + Def + "m_TabsTeam/m_LstTab_0:TabScript.onClick");
			play.Do("call " + Def + "m_TabsTeam/m_LstTab_1:TabScript.onClick");
			play.Do("call GroupLienDauDef.ButtonChooseHerosClick");
			play.Do("call GroupLienDauDef.ButtonChooseOkClick");
			Assert.Equal("2", Order(1));
			Assert.Equal(new Vector2(0, 0), CardAt(1).GetComponent<RectTransform>().anchoredPosition);

			// Save sends the arranged team, and the message that follows shows the reply was
			// handled.
			play.Do("call GroupLienDauDef.ButtonSaveClick");
			Assert.Contains("Text: \"Đã lưu đội hình liên đấu\"", Play.Show());
		}
	}

	[Fact]
	public void ACardDroppedAwayFromTheSlotsGoesBackAndABadLoadKeepsNoTeams()
	{
		using (Play play = new Play())
		{
			OpenLeague(play);
			play.Do("call PanelLiendau.ShowGroupDef");
			// 900,900 lies outside every slot; one second later the card's anchor is back at
			// -300,0.
			Drag(play, 0, "900,900");
			play.Do("wait 1");
			Assert.Equal(new Vector2(-300, 0), GameObject.Find(Card).GetComponent<RectTransform>().anchoredPosition);
		}

		// World() parses a fresh copy of world.json, so this edit only affects the second Play.
		// RemoveAt(2) drops the third item of uData in the first LIENDAU_GET_LIST_TEAM reply.
		JObject world = Play.World();
		((JArray)world["LIENDAU_GET_LIST_TEAM"][0]["value"]["uData"]).RemoveAt(2);
		// A new Play on the edited world; Dispose already stopped the server of the first session.
		using (Play play = new Play(world))
		{
			OpenLeague(play);
			string screen = Play.Show();
			Assert.Contains("Text: \"Lỗi tải dữ liệu đội hình\"", screen);
			Assert.Contains(Panel + "m_GroupMain/m_LstTxtTeam_0  Text: \"\"", screen);
		}
	}

	[Fact]
	public void TheAttackTeamsFaceTheOpponentsTeams()
	{
		using (Play play = new Play())
		{
			OpenLeague(play);
			// Three opponent teams: the first holds heroes 2 and 3 and the other two are empty.
			// With two heroes, head 1 is shown and head 2 is not.
			List<List<int>> opponent = new List<List<int>> { new List<int> { 2, 3 }, new List<int>(), new List<int>() };
			// This calls the component directly instead of going through the command line, so
			// Play.Settle must run frames before the screen is read.
			Object.FindObjectOfType<PanelLiendau>().ShowGroupAttack("u42", "Bạch Vân", opponent);
			Play.Settle();
			string screen = Play.Show();
			const string Atk = Panel + "m_GroupAttack/";
			Assert.Contains(Atk + "m_TxtOpponent  Text: \"Bạch Vân\"", screen);
			Assert.NotNull(Play.Line(screen, Atk + "m_LstOppHead_1"));
			Assert.Null(Play.Line(screen, Atk + "m_LstOppHead_2"));
			Assert.Contains(Atk + "m_PanelFormation/m_GoPanelSort/m_PrefabCardHero(Clone)/labelName  Text: \"Mộ Dung Tuyết\"", screen);
			Assert.NotNull(Play.Line(screen, Atk + "m_PanelFormation/m_LstGoSlot_0/m_GoSword"));
			// Opening the attack group hides the defence group.
			Assert.Null(Play.Line(screen, Panel + "m_GroupDef"));
		}
	}
}
