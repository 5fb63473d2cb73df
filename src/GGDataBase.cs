/*
 * Holds the game's static configuration tables in memory as a lazily built shared instance. The
 * first call to DB or getInstanse creates the instance and runs initData, which fills the hero,
 * item, map, horse, scroll, upgrade and other tables from GXMLParser. resetData drops the instance
 * so the next access parses everything again. Most lookups return a new empty model for unknown
 * ids, but getVip and getShopItemByItemId return null, getStar and getLvlBQtoSlot return 0, and
 * getLevelNext does no range check. The shop, charge and event lists are not filled by initData
 * and start empty.
 */
using System;
using System.Collections.Generic;
using UnityEngine;



public class GGDataBase {
    //reset data khi them moi data
    
    static GGDataBase instanse;

	public GGDataBase() {
	}
	
    /// <summary>
    /// DB and getInstanse build the same shared instance; either one triggers initData on first
    /// use, so the first access pays for the full parse.
    /// </summary>
    public static GGDataBase DB
    {
        get
        {
            if (instanse == null)
            {
                instanse = new GGDataBase();
				
                instanse.initData();
            }
            return instanse;
        }
    }
	
	public MiniGame.MGDB dataMiniGame {
		get;
		set;
	}
	
	public MapModel getMap(int idMap) {
		if (dataMap.ContainsKey(idMap)) {
			return dataMap[idMap];
		}
		return new MapModel();
	}
	
	/// <summary>
	/// Scans maps in dictionary enumeration order and returns the first whose dataMission holds the
	/// id, so a mission id shared by two maps resolves to whichever comes first.
	/// </summary>
	public MapModel getMapByMission(int idMission)
	{
		foreach (KeyValuePair<int, MapModel> current in dataMap)
		{
			MapModel value = current.Value;
			if (value.dataMission.ContainsKey(idMission))
			{
				return value;
			}
		}
		return new MapModel();
	}
	
	/// <summary>
	/// An unknown mission id in a known map yields a new empty MapMissionModel rather than null.
	/// </summary>
	public MapMissionModel getMission(int idMap, int idMission) {
		MapModel map = getMap(idMap);
		if (map == null) {
			return null;
		}
		if (map.dataMission.ContainsKey(idMission)) {
			return map.dataMission[idMission];
		}
		return new MapMissionModel();
	}

    public static GGDataBase getInstanse()
    {
        if (instanse == null)
        {
            instanse = new GGDataBase();
            instanse.initData();
        }
        return instanse;
    }

    /// <summary>
    /// Only clears the reference; the next DB or getInstanse call builds a new instance and runs
    /// initData again, so any in-memory changes to the tables are lost.
    /// </summary>
    public static void resetData()
    {
        instanse = null;
    }
    public List<LevelModel> listLevels = new List<LevelModel>();
    public List<ShopItemModel> listItemShop = new List<ShopItemModel>();
	public List<ShopItemModel> listItemKm = new List<ShopItemModel>();
    public AllUpgradeModel allUpgrade;

    public List<weldarel.model.CardChargeModel> listCardCharge = new List<weldarel.model.CardChargeModel>();
    public List<weldarel.model.SmsChargeModel> listSmsCharge = new List<weldarel.model.SmsChargeModel>();
    public List<int> listFindOpp = new List<int>();

    public List<AchievementModel> listAchievement = new List<AchievementModel>();//achievement
    public List<string> listEvent = new List<string>();//list vip event

    public List<IAPModel> listIAP = new List<IAPModel>();
    public List<SkillMaHoaModel> listSkillMaHoa = new List<SkillMaHoaModel> ();
    public List<VipModel> listVip = new List<VipModel>();

    public List<int> listStar = new List<int>();//list mảnh ngựa
    public List<int> listLvlBQ = new List<int>();//list lvl bao quat
    public ThuAnModel thuan = new ThuAnModel();
    public List<string> listEffectName =  new List<string>();
    public Dictionary<int, NamePriceModel> dictNamePrice = new Dictionary<int, NamePriceModel>();
    
