using System.Linq;
using battle.common;
using battle.common.entity;
using battle.dependence;
using pbdson;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle scene: a PvP fight played out to its statistics and back to the arena, and the
/// rules of the battle as DefaultMode plays it.
/// </summary>
public class BattleTests
{

	[Fact]
	public void APvpFightIsPlayedToItsStatisticsAndGoesBackToTheArena()
	{
		PvpModel.resetData();
		using (Play play = new Play())
		{
			play.Do("call MenuBottomScript.pvpBtnClicked");
			play.Do("call PopupConfirm.onButton1Click");
			play.Do("call PvpScene.pvpFind");
			play.Do("call PvpScene.pvpChien");
			Assert.True(Play.SceneIs("BattleScene"));
			string screen = Play.Show();
			Assert.Contains("GameController/team1/card_0/iconHero  SpriteRenderer: Images/Hero/Card/1", screen);
			Assert.Contains("GameController/team2/card_2/iconHero  SpriteRenderer: Images/Hero/Card/2", screen);
			while (BattleModel.getInstance().speedGame != 4) Player.Execute("call PanelSetting.btnSpeedClick");

			Play.Until(() => Object.FindObjectOfType<PopupBattleStats>() != null, 20);
			screen = Play.Show();
			Assert.Contains("Canvas/PanelSetting/turn  Text: \"" + BattleModel.getInstance().mode.round + "/20\"", screen);
			Assert.Contains("btnSpeed  Image: Images/battle/speed4", screen);
			Assert.Contains("team1/teamName  Text: \"Tiểu Long\"", screen);
			Assert.Contains("team2/teamName  Text: \"Hắc Phong\"", screen);
			// The fallen enemies' health bars are empty.
			Assert.Contains("GameController/team2/card_0/proHealth/bar  Image: none Fill: 0\n", screen);
			// The fight's figures: each hero's damage dealt and taken, the highest first.
			HeroBattleEntity[] mine = BattleModel.getInstance().mode.getTeam(true);
			string top = Play.Line(screen, "CanvasPopup/PopupBattleStats(Clone)/team1/lstHero_0/iconHero");
			Assert.NotNull(top);
			// The shipped fight is the attacker's on the client, as on the server (teamWin 1).
			Assert.Equal(1, BattleModel.getInstance().mode.getTeamWin());
			Assert.True(BattleModel.getInstance().isWin);
			Assert.Equal(BattleModel.getInstance().lstTeamDead1.Count(d => d == 1), mine.Count(h => h != null && !h.isAlive()));

			play.Do("call PopupBattleStats.onClickBack");
			Assert.True(Play.SceneIs("PvpScene"));
			// PVP_RESULT's gains: 1200 silver, 24 trophies.
			Assert.Contains("CanvasPopup/PopupPvp(Clone)/silver  Text: \"1200\"", Play.Show());
			Assert.Contains("CanvasPopup/PopupPvp(Clone)/cup  Text: \"24\"", Play.Show());

			// The replay plays the fight again from its first round.
			play.Do("call PopupPvp.replay");
			Assert.True(Play.SceneIs("BattleScene"));
			Assert.Null(Object.FindObjectOfType<PopupBattleStats>());
			Play.Until(() => Object.FindObjectOfType<PopupBattleStats>() != null, 20);
			play.Do("call PopupBattleStats.onClickBack");
			play.Do("call PopupPvp.close");
			Assert.False(PvpResultModel.getInstance().isShow);
		}
	}

	[Fact]
	public void WithNoBattleSetTheSceneGoesHome()
	{
		using (Play play = new Play())
		{
			BattleModel.resetData(true);
			play.Do("load BattleScene");
			Assert.True(Play.SceneIs("HomeScene"));
		}
	}

	static HeroBattleEntity Hero(int heroClass, int atk, int def, int hp, int angerRate = 0)
	{
		HeroBattleEntity hero = new HeroBattleEntity();
		hero.heroClass = heroClass;
		hero.point[BattleConfig.ATTACK] = atk;
		hero.point[BattleConfig.DEF] = def;
		hero.point[BattleConfig.HP] = hp;
		hero.point[BattleConfig.ANGER_RATE] = angerRate;
		return hero;
	}

	[Fact]
	public void DamageIsAttackTimesTheClassResistanceLessDefenceAndAtLeastOne()
	{
		// An assassin (1) on a gladiator (2): the table's row 1, column 2, 1.5.
		Assert.Equal(100, DefaultMode.getDamage(Hero(1, 100, 0, 1), Hero(2, 0, 50, 1)));
		// A gladiator on an assassin: 0.5.
		Assert.Equal(10, DefaultMode.getDamage(Hero(2, 100, 0, 1), Hero(1, 0, 40, 1)));
		Assert.Equal(1, DefaultMode.getDamage(Hero(1, 10, 0, 1), Hero(1, 0, 500, 1)));
	}

	static PbBattleInfo Info(params int[][] teams)
	{
		PbBattleInfo info = new PbBattleInfo();
		foreach (int id in teams[0]) info.aTeam1.Add(new PbHero { heroId = id, level = 1 });
		foreach (int id in teams[1]) info.aTeam2.Add(new PbHero { heroId = id, level = 1 });
		info.result.aBonus.Add(7);
		return info;
	}

	[Fact]
	public void TheBattleEndsWhenATeamFallsOrAtTheLastRound()
	{
		GGDataBase.resetData();
		DefaultMode mode = BattleUtil.getBattleSimulate();
		mode.initTeams(Info(new[] { 1, 2 }, new[] { 3 }));
		while (mode.nextRound()) { }
		Assert.Equal(1, mode.getTeamWin());
		Assert.False(mode.getTeam(false)[0].isAlive());
		Assert.True(mode.round < mode.maxRound);
		Assert.False(mode.nextRound());

		// A stand-off: the defender holds at the last round.
		mode.initTeams(Info(new[] { 3 }, new[] { 3 }));
		mode.maxRound = 1;
		mode.nextRound();
		Assert.Equal(2, mode.getTeamWin());
		Assert.True(mode.getTeam(true)[0].isAlive());
	}

	[Fact]
	public void TheResultHoldsThreeNumbersAHeroAndTheServersRewards()
	{
		GGDataBase.resetData();
		DefaultMode mode = new PVPMode();
		mode.initTeams(Info(new[] { 1 }, new[] { 2 }));
		mode.maxRound = 1;
		mode.nextRound();
		HeroBattleEntity a = mode.getTeam(true)[0];
		HeroBattleEntity b = mode.getTeam(false)[0];
		PbBattleResult result = mode.getResult(new PbBattleInfo().result);
		long ab = DefaultMode.getDamage(a, b);
		long ba = DefaultMode.getDamage(b, a);
		Assert.Equal(new long[] { 1, ab, ba }, result.team1Statistic.ToArray());
		Assert.Equal(new long[] { 2, ba, ab }, result.team2Statistic.ToArray());
		Assert.Equal(a.maxHp - ba, a.getPoint(BattleConfig.HP));
		// Anger grows by the hero's anger rate an act.
		Assert.Equal(a.getPoint(BattleConfig.ANGER_RATE), a.getPoint(BattleConfig.ANGER));
	}
}
