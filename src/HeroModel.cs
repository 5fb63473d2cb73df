using System.Collections.Generic;
using pbdson;

public class HeroModel
{
	public int id;

	public int resKey;

	public string name;

	public string desc;

	public int hp;

	public int atk;

	public int def;

	public float sAtk;

	public float sDef;

	public float sHp;

	public int anger;

	public int crit;

	public int flee;

	public int accurate;

	public int block;

	public int classType;

	public string pskilldesc;

	public int fate;

	public int item;

	public int itemBonus;

	public int kungfu;

	public int kungfuBonus;

	public int newfate;

	public string newfatedesc;

	public HeroSkill normalAtk;

	public HeroSkill activeSkill;

	public int[] heroFriend;

	// The player's copy of the hero, over the db_hero template.
	public int level_hero;
	public int star;
	public int starOver;
	public int soul;
	public bool isBattle;
	// Its index among the battle heroes, and its place in the line-up.
	public int number;
	public int slotNumber;
	// Its place in the kingdom-war team, and its attack, defence and health there (TEAM_STATUS).
	public int slotNumberKingdomWar;
	public int atkWar;
	public int defWar;
	public int hpWar;
	public int idSkin;
	// The level of the soul stones set in the hero, which picks its card border.
	public int stone_level;
	public List<SkinModel> lstSkin = new List<SkinModel>();
	public List<ItemModel> listItems = new List<ItemModel>();
	public List<KungFuModel> listKungfu = new List<KungFuModel>();
	// True while the stats the server computes (equipment, fates) must be asked for again.
	public bool needUpdate;
	// True while the soul stones set in the hero must be asked for again (they were reclaimed).
	public bool isUpdateStone;
	// The ma-hoa points left to spend, and the hero's ma-hoa skills at their levels: the attack
	// skills (ids below 101) and the defence skills.
	public int starPoint;
	public List<SkillMaHoaModel> lstAtkSkill = new List<SkillMaHoaModel>();
	public List<SkillMaHoaModel> lstDefSkill = new List<SkillMaHoaModel>();
	// The clan member who owns the hero (clan-war editor): his user name and the name shown.
	public string m_UsernameOwner = string.Empty;
	public string m_ScreennameOwner = string.Empty;

	/// <summary>
	/// A player's hero: the db_hero template with the server's level, stats, stars, line-up place
	/// and souls. mine puts it in the player's own heroes, in place of the one with the same id.
	/// </summary>
	public static HeroModel parse(PbHero pb, bool mine = false)
	{
		HeroModel hero = (HeroModel)GGDataBase.getInstanse().getHero(pb.heroId).MemberwiseClone();
		hero.id = pb.heroId;
		hero.resKey = pb.heroId;
		hero.level_hero = pb.level;
		hero.star = pb.star;
		hero.starOver = pb.starOver;
		hero.soul = pb.soul;
		hero.isBattle = pb.isBattle;
		hero.number = pb.number;
		hero.slotNumber = pb.slotNumber;
		hero.stone_level = pb.stoneLevel;
		// Its own attack, defence, health and rage: those the server sends (HERO_FULL_INFO with the
		// bonuses, a league team), else the template's at the hero's level.
		hero.atk = pb.attack > 0 ? pb.attack : hero.getBaseAtk(pb.level);
		hero.def = pb.defense > 0 ? pb.defense : hero.getBaseDef(pb.level);
		hero.hp = pb.hp > 0 ? pb.hp : hero.getBaseHp(pb.level);
		hero.anger = pb.anger > 0 ? pb.anger : hero.anger;
		hero.lstSkin = new List<SkinModel>();
		hero.listItems = new List<ItemModel>();
		hero.listKungfu = new List<KungFuModel>();
		hero.starPoint = pb.starPoint;
		hero.lstAtkSkill = new List<SkillMaHoaModel>();
		hero.lstDefSkill = new List<SkillMaHoaModel>();
		for (int i = 0; i + 1 < pb.aSkillMaHoa.Count; i += 2)
		{
			SkillMaHoaModel skill = GGDataBase.getInstanse().getSkillMahoa(pb.aSkillMaHoa[i]).ShallowCopy();
			skill.level = pb.aSkillMaHoa[i + 1];
			if (skill.id < 101)
			{
				hero.lstAtkSkill.Add(skill);
			}
			else
			{
				hero.lstDefSkill.Add(skill);
			}
		}
		if (mine)
		{
			UserModel.User.addHero(hero);
		}
		return hero;
	}

	/// <summary>
	/// A copy of the hero whose fields can be changed without touching this one (the lists are
	/// shared).
	/// </summary>
	public HeroModel ShallowCopy()
	{
		return (HeroModel)MemberwiseClone();
	}

	/// <summary>
	/// Asks the server for the hero's full stats when they are out of date; HERO_FULL_INFO answers.
	/// </summary>
	public void getFullInfo()
	{
		if (needUpdate)
		{
			GGHttpRequest.Http.getHeroFullInfo(id);
		}
	}

	/// <summary>
	/// The line-up changed: the fates of every hero of the player may have turned on or off, so
	/// their full stats are out of date.
	/// </summary>
	public void makeAllFateUpdate()
	{
		foreach (HeroModel hero in UserModel.User.dataHero.Values)
		{
			hero.needUpdate = true;
		}
	}

	public void clearAllEquip()
	{
		listItems.Clear();
		listKungfu.Clear();
	}

	/// <summary>
	/// In one of the slots of the eight-trigram formation (UserModel.subTeam[0]).
	/// </summary>
	public bool isInBatquai()
	{
		SimpleJSON.JSONArray slots = SimpleJSON.JSON.Parse(UserModel.User.subTeam[0]).AsArray;
		for (int i = 0; i < slots.Count; i++)
		{
			if (slots[i].AsInt == id)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A stat at a level, from the db_hero template: its base value and its growth for each level
	/// past the first (a soul, level 0, has the first level's).
	/// </summary>
	static int pointAt(int basePoint, float grow, int level)
	{
		return (int)(basePoint + grow * System.Math.Max(level - 1, 0));
	}

	HeroModel template()
	{
		return GGDataBase.getInstanse().getHero(id);
	}

	public int getBaseAtk(int level)
	{
		return pointAt(template().atk, template().sAtk, level);
	}

	public int getBaseDef(int level)
	{
		return pointAt(template().def, template().sDef, level);
	}

	public int getBaseHp(int level)
	{
		return pointAt(template().hp, template().sHp, level);
	}

	public string getStrAtkPoint(int level)
	{
		return getBaseAtk(level).ToString();
	}

	public string getStrDefPoint(int level)
	{
		return getBaseDef(level).ToString();
	}

	public string getStrHpPoint(int level)
	{
		return getBaseHp(level).ToString();
	}

	// Rage, critical hit, dodge, accuracy and block do not grow with the level.
	public string getStrAngerPoint(int level)
	{
		return anger.ToString();
	}

	public string getStrBaoPoint(int level)
	{
		return crit.ToString();
	}

	public string getStrNeTranhPoint(int level)
	{
		return flee.ToString();
	}

	public string getStrChinhXacPoint(int level)
	{
		return accurate.ToString();
	}

	public string getStrPhongBaoPoint(int level)
	{
		return block.ToString();
	}

	/// <summary>
	/// Combat power ("lực chiến"): attack, defence and health at the hero's level, added up.
	/// </summary>
	public int getLucChien()
	{
		return getBaseAtk(level_hero) + getBaseDef(level_hero) + getBaseHp(level_hero);
	}
}
