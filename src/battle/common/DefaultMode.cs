using System.Collections.Generic;
using battle.common.entity;
using battle.dependence;
using pbdson;

namespace battle.common
{
	/// <summary>
	/// A battle played out round by round from the two line-ups: in each round the heroes act by
	/// position, the attacker's first, each hitting the first living enemy with its attack times
	/// the class resistance, less the target's defence (at least 1), and gaining its anger rate;
	/// the battle ends when a team has fallen or the last round is played, and the attacker's
	/// team wins only if no enemy stands.
	/// </summary>
	public class DefaultMode : SuperMode
	{
		public const int TEAM_SIZE = 6;

		public const int MAX_ANGER = 100;

		public int round;

		public int maxRound = 20;

		protected HeroBattleEntity[] team1 = new HeroBattleEntity[TEAM_SIZE];

		protected HeroBattleEntity[] team2 = new HeroBattleEntity[TEAM_SIZE];

		// Per hero, the damage it dealt and the damage it took.
		Dictionary<HeroBattleEntity, long[]> statistic = new Dictionary<HeroBattleEntity, long[]>();

		/// <summary>
		/// The line-ups of the battle, each hero at its place in the list (extra heroes past the
		/// team size are left out).
		/// </summary>
		public void initTeams(PbBattleInfo info)
		{
			round = 0;
			teamWin = 0;
			statistic.Clear();
			fillTeam(team1, info.aTeam1, 1);
			fillTeam(team2, info.aTeam2, 2);
		}

		void fillTeam(HeroBattleEntity[] team, List<PbHero> heroes, int side)
		{
			for (int i = 0; i < team.Length; i++)
			{
				team[i] = null;
				if (i < heroes.Count)
				{
					team[i] = HeroBattleEntity.create(heroes[i], side);
					statistic[team[i]] = new long[2];
				}
			}
		}

		/// <summary>
		/// mine: the attacker's team (team 1), else the defender's.
		/// </summary>
		public HeroBattleEntity[] getTeam(bool mine)
		{
			return mine ? team1 : team2;
		}

		public bool isEnd()
		{
			return teamWin != 0;
		}

		/// <summary>
		/// 1 the attacker's team, 2 the defender's, 0 while the battle goes on.
		/// </summary>
		public int getTeamWin()
		{
			return teamWin;
		}

		/// <summary>
		/// Plays the next round; false when the battle was already over.
		/// </summary>
		public bool nextRound()
		{
			if (isEnd())
			{
				return false;
			}
			round++;
			for (int i = 0; i < TEAM_SIZE && !isEnd(); i++)
			{
				act(team1[i], team2);
				checkEnd();
				if (!isEnd())
				{
					act(team2[i], team1);
					checkEnd();
				}
			}
			if (!isEnd() && round >= maxRound)
			{
				teamWin = 2;
			}
			return true;
		}

		void act(HeroBattleEntity hero, HeroBattleEntity[] enemies)
		{
			if (hero == null || !hero.isAlive())
			{
				return;
			}
			HeroBattleEntity target = firstAlive(enemies);
			if (target == null)
			{
				return;
			}
			int damage = getDamage(hero, target);
			int hp = target.point[BattleConfig.HP] - damage;
			target.point[BattleConfig.HP] = hp > 0 ? hp : 0;
			statistic[hero][0] += damage;
			statistic[target][1] += damage;
			int anger = hero.point[BattleConfig.ANGER] + hero.point[BattleConfig.ANGER_RATE];
			hero.point[BattleConfig.ANGER] = anger < MAX_ANGER ? anger : MAX_ANGER;
		}

		/// <summary>
		/// Attack times the resistance of the attacker's class against the target's
		/// (BattleConfig.ResistanceTable, a row a class), less the target's defence; at least 1.
		/// </summary>
		public static int getDamage(HeroBattleEntity hero, HeroBattleEntity target)
		{
			float rate = BattleConfig.ResistanceTable[(hero.heroClass - 1) * 5 + (target.heroClass - 1)];
			int damage = (int)(hero.point[BattleConfig.ATTACK] * rate) - target.point[BattleConfig.DEF];
			return damage > 1 ? damage : 1;
		}

		static HeroBattleEntity firstAlive(HeroBattleEntity[] team)
		{
			for (int i = 0; i < team.Length; i++)
			{
				if (team[i] != null && team[i].isAlive())
				{
					return team[i];
				}
			}
			return null;
		}

		void checkEnd()
		{
			if (firstAlive(team2) == null)
			{
				teamWin = 1;
			}
			else if (firstAlive(team1) == null)
			{
				teamWin = 2;
			}
		}

		/// <summary>
		/// The result as the statistics popup reads it: the team that won, the rewards the server
		/// gave, and each team's figures, three numbers a hero (id, damage dealt, damage taken).
		/// </summary>
		public PbBattleResult getResult(PbBattleResult server)
		{
			PbBattleResult result = new PbBattleResult();
			result.teamWin = teamWin;
			result.aBonus.AddRange(server.aBonus);
			addStatistic(result.team1Statistic, team1);
			addStatistic(result.team2Statistic, team2);
			return result;
		}

		void addStatistic(List<long> list, HeroBattleEntity[] team)
		{
			for (int i = 0; i < team.Length; i++)
			{
				if (team[i] != null)
				{
					list.Add(team[i].id);
					list.Add(statistic[team[i]][0]);
					list.Add(statistic[team[i]][1]);
				}
			}
		}
	}
}
