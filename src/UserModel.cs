using System;
using System.Collections.Generic;
using System.Linq;
using pbdson;

/// <summary>
/// The player's own data, one shared instance: filled at login from the server's UserData and
/// kept up to date by the replies that carry lists (heroes, souls, skins).
/// </summary>
public class UserModel
{
	/// <summary>
	/// The settings below come from db_config (GXMLParser.parseConfig).
	/// </summary>
	public static float baseExpHero;

	public static float percentExpHero;

	public static int theme;

	public static int maxVip;

	public static int battleBG;

	static UserModel instance;

	public static UserModel getInstance()
	{
		if (instance == null)
		{
			instance = new UserModel();
		}
		return instance;
	}

	public static UserModel User
	{
		get { return getInstance(); }
	}

	/// <summary>
	/// Drops the instance, so the next login starts from nothing.
	/// </summary>
	public static void resetData()
	{
		instance = null;
	}

	public BaseInfo baseInfo = new BaseInfo();
	public ClanModel userClan;
	public HeroSupport heroSupport = new HeroSupport();
	public TimeStruct countDownShield;

	public Dictionary<int, HeroModel> dataHero = new Dictionary<int, HeroModel>();
	public Dictionary<int, HeroModel> dataHeroSoul = new Dictionary<int, HeroModel>();
	public Dictionary<int, SkinModel> dataSkin = new Dictionary<int, SkinModel>();
	public List<AchievementModel> listAchie = new List<AchievementModel>();
	// The heroes and items the encyclopedia shows as met (TRA_CUU).
	public List<int> listHeroActive = new List<int>();
	public List<int> listItemActive = new List<int>();
	// The hero whose screens are open.
	public int currentHeroId;
	public List<string> listMsgSystem = new List<string>();
	// The eight-trigram formation: the heroes in its slots, then its bonuses, each a JSON array.
	public List<string> subTeam = new List<string> { "[]", "[]" };

	// A list already loaded once is not asked for again.
	public bool getAllHero;
	public bool getAllSoul;
	public bool getAllSkinSoul;
	public bool getAllSkinHero;
	public bool getAllCophu;
	public bool getAllHorse;
	public bool getAllScroll;
	public bool getAllItem;
	public bool getStatusAllGame;

	// Badges of the home screen.
	public int newBonus;
	public int newAchie;
	public int newMission;
	public int newChatNotify;
	public int countUnReadMail;
	public bool showQuest7Day;
	public bool showLuckySpin;
	public bool m_IsnoteHoatdong;
	public bool m_IsnoteThuan;
	public bool m_IsnoteTheTuan;
	public bool m_IsnoteRen;
	public bool m_IsnoteClan;

	public int silverAddRank;
	public int silverAdded;
	public int totalSilverRank;

	public MiniQuayDo miniQuayDo;
	public MiniUongRuou miniUongRuou;

	// Request id to the ticks (DateTime.Now.Ticks) at which its cached answer runs out.
	Dictionary<int, long> dataCache = new Dictionary<int, long>();

	/// <summary>
	/// The login's answer: the player's figures, heroes, clan, lent hero, shield, badges and
	/// system messages.
	/// </summary>
	public void parse(UserData data)
	{
		baseInfo.screenname = data.name;
		baseInfo.level = data.level;
		baseInfo.trophy = data.trophy;
		dataHero.Clear();
		foreach (PbHero hero in data.aHero)
		{
			HeroModel.parse(hero, true);
		}
		if (data.clanId > 0)
		{
			userClan = new ClanModel();
			userClan.clanId = data.clanId;
			userClan.clanname = data.clanName;
		}
		heroSupport.idHero = data.idHeroSupport;
		heroSupport.ownerHero = data.ownerHeroSupport;
		heroSupport.timeCD = data.timeSupportCD;
		countDownShield = data.countDownShield;
		newAchie = data.newAchie;
		newMission = data.newMission;
		countUnReadMail = data.countUnReadMail;
		listMsgSystem = new List<string>(data.aMessage);
	}

	/// <summary>
	/// Reads the replies that carry the player's lists, before the screens hear them.
	/// </summary>
	public void processReply(int eventId, byte[] data)
	{
		if (eventId == XConstant.HERO_LIST)
		{
			foreach (PbHero hero in GGHttpRequest.parse<ListPbHero>(data).aHero)
			{
				HeroModel.parse(hero, true);
			}
			getAllHero = true;
		}
		else if (eventId == XConstant.LIST_SOUL)
		{
			dataHeroSoul.Clear();
			foreach (PbHero soul in GGHttpRequest.parse<ListPbHero>(data).aHero)
			{
				HeroModel model = HeroModel.parse(soul);
				dataHeroSoul[model.id] = model;
			}
			getAllSoul = true;
		}
		else if (eventId == XConstant.HERO_FULL_INFO)
		{
			foreach (PbHero hero in GGHttpRequest.parse<UserData>(data).aHero)
			{
				HeroModel.parse(hero, true);
			}
		}
	}

	public HeroModel getHero(int id)
	{
		HeroModel hero;
		if (dataHero.TryGetValue(id, out hero))
		{
			return hero;
		}
		return new HeroModel();
	}

	public bool hasHero(int id)
	{
		return dataHero.ContainsKey(id);
	}

	public HeroModel getHeroSoul(int id)
	{
		HeroModel hero;
		if (dataHeroSoul.TryGetValue(id, out hero))
		{
			return hero;
		}
		return new HeroModel();
	}

	public void addHero(HeroModel hero)
	{
		dataHero[hero.id] = hero;
	}

	/// <summary>
	/// A hero just called from its souls: level 1, one star, not in battle.
	/// </summary>
	public void addHero(int heroId)
	{
		PbHero hero = new PbHero();
		hero.heroId = heroId;
		hero.level = 1;
		hero.star = 1;
		HeroModel.parse(hero, true);
	}

	/// <summary>
	/// The heroes in the battle line-up; in slot order unless sort is false.
	/// </summary>
	public List<HeroModel> getHeroBattle(bool sort = true)
	{
		List<HeroModel> battle = dataHero.Values.Where(h => h.isBattle).ToList();
		return sort ? battle.OrderBy(h => h.number).ToList() : battle;
	}

	/// <summary>
	/// The line-up slot a new hero would take: the first past the heroes in battle, or -1 when
	/// every slot that the player's level opens is taken.
	/// </summary>
	public int getActiveSlot()
	{
		int open = XConstant.LEVEL_UNLOCK_HERO.Count(level => level <= baseInfo.level);
		int used = getHeroBattle().Count;
		return used < open ? used : -1;
	}

	public void setDataCache(int id, long seconds)
	{
		dataCache[id] = DateTime.Now.Ticks + seconds * TimeSpan.TicksPerSecond;
	}

	/// <summary>
	/// True when the request has no cached answer or its time ran out.
	/// </summary>
	public bool ExpiredTimeCache(int id)
	{
		long until;
		return !dataCache.TryGetValue(id, out until) || DateTime.Now.Ticks >= until;
	}
}