    public List<SkinModel> lstSkinAllHero = new List<SkinModel>();
    public Dictionary<int, HeroModel> dataHero = new Dictionary<int, HeroModel>();
    public Dictionary<int, ItemModel> dataItem = new Dictionary<int, ItemModel>();
    public Dictionary<int, KungFuModel> dataKungFu = new Dictionary<int, KungFuModel>();
    public Dictionary<int, CoPhuModel> dataCophu = new Dictionary<int, CoPhuModel>();
    public Dictionary<int, HorseModel> dataHorse = new Dictionary<int, HorseModel>();
    public Dictionary<int, GemModel> dataGem = new Dictionary<int, GemModel>();
    public Dictionary<int, MapModel> dataMap = new Dictionary<int, MapModel>();
    public Dictionary<int, ItemUseModel> dataItemUse = new Dictionary<int, ItemUseModel>();
    public Dictionary<int, StoneModel> dataStone = new Dictionary<int, StoneModel>();
    public Dictionary<int, HorseFoodModel> horseFood = new Dictionary<int, HorseFoodModel> ();
    public Dictionary<int, HorseEquipModel> horseEquip = new Dictionary<int, HorseEquipModel> ();
    public Dictionary<int, LevelModel> listLevelExpHorse = new Dictionary<int, LevelModel> ();
    public Dictionary<int, HorseConfig> horseConfig = new Dictionary<int, HorseConfig> ();
    public Dictionary<int, ScrollModel> dataScroll = new Dictionary<int, ScrollModel> ();
    public Dictionary<int, ScrollFragmentModel> dataScrollFragment = new Dictionary<int, ScrollFragmentModel> ();
    
    //sprite border card
	public Dictionary<int, int> dataBorderHero = new Dictionary<int, int>();
	public Dictionary<int, int> dataBorderItem = new Dictionary<int, int>();

    //medal - huy hieu
    public Dictionary<int, MedalModel> dataMedal = new Dictionary<int, MedalModel>();
    public bool cardVina = false;
    public bool cardViettel = false;
	public bool cardMobi = false;
    //avatar - anh dai dien
    public Dictionary<int, AvatarModel> dataAvatar = new Dictionary<int, AvatarModel>();
    /// <summary>
    /// parseConfig runs before the table parses, and each assignment replaces the field's initial
    /// collection with whatever object the parser returns.
    /// </summary>
    public void initData()
    {
		GXMLParser.parseConfig();
	    dataHero = GXMLParser.parseHero();
		dataItem = GXMLParser.parseItem();
	    dataKungFu = GXMLParser.parseKungfu();
	    dataCophu = GXMLParser.parseCophu();
	    dataGem = GXMLParser.parseGem();
	    dataMap = GXMLParser.parseMap();
		dataMiniGame = GXMLParser.parseMiniGame();
		thuan = GXMLParser.parseThuAn();
		listStar = GXMLParser.parseStar();
		listLvlBQ = GXMLParser.parseLvlBQ();
	    listVip = GXMLParser.parseVip();
	    listLevels = GXMLParser.parseLevel();
		allUpgrade = GXMLParser.parseAllUpgrade();
	    dataItemUse = GXMLParser.parseItemUse();
	    listAchievement = GXMLParser.parseAchievement();
		lstSkinAllHero = GXMLParser.parseSkin();

	    listSkillMaHoa = GXMLParser.parseSkillMaHoa();
	    dataStone = GXMLParser.parseStone();
	    dataHorse = GXMLParser.parseHorse();
	    horseFood = GXMLParser.parseHorseFood();
	    horseConfig = GXMLParser.parseHorseConfig();
	    listLevelExpHorse = GXMLParser.parseHorseExp();
	    horseEquip = GXMLParser.parseHorseEquip();
	    dataScroll = GXMLParser.parseScrollModel();
	    dataScrollFragment = GXMLParser.parseScrollFragmentModel();
	
	    listEffectName = GXMLParser.parseEffectName();
	    dictNamePrice = GXMLParser.parseNamePrice();

		dataBorderHero = GXMLParser.parseBorderHero();
		dataBorderItem = GXMLParser.parseBorderItem();
		
		dataMedal = GXMLParser.parseMedal();
		dataAvatar = GXMLParser.parseAvatar();
    }
    
