using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The clan-war formation editor (EditorClanScene): the members' heroes, building a team of five,
/// one hero a member, dragging cards between slots, switching teams, saving and loading the
/// formation, through the player and the server stand-in, as typed commands.
/// </summary>
public class ClanEditorTests
{
	const string Scene = "Canvas/EditorClanScene/";
	const string Grid = Scene + "m_PopupGridHeros/m_VPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
	const string Members = Scene + "m_PopupGridHeros/m_PopupSelectHero/m_VPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
	const string Dropdown = Scene + "mDropTeam";

	static string Slot(int i)
	{
		return Scene + "m_PanelFormation/m_LstGoSlot_" + i;
	}

	static string Card(int i)
	{
		return Scene + "m_PanelFormation/m_PrefabCardHero(Clone)[" + i + "]";
	}

	static Play Open(JObject world = null)
	{
		Play play = new Play(world);
		play.Do("load EditorClanScene");
		Play.Until(() => EditorClanScene.mInstance != null && EditorClanScene.mInstance.GetListHeroModel(1).Count > 0);
		Play.Settle();
		return play;
	}

	/// <summary>A typed command that sends nothing to the server, then a few frames.</summary>
	static void Tap(string command)
	{
		Assert.Equal("", Player.Execute(command));
		Play.Frames(3);
	}

	/// <summary>Taps a slot, the hero at that place of the grid, then the member at that place of its owners.</summary>
	static void Pick(int slot, int hero, int member)
	{
		Tap("call " + Slot(slot) + ":SlotFormation.OnPointerClick");
		Tap("call " + Grid + "[" + hero + "]:HeroOfMember.ClickOnHero");
		Tap("call " + Members + "[" + member + "]:CellHeroMember.OnClick");
	}

	/// <summary>The hero names of the cards shown, with their combat order, sorted by that order.</summary>
	static string Team()
	{
		string[] lines = Play.Show().Split('\n');
		string card = Scene + "m_PanelFormation/m_PrefabCardHero(Clone)/";
		string[] names = lines.Where(l => l.StartsWith(card + "labelName ")).Select(Text).ToArray();
		string[] orders = lines.Where(l => l.StartsWith(card + "labelOrder ")).Select(Text).ToArray();
		string[] notes = lines.Where(l => l.StartsWith(card + "labelNote ")).Select(Text).ToArray();
		return string.Join(", ", names.Select((n, i) => orders[i] + " " + n + " (" + notes[i] + ")").OrderBy(s => s));
	}

	static string Text(string line)
	{
		int q = line.IndexOf('"');
		return line.Substring(q + 1, line.LastIndexOf('"') - q - 1);
	}

	static string Formation(int team, params (int hero, int slot, int atk, string owner)[] heroes)
	{
		JArray teams = new JArray();
		for (int i = 0; i < 5; i++)
		{
			JArray numbers = new JArray(), owners = new JArray();
			if (i == team)
			{
				foreach (var h in heroes)
				{
					foreach (int n in new[] { h.hero, h.slot, h.atk, 80, 1200, 8, 5, 10, 6 }) numbers.Add(n);
					owners.Add(h.owner);
				}
			}
			teams.Add(new JObject { ["team"] = numbers, ["owner"] = owners });
		}
		return new JObject { ["name"] = "Thiên Long Hội", ["teams"] = teams }.ToString();
	}

	static JObject WorldWithFormation(string json)
	{
		JObject world = Play.World();
		world["CLAN_SAVED_FORMATION"]["value"]["aString"] = new JArray(json);
		return world;
	}

