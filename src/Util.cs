using UnityEngine;

/// <summary>
/// Shared helpers of the screens: the scene's canvases, prefabs and sprites by path, showing and
/// hiding, number formats and tweens.
/// </summary>
public class Util
{
	/// <summary>
	/// The text file Resources/Database/&lt;name&gt; as a TextAsset; null when there is none.
	/// </summary>
	public static TextAsset getTextAsset(string name)
	{
		return Resources.Load<TextAsset>("Database/" + name);
	}

	static Transform canvas(string name)
	{
		GameObject go = GameObject.Find(name);
		return go == null ? null : go.transform;
	}

	// The scene's canvases, found by the names the scenes give them.
	public static Transform CanvasPanel
	{
		get { return canvas("Canvas"); }
	}

	public static Transform CanvasPopupPanel
	{
		get { return canvas("CanvasPopup"); }
	}

	/// <summary>
	/// The kingdom war map's scrolled content, which holds the castles and the marching soldiers.
	/// </summary>
	public static Transform CanvasMapPanel
	{
		get { return canvas("MapContent"); }
	}

	public static GameObject createPrefab(string path)
	{
		return Resources.Load<GameObject>(path);
	}

	/// <summary>
	/// A new copy of the prefab at path, under parent, at its own scale.
	/// </summary>
	public static GameObject createPrefabWithParent(string path, Transform parent)
	{
		GameObject go = Object.Instantiate(Resources.Load<GameObject>(path), parent) as GameObject;
		go.transform.localScale = Vector3.one;
		return go;
	}

	public static Sprite createSprite(string path)
	{
		return Resources.Load<Sprite>(path);
	}

	public static Sprite createSpriteGem(int resKey)
	{
		return createSprite("Images/Gem/" + resKey);
	}

	public static Sprite getClassType(int classType)
	{
		return createSprite("Images/Common/Class/class_" + classType);
	}

	/// <summary>
	/// The background of a hero card, in the colour of its class.
	/// </summary>
	public static Sprite getSpriteBgrClassType(int classType)
	{
		return createSprite("Images/Common/Class/bgr_class_" + classType);
	}

	// The names of the hero classes, db_hero's "type" 1 to 3.
	static readonly string[] classNames = { "Dũng tướng", "Hộ vệ", "Mưu sĩ" };

	/// <summary>
	/// The name of a hero class; empty for a class that has none.
	/// </summary>
	public static string getTextClassHero(int classType)
	{
		return classType >= 1 && classType <= classNames.Length ? classNames[classType - 1] : string.Empty;
	}

	/// <summary>
	/// The card border of a level (db_border's hero borders); an unknown level takes the first.
	/// </summary>
	public static Sprite getHeroBorder(int level)
	{
		int border;
		if (!GGDataBase.DB.dataBorderHero.TryGetValue(level, out border))
		{
			border = GGDataBase.DB.dataBorderHero.Count > 0 ? GGDataBase.DB.dataBorderHero[0] : 0;
		}
		return createSprite("Images/Common/Border/border_" + border);
	}

	/// <summary>
	/// The border of an item of a quality (db_border's item borders, from quality 1); an unknown
	/// quality takes the first.
	/// </summary>
	public static Sprite getItemBorder(int quality)
	{
		int border;
		if (!GGDataBase.DB.dataBorderItem.TryGetValue(quality, out border))
		{
			border = GGDataBase.DB.dataBorderItem.Count > 0 ? GGDataBase.DB.dataBorderItem[1] : 0;
		}
		return createSprite("Images/Common/Border/border_" + border);
	}

	public static Sprite getSpriteHeroHead(int heroId)
	{
		return createSprite("Images/Hero/Head/" + heroId);
	}

	public static Sprite getSpriteHorseCard(int horseId)
	{
		return createSprite("Images/Horse/Card/" + horseId);
	}

	public static Sprite getSpriteHeadHeroSkin(int skinId)
	{
		return createSprite("Images/Hero/SkinHead/" + skinId);
	}

	/// <summary>
	/// The full picture of a hero, as its card shows it.
	/// </summary>
	public static Sprite getSpriteHeroCard(int heroId)
	{
		return createSprite("Images/Hero/Card/" + heroId);
	}

	/// <summary>
	/// The picture a hero's battle card shows while its special state (a changed avatar) lasts.
	/// </summary>
	public static Sprite getSpriteHeroCardSpecial(int heroId)
	{
		return createSprite("Images/Hero/CardSpecial/" + heroId);
	}

	/// <summary>
	/// A boss is a fighter the hero table does not list: a monster of the maps, not a hero a
	/// player can hold.
	/// </summary>
	public static bool isBoss(int heroId)
	{
		return !GGDataBase.getInstanse().dataHero.ContainsKey(heroId);
	}

	/// <summary>
	/// A battle effect's prefab, by its path in the effect name table.
	/// </summary>
	public static Object getEffectPrefab(string path)
	{
		return Resources.Load<GameObject>("Prefabs/Effect/" + path);
	}