    /// <summary>
    /// Linear search by id; the first match wins, and a missing id gives a new SkillMaHoaModel.
    /// </summary>
    public SkillMaHoaModel getSkillMahoa(int id)
    {
        for (int i = 0; i < listSkillMaHoa.Count; i++)
        {
            if (listSkillMaHoa[i].id == id)
            {
                return listSkillMaHoa[i];
            }
        }
        return new SkillMaHoaModel();
    }
    /// <summary>
    /// vipId is 1-based, so vipId 1 reads listVip[0]; 0, negatives or ids above the count give
    /// null.
    /// </summary>
    public VipModel getVip(int vipId)
    {
        int index = vipId - 1;
        int max = listVip.Count;
        if ((index >= 0) && (index < max))
        {
            return listVip[index];
        }
        return null;
    }
    /// <summary>
    /// Uses the same 1-based indexing as getVip, but an out-of-range skinId gives a new SkinModel
    /// instead of null.
    /// </summary>
    public SkinModel getSkin(int skinId)
    {
        int index = skinId - 1;
        int max = lstSkinAllHero.Count;
        if ((index >= 0) && (index < max))
        {
            return lstSkinAllHero[index];
        }
        return new SkinModel();
    }
    /// <summary>
    /// lvl is 1-based, e.g. lvl 3 reads listStar[2]; out of range gives 0.
    /// </summary>
    public int getStar(int lvl)
    {
        int index = lvl - 1;
        int max = listStar.Count;
        if ((index >= 0) && (index < max))
        {
            return listStar[index];
        }
        return 0;
    }
    
    /// <summary>
    /// slotId is used directly as a 0-based index, unlike the 1-based getters above.
    /// </summary>
    public int getLvlBQtoSlot(int slotId)
    {
        int max = listLvlBQ.Count;
        if ((slotId >= 0) && (slotId < max))
        {
            return listLvlBQ[slotId];
        }
        return 0;
    }
    
    //level, gia : lvl<50: 50+lvl*50
    //              lvl >=50 : 100+ lvl*100
    public int getSilverFindPvp(int level)
    {
        // E.g. level 10 gives 50 + 500 = 550, while level 50 crosses to the second formula and
        // gives 100 + 5000 = 5100.
        if (level < 50)
        {
            return 50 + (level * 50);
        }
        return 100 + (level * 100);
    }
    
    /// <summary>
    /// Matches on shopId and returns a new ShopItemModel when nothing matches, whereas
    /// getShopItemByItemId matches item_id and returns null.
    /// </summary>
    public ShopItemModel getShopItem(int id)
    {
        for (int i = 0; i < listItemShop.Count; i++)
        {
            if (listItemShop[i].shopId == id)
            {
                return listItemShop[i];
            }
        }
        return new ShopItemModel();
    }
        public ShopItemModel getShopItemByItemId(int itemId)
    {
        Debug.Log("--- item: " + itemId);
        Debug.Log(" count " + listItemShop.Count);
        for (int i = 0; i < listItemShop.Count; i++)
        {
            
            if (listItemShop [i].item_id == itemId)
            {
                Debug.Log("------- item Id: " + listItemShop[i].item_id);
                return listItemShop[i];
            }
        }
        return null;
    }
    /**
     * 
     * @param type_point
     * @param quality
     * @param level level hien tai
     * @return
     */
    private static int[] baseOverSilver = {402116, 603179, 904860, 1356573, 2035940, 2035940 };
    /// <summary>
    /// Returns 0 for level 0 or quality 10. Otherwise level becomes a 0-based row index into
    /// allUpgrade.listAtk and quality picks the column, with qualities 5 and 6 reading column
    /// quality-2 and doubling it. Rows past index 98 are extrapolated from row 98.
    /// </summary>
    public int getSilverUpgradeItem(int type_point, int quality, int level)
    {
        try
        {
            if (level == 0 || quality == 10)
            {
                return 0;
            }
            level--;
            if (level < 99)
            {
                if (quality == 5 || quality == 6)
                {
                    return allUpgrade.listAtk[level].silver[quality - 2] + allUpgrade.listAtk[level].silver[quality - 2];
                }
                else
                {
                    return allUpgrade.listAtk[level].silver[quality - 1];
                }
            }
            else
            {
                int silver = 0;
                //stone
                if (quality == 5 || quality == 6)
                {
                    silver = allUpgrade.listAtk[98].silver[quality - 2] + allUpgrade.listAtk[98].silver[quality - 2];
                }
                else
                {
                    silver = allUpgrade.listAtk[98].silver[quality - 1];
                }

                // Worked example: level 101 becomes row 100 after the decrement. With quality 3
                // the result is row 98's column 2 plus (100 - 98) * 904860 plus 100 * 98 (even
                // row, so added), i.e. base + 1809720 + 9800. Odd rows subtract level * 98
                // instead.
                silver = silver + (level - 98) * baseOverSilver[quality-1] + level * 98 * ((level % 2 == 0) ? 1 : -1);
                return silver;
            }
        }
        catch (Exception e)
        {
            // Any exception, such as an index outside the tables, is logged and answered with the
            // last silver value of the last listAtk row.
            Debug.LogError(e.Message);
            return allUpgrade.listAtk[allUpgrade.listAtk.Count - 1].silver[allUpgrade.listAtk[allUpgrade.listAtk.Count - 1].silver.Length - 1];
        }
    }

