using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The chat (PopupChatControl), opened from the bag's speaker, through the player and the server
/// stand-in, as typed commands; then the rules its tabs rest on.
/// </summary>
public class ChatTests
{
	const string Popup = "CanvasPopup/PopupChat(Clone)/";
	const string Content = Popup + "scrollView/m_ScrollRect/content/";
	/// <summary>
	/// All list cells share this one path, so a Show line starting with it may belong to any cell;
	/// call commands pick a single cell by appending [n].
	/// </summary>
	const string Cell = Content + "m_CellPrefabs_0(Clone)";

	/// <summary>The senders' names of the list's cells, in order.</summary>
	static List<string> Senders()
	{
		// Keeps each cell's user_name line, takes the text after the 7 characters of `Text: "`,
		// trims the closing quote and strips rich-text tags, so `Text: "<b>A</b>"` gives A.
		return Play.Show().Split('\n').Where(l => l.StartsWith(Cell + "/user_name "))
			.Select(l => System.Text.RegularExpressions.Regex.Replace(l.Substring(l.IndexOf("Text: \"") + 7).TrimEnd('"'), "<[^>]*>", "")).ToList();
	}

	/// <summary>The bag's speaker (item 9) used: the chat opens on the world tab.</summary>
	static void OpenChat(Play play, int unread = 0)
	{
		play.Do("load ItemUseScene");
		// Set before the speaker is used, so the chat sees this count when it opens; a non-zero
		// value is what forces the history request at 246.
		UserModel.User.newChatNotify = unread;
		const string bag = "Canvas/ItemUseScene/viewList/m_ScrollRect/content/";
		List<string> names = Play.Show().Split('\n').Where(l => l.StartsWith(bag) && l.Contains("/labelName ")).ToList();
		// The row's place among the bag's labelName lines is the index the call at 182 appends to
		// the cell path; with no speaker item the assertion stops the test.
		int speaker = names.FindIndex(l => l.EndsWith("\"Loa\""));
		Assert.True(speaker >= 0);
		play.Do("call " + bag + "m_CellPrefabs_0(Clone)[" + speaker + "]:ItemUse.itemClick");
		play.Do("call PopupItemView.UseItem");
	}

	static void CloseChat()
	{
		UnityEngine.Player.Execute("call PopupChatControl.CloseOnClick");
		// TrimEnd drops the trailing slash, so this waits for the popup's own root line to leave
		// the dump, not just one of its children.
		Play.Until(() => Play.Line(Play.Show(), Popup.TrimEnd('/')) == null);
	}

	[Fact]
	public void TheWorldTabListsItsHistoryAndANameOpensTheProfile()
	{
		MiniModel.Reset();
		using (Play play = new Play())
		{
			OpenChat(play);
			string screen = Play.Show();
			Assert.Equal(new[] { "Hắc Phong", "Bạch Hổ", "Thanh Xà" }, Senders());
			Assert.Contains(Popup + "LoaPanel/loaNumber  Text: \"5\"", screen);
			// The message timestamp is rendered in local time with a 12-hour clock and the
			// invariant culture, the same way the expected text is built, so the check holds in
			// any time zone.
			string sent = DateTimeOffset.FromUnixTimeMilliseconds(1700000100000).LocalDateTime
				.ToString("dd/MM/yyyy hh:mm tt", System.Globalization.CultureInfo.InvariantCulture);
			Assert.Contains(Cell + "/time  Text: \"" + sent + "\"", screen);
			Assert.Contains(Cell + "/icon_avatar  Image: Images/Hero/Head/2", screen);
			// The challenge (type 6) of another player has its button; the duel (type 7) shows its
			// two fighters, the winner's side unmasked.
			Assert.Single(screen.Split('\n'), l => l == Cell + "/btn_confirm");
			Assert.Contains(Cell + "/name1  Text: \"Thanh Xà\"", screen);
			Assert.Contains(Cell + "/name2  Text: \"Hắc Phong\"", screen);
			// Cuts the dump from the last cell's Image line onward, so the mask lookups below see
			// only the final cell, the duel.
			string duel = screen.Substring(screen.LastIndexOf(Cell + "  Image"));
			Assert.NotNull(Play.Line(duel, Cell + "/mask2"));
			Assert.Null(Play.Line(duel, Cell + "/mask1"));

			// Cell 1 opens the profile tied to its message (msgId 602); cell 2 opens it with msgId
			// -1, so the tapped cell decides which message id the profile gets.
			play.Do("call " + Cell + "[1]:ChatItem.ItemOnClick");
			PopupAccountBriefInfo brief = UnityEngine.Object.FindObjectOfType<PopupAccountBriefInfo>();
			Assert.Equal(2002, brief.userId);
			Assert.Equal(602, brief.msgId);
			UnityEngine.Object.Destroy(brief.gameObject);
			play.Do("call " + Cell + "[2]:ChatItem.ItemOnClick");
			Assert.Equal(-1, UnityEngine.Object.FindObjectOfType<PopupAccountBriefInfo>().msgId);

			// The filter: duels only, then plain chat only.
			play.Do("call " + Popup + "fillter/captionText:Text.set_text \"Thách đấu\"");
			play.Do("call PopupChatControl.fillterData");
			Assert.Equal(new[] { "Thanh Xà" }, Senders());
			play.Do("call " + Popup + "fillter/captionText:Text.set_text \"Chat thường\"");
			play.Do("call PopupChatControl.fillterData");
			Assert.Equal(new[] { "Hắc Phong", "Bạch Hổ" }, Senders());
		}
	}

