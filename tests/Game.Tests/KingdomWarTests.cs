using System.Collections.Generic;
using System.Linq;
using pbdson;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The kingdom war's rules: the march's shortest path over the player's own castles, and the town
/// defence's log.
/// </summary>
public class KingdomWarTests
{
	static Map Kingdom()
	{
		return GXMLParser.parseMapKingdom();
	}

	static List<int> Path(Map map, int from, int to, int nation)
	{
		PathFinding path = new PathFinding(map, map.Nodes[from - 1], map.Nodes[to - 1], nation);
		List<int> ids = path.GetShortestPathAstart().Select(n => n.id).ToList();
		path.resetFinding();
		return ids;
	}

	[Fact]
	public void TheMapShowsTheCastlesAndTheMarchGoesTheShortestWay()
	{
		using (Play play = new Play())
		{
			play.Do("call HomeScene.kingdomClick");
			Play.Until(() => Play.Show().Contains("statusRoad  Text: \"Đang ở thành: Kinh Thành\""));
			Play.Until(() => Play.Show().Contains("Castle_6/txt_timeCoundownAtk  Text: \"Thủ thành còn: 00:1"));
			string screen = Play.Show();
			Assert.Contains("Castle_4/txt_Owner  Text: \"Thuộc: <color=blue>Ngụy</color>\"", screen);
			Assert.Contains("txt_NumberAtk  Text: \"3\"", screen);
			play.Do("call Canvas/Map/MapContent/Castle_5:BuildingKingdom.onMoveClick");
			Play.Until(() => Play.Show().Contains("statusRoad  Text: \"Kinh Thành>Thành Tây>Thành Nam\""));
			// The player's soldier has left the capital (0,0) on the road to Thành Tây (400,300).
			Vector2 at = Object.FindObjectOfType<KingdomWarScene>().mySolder.solder.GetComponent<RectTransform>().anchoredPosition;
			Assert.True(at.x > 0 && at.y > 0 && System.Math.Abs(at.x * 3 - at.y * 4) < 1);
		}
	}

	[Fact]
	public void TheWarChatListsItsMessagesAndTheMapShowsTheLast()
	{
		MiniModel.Reset();
		using (Play play = new Play())
		{
			play.Do("call HomeScene.kingdomClick");
			play.Do("call KingdomWarScene.chatPopupClick");
			string screen = Play.Show();
			Assert.Contains("PopupChatKingdomWar(Clone)/txt_Content  Text: \"Lưu Bị: Giữ Thành Tây!\\nTào Tháo: Ngụy sang đánh Thành Nam.\"", screen);
			Assert.Contains("Script/txt_ChatNow  Text: \"Tào Tháo: Ngụy sang đánh Thành Nam.\"", screen);
		}
	}

	[Fact]
	public void TheMarchTakesTheShortestPathOverTheNationsOwnCastles()
	{
		Map map = Kingdom();
		foreach (Node n in map.Nodes)
		{
			n.owner = 1;
		}
		// Castle 3 borders the start; castle 2, popped first, must not take it over.
		Assert.Equal(new List<int> { 1, 3 }, Path(map, 1, 3, 1));
		Assert.Equal(new List<int> { 1, 3, 5 }, Path(map, 1, 5, 1));
		// A castle of another nation is not crossed: around it, or no way at all.
		map.Nodes[2].owner = 2;
		Assert.Equal(new List<int> { 1, 2, 4, 5 }, Path(map, 1, 5, 1));
		map.Nodes[3].owner = 2;
		Assert.Empty(Path(map, 1, 5, 1));
		// Nor is a foreign castle the end of a march.
		Assert.Empty(Path(map, 1, 3, 1));
	}

	[Fact]
	public void TheDefenceLogTellsARaidFromAFailedOne()
	{
		GameObject go = new GameObject("log");
		ItemHistoryDef row = go.AddComponent<ItemHistoryDef>();
		row.info = new GameObject("info").AddComponent<Text>();
		row.time = new GameObject("time").AddComponent<Text>();
		row.initData(new DefenseLog { screenname = "Lưu Bị", silver = 1200, time = 0 });
		Assert.Equal("<color=#eeba0c>Lưu Bị</color> cướp <color=#eeba0c>1200</color> bạc", row.info.text);
		Assert.Equal(Timer.getTimeDisplay2(0, "HH:mm dd/MM"), row.time.text);
		row.initData(new DefenseLog { screenname = "Lưu Bị", silver = 0 });
		Assert.Equal("<color=#eeba0c>Lưu Bị</color> cướp thất bại", row.info.text);
	}
}