	[Fact]
	public void ATeamOfFiveMembersHeroesIsSaved()
	{
		using (Open())
		{
			Pick(2, 1, 0);
			string screen = Play.Show();
			Assert.Contains(Dropdown + "  Dropdown: \"Đội 1\" of Đội 1 | Đội 2 | Đội 3 | Đội 4 | Đội 5", screen);
			// The player's own clan, from the login.
			Assert.Contains(Scene + "labelClanName  Text: \"Thiên Long Hội\"", screen);
			Assert.Equal("1 Trần Vũ (Thanh Vân)", Team());

			Tap("call EditorClanScene.ButtonSaveClick");
			Assert.Contains("Toast/m_TxtUI  Text: \"Hãy chọn đủ 5 tướng cho đội hình\"", Play.Show());

			Pick(0, 1, 0);
			Pick(1, 0, 0);
			Pick(3, 0, 0);
			Pick(4, 0, 0);
			Assert.Equal("1 Hoàng Lân (Hắc Phong), 2 Lạc Phong (Kim Ngân), 3 Trần Vũ (Thanh Vân), 4 Mộ Dung Tuyết (Tiểu Long), "
				+ "5 Bảo Ngọc (Lam Nguyệt)", Team());

			Player.Execute("call EditorClanScene.ButtonSaveClick");
			Play.Until(() => Play.Show().Contains("Text: \"Đã lưu đội hình chiến bang\""));
		}
	}

	[Fact]
	public void TheGridHidesUsedHeroesAndAMemberGivesOneHero()
	{
		using (Open())
		{
			Tap("call " + Slot(2) + ":SlotFormation.OnPointerClick");
			Tap("type " + Scene + "m_PopupGridHeros/m_InputFilter Trần");
			Play.Frames(40);
			string screen = Play.Show();
			Assert.Contains(Grid + "/m_TextHeroName  Text: \"Trần Vũ\"", screen);
			Assert.DoesNotContain("Text: \"Lạc Phong\"", screen);

			// Members sorted by the hero's power, highest first.
			Tap("call " + Grid + "[0]:HeroOfMember.ClickOnHero");
			string owners = string.Join(",", Play.Show().Split('\n').Where(l => l.StartsWith(Members + "/m_TextOwner ")).Select(Text));
			Assert.Equal("Thanh Vân,Bạch Hổ,Tiểu Long,Kim Ngân", owners);
			Tap("call " + Members + "[0]:CellHeroMember.OnClick");

			// Trần Vũ is used: the grid no longer has it.
			Tap("call " + Slot(0) + ":SlotFormation.OnPointerClick");
			screen = Play.Show();
			Assert.Equal(new[] { "Lạc Phong", "Hoàng Lân", "Mộ Dung Tuyết", "Bảo Ngọc" },
				screen.Split('\n').Where(l => l.StartsWith(Grid + "/m_TextHeroName ")).Select(Text).ToArray());

			// Thanh Vân gave Trần Vũ: not Hoàng Lân too.
			Tap("call " + Grid + "[1]:HeroOfMember.ClickOnHero");
			Assert.Contains(Members + "/m_TextNote  Text: \"Đã dùng tướng Trần Vũ\"", Play.Show());
			Tap("call " + Members + "[1]:CellHeroMember.OnClick");
			Assert.Contains("Toast/m_TxtUI  Text: \"Mỗi thành viên chỉ được góp một tướng\"", Play.Show());
			Assert.Equal("1 Trần Vũ (Thanh Vân)", Team());

			// The stats panel shows the hero tapped; delete takes it out.
			Tap("call " + Card(0) + ":CardHeroFormation.OnPointerClick");
			Assert.Contains("m_PanelHeroInfo/labelHeroName  Text: \"Trần Vũ\"", Play.Show());
			Tap("call PanelHeroInfoLeader.ButtonDeleteClick");
			Assert.Equal("", Team());
		}
	}

