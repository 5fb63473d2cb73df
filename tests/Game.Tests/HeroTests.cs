/*
 * Drives the hero screens with Play's typed commands and checks the text dump Play.Show returns,
 * where each line is an object's path and then its Text or Image. The commands are "load" for a
 * scene, "call" for a path:Component.method or Script.method, and "type" for text in an input.
 * Rows cuts a dump into the rows of one list and Row picks a row by hero name, while Toast reads
 * the newest toast line. CardHeroes and Upgrade open the hero list or the first hero's upgrade
 * screen. Tests that need other server answers edit the JObject from Play.World() before handing
 * it to Play, and each test holds its Play in a using block.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The hero screens' jobs (the hero list and souls, summons, hero details, nurture, stars, the
/// free soul, the first run, renaming, the summon results), through the player and the server
/// stand-in, as typed commands; then the rules they rest on.
/// </summary>
public class HeroTests
{
	/// <summary>
	/// Prefix shared by the hero list and the soul list; only the tab name after it differs.
	/// </summary>
	const string Form = "Canvas/Panel/PanelCenter/Form/";
	/// <summary>
	/// Every row of a pooled list carries this same cell name, so Rows tells rows apart by where
	/// their header line falls, not by path. A call on a path ending here reaches the first row, as
	/// the details opened from HeroRow, which are Hoàng Lân's, show.
	/// </summary>
	const string Cell = "/m_VPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
	const string HeroRow = Form + "CardHero" + Cell;
	const string SoulRow = Form + "PieceSoul" + Cell;
	/// <summary>
	/// Items in the inventory list are reached under this path, either by object name, such as
	/// HeroCard, or by the first pooled cell.
	/// </summary>
	const string Bag = "Canvas/ItemUseScene/viewList/m_ScrollRect/content/";

	/// <summary>The rows of a list, in order, each the lines under its cell.</summary>
	static List<string> Rows(string screen, string cell)
	{
		// A line equal to cell opens a new empty row, and later lines under cell + "/" join the
		// newest row with the cell prefix cut off. Row text therefore reads "/NameHero  Text: ..."
		// with one line per child. For lines "X", "X/A", "Y", "X/B" and cell "X", the result is
		// one row "/A\n/B\n". Other lines neither end nor join a row, and children seen before any
		// header are dropped by the Count check.
		List<string> rows = new List<string>();
		foreach (string line in screen.Split('\n'))
		{
			if (line == cell) rows.Add("");
			else if (line.StartsWith(cell + "/") && rows.Count > 0) rows[rows.Count - 1] += line.Substring(cell.Length) + "\n";
		}
		// Empty when the cell never appears, so indexing into the result then throws.
		return rows;
	}

	static string Row(List<string> rows, string name)
	{
		// Single throws unless exactly one row has the name, and the quotes around it keep a
		// longer name containing it from matching.
		return rows.Single(row => row.Contains("/NameHero  Text: \"" + name + "\""));
	}

	static string Toast()
	{
		// The trailing space keeps the toast's child paths out; the result is null when no toast
		// line is in the dump.
		return Play.Show().Split('\n').LastOrDefault(l => l.StartsWith("Toast/m_TxtUI "));
	}

	static Play CardHeroes(JObject world = null)
	{
		Play play = new Play(world);
		play.Do("load CardHeroScene");
		return play;
	}

	/// <summary>The upgrade screen of hero 3, reached as the hero details' button reaches it.</summary>
	static Play Upgrade(JObject world = null)
	{
		// The first hero row is Hoàng Lân, so the details and then the upgrade screen are his. The
		// scene check stops the test here if the button did not lead on.
		Play play = CardHeroes(world);
		play.Do("call " + HeroRow + ":CardHeroItemScript.onClick");
		play.Do("call HeroInfoPopupScript.upgradeHero");
		Assert.True(Play.SceneIs("UpgradeHeroScene"));
		return play;
	}

	[Fact]
	public void TenSoulsOfAHeroNotOwnedSummonIt()
	{
		using (Play play = CardHeroes())
		{
			List<string> heroes = Rows(Play.Show(), HeroRow);
			// By name: Hoàng Lân first.
			Assert.Contains("/NameHero  Text: \"Hoàng Lân\"", heroes[0]);
			Assert.Contains("/Attack  Text: \"182\"", heroes[0]);
			// Consecutive lines: star1 on and star2 off is a one-star hero, against three stars
			// for Lạc Phong below.
			Assert.Contains("/star1  Image: Images/Common/Icon/star_on\n/star2  Image: Images/Common/Icon/star_off", heroes[0]);
			// The active flag appears for Lạc Phong but not for the first row.
			Assert.DoesNotContain("/m_flagActive", heroes[0]);
			string lacPhong = Row(heroes, "Lạc Phong");
			Assert.Contains("/star3  Image: Images/Common/Icon/star_on\n/star4  Image: Images/Common/Icon/star_off", lacPhong);
			Assert.Contains("/m_flagActive", lacPhong);

			play.Do("call Canvas/CardHeroScene/tabPieceSoul:TabScript.onClick");
			List<string> souls = Rows(Play.Show(), SoulRow);
			Assert.Contains("/NameHero  Text: \"Bảo Ngọc\"", souls[0]);
			Assert.Contains("/Soul  Text: \"Tàn hồn: 12\"", souls[0]);
			// Bảo Ngọc is not owned and has twelve souls, at least the ten a summon needs, so his
			// row offers the call button.
			Assert.Contains("/btnCall", souls[0]);
			// Twelve souls of Trần Vũ, whom the player has: no call.
			Assert.Contains("/Soul  Text: \"Tàn hồn: 12\"", Row(souls, "Trần Vũ"));
			Assert.DoesNotContain("/btnCall", Row(souls, "Trần Vũ"));

			// SoulRow reaches the first soul row, Bảo Ngọc, who is hero 4 in the world's
			// LIST_SOUL.
			play.Do("call " + SoulRow + ":CardHeroItemScript.callHero");
			Assert.Contains("CanvasPopup/HeroCall(Clone)/labelName  Text: \"<color='yellow'>Bảo Ngọc</color>\"", Play.Show());
			Assert.True(UserModel.User.hasHero(4));
			// The soul list is drawn again after the summon, and its first row no longer offers a
			// call.
			Assert.DoesNotContain("/btnCall", Rows(Play.Show(), SoulRow)[0]);
		}
	}

	[Fact]
	public void NineSoulsShowNoCallButtonAndTheHeroListPopupSummonsItsHero()
	{
		JObject world = Play.World();
		// Drops hero 4's souls from twelve to nine before Play starts, one short of a summon.
		foreach (JToken soul in world["LIST_SOUL"]["value"]["aHero"])
		{
			if ((int)soul["heroId"] == 4) soul["soul"] = 9;
		}
		using (Play play = CardHeroes(world))
		{
			play.Do("call Canvas/CardHeroScene/tabPieceSoul:TabScript.onClick");
			List<string> souls = Rows(Play.Show(), SoulRow);
			Assert.Contains("/Soul  Text: \"Tàn hồn: 9\"", souls[0]);
			// Nine is too few for Bảo Ngọc and Trần Vũ is already owned, so no row offers the
			// call.
			Assert.True(souls.All(row => !row.Contains("/btnCall")));

			// Outside the hero screen the summon is the open hero list's.
			play.Do("call MenuBottomScript.onHomeSceneClick");
			// Slot 2 is empty in the default world, so its add button opens the hero list popup.
			play.Do("call Canvas/HomeScene/m_HSHeroes/m_HeroEquip_2:HeroEquipScript.onAddClick");
			// The popup's first cell is Hoàng Lân, and the summon popup names him rather than any
			// soul-list hero.
			play.Do("call CanvasPopup/PopupListHero(Clone)" + Cell + ":CardHeroItemScript.callHero");
			Assert.Contains("HeroCall(Clone)/labelName  Text: \"<color='yellow'>Hoàng Lân</color>\"", Play.Show());
		}
	}

	[Fact]
	public void HeroDetailsShowStatsSkillsAndFatesAndOpenTheEncyclopedia()
	{
		using (Play play = CardHeroes())
		{
			play.Do("call " + HeroRow + ":CardHeroItemScript.onClick");
			string screen = Play.Show();
			const string Popup = "CanvasPopup/HeroInfoPopup(Clone)/";
			Assert.Contains(Popup + "NameHero  Text: \"Hoàng Lân\"", screen);
			Assert.Contains(Popup + "m_TxtDamage  Text: \"203\"", screen);
			Assert.Contains("m_TxtSkillName  Text: \"Liệt Hỏa Trận\"", screen);
			Assert.Contains(Popup + "NameFate  Text: \"Ra trận cùng Lạc Phong\"", screen);
			Assert.Contains(Popup + "upgrade  Text: \"Tiến hóa\"", screen);
			// Selecting the third fate turns its border image on.
			play.Do("call HeroInfoPopupScript.duyenPhan3Click");
			Assert.Contains(Popup + "dp_3  Image: Images/Common/Border/dp_border_on", Play.Show());

			play.Do("call HeroInfoPopupScript.onSearch");
			// The encyclopedia fills in later, so the test waits, with a limit of 5, for a grid
			// cell to show a hero image.
			Play.Until(() => Play.Show().Contains("PanelCenter/Form/Hero" + Cell + "/hero"), 5);
			screen = Play.Show();
			Assert.True(Play.SceneIs("CatalougeScene"));
			// Met heroes show their heads; Bảo Ngọc, not met, shows none.
			List<string> grid = Rows(screen, "Canvas/PanelCenter/Form/Hero" + Cell);
			// The third grid cell shows head 3, Hoàng Lân's id, and the fourth shows the
			// empty-item icon.
			Assert.Contains("/hero  Image: Images/Hero/Head/3", grid[2]);
			Assert.Contains("/hero  Image: Images/Common/Icon/item_none", grid[3]);

			// An item's details stay open outside the inventory, without the upgrade row, and close whole.
			play.Do("call Canvas/CatalougeScene/tabItem:TabScript.onClick");
			play.Do("call Canvas/PanelCenter/Form/Item" + Cell + ":CatalougeHeroItemScript.onClick");
			screen = Play.Show();
			Assert.Contains("CanvasPopup/PopupItemInfor(Clone)/name  Text: \"Thanh Phong Kiếm\"", screen);
			// No line under the buttons path, so the upgrade row is absent outside the inventory.
			Assert.Null(Play.Line(screen, "CanvasPopup/PopupItemInfor(Clone)/buttons"));
			play.Do("call PopupItemInfor.onClose");
			Assert.False(Play.Shown("CanvasPopup/PopupItemInfor(Clone)"));
		}
	}

	[Fact]
	public void NurtureShowsTheRollSignedAndKeepsItOnAccept()
	{
		using (Play play = Upgrade())
		{
			// The nurture popup shows the stat as base plus green gain, here 180+20, with the pill
			// count held and the count needed.
			play.Do("call UpgradeHeroScene.onBoiduongClick");
			const string Popup = "CanvasPopup/HeroUpPowerPopup(Clone)/";
			string screen = Play.Show();
			Assert.Contains(Popup + "m_TxtDamage  Text: \"180+<color=green>20</color>\"", screen);
			Assert.Contains(Popup + "m_TxtNumBoiduongdan  Text: \"30\"", screen);
			Assert.Contains(Popup + "m_DesBoiduongdan  Text: \"Yêu cầu 2 bồi dưỡng đan!\"", screen);

			play.Do("call HeroUpPowerPopupScript.boiduong");
			const string Done = "CanvasPopup/HeroUpPowerDonePopup(Clone)/";
			screen = Play.Show();
			// The new values start from the kept total, 180 + 20 = 200. A gain shows green with +,
			// a loss red with -, and an unchanged stat, hp here, has no sign.
			Assert.Contains(Done + "m_TxtDamageNew  Text: \"200+<color=green>6</color>\"", screen);
			Assert.Contains(Done + "m_TxtDefenseNew  Text: \"100-<color=red>3</color>\"", screen);
			Assert.Contains(Done + "m_TxtHpNew  Text: \"1500\"", screen);

			play.Do("call HeroUpPowerDoneScript.acceptBoiDuong");
			Assert.DoesNotContain("HeroUpPowerDonePopup(Clone)", Play.Show());

			// Quick nurture keeps the ten advanced rolls at once.
			play.Do("call " + Popup + "togAuto:Toggle.set_isOn true");
			play.Do("call HeroUpPowerPopupScript.changeTogAuto");
			play.Do("call " + Popup + "tog4:Toggle.set_isOn true");
			play.Do("call HeroUpPowerPopupScript.changeTog");
			play.Do("call HeroUpPowerPopupScript.boiduong");
			screen = Play.Show();
			// 26 is the earlier 20 plus the 6 accepted above.
			Assert.Contains(Popup + "m_TxtDamage  Text: \"180+<color=green>26</color>\"", screen);
			Assert.Contains(Popup + "m_TxtTiemluc  Text: \"4\"", screen);
			Assert.DoesNotContain("HeroUpPowerDonePopup(Clone)", screen);

			// With no kind chosen, the last choice stays.
			play.Do("call " + Popup + "tog4:Toggle.set_isOn false");
			play.Do("call HeroUpPowerPopupScript.changeTog");
			HeroUpPowerPopupScript nurture = UnityEngine.Object.FindObjectOfType<HeroUpPowerPopupScript>();
			// These are the values that tog4 with auto on left behind: clearing every kind does
			// not reset them.
			Assert.Equal(1, nurture.typeBoiduong);
			Assert.Equal(10, nurture.numberBd);
		}
	}

	[Fact]
	public void TheStarUpgradeShowsTheNextStarAndTheFreeSoulIsClaimed()
	{
		using (Play play = Upgrade())
		{
			// Hoàng Lân holds fourteen souls at one star.
			Assert.Contains("Script/m_TxtSoul  Text: \"Tàn hồn: 14\"", Play.Show());
			play.Do("call UpgradeHeroScene.onUpgradeStarClick");
			const string Popup = "CanvasPopup/PopupSaoUpgrade(Clone)/";
			string screen = Play.Show();
			// The star row shows the current single star, and the x_ row shows the two stars the
			// upgrade gives.
			Assert.Contains(Popup + "star1  Image: Images/Common/Icon/star_on", screen);
			Assert.Contains(Popup + "star2  Image: Images/Common/Icon/star_off", screen);
			Assert.Contains(Popup + "x_star2  Image: Images/Common/Icon/star_on", screen);
			Assert.Contains(Popup + "x_star3  Image: Images/Common/Icon/star_off", screen);
			// Fourteen souls held; the second star needs ten.
			Assert.Contains(Popup + "number_Hon  Text: \"14/10\"", screen);
			// Upgrading spends ten souls, leaving 14 - 10 = 4 at two stars, and closes the popup.
			play.Do("call PopupSaoUpgrade.upgradeSao");
			screen = Play.Show();
			Assert.DoesNotContain("PopupSaoUpgrade(Clone)", screen);
			Assert.Contains("Script/m_TxtStar  Text: \"Sao: 2\"", screen);
			Assert.Contains("Script/m_TxtSoul  Text: \"Tàn hồn: 4\"", screen);
			play.Do("call UpgradeHeroScene.onUpgradeStarClick");
			screen = Play.Show();
			Assert.Contains(Popup + "x_star3  Image: Images/Common/Icon/star_on", screen);
			// The next star needs twenty, so the four souls held show as 4/20.
			Assert.Contains(Popup + "number_Hon  Text: \"4/20\"", screen);
			play.Do("call PopupSaoUpgrade.close");

			play.Do("call UpgradeHeroScene.onSoulFreeClick");
			Assert.Contains("PopupSoulFree(Clone)/labelText  Text: \"Nhận tàn hồn \\nmiễn phí\"", Play.Show());
			// The free claim adds nine souls, 4 + 9 = 13, and shows the summon popup for the hero.
			play.Do("call PopupSoulFree.soulFreeReceive");
			screen = Play.Show();
			Assert.Contains("Script/m_TxtSoul  Text: \"Tàn hồn: 13\"", screen);
			Assert.Contains("HeroCall(Clone)/labelName  Text: \"<color='yellow'>Hoàng Lân</color>\"", screen);
		}
	}

	[Fact]
	public void TheFreeSoulWaitsForItsCountdown()
	{
		JObject world = Play.World();
		// A countdown of 3600 seconds, one hour, left on the free soul.
		world["SOUL_FREE_STATUS"]["value"]["aLong"] = new JArray(3600);
		using (Play play = Upgrade(world))
		{
			play.Do("call UpgradeHeroScene.onSoulFreeClick");
			// Either 01:00:00 or a few seconds less, depending on the time passed before the dump.
			Assert.Matches("PopupSoulFree\\(Clone\\)/labelTime  Text: \"(01:00:00|00:59:5\\d)\"", Play.Show());
			play.Do("call PopupSoulFree.soulFreeReceive");
			Assert.Contains("\"Chưa thể nhận tàn hồn miễn phí\"", Toast());
			// The refusal leaves the popup open.
			Assert.Contains("PopupSoulFree(Clone)", Play.Show());
		}
	}

	[Fact]
	public void TheFirstRunNeedsAHeroAndANameAndStripsTags()
	{
		JObject world = Play.World();
		// No heroes at login, as on a first run.
		world["LOGIN"]["value"]["aHero"] = new JArray();
		using (Play play = new Play(world))
		{
			play.Do("load BasicHeroScene");
			Assert.Contains("Heroes/Hero_2/m_TxtName  Text: \"Trần Vũ\"", Play.Show());
			// Confirming with no hero chosen is refused with a toast.
			play.Do("call BasicHeroScene.onConfirm");
			Assert.Contains("\"Bạn hãy chọn tướng đầu tiên!\"", Toast());

			play.Do("call Canvas/BasicHeroScene/Heroes/Hero_2:BasicHeroScript.onClick");
			// Choosing Hero_2, Trần Vũ, shows card image 2.
			Assert.Contains("Canvas/BasicHeroScene/m_ImgHero  Image: Images/Hero/Card/2", Play.Show());
			// A name made only of tags is empty once the tags are stripped, so confirm asks for a
			// name.
			play.Do("type Canvas/BasicHeroScene/m_IfName <b></b>");
			play.Do("call BasicHeroScene.onConfirm");
			Assert.Contains("\"Bạn hãy nhập tên!\"", Toast());

			// A hero of the first run is not the player's yet.
			play.Do("call BasicHeroScene.onHelp");
			play.Do("call HeroInfoPopupScript.onSearch");
			Assert.Contains("\"Bạn chưa sở hữu tướng này\"", Toast());
			play.Do("call HeroInfoPopupScript.upgradeHero");
			Assert.Contains("\"Bạn không sở hữu tướng này\"", Toast());
			Assert.True(Play.SceneIs("BasicHeroScene"));
			play.Do("call HeroInfoPopupScript.onCancel");

			// The tags are stripped and Vân Phi alone is kept as the screen name.
			play.Do("type Canvas/BasicHeroScene/m_IfName <b>Vân Phi</b>");
			play.Do("call BasicHeroScene.onConfirm");
			Assert.True(Play.SceneIs("HomeScene"));
			Assert.Equal("Vân Phi", UserModel.User.baseInfo.screenname);
			// The avatar id is the chosen hero's, 2, and he takes line-up slot 0.
			Assert.Equal(2, UserModel.User.baseInfo.idAvatar);
			Assert.Contains("m_HeroEquip_0/m_TxtName  Text: \"Trần Vũ\"", Play.Show());
		}
	}

	[Fact]
	public void RenamingAsksForANameThenConfirmsIt()
	{
		using (Play play = new Play())
		{
			play.Do("load ItemUseScene");
			play.Do("call PopupChangeName.showYourSelf");
			// An empty name is refused before any confirm.
			play.Do("call PopupChangeName.onOkay");
			Assert.Contains("\"Bạn phải nhập tên mới!\"", Toast());

			play.Do("type CanvasPopup/Popup_ChangeName(Clone)/inputUI Long Vương");
			play.Do("call PopupChangeName.onOkay");
			// A given name leads to a confirm popup that shows it in yellow.
			Assert.Contains("sang <color='#ffff00'>Long Vương</color> không?", Play.Show());
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Contains("\"Đổi tên thành công!\"", Toast());
			Assert.Equal("Long Vương", UserModel.User.baseInfo.screenname);
			// The rename uses up item 11: none is left.
			Assert.Equal(0, UserModel.User.getItemUse(11).count);
		}
	}

	[Fact]
	public void HeroCardsShowTheHeroOrItsSoulsAndSkinPiecesTheSkin()
	{
		JObject world = Play.World();
		// One card: Trần Vũ as 17 souls; ten cards: three heroes as souls; a skin for a week.
		world["ITEM_CALL_HERO"] = JObject.Parse("{'type': 'CommonVector', 'value': {'aLong': [2, 2, 17, 5]}}");
		world["CALL_CARD_HERO"] = JObject.Parse("{'type': 'CommonVector', 'value': {'aLong': [2, 1, 5, 2, 2, 22, 2, 3, 9]}}");
		// 604800 seconds is seven days: 7 × 24 × 3600.
		world["CALL_SKIN"] = JObject.Parse("{'type': 'CommonVector', 'value': {'aLong': [604800, 0]}}");
		using (Play play = new Play(world))
		{
			play.Do("load ItemUseScene");
			play.Do("call " + Bag + "HeroCard:ItemUse.itemClick");
			play.Do("call PopupItemView.UseItem");
			// Trần Vũ is the player's already: he comes as souls.
			Assert.Contains("HeroCall(Clone)/labelName  Text: \"<color='yellow'>Trần Vũ</color>\\n<size='20'><i>(Đã có tướng này, tướng sẽ chuyển thành 10 tàn hồn)</i></size>\"", Play.Show());
			play.Do("call PopUpCallHero.close");

			play.Do("call " + Bag + "HeroCard:ItemUse.itemClick");
			play.Do("call PopupItemView.UseItemX10");
			// The ten-card result popup has one row per called hero, three from CALL_CARD_HERO.
			List<string> called = Rows(Play.Show(), "CanvasPopup/PopupListHeroCall(Clone)/listHero/m_ScrollRect/content/m_CellPrefabs_0(Clone)");
			Assert.Equal(3, called.Count);
			// Lạc Phong is already in the line-up, so he comes as ten souls.
			Assert.Contains("/m_NameHero  Text: \"Lạc Phong\"\n/m_Desc  Text: \"Tàn hồn: 10\"", called[0]);
			play.Do("call PopupListHeroCallScript.nhanHero");

			// The first cell of tab 6 is the skin item.
			play.Do("call Canvas/ItemUseScene/tabGroups/Tab_6:TabScript.onClick");
			play.Do("call " + Bag + "m_CellPrefabs_0(Clone):ItemUse.itemClick");
			play.Do("call PopupItemView.UseItem");
			Assert.Contains("HeroSkin(Clone)/labelName  Text: \"<color='yellow'>Chiến Bào Đỏ</color>\"", Play.Show());
			play.Do("call PopUpCallSkin.close");
			// The week from CALL_SKIN shows as 07:00 in the message.
			Assert.Contains("skin tướng Chiến Bào Đỏ trong <color=red>07:00</color>", Play.Show());
		}
	}
}
