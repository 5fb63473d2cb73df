using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Record for one asset bundle: its name, url and version number, plus the AssetBundle itself once
/// loaded. The constructor leaves bundle null and loadFromCaching false.
/// </summary>
public class AssetVersion
{
    public string name;
    public string url;
    public int version;

    public AssetBundle bundle;
    public bool loadFromCaching;
    public AssetVersion(string name, string url, int version)
    {
        this.name = name;
        this.url = url;
        this.version = version;
    }
}

public class XAssetManager
{
    /// <summary>
    /// Bundles currently held, keyed by the strings passed to addAssetBundle. Every getter below
    /// looks its bundle up here.
    /// </summary>
    public Dictionary<string, AssetVersion> dictAsset = new Dictionary<string, AssetVersion>();

    public const string HERO_BODY_SKIN = "hero_body_skin";
    public const string HERO_HEAD_SKIN = "hero_head_skin";
    public const string DATABASE = "database1";
    public const string HERO_CARD = "hero_card";
    public const string SKILL_ICON = "skill_icon";
    public const string MAP = "map";
    public const string ITEM_USE = "item_use";
    public const string DEVIL_MODE = "devil_mode";
    public const string STONE = "stone";
    public const string EVENT = "event";
    public const string KUNGFU = "kungfu";
    public const string ITEM = "item";
    public const string HERO_HEAD = "hero_head";
    public const string SKILL = "skill_prefab";
    public const string SKILL_RES = "skill";
    public const string SKILL_EFFECTS = "skill_effect";
    public const string SKILL_EFFECT_PREFABS = "skill_effect_prefabs";

    public const string HORSE_CARD = "horse_card";
    public const string HORSE_HEAD = "horse_head";
    public const string HORSE_AURA = "horse_aura";
    public const string HORSE_FOOD = "horse_food";
    public const string HORSE_ITEM = "horse_item";

    public const string PRICE_TYPE = "price_type";
    public const string SHOP_TAB = "shop-tab";

    public const string SYMBOL = "symbol_effect";

    public const string SCROLL_IDENITY = "scroll_identity";

    public const string BORDER = "border";

    public const string MEDAL_ICON = "medal_icon";

    public const string MONSTER = "monster";

    public const string MAP_EVENT = "map_event";


    /// <summary>
    /// Static table pairing each bundle name constant with a version number; for example DATABASE
    /// is paired with 92. hasAssetBundleVersion can compare a held entry against such a number.
    /// </summary>
    public static Dictionary<string, int> lstVersionAsset = new Dictionary<string, int>()
    {
        {XAssetManager.DATABASE, 92 },
        {XAssetManager.HERO_CARD, 1},
        {XAssetManager.MAP,2 },
        {XAssetManager.ITEM_USE,19 },
        {XAssetManager.DEVIL_MODE,1 },
        {XAssetManager.STONE,4 },
        {XAssetManager.EVENT,3},
        {XAssetManager.SKILL_ICON,1},
        {XAssetManager.KUNGFU,2},
        {XAssetManager.ITEM,17},
        {XAssetManager.HERO_HEAD,4 },
        {XAssetManager.SKILL,13},
        {XAssetManager.SKILL_RES,13},
        {XAssetManager.SKILL_EFFECTS,9},
        {XAssetManager.SKILL_EFFECT_PREFABS,9},
        {XAssetManager.HORSE_FOOD,2},
        {XAssetManager.HORSE_ITEM,2},
        {XAssetManager.HORSE_HEAD,2},
        {XAssetManager.HORSE_CARD,2},
        {XAssetManager.HORSE_AURA,2},
        {XAssetManager.PRICE_TYPE,7 },
        {XAssetManager.SHOP_TAB,2},
        {XAssetManager.SYMBOL,2},
        {XAssetManager.SCROLL_IDENITY,1},
        {XAssetManager.MEDAL_ICON,1},
        {XAssetManager.BORDER,3},
        {XAssetManager.MONSTER,2},
        {XAssetManager.HERO_BODY_SKIN,5},
        {XAssetManager.HERO_HEAD_SKIN,5},
        {XAssetManager.MAP_EVENT,2},

    };
    public static string SPLIT = "_version_";
    private static XAssetManager instance;

    /// <summary>
    /// Created lazily on first access, so all callers share one dictAsset until reset runs.
    /// </summary>
    public static XAssetManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new XAssetManager();
            }
            return instance;
        }
    }

    /// <summary>
    /// Drops the shared manager; the next Instance access builds a new one with an empty dictAsset.
    /// </summary>
    public static void reset()
    {
        instance = null;
    }

    /// <summary>
    /// When the key already exists, the existing AssetVersion object is updated in place with the
    /// new bundle, version and url. Its name and loadFromCaching stay as they were, and ass itself
    /// is not stored. Otherwise ass is stored by reference. For example, re-adding "map" at version
    /// 3 over an entry at version 2 leaves one entry, now at version 3.
    /// </summary>
    public void addAssetBundle(string key, AssetVersion ass)
    {
        if (dictAsset.ContainsKey(key))
        {
            dictAsset[key].bundle = ass.bundle;
            dictAsset[key].version = ass.version;
            dictAsset[key].url = ass.url;
        }
        else {
            dictAsset.Add(key, ass);
        }
    }

    /// <summary>
    /// True only for an exact match: an entry stored at version 3 gives false when asked about 4 or
    /// 2, and a missing key also gives false.
    /// </summary>
    public bool hasAssetBundleVersion(string key, int version)
    {
        if (dictAsset.ContainsKey(key))
        {
            if (dictAsset[key].version == version)
            {
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Returns null when the key is absent or its bundle has not been set. Otherwise it returns
    /// whatever the bundle's LoadAsset gives for that name as a TextAsset.
    /// </summary>
    public TextAsset getTextAsset(string key, string assetName)
    {
        if (dictAsset.ContainsKey(key))
        {
            AssetBundle bundle = dictAsset[key].bundle;
            if (bundle != null)
            {
                TextAsset ta = bundle.LoadAsset<TextAsset>(assetName);
                return ta;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup as getTextAsset, but it loads the named asset as a Sprite.
    /// </summary>
    public Sprite getSprite(string key, string assetName)
    {
        if (dictAsset.ContainsKey(key))
        {
            AssetBundle bundle = dictAsset[key].bundle;
            if (bundle != null)
            {
                Sprite ta = bundle.LoadAsset<Sprite>(assetName);
                return ta;
            }
        }
        return null;
    }

    /// <summary>
    /// Same lookup again, but it loads the named asset with no type filter, so the caller must cast
    /// the result.
    /// </summary>
    public UnityEngine.Object getObject(string key, string assetName)
    {
        if (dictAsset.ContainsKey(key))
        {
            AssetBundle bundle = dictAsset[key].bundle;
            if (bundle != null)
            {
                UnityEngine.Object ta = bundle.LoadAsset(assetName);
                return ta;
            }
        }
        return null;
    }
}
