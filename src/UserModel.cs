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
	// The talisman upgrade's figures from the login: [0] the price of the protection, [1] the
	// item 42 one upgrade takes.
	public CommonVector cophu_config = new CommonVector();

	public Dictionary<int, HeroModel> dataHero = new Dictionary<int, HeroModel>();
	public Dictionary<int, HeroModel> dataHeroSoul = new Dictionary<int, HeroModel>();
	public Dictionary<int, SkinModel> dataSkin = new Dictionary<int, SkinModel>();
	// The player's equipment, gems, kung fu and charms by their own ids (ITEM_LIST, GEM_LIST,
	// KUNGFU_LIST, COPHU_LIST), and the bag's usable items by item id (ITEM_TUIDO).
	public Dictionary<int, ItemModel> dataItem = new Dictionary<int, ItemModel>();
	public Dictionary<int, GemModel> dataGem = new Dictionary<int, GemModel>();
	public Dictionary<int, KungFuModel> dataKungfu = new Dictionary<int, KungFuModel>();
	public Dictionary<int, CoPhuModel> dataCophu = new Dictionary<int, CoPhuModel>();
	public Dictionary<int, ItemUseModel> dataItemUse = new Dictionary<int, ItemUseModel>();
	// The player's horses by id (a db_horse id: one horse of a kind).
	public Dictionary<int, HorseModel> dataHorse = new Dictionary<int, HorseModel>();
	public List<AchievementModel> listAchie = new List<AchievementModel>();
	// The heroes and items the encyclopedia shows as met (TRA_CUU).
	public List<int> listHeroActive = new List<int>();
	public List<int> listItemActive = new List<int>();
	// The hero whose screens are open.
	public int currentHeroId;
	// What the recycle and exchange tools of the bag have chosen, 0 for nothing: the hero (or
	// item) given up, the one receiving, and the choices of the skill reset, the training pill
	// refund, the horse point reclaim and the soul stone reclaim.
	public int currentPhanraId;
	public int currentReceiverId;
	public int currentTayKiNangId;
	public int currentThuHoiBoiduongId;
	public int currentThuHoiNguaId;
	public int currentThuHoidaId;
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
	public bool getAllGem;
	public bool getAllKungfu;
	public bool getAllItemUse;
	// The equipment's sell prices are to be asked for again (SELL_ITEM_PRICE).
	public bool m_isUpdatePriceItem;
	public bool getStatusAllGame;

	// Badges of the home screen.
	public int newBonus;
	public int newAchie;
	public int newMission;
	public int newChatNotify;
	// The name of the other player of the duel being watched.
	public string enemyName = string.Empty;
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
		baseInfo.id = data.id;
		baseInfo.screenname = data.name;
		baseInfo.level = data.level;
		baseInfo.trophy = data.trophy;
		baseInfo.gold = data.gold;
		baseInfo.silver = data.silver;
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
		cophu_config = data.cophuConfig;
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
		else if (eventId == XConstant.ITEM_LIST)
		{
			dataItem.Clear();
			foreach (PbItem pb in GGHttpRequest.parse<ListPbItem>(data).aItem)
			{
				ItemModel item = ItemModel.parse(pb);
				dataItem[item.id] = item;
			}
			getAllItem = true;
		}
		else if (eventId == XConstant.GEM_LIST)
		{
			// One vector a gem: its id, gem (a db_gem id), level, hero it is set in.
			dataGem.Clear();
			foreach (CommonVector pb in GGHttpRequest.parse<ListCommonVector>(data).aVector)
			{
				GemModel gem = GemModel.parse(pb);
				dataGem[gem.id] = gem;
			}
			getAllGem = true;
		}
		else if (eventId == XConstant.KUNGFU_LIST)
		{
			// One vector a kung fu: its id, kung fu (a db_kungfu id), level, hero who knows it.
			dataKungfu.Clear();
			foreach (CommonVector pb in GGHttpRequest.parse<ListCommonVector>(data).aVector)
			{
				KungFuModel kungfu = KungFuModel.parse(pb);
				dataKungfu[kungfu.id] = kungfu;
			}
			getAllKungfu = true;
		}
		else if (eventId == XConstant.COPHU_LIST)
		{
			// One vector a charm: its id, charm (a db_amulet id), level, hero wearing it, the
			// percents of its two stats.
			dataCophu.Clear();
			foreach (CommonVector pb in GGHttpRequest.parse<ListCommonVector>(data).aVector)
			{
				CoPhuModel cophu = CoPhuModel.parse(pb);
				dataCophu[cophu.id] = cophu;
			}
			getAllCophu = true;
		}
		else if (eventId == XConstant.ITEM_TUIDO)
		{
			// Pairs of a usable item (a db_useditem id) and how many the player holds.
			dataItemUse.Clear();
			List<long> pairs = GGHttpRequest.parse<CommonVector>(data).aLong;
			for (int i = 0; i + 1 < pairs.Count; i += 2)
			{
				ItemUseModel item = new ItemUseModel();
				item.updateData((int)pairs[i]);
				item.count = (int)pairs[i + 1];
				dataItemUse[item.id] = item;
			}
			getAllItemUse = true;
		}
		else if (eventId == XConstant.GET_LIST_HORSE)
		{
			// One vector a horse: its id (a db_horse id), level, stars.
			dataHorse.Clear();
			foreach (CommonVector pb in GGHttpRequest.parse<ListCommonVector>(data).aVector)
			{
				HorseModel horse = GGDataBase.DB.getHorse((int)pb.aLong[0]).ShallowCopy();
				horse.id = (int)pb.aLong[0];
				horse.resKey = horse.id;
				horse.level = (int)pb.aLong[1];
				horse.star = (int)pb.aLong[2];
				dataHorse[horse.id] = horse;
			}
			getAllHorse = true;
		}
	}

	public HorseModel getHorse(int id)
	{
		HorseModel horse;
		if (dataHorse.TryGetValue(id, out horse))
		{
			return horse;
		}
		return new HorseModel();
	}

	/// <summary>
	/// The player's piece of equipment of that id; an empty one when there is none.
	/// </summary>
	public ItemModel getItem(int id)
	{
		ItemModel item;
		if (dataItem.TryGetValue(id, out item))
		{
			return item;
		}
		return new ItemModel();
	}

	public GemModel getGem(int id)
	{
		GemModel gem;
		if (dataGem.TryGetValue(id, out gem))
		{
			return gem;
		}
		return new GemModel();
	}

	public KungFuModel getKungFu(int id)
	{
		KungFuModel kungfu;
		if (dataKungfu.TryGetValue(id, out kungfu))
		{
			return kungfu;
		}
		return new KungFuModel();
	}

	public CoPhuModel getCophu(int id)
	{
		CoPhuModel cophu;
		if (dataCophu.TryGetValue(id, out cophu))
		{
			return cophu;
		}
		return new CoPhuModel();
	}

	/// <summary>
	/// The usable item of that id in the bag; when the player holds none, a new one of count 0
	/// that is not kept (setItemUse keeps it).
	/// </summary>
	public ItemUseModel getItemUse(int id)
	{
		ItemUseModel item;
		if (dataItemUse.TryGetValue(id, out item))
		{
			return item;
		}
		item = new ItemUseModel();
		item.updateData(id);
		return item;
	}

	public void setItemUse(ItemUseModel item)
	{
		dataItemUse[item.id] = item;
	}

	public void removeItem(int id)
	{
		dataItem.Remove(id);
	}

	public void removeCophu(int id)
	{
		dataCophu.Remove(id);
	}

	/// <summary>
	/// Counts an item's charge down by the whole seconds passed since it was last counted, to 0
	/// at the least.
	/// </summary>
	public void updateItemExpTime(ItemModel item)
	{
		long passed = Timer.calculatingTimePass(item.timeExp.TimeNow);
		item.timeExp = item.timeExp - Math.Min(passed, item.timeExp.Time);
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

	/// <summary>
	/// The skin of that id the player owns, or null.
	/// </summary>
	public SkinModel getSkinHero(int idSkin)
	{
		SkinModel skin;
		dataSkin.TryGetValue(idSkin, out skin);
		return skin;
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
	/// The souls of a hero the player now holds: hero.soul is the new total, in place of the one
	/// before.
	/// </summary>
	public void addHeroSoul(HeroModel hero)
	{
		dataHeroSoul[hero.id] = hero;
	}

	/// <summary>
	/// A horse the player now owns, in place of one of the same id.
	/// </summary>
	public void addHorse(HorseModel horse)
	{
		dataHorse[horse.id] = horse;
	}

	/// <summary>
	/// A skin the player now owns, in place of one of the same id (a skin made again only runs
	/// out later).
	/// </summary>
	public void addSkin(SkinModel skin)
	{
		dataSkin[skin.id] = skin;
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
