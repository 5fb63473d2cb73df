using battle.dependence;
using pbdson;

namespace battle.common.entity
{
	/// <summary>
	/// One hero as it fights: which hero, its class, stars and skin, its team (1 the attacker's)
	/// and its points, indexed as BattleConfig names them (ATTACK, DEF, HP ... BASE_PHONGBAO).
	/// </summary>
	public class HeroBattleEntity
	{
		public int id;

		public int heroClass;

		public int star;

		public int skinId;

		public int team;

		public int maxHp;

		public int[] point = new int[16];

		public int getPoint(int index)
		{
			return point[index];
		}

		public bool isAlive()
		{
			return point[BattleConfig.HP] > 0;
		}

		/// <summary>
		/// A hero of a line-up, its points those of its db_hero entry at its level, its class the
		/// entry's type, its anger starting at START_ANGER.
		/// </summary>
		public static HeroBattleEntity create(PbHero pb, int team)
		{
			HeroModel data = GGDataBase.getInstanse().getHero(pb.heroId);
			HeroBattleEntity hero = new HeroBattleEntity();
			hero.id = pb.heroId;
			hero.heroClass = data.classType;
			hero.star = pb.star;
			hero.team = team;
			hero.point[BattleConfig.ATTACK] = data.getBaseAtk(pb.level);
			hero.point[BattleConfig.DEF] = data.getBaseDef(pb.level);
			hero.point[BattleConfig.HP] = data.getBaseHp(pb.level);
			hero.point[BattleConfig.BAOKICH] = data.crit;
			hero.point[BattleConfig.PHONGBAO] = data.block;
			hero.point[BattleConfig.CHINHXAC] = data.accurate;
			hero.point[BattleConfig.NETRANH] = data.flee;
			hero.point[BattleConfig.ANGER] = BattleConfig.START_ANGER;
			hero.point[BattleConfig.ANGER_RATE] = data.anger;
			hero.point[BattleConfig.BASE_ATTACK] = hero.point[BattleConfig.ATTACK];
			hero.point[BattleConfig.BASE_DEF] = hero.point[BattleConfig.DEF];
			hero.point[BattleConfig.BASE_HP] = hero.point[BattleConfig.HP];
			hero.point[BattleConfig.BASE_NETRANH] = data.flee;
			hero.point[BattleConfig.BASE_CHINHXAC] = data.accurate;
			hero.point[BattleConfig.BASE_BAOKICH] = data.crit;
			hero.point[BattleConfig.BASE_PHONGBAO] = data.block;
			hero.maxHp = hero.point[BattleConfig.HP];
			return hero;
		}
	}
}