	[Fact]
	public void AHistoryIsAskedForOnlyWhenItsTimerRanOutOrMessagesAreUnread()
	{
		MiniModel.Reset();
		using (Play play = new Play())
		{
			OpenChat(play);
			CloseChat();
			// Reopened within the refresh time: the kept messages, no request.
			OpenChat(play);
			Assert.Equal(3, Senders().Count);
			CloseChat();
			// Unread messages: the history is asked for again (the stand-in answers the same three).
			OpenChat(play, 2);
			// The kept three plus the same three answered again: 3 + 3 = 6, and reading them
			// clears the unread count.
			Assert.Equal(6, Senders().Count);
			Assert.Equal(0, UserModel.User.newChatNotify);
			// The open tab's timer running out asks again.
			MiniModel.Instance.refreshChatWorld = 1L;
			Play.Until(() => Senders().Count == 9, 5);
		}
	}

	[Fact]
	public void SendingSpendsSpeakersAndAnEmptyMessageOrTooFewAreRefused()
	{
		MiniModel.Reset();
		JObject world = Play.World();
		world["ACTION_CHAT"]["value"]["number"] = 1;
		using (Play play = new Play(world))
		{
			OpenChat(play);
			// An empty input is refused: the list stays at 3.
			play.Do("call PopupChatControl.onSendClick");
			Assert.Equal(3, Senders().Count);
			play.Do("type " + Popup + "input_chat Chào cả nhà!");
			play.Do("call PopupChatControl.onSendClick");
			string screen = Play.Show();
			Assert.Equal("Tiểu Long", Senders().Last());
			Assert.Contains(Popup + "LoaPanel/loaNumber  Text: \"1\"", screen);
			// A successful send clears the input field.
			Assert.Contains(Popup + "input_chat  InputField: \"\"", screen);

			play.Do("call " + Popup + "TabGroup/Tab_2:TabScript.onClick");
			Assert.Equal(new[] { "Độc Cô Kiếm", "Lệnh Hồ" }, Senders());
			play.Do("type " + Popup + "input_chat Chào máy chủ bạn!");
			play.Do("call PopupChatControl.onSendClick");
			screen = Play.Show();
			Assert.Contains("Toast/m_TxtUI  Text: \"Bạn không đủ loa!\"", screen);
			// The refused send adds nothing to tab 2's two messages.
			Assert.Equal(2, Senders().Count);

			// Support needs no speaker, and hides their count.
			play.Do("call " + Popup + "TabGroup/Tab_3:TabScript.onClick");
			play.Do("type " + Popup + "input_chat Tôi không nhận được quà nạp.");
			play.Do("call PopupChatControl.onSendClick");
			Assert.Equal(new[] { "GM", "Tiểu Long" }, Senders());
			Assert.Null(Play.Line(Play.Show(), Popup + "LoaPanel"));
		}
	}

