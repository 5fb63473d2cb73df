/*
 * Each end-to-end test starts a Play and opens a recycle or exchange tool, either through its card
 * in the bag with UseCard or directly with showYourself. The tool is then worked through typed
 * calls: its action is tried with nothing chosen and must toast, the pick lists open through
 * selectSender or selectReceiver, the preview is read from the screen dump, and Confirm sends the
 * action and waits for the reply. Tap runs calls that send nothing and gives them three frames,
 * while Play.Do settles long enough for replies to arrive. Some tests edit world.json first to
 * change a reply, and the last one calls the change lists' ShowYourSelf methods directly.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The recycle and exchange tools that the bag's cards open, through the player and the server
/// stand-in: pick, see the preview, confirm, get the rewards or the change while the card count
/// drops, and the toast when nothing is picked or no card is left; then the rules they rest on.
/// </summary>
public class RecycleTests
{
	/// <summary>
	/// Path prefixes of the popups and of the first cells of their lists as they appear in the
	/// screen dump.
	/// </summary>
	const string Popups = "CanvasPopup/";
	const string HeroCell = Popups + "PopupListHero(Clone)/m_VPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
	/// <summary>
	/// Stops before the cell index, so callers append "0(Clone)" or "1(Clone)"; the talisman and
	/// martial skill tools also pick their senders through cells under this path.
	/// </summary>
	const string GemCell = Popups + "PopupListGem(Clone)/scrollView/m_ScrollRect/content/m_CellPrefabs_";
	const string ItemCell = Popups + "PopupListItem(Clone)/m_Pool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
	/// <summary>
	/// Prefix of the reward popup's item, where a result's reward name and count are read.
	/// </summary>
	const string Gif = Popups + "PopupGif(Clone)/parent/ItemGif(Clone)/";

	/// <summary>
	/// Counts only the lines of objects at exactly that path: a line counts when it is the path
	/// alone or the path followed by a space, so a child line such as HeroCell + "/NameHero" does
	/// not count. List cells share one name, so two listed heroes give 2.
	/// </summary>
	static int Count(string screen, string line)
	{
		return screen.Split('\n').Count(l => l == line || l.StartsWith(line + " "));
	}

	/// <summary>
	/// Builds the toast line exactly as the dump shows it, with the quotes.
	/// </summary>
	static string Toast(string text)
	{
		return "Toast/m_TxtUI  Text: \"" + text + "\"";
	}

	/// <summary>
	/// Opens the bag, taps the cell of the card of that name and its use button.
	/// </summary>
	static void UseCard(Play play, string card)
	{
		// Loads the bag scene; the card's cell is found by its label text, and First throws if no
		// card has that name.
		play.Do("load ItemUseScene");
		ItemUse cell = Object.FindObjectsOfType<ItemUse>().First(c => c.labelName.text == card);
		// The click goes to the script itself rather than through a command, so no frames run
		// before the use button is called and settled.
		cell.itemClick();
		play.Do("call PopupItemView.UseItem");
	}

	/// <summary>
	/// A typed command that sends nothing: a few frames are enough.
	/// </summary>
	static void Tap(string command)
	{
		// Skips Settle: a toast or popup opened locally appears within three frames, and no reply
		// is waited for.
		Player.Execute(command);
		Play.Frames(3);
	}

	/// <summary>
	/// The tool's action only opens the confirm popup, so a Tap is enough for it; the confirm
	/// button goes through Do so the reply to the sent request is in before the screen is read.
	/// </summary>
	static void Confirm(Play play, string type, string method)
	{
		Tap("call " + type + "." + method);
		play.Do("call PopupConfirm.onButton1Click");
	}

	[Fact]
	public void ARecycledHeroGivesItsSoulsForACard()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Thẻ Thu Hồi Hồn Tướng");
			const string P = Popups + "PopupPhanra(Clone)/";
			// The count label starts at 3 and drops by one for each confirmed recycle.
			Assert.Contains(P + "labelQtyItem  Text: \"3\"", Play.Show());
			Tap("call PopupPhanraScript.phanRa");
			Assert.Contains(Toast("Bạn phải chọn tướng"), Play.Show());

			// Heroes in battle and one-star heroes are not offered.
			play.Do("call PopupPhanraScript.selectSender");
			string screen = Play.Show();
			Assert.Equal(1, Count(screen, HeroCell));
			Assert.Contains(HeroCell + "/NameHero  Text: \"Mộ Dung Tuyết\"", screen);
			play.Do("call " + HeroCell + ":CardHeroItemScript.onClick");
			screen = Play.Show();
			// The preview lists both rewards with a dot between the thousands, so 20000 reads
			// x20.000.
			Assert.Contains(P + "m_TfBonus/ItemReward(Clone)/m_TxtNumber  Text: \"x40\"", screen);
			Assert.Contains(P + "m_TfBonus/ItemReward(Clone)/m_TxtNumber  Text: \"x20.000\"", screen);

			Confirm(play, "PopupPhanraScript", "phanRa");
			screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"2\"", screen);
			Assert.Contains(Gif + "m_TxtName  Text: \"Hồn Mộ Dung Tuyết\"", screen);
			Assert.Contains(Toast("Thu hồi tàn hồn thành công, bạn hãy vào danh sách tướng để xem!"), screen);
			// Once the result is in, the recycled hero's star in the player's model is 0.
			Assert.Equal(0, UserModel.User.getHero(5).star);
		}
	}

	[Fact]
	public void AHerosSoulStonesComeBackForACard()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Thẻ Thu Hồi Đá Hồn");
			const string P = Popups + "PopupThuHoiDa(Clone)/";
			Tap("call PopupThuHoiDaScript.phanRa");
			Assert.Contains(Toast("Bạn phải chọn tướng"), Play.Show());

			// Any hero out of battle is offered.
			play.Do("call PopupThuHoiDaScript.selectSender");
			Assert.Equal(2, Count(Play.Show(), HeroCell));
			play.Do("call " + HeroCell + ":CardHeroItemScript.onClick");
			string screen = Play.Show();
			Assert.Contains(P + "sendername  Text: \"Hoàng Lân\"", screen);
			Assert.Contains(P + "m_TfBonus/ItemReward(Clone)/m_ImgIcon  Image: Images/Stone/1_1", screen);

			Confirm(play, "PopupThuHoiDaScript", "phanRa");
			screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"1\"", screen);
			Assert.Contains(Gif + "m_TxtName  Text: \"Đá Hồn Hỏa\"", screen);
			Assert.Contains(Gif + "m_TxtNumber  Text: \"x8.000\"", screen);
			Assert.Contains(Toast("Thu hồi đá hồn thành công, bạn hãy vào hòm đồ để xem!"), screen);
			// The result sets the hero's isUpdateStone flag.
			Assert.True(UserModel.User.getHero(3).isUpdateStone);
		}
	}

	[Fact]
	public void TrainingPillsAreRefundedForACard()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Thẻ Thu Hồi Bồi Dưỡng");
			const string P = Popups + "PopupThuHoiBoiDuong(Clone)/";
			Tap("call PopupThuHoiBoiduongScript.phanRa");
			Assert.Contains(Toast("Bạn phải chọn tướng"), Play.Show());
			play.Do("call PopupThuHoiBoiduongScript.selectSender");
			play.Do("call " + HeroCell + ":CardHeroItemScript.onClick");
			Assert.Contains(P + "m_TfBonus/ItemReward(Clone)/m_ImgIcon  Image: Images/ItemUse/108", Play.Show());

			Confirm(play, "PopupThuHoiBoiduongScript", "phanRa");
			string screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"1\"", screen);
			Assert.Contains(Gif + "m_TxtName  Text: \"Bồi Dưỡng Đan\"", screen);
			Assert.Contains(Gif + "m_TxtNumber  Text: \"x30\"", screen);
			// The chosen hero's id is back to 0 once the result is in, because the choice is
			// cleared together with the slot.
			Assert.Equal(0, UserModel.User.currentThuHoiBoiduongId);
		}
	}

	[Fact]
	public void AHorsesPointsComeBackForACard()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Thẻ Thu Hồi Ngựa");
			const string P = Popups + "PopupThuHoiNgua(Clone)/";
			Tap("call PopupThuHoiNguaScript.tayDiem");
			Assert.Contains(Toast("Bạn phải chọn ngựa"), Play.Show());
			play.Do("call PopupThuHoiNguaScript.selectSender");
			// Chooses horse 1 through the list script rather than a cell, and the tool then shows
			// the horse's name, level and refund preview.
			play.Do("call PopupListHorse.selectHorse 1");
			string screen = Play.Show();
			Assert.Contains(P + "nameAndBac  Text: \"Xích Phong <color=green>+2</color>\"", screen);
			Assert.Contains(P + "Txt_Lvl  Text: \"Cấp độ: 3\"", screen);
			Assert.Contains(P + "m_TfBonus/ItemReward(Clone)/m_TxtNumber  Text: \"x12\"", screen);

			Confirm(play, "PopupThuHoiNguaScript", "tayDiem");
			screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"1\"", screen);
			Assert.Contains(Gif + "m_TxtName  Text: \"Cỏ Non\"", screen);
			Assert.Contains(Gif + "m_TxtNumber  Text: \"x15.000\"", screen);
			Assert.Contains(Toast("Thu hồi điểm ngựa thành công, bạn hãy vào danh sách ngựa để cộng lại điểm!"), screen);
		}
	}

	[Fact]
	public void MaHoaPointsAreResetForACard()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Đá Tẩy Điểm");
			const string P = Popups + "PopupTayKiNang(Clone)/";
			Tap("call PopupTayKiNangScript.tayDiem");
			Assert.Contains(Toast("Bạn phải chọn tướng"), Play.Show());

			// Only heroes with ma-hoa stars are offered.
			play.Do("call PopupTayKiNangScript.selectSender");
			Assert.Equal(1, Count(Play.Show(), HeroCell));
			// Picking is a Tap here, because the choice only fills in the sender's name.
			Tap("call " + HeroCell + ":CardHeroItemScript.onClick");
			Assert.Contains(P + "sendername  Text: \"Mộ Dung Tuyết\"", Play.Show());

			Confirm(play, "PopupTayKiNangScript", "tayDiem");
			string screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"1\"", screen);
			Assert.Contains(Toast("Tẩy điểm mà hóa thành công, bạn hãy vào bảng ma hóa để cộng lại điểm!"), screen);
		}
	}

	[Fact]
	public void AllianceSkillsAreResetUntilNoCardIsLeft()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Thẻ Tẩy Kĩ Năng Liên Minh");
			const string P = Popups + "PopupResetSkillGuild(Clone)/";
			string screen = Play.Show();
			// This tool has no pick: the count and the preview of 50000 show as soon as it opens.
			Assert.Contains(P + "labelQtyItem  Text: \"1\"", screen);
			Assert.Contains(P + "m_TfBonus/ItemReward(Clone)/m_TxtNumber  Text: \"x50.000\"", screen);

			Confirm(play, "PopupResetSkillGuildScript", "resetSkillGuild");
			screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"0\"", screen);
			Assert.Contains(Gif + "m_TxtName  Text: \"Vàng\"", screen);
			Assert.Contains(Toast("Thu hồi kĩ năng liên minh thành công!"), screen);

			// A second confirm with the count at 0 ends in the out-of-cards toast instead of a
			// result.
			Confirm(play, "PopupResetSkillGuildScript", "resetSkillGuild");
			Assert.Contains(Toast("Bạn đã hết vật phẩm để thu hồi kĩ năng liên minh!"), Play.Show());
		}
	}

	[Fact]
	public void AGemTakesAnotherStatTypeForACard()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Thẻ Đổi Ngọc");
			const string P = Popups + "PopupDoiNgoc(Clone)/";
			// Asking for a target type before a source gem only toasts.
			Tap("call PopupDoiNgocScript.selectReceiver");
			Assert.Contains(Toast("Cần chọn ngọc nguyên liệu!"), Play.Show());

			play.Do("call PopupDoiNgocScript.selectSender");
			// The first gem cell becomes the sender, and acting at this point asks for a target
			// type.
			Tap("call " + GemCell + "0(Clone):EquipGem.gemClick");
			Tap("call PopupDoiNgocScript.Doingoc");
			Assert.Contains(Toast("Bạn phải chọn loại ngọc muốn đổi!"), Play.Show());
			Tap("call PopupDoiNgocScript.selectReceiver");
			// The first entry of the change list becomes the target, and the preview then shows
			// both gems and the target's value, 24.
			Tap("call " + Popups + "PopupListGemChange(Clone)/lstGem_0:GemItemEquip.gemClick");
			string screen = Play.Show();
			Assert.Contains(P + "name  Text: \"Ngọc Hồng\"", screen);
			Assert.Contains(P + "name1  Text: \"Ngọc Lam\"", screen);
			Assert.Contains(P + "chiso1  Text: \"24\"", screen);

			Confirm(play, "PopupDoiNgocScript", "Doingoc");
			screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"2\"", screen);
			Assert.Contains(Toast("Đổi ngọc thành công, Vào hòm đồ để xem ngọc!"), screen);
			Assert.True(UserModel.User.getAllGem);
		}
	}

	[Fact]
	public void AGoldItemIsRecycledForACardAndTheChoiceIsCleared()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Mộc Long Lệnh");
			const string P = Popups + "PopupDoiMLL(Clone)/";
			Tap("call PopupDoiMllScript.phanRaHK");
			Assert.Contains(Toast("Bạn phải chọn đồ hoàng kim"), Play.Show());

			// Only gold items that no hero wears are offered.
			play.Do("call PopupDoiMllScript.selectSender");
			string screen = Play.Show();
			Assert.Equal(1, Count(screen, ItemCell));
			Assert.Contains(ItemCell + "/labelName  Text: \"Kim Long Đao\"", screen);
			play.Do("call " + ItemCell + ":ItemInventory.onClick");
			Assert.Contains(P + "m_TfBonus/ItemReward(Clone)/m_TxtNumber  Text: \"x5\"", Play.Show());

			Confirm(play, "PopupDoiMllScript", "phanRaHK");
			screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"1\"", screen);
			Assert.Contains(Gif + "m_TxtName  Text: \"Đá Luyện Hoàng Kim\"", screen);
			Assert.Contains(Toast("Thu hồi đồ hoàng kim thành công!"), screen);

			// The recycled item is no longer chosen.
			Tap("call PopupDoiMllScript.phanRaHK");
			// FindObjectOfType finds only active objects, so null means no confirm popup opened.
			Assert.Null(Object.FindObjectOfType<PopupConfirm>());
		}
	}

	[Fact]
	public void ATalismanTakesAnotherTypeForACard()
	{
		using (Play play = new Play())
		{
			// Nothing in the bag opens this tool: its show method stands in for the tap.
			play.Do("load ItemUseScene");
			Tap("call PopupDoiPhuScript.showYourself");
			const string P = Popups + "PopupDoiCophu(Clone)/";
			Tap("call PopupDoiPhuScript.Doingoc");
			Assert.Contains(Toast("Bạn phải chọn phù !"), Play.Show());

			play.Do("call PopupDoiPhuScript.selectSender");
			// The second cell of the shared list becomes the talisman sender.
			Tap("call " + GemCell + "1(Clone):StorageItemSelect.itemClick");
			Tap("call PopupDoiPhuScript.selectReceiver");
			string screen = Play.Show();
			Assert.Contains(Popups + "PopupListPhuChange(Clone)/lstPhu_0/labelName  Text: \"Quy Phù Tinh Luyện II\"", screen);
			Assert.Contains(Popups + "PopupListPhuChange(Clone)/lstPhu_1/labelName  Text: \"Long Phù Tinh Luyện II\"", screen);
			// Picks the second listed type; the preview shows the target at the sender's level, 2,
			// and a value it cannot show as ???.
			Tap("call " + Popups + "PopupListPhuChange(Clone)/lstPhu_1:CophuItemScript.onClick");
			screen = Play.Show();
			Assert.Contains(P + "name  Text: \"Hổ Phù\"", screen);
			Assert.Contains(P + "name1  Text: \"Long Phù\"", screen);
			Assert.Contains(P + "txt_level1  Text: \"2\"", screen);
			Assert.Contains(P + "chiso3  Text: \"???\"", screen);
			// Asked again, the list still offers the other types than the sender's, at its level.
			Tap("call PopupDoiPhuScript.selectReceiver");
			Assert.Contains(Popups + "PopupListPhuChange(Clone)/lstPhu_0/labelName  Text: \"Quy Phù Tinh Luyện II\"", Play.Show());
			// The type is picked again so that the confirm acts on a chosen target.
			Tap("call " + Popups + "PopupListPhuChange(Clone)/lstPhu_1:CophuItemScript.onClick");

			Confirm(play, "PopupDoiPhuScript", "Doingoc");
			screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"2\"", screen);
			Assert.Contains(Toast("Đổi phù thành công, Vào hòm đồ để xem phù !"), screen);
		}
	}

	[Fact]
	public void AMartialSkillIsSwappedForOneOfItsKindForACard()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Thẻ Đổi Võ Công");
			const string P = Popups + "PopupDoiVoCong(Clone)/";
			Tap("call PopupDoiVocongScript.DoiVocong");
			Assert.Contains(Toast("Bạn phải chọn võ công!"), Play.Show());

			play.Do("call PopupDoiVocongScript.selectSender");
			// As with talismans, the sender is the second cell of the shared list.
			Tap("call " + GemCell + "1(Clone):StorageItemSelect.itemClick");
			Tap("call PopupDoiVocongScript.selectReceiver");
			const string Cell = Popups + "PopupListVoCongChange(Clone)/scrollview/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
			string screen = Play.Show();
			Assert.Equal(1, Count(screen, Cell));
			Tap("call " + Cell + ":StorageItemSelect.itemClick");
			screen = Play.Show();
			Assert.Contains(P + "name  Text: \"Thiết Sa Chưởng\"", screen);
			// Both values are percentages, 14% for the sender and 9% for the target.
			Assert.Contains(P + "chiso  Text: \"14%\"", screen);
			Assert.Contains(P + "name1  Text: \"Kim Chung Tráo\"", screen);
			Assert.Contains(P + "chiso1  Text: \"9%\"", screen);

			Confirm(play, "PopupDoiVocongScript", "DoiVocong");
			screen = Play.Show();
			Assert.Contains(P + "labelQtyItem  Text: \"1\"", screen);
			Assert.Contains(Toast("Đổi võ công thành công, Vào hòm đồ để xem võ công!"), screen);
			Assert.False(UserModel.User.getAllKungfu);
		}
	}

	[Fact]
	public void AnAppraisalMovesToAnotherItemForACard()
	{
		using (Play play = new Play())
		{
			UseCard(play, "Thẻ Truyền Giám Định");
			const string P = Popups + "PopupTruyenGiamDinh(Clone)/";
			// Asking for a receiver before a source only toasts.
			Tap("call PopupTruyenGiamDinhScript.selectReceiver");
			Assert.Contains(Toast("Cần chọn trang bị nguyên liệu!"), Play.Show());

			// Only an appraised item can give its appraisal.
			play.Do("call PopupTruyenGiamDinhScript.selectSender");
			Assert.Equal(1, Count(Play.Show(), ItemCell));
			play.Do("call " + ItemCell + ":ItemInventory.onClick");
			Tap("call PopupTruyenGiamDinhScript.TruyenGiamDinh");
			Assert.Contains(Toast("Bạn phải chọn trang bị muốn truyền sang!"), Play.Show());
			Tap("call PopupTruyenGiamDinhScript.selectReceiver");
			// Three items can receive an appraisal, while only one could give it.
			Assert.Equal(3, Count(Play.Show(), ItemCell));
			play.Do("call " + ItemCell + ":ItemInventory.onClick");
			string screen = Play.Show();
			Assert.Contains(P + "sendername1  Text: \"Kim Long Đao\"", screen);
			Assert.Contains(P + "sendername2  Text: \"Tử Ngọc Bội\"", screen);
			// A source picked again asks for the receiver again.
			play.Do("call PopupTruyenGiamDinhScript.selectSender");
			play.Do("call " + ItemCell + ":ItemInventory.onClick");
			Tap("call PopupTruyenGiamDinhScript.TruyenGiamDinh");
			// Shown looks for the confirm popup's own line in the dump, so false means the action
			// opened no confirm.
			Assert.False(Play.Shown(Popups + "PopupConfirm(Clone)"));
			Tap("call PopupTruyenGiamDinhScript.selectReceiver");
			play.Do("call " + ItemCell + ":ItemInventory.onClick");

			Confirm(play, "PopupTruyenGiamDinhScript", "TruyenGiamDinh");
			screen = Play.Show();
			// The single card is used up by this one transfer, so the count reads 0.
			Assert.Contains(P + "labelQtyItem  Text: \"0\"", screen);
			Assert.Contains(Toast("Truyền giám định thành công, Vào trang bị để xem!"), screen);
		}
	}

	[Fact]
	public void TheCountAResultLeavesIsTheOneTheNextConfirmChecks()
	{
		JObject world = Play.World();
		// Both recovery replies carry vip 0, which the test expects to become the number of cards
		// left.
		world["RECOVERY_HERO_SOUL_RESULT"]["value"]["vip"] = 0;
		world["SPLIT_STONE_HERO_RESULT"]["value"]["vip"] = 0;
		// The ma-hoa reset leaves its count second.
		world["TAYDIEM_MAHOA_RESULT"]["value"]["aLong"] = new JArray(5, 0);
		using (Play play = new Play(world))
		{
			play.Do("load ItemUseScene");
			// Each row holds the tool's script, its action, its popup's prefab name and the toast
			// shown when no card is left.
			foreach (string[] tool in new[]
			{
				new[] { "PopupPhanraScript", "phanRa", "PopupPhanra", "Bạn đã hết vật phẩm để thu hồi hồn tướng!" },
				new[] { "PopupThuHoiDaScript", "phanRa", "PopupThuHoiDa", "Bạn đã hết vật phẩm để thu hồi đá hồn tướng!" },
				new[] { "PopupTayKiNangScript", "tayDiem", "PopupTayKiNang", "Bạn đã hết vật phẩm để tẩy điểm kĩ năng!" },
			})
			{
				Tap("call " + tool[0] + ".showYourself");
				// The first round's result leaves 0 cards, and the second round's action then
				// meets that count and gives the out-of-cards toast.
				for (int i = 0; i < 2; i++)
				{
					play.Do("call " + tool[0] + ".selectSender");
					play.Do("call " + HeroCell + ":CardHeroItemScript.onClick");
					Confirm(play, tool[0], tool[1]);
				}
				string screen = Play.Show();
				Assert.Contains(Popups + tool[2] + "(Clone)/labelQtyItem  Text: \"0\"", screen);
				Assert.Contains(Toast(tool[3]), screen);
				Tap("call " + tool[0] + ".closePopup");
			}
		}
	}

	[Fact]
	public void AResultEmptiesTheSlotAndTheChoiceTogether()
	{
		// The soul stone tool also hears the older split reply: star, cards left, gold, souls.
		JObject world = Play.World();
		// Traced through the asserts, the label shows the second value, 1, and hero 3's soul
		// becomes the fourth value, 15.
		world["SPLIT_STONE_HERO_RESULT"] = JObject.Parse("{\"id\": \"SPLIT_HERO_RESULT\", \"type\": \"CommonVector\", \"value\": {\"aLong\": [2, 1, 0, 15]}}");
		using (Play play = new Play(world))
		{
			play.Do("load ItemUseScene");
			Tap("call PopupThuHoiDaScript.showYourself");
			play.Do("call PopupThuHoiDaScript.selectSender");
			play.Do("call " + HeroCell + ":CardHeroItemScript.onClick");
			Confirm(play, "PopupThuHoiDaScript", "phanRa");
			Assert.Contains(Popups + "PopupThuHoiDa(Clone)/labelQtyItem  Text: \"1\"", Play.Show());
			Assert.Equal(15, UserModel.User.getHero(3).soul);
			// The slot was emptied together with the choice, so acting again opens no confirm
			// popup.
			Tap("call PopupThuHoiDaScript.phanRa");
			Assert.Null(Object.FindObjectOfType<PopupConfirm>());
			Tap("call PopupThuHoiDaScript.closePopup");

			Tap("call PopupTayKiNangScript.showYourself");
			play.Do("call PopupTayKiNangScript.selectSender");
			Tap("call " + HeroCell + ":CardHeroItemScript.onClick");
			Confirm(play, "PopupTayKiNangScript", "tayDiem");
			// The reset hero's id is cleared to 0 together with the choice.
			Assert.Equal(0, UserModel.User.currentTayKiNangId);
			// The hero just reset is offered again.
			play.Do("call PopupTayKiNangScript.selectSender");
			Assert.Equal(1, Count(Play.Show(), HeroCell));
		}
	}

	[Fact]
	public void AHorsePickerClosedWithoutAChoiceLeavesTheToolWorking()
	{
		using (Play play = new Play())
		{
			play.Do("load ItemUseScene");
			Tap("call PopupThuHoiNguaScript.showYourself");
			// The horses are asked for again, and the picker opens from their reply.
			UserModel.User.getAllHorse = false;
			play.Do("call PopupThuHoiNguaScript.selectSender");
			// The picker is closed without a choice; acting afterwards must still toast for a
			// missing horse.
			Tap("call PopupListHorse.closePopup");
			Tap("call PopupThuHoiNguaScript.tayDiem");
			Assert.Contains(Toast("Bạn phải chọn ngựa"), Play.Show());
		}
	}

	[Fact]
	public void TheChangeListsOfferTheOtherKindsAtTheSendersLevel()
	{
		using (Play play = new Play())
		{
			play.Do("load ItemUseScene");
			// Gem types 1 to 7 but the sender's, each worth its point times the level.
			PopupListGemChangeScript.ShowYourSelf(3, 2);
			Play.Settle();
			string screen = Play.Show();
			const string Gems = Popups + "PopupListGemChange(Clone)/lstGem_";
			Assert.Contains(Gems + "1/name  Text: \"Ngọc Lam\"", screen);
			Assert.Contains(Gems + "1/labelStart  Text: \"16\"", screen);
			Assert.Contains(Gems + "2/name  Text: \"Ngọc Hoàng\"", screen);
			Assert.DoesNotContain("Ngọc Lục", screen);
			Tap("call PopupListGemChangeScript.closePopup");

			// Talisman types 1 to 3 but the sender's, as the refining item of that type and level.
			object picked = null;
			// With sender type 2, types 1 and 3 remain in that order, so tapping lstPhu_1 hands 3
			// to the callback.
			PopupListPhuChangeScript.ShowYourSelf(2, 3, data => picked = data);
			Play.Settle();
			screen = Play.Show();
			Assert.Contains(Popups + "PopupListPhuChange(Clone)/lstPhu_0/iconItem  Image: Images/ItemUse/39", screen);
			Assert.Contains(Popups + "PopupListPhuChange(Clone)/lstPhu_1/iconItem  Image: Images/ItemUse/41", screen);
			Tap("call " + Popups + "PopupListPhuChange(Clone)/lstPhu_1:CophuItemScript.onClick");
			Assert.Equal(3, picked);

			// Martial skills of the sender's kind but itself, as they would be at its level.
			PopupListVoCongChangeScript.ShowYourSelf(2, 3, data => picked = data);
			Play.Settle();
			screen = Play.Show();
			const string Skill = Popups + "PopupListVoCongChange(Clone)/scrollview/m_ScrollRect/content/m_CellPrefabs_0(Clone)/";
			Assert.Contains(Skill + "labelName  Text: \"Thiết Sa Chưởng\"", screen);
			Assert.Contains(Skill + "labelStart  Text: \"15.5%\"", screen);
			// TrimEnd drops the trailing slash so that the call names the cell object itself.
			Tap("call " + Skill.TrimEnd('/') + ":StorageItemSelect.itemClick");
			Assert.Equal(1, picked);
		}
	}
}