	[Fact]
	public void ADroppedCardTakesTheNearestSlotOrGoesBack()
	{
		using (Open())
		{
			Pick(0, 0, 0);
			Pick(4, 0, 0);
			Assert.Equal("1 Lạc Phong (Kim Ngân), 2 Trần Vũ (Thanh Vân)", Team());

			// Onto slot 4 (at 300, 0): the two cards swap.
			Tap("call " + Card(0) + ":CardHeroFormation.OnBeginDrag");
			Tap("call " + Card(0) + ":CardHeroFormation.OnDrag 290,10");
			Tap("call " + Card(0) + ":CardHeroFormation.OnEndDrag");
			Assert.Equal("1 Trần Vũ (Thanh Vân), 2 Lạc Phong (Kim Ngân)", Team());

			// Far from every slot: back where it was.
			Tap("call " + Card(0) + ":CardHeroFormation.OnBeginDrag");
			Tap("call " + Card(0) + ":CardHeroFormation.OnDrag -150,400");
			Tap("call " + Card(0) + ":CardHeroFormation.OnEndDrag");
			Play.Frames(20);
			Assert.Equal("1 Trần Vũ (Thanh Vân), 2 Lạc Phong (Kim Ngân)", Team());
			Assert.Equal(new Vector2(300, 0), GameObject.Find(Scene + "m_PanelFormation/m_PrefabCardHero(Clone)").GetComponent<RectTransform>().anchoredPosition);
		}
	}

	[Fact]
	public void SwitchingAwayFromAnUnfinishedTeamAsksFirst()
	{
		using (Open())
		{
			Pick(0, 0, 0);
			Tap("call " + Dropdown + ":Dropdown.set_value 1");
			Assert.Contains("m_TxtMessage  Text: \"Không chọn đủ 5 tướng. Đội hình này sẽ không được lưu?\"", Play.Show());

			// Keep editing: back on the first team, the hero still there.
			Tap("call PopupConfirm.onButton1Click");
			Assert.Contains(Dropdown + "  Dropdown: \"Đội 1\"", Play.Show());
			Assert.Equal("1 Lạc Phong (Kim Ngân)", Team());

			// Agree: the second team, empty; the first one's edits are gone.
			Tap("call " + Dropdown + ":Dropdown.set_value 1");
			Tap("call PopupConfirm.onButton2Click");
			Assert.Contains(Dropdown + "  Dropdown: \"Đội 2\"", Play.Show());
			Assert.Equal("", Team());
			Tap("call " + Dropdown + ":Dropdown.set_value 0");
			Assert.Equal("", Team());
		}
	}

	[Fact]
	public void TheSavedFormationFillsItsTeamAndReloadsWithoutAsking()
	{
		string saved = Formation(1, (1, 4, 999, "Kim Ngân"), (2, 0, 110, "Thanh Vân"), (3, 1, 170, "Hắc Phong"),
			(4, 2, 160, "Lam Nguyệt"), (5, 3, 160, "Tiểu Long"));
		using (Open(WorldWithFormation(saved)))
		{
			Assert.Equal("", Team());
			Tap("call " + Dropdown + ":Dropdown.set_value 1");
			Assert.Equal("1 Trần Vũ (Thanh Vân), 2 Hoàng Lân (Hắc Phong), 3 Bảo Ngọc (Lam Nguyệt), 4 Mộ Dung Tuyết (Tiểu Long), "
				+ "5 Lạc Phong (Kim Ngân)", Team());
			Tap("call " + Card(0) + ":CardHeroFormation.OnPointerClick");
			Assert.Contains("m_PanelHeroInfo/labelAtk  Text: \"999\"", Play.Show());

			// Loading the saved formation again goes back to the first team without saving the
			// team shown first.
			Player.Execute("call EditorClanScene.loadSavedFormation");
			Play.Until(() => Play.Show().Contains(Dropdown + "  Dropdown: \"Đội 1\""));
			Play.Settle();
			Assert.DoesNotContain("Đã lưu đội hình chiến bang", Play.Show());
			Assert.Equal("", Team());

			// The saved team uses every hero: nothing left to pick for another team.
			Tap("call " + Slot(0) + ":SlotFormation.OnPointerClick");
			Assert.DoesNotContain(Grid + "/", Play.Show());
		}
		using (Open(WorldWithFormation("{\"teams\":[]}")))
		{
			Assert.Contains("Toast/m_TxtUI  Text: \"Lỗi tải cấu trúc dữ liệu đội hình (Err 001)\"", Play.Show());
		}
	}
}