	public static Sprite createSpriteMedal(int idMedal)
	{
		return createSprite("Images/Medal/" + idMedal);
	}

	/// <summary>
	/// The full picture of a hero in a skin.
	/// </summary>
	public static Sprite getSpriteHeroSkin(int skinId)
	{
		return createSprite("Images/Hero/Skin/" + skinId);
	}

	/// <summary>
	/// The icon of a skill, by the image name of its db_hero entry.
	/// </summary>
	public static Sprite createSpriteSkill(string imageName)
	{
		return createSprite("Images/Skill/" + imageName);
	}

	/// <summary>
	/// True when the hero stands in a slot of the eight-trigram formation, which counts as being
	/// in battle for the fates of its partners.
	/// </summary>
	public static bool checkFateBatQuai(int heroId)
	{
		return UserModel.User.hasHero(heroId) && UserModel.User.getHero(heroId).isInBatquai();
	}

	public static void showGo(GameObject go)
	{
		if (go != null)
		{
			go.SetActive(true);
		}
	}

	public static void hideGo(GameObject go)
	{
		if (go != null)
		{
			go.SetActive(false);
		}
	}

	/// <summary>
	/// A text cut to fit maxLen characters: a longer one keeps its start and ends in "...", so
	/// ("Thiên Long Hội", 8) is "Thiên...".
	/// </summary>
	public static string SpilitString(string text, int maxLen)
	{
		if (text == null || text.Length <= maxLen)
		{
			return text;
		}
		return text.Substring(0, System.Math.Max(0, maxLen - 3)) + "...";
	}

	/// <summary>
	/// The icon of the currency a price is in (a creatorType: 4 silver, 5 gold), as the item icons
	/// draw it.
	/// </summary>
	public static Sprite CreateSpriteTypePrice(int priceType)
	{
		return createSprite("Images/Common/Icon/item_" + priceType);
	}

	// The arena's rank tiers, three divisions each from rank 1 (rank 0 is none); ranks past the
	// last division stay in the last tier.
	static readonly string[] rankNames = { "Đồng", "Bạc", "Vàng", "Bạch kim", "Kim cương", "Cao thủ" };

	static int rankTier(int rank)
	{
		return System.Math.Min((rank - 1) / 3, rankNames.Length - 1);
	}

	/// <summary>
	/// The name of a rank's tier: rank 4 is "Bạc"; rank 0 or less is "Chưa có hạng".
	/// </summary>
	public static string getRankName(int rank)
	{
		return rank > 0 ? rankNames[rankTier(rank)] : "Chưa có hạng";
	}

	/// <summary>
	/// The division of a rank within its tier, from 1: rank 4 is 1, rank 6 is 3; empty for no rank.
	/// </summary>
	public static string getRankNumber(int rank)
	{
		return rank > 0 ? (rank - 3 * rankTier(rank)).ToString() : string.Empty;
	}

	/// <summary>
	/// The icon of a rank's tier (tier 0 for no rank), small or full size.
	/// </summary>
	public static Sprite getRankIcon(int rank, bool small = true)
	{
		int tier = rank > 0 ? rankTier(rank) + 1 : 0;
		return createSprite("Images/Rank/" + (small ? "Small/" : string.Empty) + "rank_" + tier);
	}

	/// <summary>
	/// True for no text, or only spaces.
	/// </summary>
	public static bool IsStringEmpty(string text)
	{
		return string.IsNullOrWhiteSpace(text);
	}

