using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The bag (ItemUseScene), the inventory (InventorySceneControll) and the item details, through
/// the player and the server stand-in, as typed commands.
/// </summary>
public class BagTests
{
	/// <summary>
	/// Root of the bag scene; every bag path below starts with it.
	/// </summary>
	const string Bag = "Canvas/ItemUseScene/";
	/// <summary>
	/// Path of the inventory's first cloned cell. A bracketed index, as in InvCell + "[2]", picks
	/// among cells of that name counting from zero.
	/// </summary>
	const string InvCell = "Script/obj_Item/viewListItem/m_ScrollRect/content/m_CellPrefabs_0(Clone)";

	/// <summary>
	/// The cells of a list (content, the path its cells are cloned under), in order: each its name,
	/// then its number when it shows one.
	/// </summary>
	static List<string> Grid(string content, string name = "labelName", string number = "iconItem/m_TxtNum")
	{
		// shown and count hold the cell being read. shown stays null until the cell's name line is
		// seen.
		List<string> cells = new List<string>();
		string shown = null, count = "";
		// Keeps the dump lines under content and appends the sentinel content + "end", whose line
		// has no '/'. The sentinel flushes the last cell. Each cell's own line must come before
		// its children's lines.
		foreach (string line in Play.Show().Split('\n').Where(l => l.StartsWith(content)).Append(content + "end"))
		{
			string rest = line.Substring(content.Length);
			// A line with no '/' after content is a cell's own line. It closes the previous cell,
			// which is added only if a name was seen. Trim drops the trailing space when the cell
			// showed no number, so "Hổ Phù" stays bare while "Rương Đồng" with 7 becomes "Rương
			// Đồng 7".
			if (!rest.Contains("/"))
			{
				if (shown != null) cells.Add((shown + " " + count).Trim());
				shown = null;
				count = "";
				continue;
			}
			int quote = line.IndexOf("Text: \"");
			if (quote < 0) continue;
			// Takes the text between the opening quote of Text: " and the closing quote at the end
			// of the line. The start is quote + 7, and the length is line.Length - quote - 8,
			// which leaves out that closing quote.
			string text = line.Substring(quote + 7, line.Length - quote - 8);
			// The trailing space in "/" + number + " " matches the text line of that child only,
			// not a deeper child whose path starts with the same name.
			if (rest.Contains("/" + number + " ")) count = text;
			else if (rest.Contains("/" + name + " ")) shown = text;
		}
		return cells;
	}

	static List<string> BagGrid()
	{
		return Grid(Bag + "viewList/m_ScrollRect/content/");
	}

	/// <summary>
	/// The path of the bag's cell that shows that name: one of several cells of the same name (the
	/// pool keeps the name a cell was given, HeroCard, when it binds it to another item).
	/// </summary>
	static string BagCellOf(string name)
	{
		const string content = Bag + "viewList/m_ScrollRect/content/";
		// Collects the label lines of the bag's cells, each with the content prefix cut off, so
		// every entry starts with its cell's name.
		List<string> cells = Play.Show().Split('\n').Where(l => l.StartsWith(content) && l.Contains("/labelName "))
			.Select(l => l.Substring(content.Length)).ToList();
		// The first cell whose label text is exactly the name. A name that merely ends the same
		// way does not match, because the opening quote is part of the search.
		int index = cells.FindIndex(l => l.EndsWith("\"" + name + "\""));
		Assert.True(index >= 0, name + " is not in the bag");
		string cell = cells[index].Substring(0, cells[index].IndexOf('/'));
		// The index counts the earlier labels whose cell has the same name. For example, with
		// labels HeroCard "Rương Đồng", m_CellPrefabs_0(Clone) "Rương Bạc" and HeroCard "Chìa Khóa
		// Đồng", the last one maps to content + "HeroCard[1]".
		return content + cell + "[" + cells.Take(index).Count(l => l.StartsWith(cell + "/")) + "]";
	}

	/// <summary>A tap that sends nothing to the server: frames on the player's own clock only.</summary>
	static void Tap(string command)
	{
		// The command's reply must be empty. The 20 frames then let the screen catch up without
		// play.Do.
		Assert.Equal("", UnityEngine.Player.Execute(command));
		Play.Frames(20);
	}

