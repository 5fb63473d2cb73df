/*
 * Covers the SortHeroCard line-up scene and the popups opened from it: card swaps by drag, the
 * hero picker, saved teams, the class-counter chart, and the eight-trigram formation with its
 * upgrade. Each test opens the scene through OpenLineUp, which boots a Play (server plus player)
 * and clicks the bottom menu's line-up button; some tests first edit the world JSON so the server
 * replies differently. Steps that stay on the client go through Tap, which checks that the command
 * printed nothing and then runs three frames. Steps whose replies matter go through Play.Do, which
 * waits 0.6 s of frames. Results are read from the screen lines of Play.Show and from
 * UserModel.User.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle line-up (scene SortHeroCard), the saved teams, the class-counter chart and the
/// eight-trigram formation, through the player and the server stand-in, as typed commands.
/// </summary>
public class LineUpTests
{
	/// <summary>
	/// Paths of the popups, which appear as clones under CanvasPopup. Upgrade points at the first
	/// cell of the upgrade list.
	/// </summary>
	const string Scene = "Canvas/SortCardScene/";
	const string Teams = "CanvasPopup/PopupSaveTeam(Clone)/";
	const string BatQuai = "CanvasPopup/PopupBatQuai(Clone)/";
	const string Upgrade = "CanvasPopup/PopupUpgradeBatQuai(Clone)/scrollview/m_ScrollRect/content/m_CellPrefabs_0(Clone)/";
	/// <summary>
	/// The first cell of a virtual-pool list, used in both PopupListHero and PopupListHeroBatQuai;
	/// clicking it picks the first hero offered.
	/// </summary>
	const string PickerCell = "m_VPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";

	/// <summary>The card that sits in the line-up's panel i.</summary>
	static string Card(int panel)
	{
		// Panel i holds a child that is also named i, e.g. Card(1) is
		// Canvas/SortCardScene/lstPanel_1/1/card.
		return Scene + "lstPanel_" + panel + "/" + panel + "/card";
	}

	/// <summary>
	/// A null world lets Play load world.json. The caller owns the returned Play and must dispose
	/// it.
	/// </summary>
	static Play OpenLineUp(JObject world = null)
	{
		Play play = new Play(world);
		play.Do("call MenuBottomScript.onSortHeroCardScene");
		return play;
	}

	/// <summary>A typed command that sends nothing to the server, then a few frames.</summary>
	static void Tap(string command)
	{
		// The empty Execute result is the check. Three frames of 1/30 s let UI callbacks run
		// without waiting on real time.
		Assert.Equal("", Player.Execute(command));
		Play.Frames(3);
	}

	/// <summary>A drag of card from over card onto (none when -1), left again before the drop when leave.</summary>
	static void Drag(int from, int onto, bool leave = false)
	{
		// OnBeginDrag, then OnPointerEnter on the target unless onto is -1, then OnEndDrag on the
		// dragged card. leave sends OnPointerExit to Card(onto), so it needs onto >= 0.
		Tap("call " + Card(from) + ":CardHeroSorting.OnBeginDrag");
		if (onto >= 0)
		{
			Tap("call " + Card(onto) + ":CardHeroSorting.OnPointerEnter");
		}
		if (leave)
		{
			Tap("call " + Card(onto) + ":CardHeroSorting.OnPointerExit");
		}
		// The end always goes to the card that was dragged; whether a swap happens depends on the
		// last enter or exit before it.
		Tap("call " + Card(from) + ":CardHeroSorting.OnEndDrag");
	}

	[Fact]
	public void TheLineUpShowsTheBattleHeroesAndSavesASwap()
	{
		using (Play play = OpenLineUp())
		{
			string screen = Play.Show();
			// imgHero follows the hero in the panel and imgNumber follows the panel's slot. Panel
			// 2 holds no hero, so its card is transparent (Alpha 0).
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/1", screen);
			Assert.Contains(Card(0) + "/imgNumber  Image: Images/SortCardScene/1", screen);
			Assert.Contains(Card(1) + "/imgHero  Image: Images/Hero/Card/2", screen);
			Assert.Contains(Card(2) + "  Alpha: 0", screen);
			Assert.Contains(Scene + "labelName  Text: \"Lạc Phong\"", screen);
			// Lạc Phong's attack at level 10: 150 and 2.5 a level.
			Assert.Contains(Scene + "labelAtk  Text: \"172\"", screen);

			// Dropped on no other card, the card goes back.
			Drag(0, -1);
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/1", Play.Show());
			// Passed over another card and dropped beside it, it goes back too.
			Drag(0, 1, leave: true);
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/1", Play.Show());

			// A full enter-then-end drag swaps the heroes: panel 0 now holds hero 2 and panel 1
			// holds hero 1, while imgNumber stays with the panel.
			Drag(0, 1);
			screen = Play.Show();
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/2", screen);
			Assert.Contains(Card(0) + "/imgNumber  Image: Images/SortCardScene/1", screen);
			Assert.Contains(Card(1) + "/imgHero  Image: Images/Hero/Card/1", screen);

			// onSortHeroCardDone returns to HomeScene, and slotNumber follows the swap: hero 2 is
			// in slot 0 and hero 1 in slot 1.
			play.Do("call SortCardScene.onSortHeroCardDone");
			Assert.True(Play.SceneIs("HomeScene"));
			Assert.Equal(0, UserModel.User.getHero(2).slotNumber);
			Assert.Equal(1, UserModel.User.getHero(1).slotNumber);
		}
	}

	[Fact]
	public void AHeroPickedTakesTheCardOfTheHeroShown()
	{
		JObject world = Play.World();
		// aHero[2] is set to 333, a value found nowhere else, so the label can only match if it is
		// read from this reply.
		world["HERO_FULL_INFO"]["value"]["aHero"][2]["attack"] = 333;
		using (Play play = OpenLineUp(world))
		{
			// Clicking panel 1's card makes Trần Vũ the shown hero, so changeHero replaces the
			// card in panel 1 and leaves panel 0 alone.
			Tap("call " + Card(1) + ":CardHeroSorting.OnPointerClick");
			Assert.Contains(Scene + "labelName  Text: \"Trần Vũ\"", Play.Show());
			play.Do("call SortCardScene.btnClick changeHero");
			// The first hero offered is Hoàng Lân; his card image is 3 and he lands in panel 1.
			play.Do("call CanvasPopup/PopupListHero(Clone)/" + PickerCell + ":CardHeroItemScript.onClick");
			string screen = Play.Show();
			Assert.Contains(Card(1) + "/imgHero  Image: Images/Hero/Card/3", screen);
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/1", screen);
			Assert.Contains(Scene + "labelName  Text: \"Hoàng Lân\"", screen);
			// The fates changed: his full attack comes from HERO_FULL_INFO.
			Assert.Contains(Scene + "labelAtk  Text: \"333\"", screen);
		}
	}

	[Fact]
	public void SavedTeamsAreListedRenamedAddedSavedAndUsed()
	{
		// USE_TEAM is deleted so that a choice left in PlayerPrefs by another test cannot change
		// which saved team opens first.
		PlayerPrefs.DeleteKey("USE_TEAM");
		using (Play play = OpenLineUp())
		{
			play.Do("call SortCardScene.CacheTeamClick");
			string screen = Play.Show();
			Assert.Contains(Teams + "listTeames/captionText  Text: \"Đội công\"", screen);
			Assert.Contains(Teams + "layoutElementTeam/m_ScrollRect/content/m_CellPrefabs_0(Clone)/txtName  Text: \"Hoàng Lân\"", screen);
			// Power: attack, defence and health of Hoàng Lân at level 5 and Lạc Phong at level 10.
			Assert.Contains(Teams + "LC_text  Text: \"2.855\"", screen);

			// An empty name is not sent: the team's name comes back.
			Tap("type " + Teams + "editNameTeam");
			Tap("call PopupSaveTeam.InputFieldChangedEvent");
			screen = Play.Show();
			Assert.Contains(Teams + "editNameTeam  InputField: \"Đội công\"", screen);
			Assert.Null(Play.Line(screen, "CanvasPopup/PopupConfirm(Clone)"));

			// With a name typed, the confirm popup's second button accepts it and the caption
			// takes the new name.
			Tap("type " + Teams + "editNameTeam Đội mạnh");
			Tap("call PopupSaveTeam.InputFieldChangedEvent");
			play.Do("call PopupConfirm.onButton2Click");
			Assert.Contains(Teams + "listTeames/captionText  Text: \"Đội mạnh\"", Play.Show());

			// After the save reloads the list, the team saved stays the one shown.
			Tap("call " + Teams + "listTeames:Dropdown.set_value 1");
			// DropDownEvent is called by hand after set_value, so the popup loads the team at
			// index 1 (Đội thủ) before SaveTeam sends it.
			play.Do("call PopupSaveTeam.DropDownEvent");
			play.Do("call PopupSaveTeam.SaveTeam");
			screen = Play.Show();
			Assert.Contains("Toast/m_TxtUI  Text: \"Lưu đội hình thành công!\"", screen);
			Assert.Contains(Teams + "listTeames/captionText  Text: \"Đội thủ\"", screen);

			// AddTeamSlot, once confirmed, adds a third team named after its number and selects
			// it.
			play.Do("call PopupSaveTeam.AddTeamSlot");
			play.Do("call PopupConfirm.onButton2Click");
			Assert.Contains(Teams + "listTeames/captionText  Text: \"Đội hình 3\"", Play.Show());

			// Using that team puts hero 3 in panel 0 and hero 1 in panel 1; hero 2 leaves the
			// battle and hero 3 gets slot 0.
			play.Do("call PopupSaveTeam.UseTeam");
			play.Do("call PopupConfirm.onButton2Click");
			screen = Play.Show();
			Assert.Contains("Toast/m_TxtUI  Text: \"Sử dụng đội hình thành công!\"", screen);
			Assert.Contains(Card(0) + "/imgHero  Image: Images/Hero/Card/3", screen);
			Assert.Contains(Card(1) + "/imgHero  Image: Images/Hero/Card/1", screen);
			Assert.False(UserModel.User.getHero(2).isBattle);
			Assert.Equal(0, UserModel.User.getHero(3).slotNumber);
		}
	}

	[Fact]
	public void TheClassCounterChartOpensAndCloses()
	{
		using (Play play = OpenLineUp())
		{
			// Opening and closing the chart go through Tap, so both are checked to send nothing.
			Tap("call SortCardScene.onClickKhacChe");
			Assert.NotNull(Play.Line(Play.Show(), "CanvasPopup/PopupKhacChe(Clone)"));
			Tap("call PopupKhacChe.onClose");
			Assert.Null(Play.Line(Play.Show(), "CanvasPopup/PopupKhacChe(Clone)"));
		}
	}

	[Fact]
	public void TheFormationTakesAHeroAndShowsItsBonusesAndTiers()
	{
		using (Play play = OpenLineUp())
		{
			// The formation opens at trigram level 2: slot 0 is free (plus icon), slot 1 is locked
			// with LV20, and the help object shows while no hero is placed.
			play.Do("call SortCardScene.onClickBatQuai");
			string screen = Play.Show();
			Assert.Contains(BatQuai + "txt_Batquailvl  Text: \"Cấp độ bát quái: 2\"", screen);
			Assert.Contains(BatQuai + "objHero_0/BG/item  Image: Images/HomeScene/plus", screen);
			Assert.Contains(BatQuai + "objHero_1/BG/item  Image: Images/HomeScene/lock", screen);
			Assert.Contains(BatQuai + "txtBlock_1  Text: \"LV20\"", screen);
			Assert.NotNull(Play.Line(screen, BatQuai + "objHelp"));

			// The player is at level 12, below 20, so the locked slot only shows a message.
			Tap("call PopupBatQuaiScript.heroClick1");
			Assert.Contains("Toast/m_TxtUI  Text: \"Bạn phải đạt level 20 để mở ô bát quái này!\"", Play.Show());

			// The picker for slot 0, then its first hero, Hoàng Lân (head 3), whose two bonus rows
			// appear with their icons and percentages.
			Tap("call PopupBatQuaiScript.heroClick0");
			play.Do("call CanvasPopup/PopupListHeroBatQuai(Clone)/" + PickerCell + ":CardHeroItemScript.onClick");
			screen = Play.Show();
			Assert.Contains(BatQuai + "objHero_0/BG/item  Image: Images/Hero/Head/3", screen);
			Assert.Contains(BatQuai + "stype_0  Image: Images/Common/Icon/icon_cong", screen);
			Assert.Contains(BatQuai + "ltype_0  Text: \"5%\"", screen);
			Assert.Contains(BatQuai + "stype_1  Image: Images/Common/Icon/icon_mau", screen);
			Assert.Contains(BatQuai + "ltype_1  Text: \"3%\"", screen);
			Assert.Null(Play.Line(screen, BatQuai + "objHelp"));
			// subTeam[0] holds eight slot entries: hero 3 in slot 0 and -1 for each empty slot.
			// Spaces are removed before comparing.
			Assert.Equal("[3,-1,-1,-1,-1,-1,-1,-1]", UserModel.User.subTeam[0].Replace(" ", ""));

			// A hero in the formation is not offered again; the clear button takes it out.
			Tap("call PopupBatQuaiScript.heroClick0");
			screen = Play.Show();
			Assert.NotNull(Play.Line(screen, "CanvasPopup/PopupListHeroBatQuai(Clone)"));
			Assert.DoesNotContain("PopupListHeroBatQuai(Clone)/" + PickerCell + "/NameHero  Text: \"Hoàng Lân\"", screen);
			play.Do("call PopupListHeroBatQuai.onClickGho");
			Assert.Contains(BatQuai + "objHero_0/BG/item  Image: Images/HomeScene/plus", Play.Show());

			Tap("call PopupBatQuaiScript.help");
			Assert.True(Play.Shown("CanvasPopup/PopupHelp(Clone)"));
			play.Do("call PopupHelp.btnClose");
			Assert.False(Play.Shown("CanvasPopup/PopupHelp(Clone)"));

			// The upgrade popup shows tier 2, 4 of 10 items and +30 for tier 3; its upgrade button
			// brings the success message.
			play.Do("call PopupBatQuaiScript.upgradeBatquai");
			screen = Play.Show();
			Assert.Contains("PopupUpgradeBatQuai(Clone)/txt_Bac  Text: \"Bậc: 2\"", screen);
			Assert.Contains("PopupUpgradeBatQuai(Clone)/txt_batquaiDan  Text: \"4/10\"", screen);
			Assert.Contains(Upgrade + "chiso1  Text: \"<color=green>+30</color>\"", screen);
			Assert.Contains(Upgrade + "des  Text: \"*Bậc: 3\"", screen);
			play.Do("call PopupUpgradeBatquaiScript.upGradeBatquaiClick");
			Assert.Contains("Toast/m_TxtUI  Text: \"Nâng cấp bát quái trận thành công!\"", Play.Show());
		}
	}

	[Fact]
	public void Branches_NoSavedTeamStoneLockLoginBonusesAndNoBonus()
	{
		JObject world = Play.World();
		// An empty STATUS_SAVE_TEAM value means there are no saved teams. Level 25 passes slot 1's
		// level 20. subTeam[1] carries bonuses from the login. BATQUAI's aLong is set to all
		// zeros.
		world["STATUS_SAVE_TEAM"]["value"] = new JObject();
		world["LOGIN"]["value"]["level"] = 25;
		world["LOGIN"]["value"]["subTeam"] = new JArray("[0,-1,-1,-1,-1,-1,-1,-1]", "[0,0,4,0,0,0,0,0]");
		world["BATQUAI"]["value"]["aLong"] = new JArray(0, 0, 0, 0, 0, 0, 0, 0);
		using (Play play = OpenLineUp(world))
		{
			// No saved team: an empty choice, no save or use button.
			play.Do("call SortCardScene.CacheTeamClick");
			string screen = Play.Show();
			// With no team saved the list shows only the empty choice, and both the save and use
			// buttons are gone.
			Assert.Contains(Teams + "listTeames/captionText  Text: \"<Trống...>\"", screen);
			Assert.Null(Play.Line(screen, Teams + "btn_Save"));
			Assert.Null(Play.Line(screen, Teams + "btn_Use"));

			play.Do("call SortCardScene.onClickBatQuai");
			screen = Play.Show();
			// The bonuses the login brings: type 3 is health.
			Assert.Contains(BatQuai + "stype_0  Image: Images/Common/Icon/icon_mau", screen);
			Assert.Contains(BatQuai + "ltype_0  Text: \"4%\"", screen);
			Assert.Null(Play.Line(screen, BatQuai + "objHelp"));

			// Level 25 reaches slot 1's level 20: the slot still needs a stone.
			Tap("call PopupBatQuaiScript.heroClick1");
			Assert.Contains("Toast/m_TxtUI  Text: \"Bạn phải dùng âm dương thạch để mở vị trí này trong Bát quái trận!\"", Play.Show());

			// With every BATQUAI value at zero, placing a hero removes all bonus rows, brings back
			// the help object and the idle animation, and resets the stored subTeam[1] to all
			// zeros.
			Tap("call PopupBatQuaiScript.heroClick0");
			play.Do("call CanvasPopup/PopupListHeroBatQuai(Clone)/" + PickerCell + ":CardHeroItemScript.onClick");
			screen = Play.Show();
			Assert.NotNull(Play.Line(screen, BatQuai + "objHelp"));
			Assert.Null(Play.Line(screen, BatQuai + "stype_0"));
			Assert.Contains(BatQuai + "ani  Spine: Idle", screen);
			Assert.Equal("[0,0,0,0,0,0,0,0]", UserModel.User.subTeam[1].Replace(" ", ""));
		}
		// Fewer bonuses than shown: the icons past them go.
		world["LOGIN"]["value"]["subTeam"] = new JArray("[0,-1,-1,-1,-1,-1,-1,-1]", "[5,0,4,0,0,0,0,0]");
		// Now only index 2 of aLong is non-zero. After a hero is placed a single health row stays,
		// and stype_1, which the login's values had shown, is removed.
		world["BATQUAI"]["value"]["aLong"] = new JArray(0, 0, 4, 0, 0, 0, 0, 0);
		using (Play play = OpenLineUp(world))
		{
			play.Do("call SortCardScene.onClickBatQuai");
			Assert.NotNull(Play.Line(Play.Show(), BatQuai + "stype_1"));
			Tap("call PopupBatQuaiScript.heroClick0");
			play.Do("call CanvasPopup/PopupListHeroBatQuai(Clone)/" + PickerCell + ":CardHeroItemScript.onClick");
			string screen = Play.Show();
			Assert.Contains(BatQuai + "stype_0  Image: Images/Common/Icon/icon_mau", screen);
			Assert.Null(Play.Line(screen, BatQuai + "stype_1"));
		}
	}
}
