/*
 * Drives the quest screen with typed commands. Open builds a Play, on the default world or on an
 * edited copy from Play.World, and taps the home scene's achievement button. Each test then taps
 * tabs and cells by path and checks the text dump that Play.Show returns. The constants spell the
 * paths that the forms clone their cells under. Count matches whole dump lines for one path, so a
 * test can count cells or the objects shown in them. Two tests edit one world value and open a
 * second Play to reach a state the default world does not have.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The quest screen's jobs (achievements, daily check-in, the daily quest, the recurring quests),
/// through the player and the server stand-in, as typed commands; then the rules they rest on.
/// </summary>
public class AchievementTests
{
	/// <summary>
	/// Root of the tab bar and of the daily form; every other path here is built from Tabs or Form.
	/// </summary>
	const string Tabs = "Canvas/AchievementScene/";
	const string Form = "Canvas/Panel/PanelCenter/Form/";
	/// <summary>
	/// The path of a form's cloned cell. Every cell in a pool has this same name, so a command on
	/// the bare path reaches the first one. An index in brackets counts from zero among cells of
	/// that name: Day + "[4]" is the fifth day.
	/// </summary>
	const string Cell = "/m_VPool/m_ScrollRect/content/m_CellPrefabs_0(Clone)";
	const string Achievement = Form + "Quest_Main" + Cell;
	const string Day = Form + "Quest_CheckIn" + Cell;
	const string Daily = Tabs + "FormDaily/";
	const string Quest = Tabs + "FormDaily2" + Cell;

	/// <summary>
	/// A dump line counts only when it is the path itself or the path followed by a space. A line
	/// for "path/child" is skipped because '/' follows the path. So Count(screen, Day) counts one
	/// line per day cell, and Count(screen, Achievement + "/objDone") counts the cells whose
	/// objDone is in the dump.
	/// </summary>
	static int Count(string screen, string line)
	{
		return screen.Split('\n').Count(l => l == line || l.StartsWith(line + " "));
	}

	static Play Open(JObject world = null)
	{
		Play play = new Play(world);
		// With no tab tapped, the screen opens on the recurring quests (see
		// TheRecurringQuestsOpenFirstWithTheRedDotsOfTheTabs).
		play.Do("call HomeScene.onAchievementClick");
		return play;
	}

	[Fact]
	public void AFinishedAchievementGivesItsRewardAndAnUnfinishedOneShowsIt()
	{
		using (Play play = Open())
		{
			play.Do("call " + Tabs + "tabQuestMain:TabScript.onClick");
			string screen = Play.Show();
			Assert.Contains(Achievement + "/desc  Text: \"Vượt qua 10 ải\"", screen);
			// Two cells show: one at 7/10 and one at 3/3. Only one of them shows objDone.
			Assert.Contains(Achievement + "/status  Text: \"Trạng thái: 7/10\"", screen);
			Assert.Contains(Achievement + "/status  Text: \"Trạng thái: 3/3\"", screen);
			Assert.Equal(1, Count(screen, Achievement + "/objDone"));

			// The newest cell is the finished one.
			play.Do("call AchievementItem.onClick");
			screen = Play.Show();
			Assert.Contains("PopupGif(Clone)/title  Text: \"Thành tích Chiêu Mộ\"", screen);
			Assert.Contains("m_TxtName  Text: \"Ngọc Hồng\"", screen);
			play.Do("call PopupGif.close");

			// The bare cell path reaches the first cell of that name, not the newest one tapped
			// above. Its popup has an empty title and shows the reward of 20.
			play.Do("call " + Achievement + ":AchievementItem.onClick");
			screen = Play.Show();
			Assert.Contains("PopupGif(Clone)/title  Text: \"\"", screen);
			Assert.Contains("m_TxtName  Text: \"Huyền Thiết Giáp\"", screen);
			Assert.Contains("m_TxtNumber  Text: \"x20\"", screen);
		}
	}

	[Fact]
	public void TheCheckInClaimsTodayAndSaysWhyAnotherDayCannotBe()
	{
		using (Play play = Open())
		{
			play.Do("call " + Tabs + "tabQuestCheckin:TabScript.onClick");
			string screen = Play.Show();
			// The check-in lists 30 day cells, each cloned under the same name.
			Assert.Equal(30, Count(screen, Day));
			Assert.Contains(Day + "/vipLb  Text: \"<color=yellow>V0</color>x2\"", screen);
			// The cell shows the short amount "x5K"; the claim popup below shows the full
			// "x5.000".
			Assert.Contains(Day + "/quantityLb  Text: \"x5K\"", screen);
			// Today is day 5: day 1 is behind it, day 6 ahead.
			play.Do("call " + Day + ":CheckinItem.onClick");
			Assert.Contains("Text: \"Bạn đã nhận thưởng của ngày này rồi!\"", Play.Show());
			play.Do("call " + Day + "[5]:CheckinItem.onClick");
			Assert.Contains("Text: \"Chưa điểm danh đến ngày này!\"", Play.Show());
			// Neither refused tap opened the reward popup.
			Assert.DoesNotContain("PopupGif(Clone)", Play.Show());

			play.Do("call " + Day + "[4]:CheckinItem.onClick");
			screen = Play.Show();
			Assert.Contains("PopupGif(Clone)/title  Text: \"Điểm danh ngày 5\"", screen);
			Assert.Contains("m_TxtNumber  Text: \"x5.000\"", screen);
		}
	}

	[Fact]
	public void TheDailyQuestIsTakenSkippedForGoldAndClaimed()
	{
		using (Play play = Open())
		{
			play.Do("call " + Tabs + "tabQuestDaily:TabScript.onClick");
			Assert.Contains(Daily + "labelButton  Text: \"Nhận nhiệm vụ\"", Play.Show());
			// The first action takes the quest: the button label changes and one reward button
			// shows.
			play.Do("call AchievementFormDaily.onAction");
			string screen = Play.Show();
			Assert.Contains(Daily + "labelButton  Text: \"Hủy nhiệm vụ\"", screen);
			Assert.Equal(1, Count(screen, Daily + "buttonReward"));

			play.Do("call AchievementFormDaily.onReward");
			screen = Play.Show();
			Assert.Contains("m_TxtNumber  Text: \"x5.000\"", screen);
			Assert.Contains("m_TxtName  Text: \"Rương Đồng\"", screen);
			play.Do("call PopupGif.close");

			// With the quest taken, the action asks to skip it. The confirm popup names the cost
			// of 20 gold, and confirming brings a new quest.
			play.Do("call AchievementFormDaily.onAction");
			Assert.Contains("<color=yellow>20 vàng</color>", Play.Show());
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Contains(Daily + "labelDesc  Text: \"Nâng cấp 2 trang bị\"", Play.Show());

			// The next quest costs 600 gold to skip; the player has 500.
			play.Do("call AchievementFormDaily.onAction");
			play.Do("call PopupConfirm.onButton1Click");
			Assert.Contains("Text: \"Không đủ Vàng để hủy nhiệm vụ!\"", Play.Show());
		}
		// A second session on the world with the daily status's first value set to 2: the button
		// offers the reward, and the action opens the daily quest's reward popup.
		JObject world = Play.World();
		world["MISSION_DAILY_STATUS"]["value"]["aLong"][0] = 2;
		using (Play play = Open(world))
		{
			play.Do("call " + Tabs + "tabQuestDaily:TabScript.onClick");
			Assert.Contains(Daily + "labelButton  Text: \"Nhận thưởng\"", Play.Show());
			play.Do("call AchievementFormDaily.onAction");
			Assert.Contains("PopupGif(Clone)/title  Text: \"Nhiệm vụ hằng ngày\"", Play.Show());
		}
	}

	[Fact]
	public void TheRecurringQuestsOpenFirstWithTheRedDotsOfTheTabs()
	{
		using (Play play = Open())
		{
			string screen = Play.Show();
			// The recurring tab's m_ImgOn shows and the daily form is not in the dump, so the
			// recurring tab is the open one.
			Assert.Contains(Tabs + "tabQuestDaily2/m_ImgOn", screen);
			Assert.DoesNotContain(Daily, screen);
			Assert.Contains(Quest + "/title_txt  Text: \"Đăng nhập 5 ngày\"", screen);
			Assert.Contains(Quest + "/m_numberNv  Text: \"1/3\"", screen);
			// One cell shows btn_received and one shows btn_received_hv.
			Assert.Equal(1, Count(screen, Quest + "/btn_received"));
			Assert.Equal(1, Count(screen, Quest + "/btn_received_hv"));
			Assert.Contains(Quest + "/txt_hoanthanh  Text: \"Hoàn thành\"", screen);
			Assert.Contains(Tabs + "note_Checkin", screen);
			Assert.Contains(Tabs + "note_questTH", screen);

			// Tapping the open tab again does not ask for its list again.
			play.Do("call " + Tabs + "tabQuestMain:TabScript.onClick");
			// The main tab's list holds the two achievements. Once the list is emptied by hand,
			// tapping the same tab again leaves it empty, so nothing asked for the list again.
			Assert.Equal(2, UserModel.User.listAchie.Count);
			UserModel.User.listAchie.Clear();
			play.Do("call " + Tabs + "tabQuestMain:TabScript.onClick");
			Assert.Empty(UserModel.User.listAchie);
		}
	}

	[Fact]
	public void WhatIsClaimedOrPastItsLastLevelLeavesTheListsAndTheDots()
	{
		JObject world = Play.World();
		// newAchie at 0 and today's check-in status at 1 take away both red dots.
		world["LOGIN"]["value"]["newAchie"] = 0;
		world["DIEMDANH_STATUS"]["value"]["aLong"][0] = 1;
		// Achievement 1 is past its last level; the third pair has no achievement.
		world["MISSION_GET_STATUS"]["value"]["aLong"] = new JArray(2, 10, -1, 3, 1, 1);
		using (Play play = Open(world))
		{
			string screen = Play.Show();
			Assert.DoesNotContain(Tabs + "note_Checkin", screen);
			Assert.DoesNotContain(Tabs + "note_questTH", screen);

			play.Do("call " + Tabs + "tabQuestMain:TabScript.onClick");
			screen = Play.Show();
			// Of the pairs in the edited status, only one achievement cell is left.
			Assert.Equal(1, Count(screen, Achievement));
			Assert.Contains(Achievement + "/name  Text: \"Chiêu Mộ\"", screen);

			// Today's day, already claimed today.
			play.Do("call " + Tabs + "tabQuestCheckin:TabScript.onClick");
			play.Do("call " + Day + "[4]:CheckinItem.onClick");
			Assert.Contains("Text: \"Chưa đến ngày điểm danh nhận thưởng!\"", Play.Show());
		}
	}
}
