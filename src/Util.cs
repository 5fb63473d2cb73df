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

	public static Object createPrefab(string path)
	{
		return Resources.Load(path);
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

	public static Sprite getSpriteHeroHead(int heroId)
	{
		return createSprite("Images/Hero/Head/" + heroId);
	}

	public static Sprite getSpriteHeadHeroSkin(int skinId)
	{
		return createSprite("Images/Hero/SkinHead/" + skinId);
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
	/// A number with its thousands set apart by dots: 1234567 is "1.234.567".
	/// </summary>
	public static string FormatThreeDot(long number)
	{
		return number.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture).Replace(',', '.');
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
}