	[Fact]
	public void AChallengeIsPostedAcceptedAndADuelWatched()
	{
		MiniModel.Reset();
		using (Play play = new Play())
		{
			OpenChat(play);
			play.Do("call PopupChatControl.ChallengeClick");
			play.Do("call PopupChatConfirmControl.ChallengeClick");
			// With an empty input, the confirm popup stays open and posts nothing.
			Assert.NotNull(Play.Line(Play.Show(), "CanvasPopup/PopupChatConfirm(Clone)"));
			Assert.Equal(3, Senders().Count);
			play.Do("type CanvasPopup/PopupChatConfirm(Clone)/input_chat Ai dám đấu với ta?");
			play.Do("call PopupChatConfirmControl.ChallengeClick");
			Assert.Equal(4, Senders().Count);

			// Accepting the challenge in cell 1 starts a live battle against that cell's sender,
			// not a replay.
			play.Do("call " + Cell + "[1]:ChatItem.ConfirmClick");
			Play.Until(() => Play.SceneIs("BattleScene"));
			Assert.Equal("Bạch Hổ", BattleModel.getInstance().nameTeam2);
			Assert.False(BattleModel.getInstance().isReplay);

			OpenChat(play);
			// Viewing the duel in cell 2 plays its log, with the duel's two fighters as the teams.
			play.Do("call " + Cell + "[2]:ChatItem.viewClick");
			Play.Until(() => Play.SceneIs("BattleScene"));
			Assert.True(BattleModel.getInstance().isLogRelay);
			Assert.Equal("Thanh Xà", BattleModel.getInstance().nameTeam1);
			Assert.Equal("Hắc Phong", BattleModel.getInstance().nameTeam2);
			Assert.Equal("Hắc Phong", UserModel.getInstance().enemyName);
		}
	}

	[Fact]
	public void TheClanTabClosesTheChatAndTheGroupTabNeedsACarrier()
	{
		MiniModel.Reset();
		using (Play play = new Play())
		{
			OpenChat(play);
			Assert.Null(Play.Line(Play.Show(), Popup + "TabGroup/Tab_4"));
			play.Do("call " + Popup + "TabGroup/Tab_1:TabScript.onClick");
			// Tab_1 closes the whole popup rather than showing a list.
			Assert.Null(Play.Line(Play.Show(), Popup.TrimEnd('/')));

			// The carrier variable and the console are both restored in the finally block, so
			// later tests see neither the carrier nor the redirected output.
			Environment.SetEnvironmentVariable("SIM_OPERATOR", "Viettel");
			TextWriter console = Console.Out;
			StringWriter printed = new StringWriter();
			try
			{
				OpenChat(play);
				Console.SetOut(printed);
				// With the carrier set, Tab_4 appears, and clicking it prints the address it opens
				// to the console captured here.
				play.Do("call " + Popup + "TabGroup/Tab_4:TabScript.onClick");
			}
			finally
			{
				Console.SetOut(console);
				Environment.SetEnvironmentVariable("SIM_OPERATOR", null);
			}
			Assert.Contains("OpenURL https://community.example/groups/game-chat/", printed.ToString());
		}
	}

	[Fact]
	public void WithoutAClanTheChatOpensOnTheWorldTabWithNoClanTab()
	{
		MiniModel.Reset();
		JObject world = Play.World();
		// A clanId of 0 removes the clan tab, and the chat still opens on the world tab.
		world["LOGIN"]["value"]["clanId"] = 0;
		using (Play play = new Play(world))
		{
			OpenChat(play);
			Assert.Null(Play.Line(Play.Show(), Popup + "TabGroup/Tab_1"));
			Assert.Equal(new[] { "Hắc Phong", "Bạch Hổ", "Thanh Xà" }, Senders());
		}
	}

	[Fact]
	public void TheGroupTabGoesByTheCarrierAndALevelAboveFive()
	{
		PopupChatControl chat = new UnityEngine.GameObject("chat").AddComponent<PopupChatControl>();
		// A name in different case with extra words still matches, an empty name does not, and the
		// level check passes from 6 up: 5 fails, 6 passes.
		Assert.True(chat.isVnOperator("VIETTEL Telecom"));
		Assert.True(chat.isVnOperator("Vietnamobile"));
		Assert.False(chat.isVnOperator("T-Mobile"));
		Assert.False(chat.isVnOperator(""));
		UserModel.getInstance().baseInfo.level = 5;
		Assert.False(chat.CheckLevel());
		UserModel.getInstance().baseInfo.level = 6;
		Assert.True(chat.CheckLevel());
	}
}