	static void OpenBag(Play play, int tab)
	{
		play.Do("load ItemUseScene");
		// Tabs are numbered from 1: Tab_1 lists the tools, Tab_4 the horses, Tab_5 the scrolls and
		// Tab_6 the skins.
		Tap("call " + Bag + "tabGroups/Tab_" + tab + ":TabScript.onClick");
	}

	static void UseFromBag(Play play, string name, string button = "UseItem")
	{
		// Tapping the cell opens PopupItemView. The use button is then pressed with play.Do, so
		// its reply is not asserted.
		Tap("call " + BagCellOf(name) + ":ItemUse.itemClick");
		play.Do("call PopupItemView." + button);
	}

	[Fact]
	public void TheBagListsEachTabAndHintsWhenOneIsEmpty()
	{
		using (Play play = new Play())
		{
			OpenBag(play, 1);
			List<string> tools = BagGrid();
			// Only the first three cells are pinned in order; the hero card may sit anywhere in
			// the tools.
			Assert.Equal(new[] { "Rương Đồng 7", "Rương Bạc 2", "Chìa Khóa Đồng 4" }, tools.Take(3));
			Assert.Contains("Thẻ Tướng 3", tools);
			Tap("call " + Bag + "tabGroups/Tab_2:TabScript.onClick");
			// Two cells of the same stone show side by side with their own counts, 5 and 2.
			Assert.Equal(new[] { "Đá Hồn Hỏa 5", "Đá Hồn Hỏa 2", "Đá Hồn Thủy 8" }, BagGrid());
			Tap("call " + Bag + "tabGroups/Tab_3:TabScript.onClick");
			Assert.Equal(new[] { "Hổ Phù", "Quy Phù" }, BagGrid());
			Tap("call " + Bag + "tabGroups/Tab_4:TabScript.onClick");
			Assert.Equal(new[] { "Xích Phong", "Bạch Vân 30", "Yên Ngựa 1", "Cỏ Non 5" }, BagGrid());
			Tap("call " + Bag + "tabGroups/Tab_5:TabScript.onClick");
			Assert.Equal(new[] { "Quyển Giám Định Sơ 1", "Mảnh Quyển Giám Định Sơ 6" }, BagGrid());
			Tap("call " + Bag + "tabGroups/Tab_6:TabScript.onClick");
			Assert.Equal(new[] { "Chiến Bào Đỏ 10", "Áo Lông Hạc 4", "Giáp Bạc" }, BagGrid());
			Assert.False(Play.Shown(Bag + "tipEmpty"));
		}
		// A second session whose horse list is empty: tab 4 shows no cells, and the empty hint
		// appears.
		JObject world = Play.World();
		world["GET_LIST_HORSE"]["value"]["aVector"] = new JArray();
		using (Play play = new Play(world))
		{
			OpenBag(play, 4);
			Assert.Empty(BagGrid());
			Assert.True(Play.Shown(Bag + "tipEmpty"));
		}
	}

