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
	// The rest the bag shows: horse souls (by horse id), horse food and horse equipment (by their
	// db ids) from GET_LIST_HORSE; skin pieces by skin id (LIST_SKIN_FRAGMENT); appraisal scrolls
	// and their fragments by scroll id (GIAMDINH_LIST_SCROLL_ITEM); soul stones and stone souls,
	// one entry a stone and level (STONE_INVENTORY).
	public Dictionary<int, HorseModel> dataHorseSoul = new Dictionary<int, HorseModel>();
	public Dictionary<int, HorseFoodModel> dataHorseFood = new Dictionary<int, HorseFoodModel>();
	public Dictionary<int, HorseEquipModel> dataHorseEquip = new Dictionary<int, HorseEquipModel>();
	public Dictionary<int, SkinModel> dataSkinSoul = new Dictionary<int, SkinModel>();
	public Dictionary<int, ScrollModel> dataScroll = new Dictionary<int, ScrollModel>();
	public Dictionary<int, ScrollFragmentModel> dataScrollFragment = new Dictionary<int, ScrollFragmentModel>();
	public List<StoneModel> listStone = new List<StoneModel>();
	public List<StoneModel> listStoneSoul = new List<StoneModel>();
	public List<AchievementModel> listAchie = new List<AchievementModel>();
	// The heroes and items the encyclopedia shows as met (TRA_CUU).
	public List<int> listHeroActive = new List<int>();
	public List<int> listItemActive = new List<int>();
	// The hero whose screens are open.
	public int currentHeroId;
	// The scene the line-up screen goes on to once its new order is saved.
	public string nextScene = "HomeScene";
	// What the recycle and exchange tools of the bag have chosen, 0 for nothing: the hero (or
	// item) given up, the one receiving, and the choices of the skill reset, the training pill
	// refund, the horse point reclaim and the soul stone reclaim.
	public int currentPhanraId;
	public int currentReceiverId;
	public int currentTayKiNangId;
	public int currentThuHoiBoiduongId;
	public int currentThuHoiNguaId;
	public int currentThuHoidaId;
	// The stone (its resKey and level) or usable item whose drop maps were asked for, and how
	// many the player holds of how many it takes, for the drop-map list (PopupMapByStone).
	public int m_idStone;
	public int m_levelStone;
	public int m_idItem;
	public int m_StoneHave;
	public int m_StoneMax;
	// The campaign's map and mission the player is at.
	public MapNowModel mapNow = new MapNowModel();
	// The effects the home screen is to play when the player is back (a new map opened ...).
	public UserEventEffect eventEffect = new UserEventEffect();
	public List<string> listMsgSystem = new List<string>();
	// The eight-trigram formation: the heroes in its slots, then its bonuses, each a JSON array.
	public List<string> subTeam = new List<string> { "[]", "[]" };

	// The dungeon: a fight was fought and its result is still to be shown.
	public bool isShowHqDungeon;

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
	public bool getAllStone;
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
	// The soul summons' cooldowns and prices, asked for again once their time runs out; the blood
	// sacrifice's status, null until HUYET_TE_STATUS comes.
	public MiniChieuHon miniChieuHon = new MiniChieuHon();
	public MiniHuyetTe miniHuyetTe;
	// The town defence ("thủ thành"): its options and the town being defended.
	public MiniThuThanh miniThuThanh = new MiniThuThanh();
	// The arena contest ("lôi đài"); showResult whether its result is to be shown (after a loss).
	public MiniLoiDai miniLoiDai = new MiniLoiDai();
	// The kingdom war's help text, asked for once (KINGDOMWAR_HELP); empty until then.
	public string helpKingDomWar = string.Empty;
	// Whether the battle scene may be skipped; a kingdom war battle is watched through.
	public bool isCheckSkip;

	// The arena rank the player's trophies hold (0 for none), and the leaderboards' lists by tab.
	public int rankCup;
	public RankModel rankUser = new RankModel();

	// Request id to the ticks (DateTime.Now.Ticks) at which its cached answer runs out.
	Dictionary<int, long> dataCache = new Dictionary<int, long>();

	/// <summary>
	/// Moves the campaign to that mission, and to the map that holds it (a mission no map holds
	/// leaves the map as it is).
	/// </summary>
	public void setCurrentMapMission(int idMission)
	{
		mapNow.idMission = idMission;
		MapModel map = GGDataBase.getInstanse().getMapByMission(idMission);
		if (map.dataMission.ContainsKey(idMission))
		{
			mapNow.idMap = map.id;
		}
	}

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
		baseInfo.strength = data.strength;
		baseInfo.strengthCD = data.strengthCD;
		baseInfo.exp = data.exp;
		baseInfo.uydanh = data.uydanh;
		baseInfo.vipId = data.vip;
		baseInfo.mLucChien = data.lucChien;
		rankCup = data.rankCup;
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
		if (data.subTeam.Count >= 2)
		{
			subTeam = new List<string>(data.subTeam);
		}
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
			// One vector a thing of the horse kind, its creatorType first: 101 a horse (its id, a
			// db_horse id, then level, stars); 19 a horse's souls, 20 a horse food, 21 a horse
			// equipment (its db id, then how many).
			dataHorse.Clear();
			dataHorseSoul.Clear();
			dataHorseFood.Clear();
			dataHorseEquip.Clear();
			foreach (CommonVector pb in GGHttpRequest.parse<ListCommonVector>(data).aVector)
			{
				int kind = (int)pb.aLong[0];
				int id = (int)pb.aLong[1];
				if (kind == 101 || kind == 19)
				{
					HorseModel horse = GGDataBase.DB.getHorse(id).ShallowCopy();
					horse.id = id;
					horse.resKey = id;
					horse.creatorType = kind;
					if (kind == 101)
					{
						horse.level = (int)pb.aLong[2];
						horse.star = (int)pb.aLong[3];
						dataHorse[id] = horse;
					}
					else
					{
						horse.numberSoul = (int)pb.aLong[2];
						dataHorseSoul[id] = horse;
					}
				}
				else if (kind == 20)
				{
					HorseFoodModel entry;
					HorseFoodModel food = GGDataBase.DB.horseFood.TryGetValue(id, out entry) ? entry.ShallowCopy() : new HorseFoodModel();
					food.id = id;
					food.resKey = id;
					food.number = (int)pb.aLong[2];
					dataHorseFood[id] = food;
				}
				else if (kind == 21)
				{
					HorseEquipModel entry;
					HorseEquipModel equip = GGDataBase.DB.horseEquip.TryGetValue(id, out entry) ? entry.ShallowCopy() : new HorseEquipModel();
					equip.id = id;
					equip.resKey = id;
					equip.number = (int)pb.aLong[2];
					dataHorseEquip[id] = equip;
				}
			}
			getAllHorse = true;
		}
		else if (eventId == XConstant.STONE_INVENTORY)
		{
			// One vector a stone held at a level: 15 the stones or 16 the stone's souls, the stone
			// (a db_stone id), its level, how many.
			listStone.Clear();
			listStoneSoul.Clear();
			foreach (CommonVector pb in GGHttpRequest.parse<ListCommonVector>(data).aVector)
			{
				int id = (int)pb.aLong[1];
				StoneModel entry;
				StoneModel stone = GGDataBase.DB.dataStone.TryGetValue(id, out entry) ? entry.ShallowCopy() : new StoneModel();
				stone.id = id;
				stone.resKey = id;
				stone.creatorType = (int)pb.aLong[0];
				stone.level = (int)pb.aLong[2];
				stone.number = (int)pb.aLong[3];
				if (stone.creatorType == 16)
				{
					listStoneSoul.Add(stone);
				}
				else
				{
					listStone.Add(stone);
				}
			}
			getAllStone = true;
		}
		else if (eventId == XConstant.LIST_SKIN_HERO)
		{
			// Triples of a skin the player owns (a db_skin id), the seconds it has left, 1 when its
			// hero wears it.
			dataSkin.Clear();
			List<long> skins = GGHttpRequest.parse<CommonVector>(data).aLong;
			for (int i = 0; i + 2 < skins.Count; i += 3)
			{
				SkinModel skin = GGDataBase.DB.getSkin((int)skins[i]).ShallowCopy();
				skin.id = (int)skins[i];
				skin.resKey = skin.id;
				skin.creatorType = 24;
				skin.expired = skins[i + 1];
				skin.indexUsed = (int)skins[i + 2];
				dataSkin[skin.id] = skin;
			}
			getAllSkinHero = true;
		}
		else if (eventId == XConstant.LIST_SKIN_FRAGMENT)
		{
			// Pairs of a skin (a db_skin id) and how many of its pieces the player holds.
			dataSkinSoul.Clear();
			List<long> pairs = GGHttpRequest.parse<CommonVector>(data).aLong;
			for (int i = 0; i + 1 < pairs.Count; i += 2)
			{
				SkinModel skin = GGDataBase.DB.getSkin((int)pairs[i]).ShallowCopy();
				skin.id = (int)pairs[i];
				skin.resKey = skin.id;
				skin.creatorType = 23;
				skin.number = (int)pairs[i + 1];
				dataSkinSoul[skin.id] = skin;
			}
			getAllSkinSoul = true;
		}
		else if (eventId == XConstant.HUYET_TE_STATUS)
		{
			// The gold a hero given costs and a soul given, then three numbers a figure, one a stat
			// (attack, defence, health): the levels, the points gathered, the points a level adds,
			// the points the next level takes.
			List<long> status = GGHttpRequest.parse<CommonVector>(data).aLong;
			MiniHuyetTe huyetTe = new MiniHuyetTe();
			huyetTe.feeHero = (int)status[0];
			huyetTe.feeSoul = (int)status[1];
			huyetTe.levelHT = new int[3];
			huyetTe.pointHT = new int[3];
			huyetTe.addPointHT = new int[3];
			huyetTe.requirePointHT = new int[3];
			for (int i = 0; i < 3; i++)
			{
				huyetTe.levelHT[i] = (int)status[2 + i];
				huyetTe.pointHT[i] = (int)status[5 + i];
				huyetTe.addPointHT[i] = (int)status[8 + i];
				huyetTe.requirePointHT[i] = (int)status[11 + i];
			}
			huyetTe.setLastRequestTime();
			miniHuyetTe = huyetTe;
		}
		else if (eventId == XConstant.GIAMDINH_LIST_SCROLL_ITEM)
		{
			// The appraisal scrolls (type 3) and their fragments (type 4) the player holds.
			dataScroll.Clear();
			dataScrollFragment.Clear();
			foreach (PbScroll pb in GGHttpRequest.parse<ListPbScroll>(data).aScroll)
			{
				if (pb.type == 3)
				{
					ScrollModel scroll = GGDataBase.DB.getScroll(pb.id).ShallowCopy();
					scroll.id = pb.id;
					scroll.resKey = pb.id;
					scroll.number = pb.number;
					dataScroll[pb.id] = scroll;
				}
				else if (pb.type == 4)
				{
					ScrollFragmentModel fragment = GGDataBase.DB.getScrollFragment(pb.id).ShallowCopy();
					fragment.id = pb.id;
					fragment.resKey = pb.id;
					fragment.number = pb.number;
					dataScrollFragment[pb.id] = fragment;
				}
			}
			getAllScroll = true;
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
	/// The souls the player holds of the horse of that id (creatorType 19); when none, a new entry
	/// of 0 souls that is not kept.
	/// </summary>
	public HorseModel getHorseSoul(int id)
	{
		HorseModel horse;
		if (dataHorseSoul.TryGetValue(id, out horse))
		{
			return horse;
		}
		horse = GGDataBase.DB.getHorse(id).ShallowCopy();
		horse.id = id;
		horse.resKey = id;
		horse.creatorType = 19;
		horse.numberSoul = 0;
		return horse;
	}

	/// <summary>
	/// The pieces the player holds of the skin of that id (creatorType 23); when none, a new entry
	/// of 0 pieces that is not kept.
	/// </summary>
	public SkinModel getSkinSoul(int id)
	{
		SkinModel skin;
		if (dataSkinSoul.TryGetValue(id, out skin))
		{
			return skin;
		}
		skin = GGDataBase.DB.getSkin(id).ShallowCopy();
		skin.id = id;
		skin.resKey = id;
		skin.creatorType = 23;
		skin.number = 0;
		return skin;
	}

	/// <summary>
	/// The bag's lists (ItemUseScene), one for each kind of thing it shows: what the player holds
	/// at least one of, by id (stones by id then level); the horses, skins and charms owned.
	/// </summary>
	public List<object> getListObjItemUse()
	{
		return dataItemUse.Values.Where(i => i.count > 0).OrderBy(i => i.id).Cast<object>().ToList();
	}

	public List<object> getListObjStone()
	{
		return listStone.Where(s => s.number > 0).OrderBy(s => s.id).ThenBy(s => s.level).Cast<object>().ToList();
	}

	public List<object> getListObjStoneSoul()
	{
		return listStoneSoul.Where(s => s.number > 0).OrderBy(s => s.id).ThenBy(s => s.level).Cast<object>().ToList();
	}

	public List<object> getListObjCophu()
	{
		return dataCophu.Values.OrderBy(c => c.id).Cast<object>().ToList();
	}

	public List<object> getListObjHorse()
	{
		return dataHorse.Values.OrderBy(h => h.id).Cast<object>().ToList();
	}

	public List<object> getListObjHorseSoul()
	{
		return dataHorseSoul.Values.Where(h => h.numberSoul > 0).OrderBy(h => h.id).Cast<object>().ToList();
	}

	public List<object> getListObjHorseEquip()
	{
		return dataHorseEquip.Values.Where(e => e.number > 0).OrderBy(e => e.id).Cast<object>().ToList();
	}

	public List<object> getListObjHorseFood()
	{
		return dataHorseFood.Values.Where(f => f.number > 0).OrderBy(f => f.id).Cast<object>().ToList();
	}

	public List<object> getListObjScroll()
	{
		return dataScroll.Values.Where(s => s.number > 0).OrderBy(s => s.id).Cast<object>().ToList();
	}

	public List<object> getListObjScrollFragment()
	{
		return dataScrollFragment.Values.Where(f => f.number > 0).OrderBy(f => f.id).Cast<object>().ToList();
	}

	public List<object> getListObjSkinSoul()
	{
		return dataSkinSoul.Values.Where(s => s.number > 0).OrderBy(s => s.id).Cast<object>().ToList();
	}

	public List<object> getListObjSkin()
	{
		return dataSkin.Values.OrderBy(s => s.id).Cast<object>().ToList();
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
	public HeroModel addHero(int heroId)
	{
		PbHero hero = new PbHero();
		hero.heroId = heroId;
		hero.level = 1;
		hero.star = 1;
		return HeroModel.parse(hero, true);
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
	/// Puts the hero in the battle line-up, at place number.
	/// </summary>
	public void setHeroToBattle(HeroModel hero, int number)
	{
		hero.isBattle = true;
		hero.number = number;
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
	/// As setDataCache(id, seconds): the leaderboards pass a third argument, always null, and keep
	/// their lists by tab id alone.
	/// </summary>
	public void setDataCache(int id, long seconds, object param)
	{
		setDataCache(id, seconds);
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