	/// <summary>
	/// A number with its thousands set apart by dots: 1234567 is "1.234.567".
	/// </summary>
	public static string FormatThreeDot(long number)
	{
		return number.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture).Replace(',', '.');
	}

	public static void tweenLocalPosition(Transform target, Vector3 to, float duration)
	{
		tweenLocalPosition(target, to, duration, GoEaseType.Linear);
	}

	public static void tweenLocalPosition(Transform target, Vector3 to, float duration, GoEaseType ease, OnPublicDataCallback onComplete = null, object data = null)
	{
		tween(target, duration, new GoTweenConfig().localPosition(to), ease, onComplete, data);
	}

	public static void tweenScale(Transform target, Vector3 to, float duration, GoEaseType ease, OnPublicDataCallback onComplete = null, object data = null)
	{
		tween(target, duration, new GoTweenConfig().scale(to), ease, onComplete, data);
	}

	static void tween(Transform target, float duration, GoTweenConfig config, GoEaseType ease, OnPublicDataCallback onComplete, object data)
	{
		config.setEaseType(ease);
		config.onComplete(t =>
		{
			if (onComplete != null)
			{
				onComplete(data);
			}
		});
		Go.to(target, duration, config);
	}

	public static Sprite createSpriteItemUse(int resKey)
	{
		return createSprite("Images/ItemUse/" + resKey);
	}

	public static Sprite getSpriteItem(int resKey)
	{
		return createSprite("Images/Item/" + resKey);
	}

	public static Sprite createSpriteKungfu(int resKey)
	{
		return createSprite("Images/Kungfu/" + resKey);
	}

	/// <summary>
	/// The icon of a stat type (0 attack, 1 defence, 2 health, 3 critical, 4 block, 5 accuracy,
	/// 6 dodge, 7 anger).
	/// </summary>
	public static Sprite getSpriteIconByType(int type)
	{
		return createSprite("Images/Common/Stat/" + type);
	}

	/// <summary>
	/// A talisman's picture, which changes with its level.
	/// </summary>
	public static Sprite createSpriteCophu(int resKey, int level)
	{
		return createSprite("Images/Cophu/" + resKey + "_" + level);
	}

	// The names of the stat types, as getSpriteIconByType numbers them.
	static readonly string[] statNames = { "Tấn công", "Phòng thủ", "Sinh lực", "Chí mạng", "Phòng bạo", "Chính xác", "Né tránh", "Nộ khí" };

	/// <summary>
	/// The name of a stat type; empty for a type that has none.
	/// </summary>
	public static string getNameStart(int type)
	{
		return type >= 0 && type < statNames.Length ? statNames[type] : string.Empty;
	}

	/// <summary>
	/// The label of the gem inlaid in a piece of equipment, by the item's stat type.
	/// </summary>
	public static Sprite getSpriteNameKhamngoc(int type)
	{
		return createSprite("Images/Common/Khamngoc/" + type);
	}

	/// <summary>
	/// Shows the inlay mark when a gem is inlaid in the item (specPoint above 0).
	/// </summary>
	public static void setInlay(GameObject go, ItemModel item)
	{
		go.SetActive(item.specPoint > 0);
	}

	/// <summary>
	/// Shows the glow of a charged item while its charge runs (timeExp above 0).
	/// </summary>
	public static void setFlowing(GameObject go, ItemModel item)
	{
		go.SetActive(item.timeExp > 0);
	}

	// The names of the charm levels, from level 1 (the level of a charm refined from items 33 to 35).
	static readonly string[] cophuLevels = { "Sơ cấp", "Trung cấp", "Cao cấp", "Thượng cấp", "Thần cấp" };

	/// <summary>
	/// The name of a charm level; a level past the named ones shows as its number.
	/// </summary>
	public static string strLvlCophu(int level)
	{
		return level >= 1 && level <= cophuLevels.Length ? cophuLevels[level - 1] : level.ToString();
	}

	/// <summary>
	/// An amount counted in vạn (ten thousands) once it reaches one, to a tenth, cut not
	/// rounded: 9500 is "9.500", 15000 "1,5 vạn", 1234567 "123,4 vạn".
	/// </summary>
	public static string FormatVan(long number)
	{
		if (number < 10000)
		{
			return FormatThreeDot(number);
		}
		long tenths = number / 1000;
		string text = FormatThreeDot(tenths / 10);
		if (tenths % 10 != 0)
		{
			text += "," + (tenths % 10);
		}
		return text + " vạn";
	}

	/// <summary>
	/// The picture of a hero's soul stone at its level.
	/// </summary>
	public static Sprite getSpriteStone(int resKey, int level)
	{
		return createSprite("Images/Stone/" + resKey + "_" + level);
	}

	/// <summary>
	/// The small icon by a soul stone's star count: a stone's own (its resKey) or the one the
	/// server names.
	/// </summary>
	public static Sprite getSpriteIcon(int key)
	{
		return createSprite("Images/Stone/icon_" + key);
	}

	/// <summary>
	/// The icon of a ma-hoa (devil mode) skill, in colour when active, grey when not.
	/// </summary>
	public static Sprite getSpriteDevilMode(int skillId, bool active)
	{
		return createSprite("Images/DevilMode/" + skillId + (active ? string.Empty : "_gray"));
	}

	/// <summary>
	/// A talisman item (ids 33 to 41) is a talisman type (1 to 3, a db_amulet id) at a level (1 to
	/// 3): ids go up by one a type and by three a level, so 37 is type 2 at level 2.
	/// </summary>
	public static int getCophuId(int itemId)
	{
		return (itemId - 33) % 3 + 1;
	}

	public static int getLvlCophu(int itemId)
	{
		return (itemId - 33) / 3 + 1;
	}

	/// <summary>
	/// The picture of a talisman type, whatever its level.
	/// </summary>
	public static Sprite createSpriteCophu2(int cophuId)
	{
		return createSprite("Images/Cophu/" + cophuId);
	}

	public static string getNameCophu(int cophuId)
	{
		return GGDataBase.getInstanse().getCophu(cophuId).name;
	}

	/// <summary>
	/// The stat types (1-based) a talisman type raises.
	/// </summary>
	public static System.Collections.Generic.List<int> getTypeCophu(int cophuId)
	{
		return GGDataBase.getInstanse().getCophu(cophuId).point_type;
	}

	public static Sprite getSpriteKungfu(int resKey)
	{
		return createSpriteKungfu(resKey);
	}
}