    /// <summary>
    /// id is 1-based; an id of 0 or one above the list count throws from the List indexer instead
    /// of returning a default.
    /// </summary>
    public LevelModel getLevelNext(int id)
    {
        int index = id - 1;
        return this.listLevels[index];
    }

    /// <summary>
    /// This and the getters below share one pattern: a missing key gives a new default model, so
    /// callers get a non-null object whose fields are the model's defaults.
    /// </summary>
    public ScrollModel getScroll(int resKey)
    {
        if (dataScroll.ContainsKey(resKey))
        {
            return dataScroll[resKey];
        }
        return new ScrollModel();
    }

    public ScrollFragmentModel getScrollFragment(int resKey)
    {
        if (dataScrollFragment.ContainsKey(resKey))
        {
            return dataScrollFragment[resKey];
        }
        return new ScrollFragmentModel();
    }

    public ItemModel getItem(int resKey)
    {
        if (dataItem.ContainsKey(resKey))
        {
            return dataItem[resKey];
        }
        return new ItemModel();
    }

    public HeroModel getHero(int resKey)
    {
        if (dataHero.ContainsKey(resKey))
        {
            return dataHero[resKey];
        }
        return new HeroModel();
    }

    public CoPhuModel getCophu(int resKey)
    {
        if (dataCophu.ContainsKey(resKey))
        {
            return dataCophu[resKey];
        }
        return new CoPhuModel();
    }

    public HorseModel getHorse(int resKey)
    {
        if (dataHorse.ContainsKey(resKey))
        {
            return dataHorse[resKey];
        }
        return new HorseModel();
    }

    public GemModel getGem(int resKey)
    {
        if (dataGem.ContainsKey(resKey))
        {
            return dataGem[resKey];
        }
        return new GemModel();
    }

    public KungFuModel getKungFu(int id)
    {
        if (dataKungFu.ContainsKey(id))
        {
            return dataKungFu[id];
        }
        return new KungFuModel();
    }

    public ItemUseModel getItemUse(int id)
    {
        if (dataItemUse.ContainsKey(id))
        {
            return dataItemUse[id];
        }
        return new ItemUseModel();
    }

    /// <summary>
    /// Copies the matching ShopItemModel references into a List&lt;object&gt;, keeping listItemShop
    /// order; no match gives an empty list.
    /// </summary>
    public List<object> GetListShopByType(int type)
    {
        List<object> lstShop = new List<object> ();
        for (int i = 0; i < listItemShop.Count; i++) {
            if (listItemShop [i].shop_type == type) {
                lstShop.Add (listItemShop [i]);
            }
        }

        return lstShop;
    }
	
	/// <summary>
	/// Copies every listItemKm reference, unfiltered, into a new List&lt;object&gt;, so changing
	/// the returned list does not alter listItemKm.
	/// </summary>
	public List<object> GetListShopItemKM()
	{
		List<object> lstShop = new List<object> ();
		for (int i = 0; i < listItemKm.Count; i++) {
			lstShop.Add (listItemKm [i]);
		}
		
		return lstShop;
	}

    /// <summary>
    /// An unknown idPrice gives an empty string.
    /// </summary>
    public string GetNamePrice(int idPrice)
    {
        string result = string.Empty;
        if (dictNamePrice.ContainsKey(idPrice))
        {
            result = dictNamePrice[idPrice].namePrice;
        }
        return result;
    }
}
