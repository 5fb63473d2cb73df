/*
 * Covers the gem, martial skill, soul stone, element, talisman, ma-hoa and feeding popups. Each
 * popup is opened through a command or its static show method, and the test then reads the text
 * dump of the screen. The helpers parse that dump by path: they take a single value, the same
 * field across a list's cells in screen order, or the newest toast. Tap runs commands that send
 * nothing, Play.Do runs the other steps, and Play.Settle or Play.Frames is called before a popup
 * opened directly is read. World seeds the ma-hoa state and the feedable items that several tests
 * share.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Gems, martial skills, stones, talismans, ma-hoa skills and feeding: each job through the player
/// and the server stand-in, then the rules these screens compute.
/// </summary>
public class GemTests
{
	/// <summary>
	/// Path from a list popup down to its cells; callers prefix it with the popup's clone name.
	/// </summary>
	const string Cells = "/scrollView/m_ScrollRect/content/";

	/// <summary>
	/// Captures a fresh dump on every call, so two calls can see different frames.
	/// </summary>
	static string Line(string path)
	{
		return Play.Line(Play.Show(), path);
	}

	static string Text(string path)
	{
		string line = Line(path);
		// A missing path fails with the path in the message instead of a null reference.
		Assert.True(line != null, path + " is not shown");
		int at = line.IndexOf("Text: \"");
		// The value starts 7 characters after the Text label, past the label and the opening
		// quote, and the length leaves out the closing quote at the end of the line. For x  Text:
		// "12%", the line has 14 characters and at is 3, so Substring(10, 3) returns 12%.
		return line.Substring(at + 7, line.Length - at - 8);
	}

	/// <summary>
	/// The texts of the field in each cell under a list, in order.
	/// </summary>
	static string[] Texts(string under, string field)
	{
		// A line matches only when it starts with the prefix and has the field as a whole path
		// segment followed by two spaces. The values come back in dump order, which the list-order
		// tests rely on.
		return Play.Show().Split('\n').Where(l => l.StartsWith(under) && l.Contains("/" + field + "  Text: \""))
			.Select(l => l.Substring(l.IndexOf("Text: \"") + 7).TrimEnd('"')).ToArray();
	}

	/// <summary>
	/// The newest toast (toasts stay on the screen, see the README's known limits).
	/// </summary>
	static string Toast()
	{
		// Last throws when no toast line exists, so a test that expects a toast fails at once. The
		// trailing space in the prefix matches only the toast's text line.
		string line = Play.Show().Split('\n').Last(l => l.StartsWith("Toast/m_TxtUI "));
		return line.Substring(line.IndexOf("Text: \"") + 7).TrimEnd('"');
	}

	/// <summary>
	/// A typed command that sends nothing: a few frames show what it does.
	/// </summary>
	static void Tap(string command)
	{
		Player.Execute(command);
		// Fifteen frames give the command's popup or toast time to appear before the next read.
		Play.Frames(15);
	}

	static StoneModel Stone(int level)
	{
		// The level is set on the result of ShallowCopy, not on the table's own entry for stone 1.
		StoneModel stone = GGDataBase.DB.dataStone[1].ShallowCopy();
		stone.level = level;
		return stone;
	}

	/// <summary>
	/// The shipped world with hero 1 holding two ma-hoa points and skills 1, 2 (attack) and 101
	/// (defence) at levels 3, 0 and 1, and the player holding two feedable items (a soul cup and a
	/// trophy ring).
	/// </summary>
	static JObject World()
	{
		JObject world = Play.World();
		JObject hero = (JObject)world["LOGIN"]["value"]["aHero"][0];
		hero["starPoint"] = 2;
		// The array holds pairs of skill id and level.
		hero["aSkillMaHoa"] = new JArray(1, 3, 2, 0, 101, 1);
		JArray items = (JArray)world["ITEM_LIST"]["value"]["aItem"];
		// Items 2001 and 2002 are the ids the feeding tests look up with getItem; they open the
		// soul popup and the trophy popup.
		items.Add(JObject.Parse("{\"id\": 2001, \"itemId\": 3, \"level\": 1}"));
		items.Add(JObject.Parse("{\"id\": 2002, \"itemId\": 6, \"level\": 2}"));
		return world;
	}

	// ---- the jobs ----

	[Fact]
	public void ATalismanPickedFromTheListIsUpgraded()
	{
		using (Play play = new Play())
		{
			const string popup = "CanvasPopup/PopupUpgradeCophu(Clone)/";
			play.Do("call PopupUpgradeCophu.ShowYourself");
			// With no talisman chosen, upgrade only shows a toast, so Tap is enough here.
			Tap("call PopupUpgradeCophu.upgrade");
			Assert.Equal("Bạn phải chọn Cổ phù để nâng cấp!", Toast());

			play.Do("call PopupUpgradeCophu.selectCophu");
			// The second cell of the list holds Hổ Phù.
			string cell = "CanvasPopup/PopupListGem(Clone)" + Cells + "m_CellPrefabs_1(Clone)";
			Assert.Equal("Hổ Phù", Text(cell + "/labelName"));
			play.Do("call " + cell + ":StorageItemSelect.itemClick");
			Assert.Equal("Hổ Phù", Text(popup + "lAmuletName"));
			Assert.Equal("12%", Text(popup + "lType_0"));
			Assert.Equal("5", Text(popup + "lMaterialQty"));

			// One upgrade raises the first stat from 12% to 14%, shows a second stat at 9%, uses
			// one of the five materials and leaves the player 480 gold.
			play.Do("call PopupUpgradeCophu.upgrade");
			Assert.Equal("Nâng cấp thành công!", Toast());
			Assert.Equal("14%", Text(popup + "lType_0"));
			Assert.Equal("9%", Text(popup + "lType_1"));
			Assert.Equal("4", Text(popup + "lMaterialQty"));
			Assert.Equal(480, UserModel.User.baseInfo.gold);
		}
	}

	[Fact]
	public void TheSkillListShowsTheHighestLevelFirst()
	{
		using (Play play = new Play())
		{
			// With argument 8 the list shows the two martial skills, the level-2 skill before the
			// level-1 one.
			play.Do("call PopupListGem.ShowYourself 8");
			string list = "CanvasPopup/PopupListGem(Clone)" + Cells;
			Assert.Equal(new[] { "Thiết Sa Chưởng", "Lăng Ba Bộ" }, Texts(list, "labelName"));
			Assert.Equal(new[] { "2", "1" }, Texts(list, "labelLevel"));
			Assert.Equal(new[] { "14%", "5%" }, Texts(list, "labelStart"));
		}
	}

	[Fact]
	public void GemDetailsOpenTheUpgradeAndTheGemListForTheSlot()
	{
		using (Play play = new Play())
		{
			// The gem and skill lists are fetched first, so that getGem(301) and getKungFu(401)
			// find their entries.
			GGHttpRequest.Http.getGemList();
			GGHttpRequest.Http.getKungfuList();
			Play.Settle();
			// Slot 2 passed here comes back as the gem list's slotEquip after changeGem.
			PopupGemInfor.ShowYourself(UserModel.User.getGem(301), 2, "EquipScene");
			Play.Settle();
			Assert.Equal("Cấp: 3", Text("CanvasPopup/PopupGemInfo(Clone)/level"));
			play.Do("call PopupGemInfor.changeGem");
			Assert.False(Play.Shown("CanvasPopup/PopupGemInfo(Clone)"));
			Assert.Equal(2, Object.FindObjectOfType<PopupListGem>().slotEquip);
			// Three gems are listed for the slot, two of them of the same kind.
			Assert.Equal(new[] { "Ngọc Hồng", "Ngọc Hồng", "Ngọc Lục" }, Texts("CanvasPopup/PopupListGem(Clone)" + Cells, "labelName"));

			PopupGemInfor.ShowYourself(UserModel.User.getKungFu(401), "EquipScene");
			Play.Settle();
			play.Do("call PopupGemInfor.upgradeGem");
			Assert.Equal(401, Object.FindObjectOfType<PopupKungfuUpgrade>().id);
		}
	}

	/// <summary>
	/// The inventory's tab, its first cell's details, their upgrade, then the gem details' upgrade.
	/// </summary>
	static void OpenUpgrade(Play play, int tab)
	{
		// Each call opens the next popup. The last call opens the gem upgrade for tab 4 and the
		// skill upgrade for tab 5.
		play.Do("load InventoryScene");
		play.Do("call Script/tabGroup/Tab_" + tab + ":TabScript.onClick");
		play.Do("call Script/obj_Item/viewListItem/m_ScrollRect/content/m_CellPrefabs_0(Clone):ItemInventory.itemInfor");
		play.Do("call PopupItemInfor.upgradeItem");
		play.Do("call PopupGemInfor.upgradeGem");
	}

	[Fact]
	public void AGemIsUpgradedWithItsTwinFromTheInventory()
	{
		using (Play play = new Play())
		{
			const string popup = "CanvasPopup/PopupGemUpgrade(Clone)/";
			OpenUpgrade(play, 4);
			Assert.Equal("Cấp: 3 → 4", Text(popup + "level"));
			Assert.Equal("30<color='#00ff00'> → 40</color>", Text(popup + "labelStart"));
			Assert.Equal("Ngọc Hồng cấp 3: 1/1", Text(popup + "labelMaterial"));

			// Upgrading gem 301 from level 3 uses up its level-3 twin 303.
			play.Do("call PopupGemUpgrade.upgrade");
			Assert.Equal("Nâng cấp thành công!", Toast());
			Assert.Equal(4, UserModel.User.getGem(301).level);
			Assert.False(UserModel.User.dataGem.ContainsKey(303));
			// The material now needed is a level-4 twin, and none is owned, so the next try only
			// shows a toast.
			Assert.Equal("Ngọc Hồng cấp 4: 0/1", Text(popup + "labelMaterial"));
			// The inventory is listed again (the details' callback).
			Assert.Equal(new[] { "4", "2" }, Texts("Script/obj_Item/viewListItem/m_ScrollRect/content/", "labelLevel"));
			Tap("call PopupGemUpgrade.upgrade");
			Assert.Equal("Không đủ ngọc nguyên liệu!", Toast());
		}
	}

	[Fact]
	public void ASkillIsUpgradedWithTheSkillsInItsSlots()
	{
		using (Play play = new Play())
		{
			const string popup = "CanvasPopup/PopupKungfuUpgrade(Clone)/";
			OpenUpgrade(play, 5);
			Tap("call PopupKungfuUpgrade.upgrade");
			Assert.Equal("Chọn võ công nguyên liệu!", Toast());

			// The list leaves out the skill upgraded; a slot tapped gives its skill back.
			play.Do("call PopupKungfuUpgrade.addKungFu");
			string cell = "CanvasPopup/PopupListGem(Clone)" + Cells + "m_CellPrefabs_1(Clone)";
			Assert.Equal(new[] { "Lăng Ba Bộ" }, Texts("CanvasPopup/PopupListGem(Clone)" + Cells, "labelName"));
			play.Do("call " + cell + ":StorageItemSelect.itemClick");
			Assert.Equal("Lăng Ba Bộ 1", Text(popup + "slots_0/name"));
			// One level-1 material raises the shown stat from 14% to 15.5%.
			Assert.Equal("14%<color='#00ff00'> → 15.5%</color>", Text(popup + "labelStart"));
			Tap("call " + popup + "slots_0:KungFuSlot.subKungFu");
			// With the slot emptied, the level preview stays at 2 → 2 and the materials list is
			// empty again.
			Assert.Equal("Cấp: 2 → 2", Text(popup + "level"));
			Assert.Empty(Object.FindObjectOfType<PopupKungfuUpgrade>().materials);

			play.Do("call PopupKungfuUpgrade.addKungFu");
			play.Do("call " + cell + ":StorageItemSelect.itemClick");
			play.Do("call PopupKungfuUpgrade.upgrade");
			Assert.Equal("Nâng cấp thành công!", Toast());
			// Skill 401 reaches level 3, material 402 is gone, and the cleared slot and the
			// relisted inventory both show this.
			Assert.Equal(3, UserModel.User.getKungFu(401).level);
			Assert.False(UserModel.User.dataKungfu.ContainsKey(402));
			Assert.Equal("", Text(popup + "slots_0/name"));
			Assert.Equal(new[] { "Thiết Sa Chưởng" }, Texts("Script/obj_Item/viewListItem/m_ScrollRect/content/", "labelName"));
		}
	}

	[Fact]
	public void AStoneIsFusedThenSocketed()
	{
		using (Play play = new Play())
		{
			const string popup = "CanvasPopup/PopupStoneInfo(Clone)/";
			PopupStoneUpgradeScript.ShowYourself(UserModel.User.getHero(1), Stone(3), 0, 0, "EquipScene");
			Play.Settle();
			// With none of the level-3 stone owned, the action reads Ghép and leads to the fusion
			// popup.
			Assert.Equal("Sở hữu 0 Đá Hồn Hỏa cấp 3", Text(popup + "labelnumberSohuu"));
			Assert.Equal("Ghép", Text(popup + "Action_btn"));
			Assert.Contains(popup + "item1/m_ImgItem  Image: Images/Stone/1_3", Play.Show());

			play.Do("call PopupStoneUpgradeScript.upgradeGem");
			const string fusion = "CanvasPopup/PopupUpgradeSoulStone(Clone)/";
			Assert.Equal("Đá Hồn Hỏa cấp 3", Text(fusion + "m_TxtName"));
			// Each slot shows owned over needed, and this stone has no third slot.
			Assert.Equal("3/3", Text(fusion + "m_Slot1/m_TxtNum"));
			Assert.Equal("12/10", Text(fusion + "m_Slot2/m_TxtNum"));
			Assert.False(Play.Shown(fusion + "m_Slot3"));

			play.Do("call PopupUpgradeSoulStone.fuse");
			// After fusing, one stone is owned, the action turns to Khảm, and tapping it closes
			// the stone popup.
			Assert.Equal("Sở hữu 1 Đá Hồn Hỏa cấp 3", Text(popup + "labelnumberSohuu"));
			Assert.Equal("Khảm", Text(popup + "Action_btn"));
			play.Do("call PopupStoneUpgradeScript.upgradeGem");
			Assert.False(Play.Shown("CanvasPopup/PopupStoneInfo(Clone)"));
		}
	}

	[Fact]
	public void ALowStoneListsItsDropMapsOpenFirst()
	{
		using (Play play = new Play())
		{
			PopupStoneUpgradeScript.ShowYourself(UserModel.User.getHero(1), Stone(1), 0, 0, "EquipScene");
			Play.Settle();
			// A level-1 stone's action reads Nhận and opens the list of maps that drop it.
			Assert.Equal("Nhận", Text("CanvasPopup/PopupStoneInfo(Clone)/Action_btn"));
			play.Do("call PopupStoneUpgradeScript.upgradeGem");
			const string maps = "CanvasPopup/PopupMapByStone(Clone)/";
			Assert.Equal("Đá Hồn Hỏa cấp 1", Text(maps + "m_TxtnameStone"));
			Assert.Equal("0/1", Text(maps + "m_TxtnumberStone"));
			string cells = maps + "m_VPool/m_ScrollRect/content/";
			// Open maps come first, so Ải 2 and Ải 1 are listed before the closed Ải 3.
			Assert.Equal(new[] { "Ải 2", "Ải 1", "Ải 3" }, Texts(cells, "m_TxtMission"));

			// Rows are picked by their mission text, because FindObjectsOfType gives no screen
			// order.
			MapStoneScript[] rows = Object.FindObjectsOfType<MapStoneScript>();
			rows.Last(r => r.m_TxtMission.text == "Ải 3").onClick();
			Assert.Equal("Map chưa được mở.", Toast());
			rows.First(r => r.m_TxtMission.text == "Ải 2").onClick();
			Play.Settle();
			Assert.Equal("Đồi Lạc Thủy - Ải 2", Text("CanvasPopup/PopupMapMission(Clone)/m_TxtName"));
			Assert.False(Play.Shown("CanvasPopup/PopupStoneInfo(Clone)"));
			// Going to an open map closes the stone popup and sets the WorldMapScene flags to
			// mission 2 for the stone upgrade.
			Assert.True(WorldMapScene.toUpgradeStone);
			Assert.Equal(2, WorldMapScene.idMissionUpgrade);
		}
	}

	[Fact]
	public void AnElementIsFusedFromItsOreOrItsOreIsLookedFor()
	{
		using (Play play = new Play())
		{
			PopupUpgradeNguyenToScript ore = Util.createPrefabWithParent("Prefabs/Scene/Equip/PopupUpgradeNguyenToScript", Util.CanvasPopupPanel).GetComponent<PopupUpgradeNguyenToScript>();
			// With 30 of 50 ore the button reads Nhận, and a click stores item 121 with 30 and 50
			// in UserModel.
			ore.fillData(120, 121, 30, 50, "Ghép từ 50 quặng hỏa", 0);
			Play.Settle();
			string popup = "CanvasPopup/PopupUpgradeNguyenToScript(Clone)/";
			Assert.Equal("Hỏa Nguyên Tố", Text(popup + "name_NT"));
			Assert.Equal("30/50", Text(popup + "item_Quang/m_TxtNum"));
			Assert.Equal("Nhận", Text(popup + "txt_Nhan"));
			play.Do("call PopupUpgradeNguyenToScript.clickGhepNguyenTo");
			Assert.Equal(121, UserModel.User.m_idItem);
			Assert.Equal(30, UserModel.User.m_StoneHave);
			Assert.Equal(50, UserModel.User.m_StoneMax);

			// With 50 of 50 and a last argument of 1, the button reads Ghép and a click closes the
			// popup.
			ore.fillData(120, 121, 50, 50, "Ghép từ 50 quặng hỏa", 1);
			Assert.Equal("Ghép", ore.txt_Nhan.text);
			play.Do("call PopupUpgradeNguyenToScript.clickGhepNguyenTo");
			Assert.False(Play.Shown("CanvasPopup/PopupUpgradeNguyenToScript(Clone)"));
		}
	}

	[Fact]
	public void TalismanDetailsAndTheRevealOfACraftedOne()
	{
		using (Play play = new Play())
		{
			int upgraded = 0;
			// The callback receives the talisman id when the upgrade popup closes, and that close
			// also takes the details popup away.
			PopupCophuInfo.showYourSelf(UserModel.User.getCophu(502), new OnPublicDataCallback[] { id => upgraded = (int)id });
			Play.Settle();
			string info = "CanvasPopup/PopupCophuInfo(Clone)/";
			Assert.Equal("Quy Phù", Text(info + "m_TxtName"));
			Assert.Equal("6%", Text(info + "m_GoParams_0"));
			play.Do("call PopupCophuInfo.onBtnClick upgrade");
			Assert.Equal("Quy Phù", Text("CanvasPopup/PopupUpgradeCophu(Clone)/lAmuletName"));
			Tap("call PopupUpgradeCophu.onClose");
			Assert.Equal(502, upgraded);
			Assert.False(Play.Shown("CanvasPopup/PopupCophuInfo(Clone)"));

			// These arguments show the crafted Quy Phù with 12% as its first stat.
			play.Do("call Popup_Ghep_Cophu.showYourSelf 37 12 8");
			string open = "CanvasPopup/Cophu_open(Clone)/";
			Assert.Equal("Quy Phù", Text(open + "m_name"));
			Assert.Equal("12%", Text(open + "m_point1"));
			Assert.True(Play.Shown(open + "obj_icon"));
		}
	}

	[Fact]
	public void AMaHoaSkillIsUpgradedWithAPoint()
	{
		using (Play play = new Play(World()))
		{
			// The hero's full info, which the upgrade brings, takes the home screen to the equipment.
			play.Do("load EquipScene");
			HeroModel hero = UserModel.User.getHero(1);
			// The first attack skill is at level 3, so the popup shows its current and next
			// values.
			PopupMahoaInfo.showYourSelf(true, 1, hero.lstAtkSkill[0]);
			Play.Settle();
			string popup = "CanvasPopup/PopupMahoaInfo(Clone)/";
			Assert.Equal("Cuồng Nộ cấp 3", Text(popup + "m_TxtName"));
			Assert.Equal("Tăng 3.5% công", Text(popup + "m_TxtDesc1"));
			Assert.Equal("Tăng 4% công", Text(popup + "m_TxtDesc2"));
			play.Do("call PopupMahoaInfo.onBtnClick upgrade");
			Assert.Equal("Nâng cấp thành công!", Toast());
			Assert.Equal("Cuồng Nộ cấp 4", Text(popup + "m_TxtName"));
			// The expected label holds a backslash followed by n, not a line break.
			Assert.Equal("Còn lại: <color=yellow>1</color>\\nđiểm ma hóa.", Text(popup + "m_TxtPointLeft"));
		}
	}

	[Fact]
	public void SoulsAndTrophiesAreFedIntoAnItem()
	{
		using (Play play = new Play(World()))
		{
			// The item list is fetched first, so that getItem(2001) resolves.
			GGHttpRequest.Http.getItemList();
			Play.Settle();
			PopupNapHonCupStar.showYourself(UserModel.User.getItem(2001));
			Play.Settle();
			string popup = "CanvasPopup/PopupNapHonCupStar(Clone)/";
			Tap("call PopupNapHonCupStar.onNap");
			Tap("call PopupConfirm.onButton1Click");
			// Feeding with no souls chosen gives a toast, even after the confirm.
			Assert.Equal("Bạn cần phải dùng tàn hồn để nạp hồn", Toast());

			// The first cell is hero 3's fourteen souls.
			string cell = popup + "scrollSoul/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
			Assert.Equal("14", Text(cell + "/numbLb"));
			// Three taps on the first soul cell move three souls: its count goes from 14 to 11 and
			// the progress to 3/500.
			for (int i = 0; i < 3; i++) Tap("call " + cell + "/avatar:HeroUIScript.onClick");
			Assert.Equal("11", Text(cell + "/numbLb"));
			Assert.Equal("3/500", Text(popup + "progress"));
			Tap("call PopupNapHonCupStar.onNap");
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Equal("Nạp hồn thành công!", Toast());
			// 23 hours of the day's charge are spent, at 21 souls an hour.
			Assert.Equal("17/500", Text(popup + "progress"));
			Tap("call PopupNapHonCupStar.onClose");
			Play.Settle();

			PopupNapHonCupStar.showYourself(UserModel.User.getItem(2002));
			Play.Settle();
			Tap("call PopupNapHonCupStar.onNap");
			// The trophy item refuses to feed before any amount is added.
			Assert.Equal("Số lượng nạp không đủ", Toast());
			Tap("call PopupNapHonCupStar.onAdd");
			Tap("call PopupNapHonCupStar.onAdd");
			// Two onAdd taps bring the total to 1500, which is fed and shows as 1500 trophy and
			// 20/100 progress.
			Assert.Equal("1500", Text(popup + "lTotalQty"));
			Tap("call PopupNapHonCupStar.onNap");
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Equal("Nạp thành công!", Toast());
			Assert.Equal(1500, UserModel.User.baseInfo.trophy);
			Assert.Equal("20/100", Text(popup + "progress"));
		}
	}

	[Fact]
	public void TheVipNoticeAndTheUpgradeHelp()
	{
		JObject world = Play.World();
		// VIP 3 from the login shows in the notice title.
		world["LOGIN"]["value"]["vip"] = 3;
		using (Play play = new Play(world))
		{
			Tap("call PopupUpVipInfoScript.showYourself \"Mở khóa tự động đánh PvP\"");
			Assert.Equal("CHÚC MỪNG BẠN ĐÃ LÊN VIP 3", Text("CanvasPopup/PopupUpVipInfo(Clone)/m_Title"));
			Assert.Equal("Mở khóa tự động đánh PvP", Text("CanvasPopup/PopupUpVipInfo(Clone)/m_content"));

			PopupHelpUpgrade help = Util.createPrefabWithParent("Prefabs/Common/PopupHelpUpgrade", Util.CanvasPopupPanel).GetComponent<PopupHelpUpgrade>();
			// Title and content are set on the component after it is created, and Settle lets it
			// draw them.
			help.title = "NÂNG CẤP";
			help.content = "Nâng cấp tốn bạc.";
			Play.Settle();
			Assert.Equal("NÂNG CẤP", Text("CanvasPopup/PopupHelpUpgrade(Clone)/Title"));
			Tap("call PopupHelpUpgrade.btnClose");
			Assert.False(Play.Shown("CanvasPopup/PopupHelpUpgrade(Clone)"));
		}
	}

	// ---- the rules ----

	[Fact]
	public void TheMiniStonePopupFollowsItsStatusAndHoldsOffTheFullOne()
	{
		JObject world = Play.World();
		// The mini popup takes its owned count of 2 and its label 4 from these longs.
		world["COUNT_USER_STONE"]["value"]["aLong"] = new JArray(2, 4, 1);
		using (Play play = new Play(world))
		{
			PopupStoneUpgradeScript.ShowYourself(UserModel.User.getHero(1), Stone(3), 0, 0, "EquipScene");
			// Opened over the full popup, so both popups are open during the hold-off check.
			PopupStoneUpgradeMini.ShowYourself(UserModel.User.getHero(1), Stone(3), 0, 2, "EquipScene");
			PopupStoneUpgradeMini mini = Object.FindObjectOfType<PopupStoneUpgradeMini>();
			// Status 2 shows no button, and the level is the stone's, before the count comes.
			Assert.False(mini.btn_ghep.activeSelf);
			Assert.Equal("Sở hữu 0 Đá Hồn Hỏa cấp 3", mini.labelnumberSohuu.text);
			Play.Settle();
			Assert.Equal("Sở hữu 2 Đá Hồn Hỏa cấp 3", Text("CanvasPopup/PopupStoneInfoMini(Clone)/labelnumberSohuu"));
			Assert.Equal("4", Text("CanvasPopup/PopupStoneInfoMini(Clone)/labelStart"));
			// While the mini popup is open the full one leaves the count to it.
			Assert.Equal("Sở hữu 0 Đá Hồn Hỏa cấp 3", Text("CanvasPopup/PopupStoneInfo(Clone)/labelnumberSohuu"));
			Tap("call PopupStoneUpgradeMini.close");
			// Closing the mini popup clears the static flag that the full popup checks.
			Assert.False(PopupStoneUpgradeScript.isBlockReceptGhep);
		}
	}

	[Fact]
	public void AFusionOfThreeStarsNeedsEverySlotFilled()
	{
		JObject world = Play.World();
		world["STONE_SOUL_FUSION_STATUS"]["value"]["aLong"] = new JArray(2, 3, 15, 2, 3, 3, 5, 3, 1, 16, 2, 10, 12, 1, 16, 3, 5, 4);
		using (Play play = new Play(world))
		{
			PopupStoneUpgradeScript.ShowYourself(UserModel.User.getHero(1), Stone(3), 0, 0, "EquipScene");
			Play.Settle();
			play.Do("call PopupStoneUpgradeScript.upgradeGem");
			const string fusion = "CanvasPopup/PopupUpgradeSoulStone(Clone)/";
			Assert.Equal("12/10", Text(fusion + "m_Slot2/m_TxtNum"));
			Assert.Equal("4/5", Text(fusion + "m_Slot3/m_TxtNum"));
			// The third slot has only 4 of 5, so fusing only shows a toast, the fusion popup stays
			// open, and the stone popup still offers Ghép.
			Tap("call PopupUpgradeSoulStone.fuse");
			Assert.Equal("Không đủ nguyên liệu để ghép!", Toast());
			Assert.True(Play.Shown("CanvasPopup/PopupUpgradeSoulStone(Clone)"));
			Assert.Equal("Ghép", Text("CanvasPopup/PopupStoneInfo(Clone)/Action_btn"));
		}
		// Slot 2 empty (its flag alone): slot 3 is read after it, in both stone popups.
		world["STONE_SOUL_FUSION_STATUS"]["value"]["aLong"] = new JArray(2, 3, 15, 2, 3, 3, 5, 3, 0, 1, 16, 3, 5, 4);
		using (Play play = new Play(world))
		{
			const string fusion = "CanvasPopup/PopupUpgradeSoulStone(Clone)/";
			PopupStoneUpgradeScript.ShowYourself(UserModel.User.getHero(1), Stone(3), 0, 0, "EquipScene");
			Play.Settle();
			play.Do("call PopupStoneUpgradeScript.upgradeGem");
			Assert.False(Play.Shown(fusion + "m_Slot2"));
			Assert.Equal("4/5", Text(fusion + "m_Slot3/m_TxtNum"));
			Tap("call PopupUpgradeSoulStone.close");
			PopupStoneUpgradeMini.ShowYourself(UserModel.User.getHero(1), Stone(3), 0, 0, "EquipScene");
			Play.Settle();
			// The mini popup's upgrade opens the same fusion popup and reads slot 3 the same way.
			play.Do("call PopupStoneUpgradeMini.upgradeGem");
			Assert.Equal("4/5", Text(fusion + "m_Slot3/m_TxtNum"));
		}
	}

	[Fact]
	public void AMaHoaSkillNeedsPointsItsSidesLevelsAndRoomToGrow()
	{
		using (Play play = new Play())
		{
			SkillMaHoaModel skill = GGDataBase.getInstanse().getSkillMahoa(1).ShallowCopy();
			skill.level = 0;
			// A level-0 copy of skill 1 is shown for the shipped hero, who has no ma-hoa points,
			// so the upgrade row is hidden and a tap gives a toast naming the hero.
			PopupMahoaInfo.showYourSelf(true, 1, skill);
			Play.Frames(15);
			string popup = "CanvasPopup/PopupMahoaInfo(Clone)/";
			// Level 0 gives nothing yet, and its first level the skill's point.
			Assert.Equal("Tăng 0% công", Text(popup + "m_TxtDesc1"));
			Assert.Equal("Tăng 2.5% công", Text(popup + "m_TxtDesc2"));
			Assert.False(Play.Shown(popup + "m_GoUpgrade"));
			Tap("call PopupMahoaInfo.onBtnClick upgrade");
			Assert.Equal("Tướng Lạc Phong hiện tại không có điểm ma hóa nào!", Toast());
		}
		using (Play play = new Play(World()))
		{
			HeroModel hero = UserModel.User.getHero(1);
			string popup = "CanvasPopup/PopupMahoaInfo(Clone)/";
			// Skill 2 asks for 5 points in attack skills; the hero has 3 and 0 there.
			PopupMahoaInfo.showYourSelf(true, 1, hero.lstAtkSkill[1]);
			Play.Frames(15);
			Tap("call PopupMahoaInfo.onBtnClick upgrade");
			Assert.Equal("Yêu cầu cộng thêm 2 điểm vào kĩ năng trước", Toast());
			Tap("call PopupMahoaInfo.onBtnClick close");
			Play.Frames(15);

			// A copy at maxLevel shows the max-level text in place of the next level and hides the
			// upgrade row.
			SkillMaHoaModel top = hero.lstDefSkill[0].ShallowCopy();
			top.level = top.maxLevel;
			PopupMahoaInfo.showYourSelf(true, 1, top);
			Play.Frames(15);
			Assert.Equal("Đã đạt cấp tối đa", Text(popup + "m_TxtDesc2"));
			Assert.False(Play.Shown(popup + "m_GoUpgrade"));
			Tap("call PopupMahoaInfo.onBtnClick close");
			Play.Frames(15);

			// Another player's hero: no points and no upgrade.
			PopupMahoaInfo.showYourSelf(false, 1, hero.lstDefSkill[0]);
			Play.Frames(15);
			// The points label is empty for another player's hero.
			Assert.Equal("", Text(popup + "m_TxtPointLeft"));
			Assert.False(Play.Shown(popup + "m_GoUpgrade"));
		}
	}

	[Fact]
	public void AFullItemTakesNoMore()
	{
		using (Play play = new Play(World()))
		{
			GGHttpRequest.Http.getItemList();
			Play.Settle();
			PopupNapHonCupStar.showYourself(UserModel.User.getItem(2002));
			Play.Settle();
			string popup = "CanvasPopup/PopupNapHonCupStar(Clone)/";
			Assert.Equal("Nạp Cúp", Text(popup + "Title"));
			// The minimum pay is 10. Ten onAdd taps fill the progress to 100/100 at a total of
			// 1420, and an eleventh tap only shows a toast.
			Assert.Equal("10", Text(popup + "lMinpayQty"));
			for (int i = 0; i < 10; i++) Tap("call PopupNapHonCupStar.onAdd");
			Assert.Equal("100/100", Text(popup + "progress"));
			Assert.Equal("1420", Text(popup + "lTotalQty"));
			Tap("call PopupNapHonCupStar.onAdd");
			Assert.Equal("Đã đầy. Không thể nạp thêm!", Toast());
			Assert.Equal("1420", Text(popup + "lTotalQty"));
		}
	}

	[Fact]
	public void TheMaHoaMarkShowsTheStonesOfItsBand()
	{
		IconMahoaBattle icon = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Battle/IconMahoaBattle")).GetComponent<IconMahoaBattle>();
		// Level 8 gives the second stone the 7_9 sprite, clears the third and keeps the normal
		// background.
		icon.setMaHoaLevel(8);
		Assert.Equal("Images/battle/mahoa_stone_7_9", icon.m_LstStoneMaHoa[1].sprite.name);
		Assert.Null(icon.m_LstStoneMaHoa[2].sprite);
		Assert.True(icon.m_GoBgrNormal.activeSelf);
		// Level 22 switches to the max background and clears the first stone; level 0 hides the
		// whole icon group.
		icon.setMaHoaLevel(22);
		Assert.True(icon.m_GoBgrMax.activeSelf);
		Assert.Null(icon.m_LstStoneMaHoa[0].sprite);
		icon.setMaHoaLevel(0);
		Assert.False(icon.m_GoGroupIcon.activeSelf);
	}
}