	[Fact]
	public void ChestsOpenWithTheirKeysAndTenAtMostAsManyAsTheKeys()
	{
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			OpenBag(play, 1);
			UseFromBag(play, "Rương Đồng");
			// Waits until the reward popup shows. Opening the chest leaves 6 in the item view (the
			// bag listed 7) and 3 of item 4.
			Play.Until(() => Play.Shown("CanvasPopup/PopupGif(Clone)"));
			string screen = Play.Show();
			Assert.Contains("PopupGif(Clone)/title  Text: \"Mở rương\"", screen);
			Assert.Contains("m_TxtNumber  Text: \"x2.000\"", screen);
			Assert.Contains("PopupItemView(Clone)/iconItem/m_TxtNum  Text: \"6\"", screen);
			Assert.Equal(3, UserModel.User.getItemUse(4).count);

			// Six chests and three keys: three are opened.
			play.Do("call PopupItemView.UseItemX10");
			// Ten are asked for but the message names 3, one for each key left. It is the last of
			// the messages, since the first chest sent one too.
			Assert.Equal(new long[] { 1, 3 }, server.Sent(XConstant.ITEM_MO_HOM).Last());
			Tap("call PopupItemView.CloseClick");
			UseFromBag(play, "Rương Bạc", "UseItemX10");
			Assert.Contains("Text: \"Không đủ chìa khoá\"", Play.Show());
			// The refused silver chests add no third message.
			Assert.Equal(2, server.Sent(XConstant.ITEM_MO_HOM).Count);
		}
	}

	[Fact]
	public void ARefiningMaterialMakesItsTalismanAndWithoutOneNothingIsSent()
	{
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			OpenBag(play, 1);
			UseFromBag(play, "Quy Phù Tinh Luyện II");
			const string popup = "CanvasPopup/PopupMakeCophu(Clone)/";
			Assert.Contains(popup + "m_TxtCophuLevel  Text: \"Cấp độ: Trung cấp\"", Play.Show());
			play.Do("call PopupMakeCophu.makeClick");
			// One refine message carries 37, and the popup's material count falls to 0.
			Assert.Equal(new long[] { 37 }, server.Sent(XConstant.COPHU_TINHLUYEN).Single());
			string screen = Play.Show();
			Assert.Contains("CanvasPopup/Cophu_open(Clone)/m_name  Text: \"Quy Phù\"", screen);
			Assert.Contains("CanvasPopup/Cophu_open(Clone)/m_point2  Text: \"8%\"", screen);
			Assert.Contains(popup + "m_TxtItemNum  Text: \"0\"", screen);
			// The item view behind counts the material used: none left, it closes.
			Assert.DoesNotContain("CanvasPopup/PopupItemView(Clone)", screen);
			Assert.False(UserModel.User.getAllCophu);

			play.Do("call PopupMakeCophu.makeClick");
			// The second make is refused on the client: still a single message.
			Assert.Contains("Text: \"Bạn không đủ nguyên liệu để tinh luyện!\"", Play.Show());
			Assert.Single(server.Sent(XConstant.COPHU_TINHLUYEN));
		}
	}

	[Fact]
	public void HeroCardsShieldWineCombosAndTheTrigramSlotAreUsed()
	{
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			OpenBag(play, 1);
			// The bare HeroCard path reaches the first cell of that name.
			Tap("call " + Bag + "viewList/m_ScrollRect/content/HeroCard:ItemUse.itemClick");
			play.Do("call PopupItemView.UseItem");
			Assert.Contains("Trần Vũ", Play.Line(Play.Show(), "CanvasPopup/HeroCall(Clone)/labelName"));
			// One card takes hero 2's soul to 17; the tenfold use below lists three heroes and
			// takes it to 22.
			Assert.Equal(17, UserModel.User.getHeroSoul(2).soul);
			play.Do("call PopupItemView.UseItemX10");
			Assert.Equal(new long[] { 2 }, server.Sent(XConstant.CALL_CARD_HERO).Single());
			// Counts the hero name lines in PopupListHeroCall's pool, one per hero called.
			Assert.Equal(3, Play.Show().Split('\n').Count(l => l.StartsWith("CanvasPopup/PopupListHeroCall(Clone)/listHero/m_ScrollRect/content/m_CellPrefabs_0(Clone)/m_NameHero ")));
			Assert.Equal(22, UserModel.User.getHeroSoul(2).soul);

			// Only chests and hero cards are used ten at a time.
			UseFromBag(play, "Khiên Bảo Hộ", "UseItemX10");
			Assert.Contains("Text: \"Đồ không hợp lệ\"", Play.Show());
			play.Do("call PopupItemView.UseItem");
			Assert.Contains("Text: \"Dùng khiên thành công\"", Play.Show());
			Assert.Equal(28800, UserModel.User.countDownShield.Time);
			Tap("call PopupItemView.CloseClick");
			UseFromBag(play, "Rượu Quân Tướng");
			Assert.Equal(60, UserModel.User.baseInfo.strength);
			Tap("call PopupItemView.CloseClick");
			UseFromBag(play, "Túi Quà Tân Thủ");
			Assert.Contains("PopupGif(Clone)/title  Text: \"Túi quà\"", Play.Show());
			UseFromBag(play, "Lệnh Bài Bát Quái");
			Assert.Contains("Mở khóa thành công một vị trí trong Bát quái trận!", Play.Show());
			// After the slot token is used, its cell with count 1 leaves the bag.
			Assert.Equal("[0,0,-1,-1,-1,-1,-1,-1]", UserModel.User.subTeam[0]);
			Assert.DoesNotContain("Lệnh Bài Bát Quái 1", BagGrid());
		}
	}

	[Fact]
	public void AChooseOneGiftGivesTheChoiceAndClosingChoosesNothing()
	{
		// The choice cells of PopupChooseItem, indexed below with [0].
		const string choices = "CanvasPopup/PopupChooseItem(Clone)/gridPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			OpenBag(play, 1);
			UseFromBag(play, "Rương Tự Chọn");
			// Grid with that popup's own name and number children reads the three choices.
			Assert.Equal(new[] { "Rương Đồng x3", "Rương Bạc x2", "Bạc x10.000" },
				Grid("CanvasPopup/PopupChooseItem(Clone)/gridPool/m_ScrollRect/content/", "m_TxtName", "m_TxtNumber"));
			Tap("call PopupChooseItem.CloseClick");
			// Closing without a choice sends no use message.
			Assert.Empty(server.Sent(XConstant.USE_ITEM_INVENTORY));

			UseFromBag(play, "Rương Tự Chọn");
			Tap("call " + choices + "[0]:ItemRewardController.onClick");
			play.Do("call PopupViewItemChoose.onChoose");
			// Picking the first choice sends one use message of four values, and item 63's count
			// becomes 1.
			Assert.Equal(new long[] { 63, 1, 1, 1 }, server.Sent(XConstant.USE_ITEM_INVENTORY).Single());
			Play.Until(() => Play.Shown("CanvasPopup/PopupGif(Clone)"));
			Assert.Contains("PopupGif(Clone)/title  Text: \"Quà tự chọn\"", Play.Show());
			Assert.Equal(1, UserModel.User.getItemUse(63).count);
		}
	}

	[Fact]
	public void HorsesSkinsAndScrollsComeFromTheirPieces()
	{
		using (Play play = new Play())
		{
			OpenBag(play, 4);
			UseFromBag(play, "Bạch Vân");
			// The 30 pieces of Bạch Vân become the horse, so its cell loses its count.
			Assert.Equal(new[] { "Xích Phong", "Bạch Vân", "Yên Ngựa 1", "Cỏ Non 5" }, BagGrid());
			Assert.Equal(101, UserModel.User.getHorse(2).creatorType);

			Tap("call " + Bag + "tabGroups/Tab_6:TabScript.onClick");
			UseFromBag(play, "Chiến Bào Đỏ");
			Assert.Contains("CanvasPopup/HeroSkin(Clone)/labelName  Text: \"<color='yellow'>Chiến Bào Đỏ</color>\"", Play.Show());
			Assert.DoesNotContain("Chiến Bào Đỏ 10", BagGrid());

			Tap("call " + Bag + "tabGroups/Tab_5:TabScript.onClick");
			UseFromBag(play, "Mảnh Quyển Giám Định Sơ");
			Assert.Contains("Text: \"Ghép thành công Quyển Giám Định Sơ\"", Play.Show());
			// The scroll count goes from 1 to 2 and the pieces from 6 to 1. The item view behind
			// now shows 1.
			Assert.Equal(new[] { "Quyển Giám Định Sơ 2", "Mảnh Quyển Giám Định Sơ 1" }, BagGrid());
			Assert.Contains("PopupItemView(Clone)/iconItem/m_TxtNum  Text: \"1\"", Play.Show());
		}
	}

	[Fact]
	public void TheBagAsksForItsItemsAgainAfterAToolChangedThem()
	{
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			OpenBag(play, 2);
			// The reply codes are fed straight to the bag's ProcessKEvent with an empty payload,
			// and Settle runs until the requests are out. The counts are taken first so that only
			// the new requests are compared.
			ItemUseScene bag = UnityEngine.Object.FindObjectOfType<ItemUseScene>();
			int items = server.Sent(XConstant.ITEM_TUIDO).Count;
			int stones = server.Sent(XConstant.STONE_INVENTORY).Count;
			// The exchange and recycle tools' replies: the items are asked for again, the stones
			// only after soul stones were split.
			bag.ProcessKEvent(XConstant.THUHOI_NGUA_RESULT, new byte[0]);
			Play.Settle();
			Assert.Equal(items + 1, server.Sent(XConstant.ITEM_TUIDO).Count);
			Assert.Equal(stones, server.Sent(XConstant.STONE_INVENTORY).Count);
			bag.ProcessKEvent(XConstant.SPLIT_STONE_HERO_RESULT, new byte[0]);
			Play.Settle();
			Assert.Equal(items + 2, server.Sent(XConstant.ITEM_TUIDO).Count);
			Assert.Equal(stones + 1, server.Sent(XConstant.STONE_INVENTORY).Count);
			// The stone tab still lists the same cells after the items and stones were asked for
			// again.
			Assert.Equal(new[] { "Đá Hồn Hỏa 5", "Đá Hồn Hỏa 2", "Đá Hồn Thủy 8" }, BagGrid());
		}
	}

	static void OpenInventory(Play play)
	{
		// currTab is static and keeps its value between tests (GoldGearIsRefinedFromLevelTwenty
		// leaves it at 4), so it is reset before the scene loads.
		InventorySceneControll.currTab = 0;
		play.Do("load InventoryScene");
		// Nothing on the way in asks for the equipment: the item picker does.
		play.Do("call PopupListItem.showYourSelf");
		Tap("call PopupListItem.onClose");
		Tap("call Script/tabGroup/Tab_0:TabScript.onClick");
	}

	static List<string> Inventory()
	{
		// Inventory cells show their level in labelLevel, which Grid reads as the number.
		return Grid("Script/obj_Item/viewListItem/m_ScrollRect/content/", "labelName", "labelLevel");
	}

	[Fact]
	public void TheInventoryBrowsesFiltersSellsAndDismantles()
	{
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			OpenInventory(play);
			// Best quality first, then the highest level.
			Assert.Equal(new[] { "Kim Long Đao 20", "Tử Ngọc Bội 8", "Thanh Phong Kiếm 5", "Huyền Thiết Giáp 3" }, Inventory());
			Tap("call Script/tabGroup/Tab_1:TabScript.onClick");
			// Tab_1 keeps two of the four items.
			Assert.Equal(new[] { "Kim Long Đao 20", "Thanh Phong Kiếm 5" }, Inventory());
			Tap("call Script/tabGroup/Tab_6:TabScript.onClick");
			// Sets the filter's caption text directly and then applies it, as choosing that option
			// would.
			Tap("call Script/fillter/captionText:Text.set_text \"Phòng thủ\"");
			Tap("call InventorySceneControll.fillterData");
			Assert.Equal(new[] { "Quy Phù 1" }, Inventory());
			Tap("call InventorySceneControll.BuyOnClick");
			Assert.Contains("Text: \"Không thể bán vật phẩm này\"", Play.Show());

			// Sell mode lists what is worn by nobody and below purple; nothing ticked, nothing sold.
			Tap("call Script/fillter/captionText:Text.set_text \"Tất cả\"");
			Tap("call InventorySceneControll.fillterData");
			Tap("call Script/tabGroup/Tab_0:TabScript.onClick");
			Tap("call InventorySceneControll.BuyOnClick");
			// Sell mode lists only Thanh Phong Kiếm. The first BuyOnClick enters the mode; the
			// second, with nothing ticked, sends nothing.
			Assert.Equal(new[] { "Thanh Phong Kiếm 5" }, Inventory());
			Tap("call InventorySceneControll.BuyOnClick");
			Assert.Empty(server.Sent(XConstant.ITEM_SELL));
			Tap("call " + InvCell + ":ItemInventory.itemInfor");
			play.Do("call InventorySceneControll.BuyOnClick");
			Assert.Equal(new long[] { 1001 }, server.Sent(XConstant.ITEM_SELL).Single());
			Assert.Contains("Bán đồ thành công.\\nBạn nhận được 1500", Play.Show());
			// 25 000 silver plus the 1 500 from the sale gives 26 500, and item 1001 leaves the
			// player's items.
			Assert.Equal(26500, UserModel.User.baseInfo.silver);
			Assert.False(UserModel.User.dataItem.ContainsKey(1001));
			play.Do("call PopupConfirm.onButton1Click");

			Tap("call InventorySceneControll.BackClick");
			// BackClick leaves sell mode. TachOnClick enters dismantle mode, which lists only Tử
			// Ngọc Bội.
			Tap("call InventorySceneControll.TachOnClick");
			Assert.Equal(new[] { "Tử Ngọc Bội 8" }, Inventory());
			Tap("call " + InvCell + ":ItemInventory.itemInfor");
			Tap("call InventorySceneControll.TachOnClick");
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Equal(new long[] { 1003 }, server.Sent(XConstant.CONVERT_TO_ESSENTIAL).Single());
			// Confirming sends item 1003 once, the reward popup shows Đá Luyện Hoàng Kim, and the
			// item is removed.
			Assert.Contains("m_TxtName  Text: \"Đá Luyện Hoàng Kim\"", Play.Show());
			Assert.False(UserModel.User.dataItem.ContainsKey(1003));
		}
	}

	[Fact]
	public void EquipmentIsUpgradedForSilverFromTheInventory()
	{
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			const string popup = "CanvasPopup/PopupUpItem(Clone)/";
			OpenInventory(play);
			// Index 2 is the third cell in the order checked above, Thanh Phong Kiếm.
			Tap("call " + InvCell + "[2]:ItemInventory.itemInfor");
			string screen = Play.Show();
			Assert.Contains(popup + "labelName  Text: \"Thanh Phong Kiếm\"", screen);
			// The stat line shows the current point and, in color, the point after one upgrade:
			// 132.5 to 135. The item's point is 135 after the upgrade below.
			Assert.Contains(popup + "labelStart  Text: \"132.5<color='#00ff00'> → 135</color>\"", screen);
			// db_level's silver for a level-5 item of quality 3, of the player's 25 000.
			Assert.Contains(popup + "labelSilver  Text: \"1.500/2,5 vạn bạc\"", screen);

			play.Do("call PopupUpItem.upgrade");
			Assert.Equal(new long[] { 1001 }, server.Sent(XConstant.UPGRADE_ITEM).Single());
			Assert.Equal(135, UserModel.User.getItem(1001).point);
			Assert.Contains("Thanh Phong Kiếm 6", Inventory());
			// The world leaves 1 000 silver; level 6 takes 1 800.
			Tap("call PopupUpItem.upgrade");
			Assert.Single(server.Sent(XConstant.UPGRADE_ITEM));
			// The refused upgrade sends nothing more: still the one message.
			Assert.Contains("Text: \"Không đủ bạc!\"", Play.Show());
		}
	}

	[Fact]
	public void ATalismanIsDecomposedFromItsDetails()
	{
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			OpenInventory(play);
			Tap("call Script/tabGroup/Tab_6:TabScript.onClick");
			// Index 1 on the talisman tab is Quy Phù.
			Tap("call " + InvCell + "[1]:ItemInventory.itemInfor");
			string screen = Play.Show();
			Assert.Contains("PopupItemInfor(Clone)/name  Text: \"Quy Phù\"", screen);
			Assert.Contains("PopupItemInfor(Clone)/avatar  Image: Images/Cophu/2_1", screen);
			Assert.Contains("PopupItemInfor(Clone)/labelInlay  Text: \"4%\"", screen);
			Tap("call PopupItemInfor.phanra");
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Equal(new long[] { 502 }, server.Sent(XConstant.COPHU_PHANRA).Single());
			Assert.Contains("Text: \"Phân rã thành công!\"", Play.Show());
			// Decomposing sends item 502 once, and only Hổ Phù stays on the tab.
			Assert.Equal(new[] { "Hổ Phù 2" }, Inventory());
			// The bag's items are asked for again when it next opens.
			Assert.False(UserModel.User.getAllItemUse);
		}
	}

	[Fact]
	public void GoldGearIsRefinedFromLevelTwenty()
	{
		using (Play play = new Play())
		{
			OpenInventory(play);
			// Tab_4 is tapped with play.Do; the refused Tab_7 is tapped after it.
			play.Do("call Script/tabGroup/Tab_4:TabScript.onClick");
			Tap("call Script/tabGroup/Tab_7:TabScript.onClick");
			Assert.Contains("Text: \"Bạn cần đạt cấp độ 20\"", Play.Show());
			// The refused tab does not become the current one.
			Assert.Equal(4, InventorySceneControll.currTab);
			// The list of tab 4 is still shown after the refusal.
			Assert.Equal(new[] { "Ngọc Hồng 3", "Ngọc Hồng 3", "Ngọc Lục 2" }, Inventory());
		}
		JObject world = Play.World();
		// A second session at level 20 opens the refining tab.
		world["LOGIN"]["value"]["level"] = 20;
		using (Play play = new Play(world))
		using (Recorder server = new Recorder(play.Server))
		{
			const string panel = "Script/obj_TinhLuyen/panelLuyenHK/";
			OpenInventory(play);
			Tap("call Script/tabGroup/Tab_7:TabScript.onClick");
			Tap("call LuyenHoangKimScript.LuyenClick");
			// Refining with no gear chosen gives a prompt. ChooseItemClick opens the item picker.
			Assert.Contains("Text: \"Chọn đồ hoàng kim để tinh luyện!\"", Play.Show());
			play.Do("call LuyenHoangKimScript.ChooseItemClick");
			// Only gold gear is offered.
			Assert.Equal(new[] { "Kim Long Đao 20" }, Grid("CanvasPopup/PopupListItem(Clone)/m_Pool/m_ScrollRect/content/", "labelName", "labelLevel"));
			// Picking the only offered item fills the panel with its tier, its needs and its
			// material counts.
			play.Do("call CanvasPopup/PopupListItem(Clone)/m_Pool/m_ScrollRect/content/m_CellPrefabs_0(Clone):ItemInventory.onClick");
			string screen = Play.Show();
			Assert.Contains(panel + "Txt_NameItem  Text: \"Kim Long Đao\"", screen);
			Assert.Contains(panel + "Txt_lvlLuyen  Text: \"Bậc: 1\"", screen);
			Assert.Contains(panel + "Txt_lvlYeuCau  Text: \"Yêu cầu\\nCấp trang bị: 25\"", screen);
			Assert.Contains(panel + "Txt_number_MLL  Text: \"50/120\"", screen);
			Assert.Contains(panel + "Txt_number_DaLuyen  Text: \"3/1\"", screen);
			// Tiers at or below the current one are active; attack values count three times.
			Assert.Equal(new[] { "<color=green>Tấn công: +30</color>", "Tấn công: +60", "Tấn công: +105" },
				screen.Split('\n').Where(l => l.StartsWith(panel + "scrollview/") && l.Contains("/chiso ")).Select(l => l.Substring(l.IndexOf('"') + 1).TrimEnd('"')));
			// The refine is confirmed and sends item 1004 once.
			Tap("call LuyenHoangKimScript.LuyenClick");
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Equal(new long[] { 1004 }, server.Sent(XConstant.ESSENTIAL_RESULT).Single());
			Assert.Equal(2, server.Sent(XConstant.ESSENTIAL_STATUS).Count);
			Assert.False(UserModel.User.getAllItemUse);
		}
	}

	[Fact]
	public void AnItemIsAppraisedOneEntryAtATime()
	{
		const string popup = "CanvasPopup/PopupGiamDinhItem(Clone)/";
		using (Play play = new Play())
		using (Recorder server = new Recorder(play.Server))
		{
			OpenInventory(play);
			// Nothing of the first commit opens the appraisal; it is opened as its opener would.
			PopupGiamDinhItem.showYourSelf(0, UserModel.User.getItem(1004));
			Play.Settle();
			string screen = Play.Show();
			Assert.Contains(popup + "m_TextName  Text: \"Kim Long Đao\"", screen);
			// Box 0 is appraised at +12; box 1 is not appraised yet.
			Assert.Contains(popup + "m_LstGiamDinhBox_0/m_TxtPoint  Text: \"+12\"", screen);
			Assert.Contains(popup + "m_LstGiamDinhBox_1/m_TxtPoint  Text: \"Chưa giám định\"", screen);
			// Tapping the appraised box gives a message and sends nothing, so the single message
			// below comes from box 1.
			Tap("call " + popup + "m_LstGiamDinhBox_0:GiamDinhBox.IdentifyClick");
			Assert.Contains("Text: \"Ô này đã được giám định\"", Play.Show());
			play.Do("call " + popup + "m_LstGiamDinhBox_1:GiamDinhBox.IdentifyClick");
			// The appraisal message names item 1004, the Kim Long Đao opened above. Box 1 then
			// shows +5 and its type icon.
			Assert.Equal(new long[] { 0, 1004, 1 }, server.Sent(XConstant.GIAMDINH_IDENTIFY_ITEM).Single());
			screen = Play.Show();
			Assert.Contains(popup + "m_LstGiamDinhBox_1/m_TxtPoint  Text: \"+5\"", screen);
			Assert.Contains(popup + "m_LstGiamDinhBox_1/m_ImgType  Image: Images/Common/Icon/icon_chimang", screen);
		}
	}
}
