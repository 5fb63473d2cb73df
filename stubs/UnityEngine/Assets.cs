// Stand-in for the Unity engine's assets: TextAsset (the text of a file under src/Resources/) and
// blank placeholders for art and sound (Sprite, Texture, AudioClip, Material, Font ...), plus the
// camera, which draws nothing.
using System;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset() { }
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; } = "";
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(text); } }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 1;
		public virtual int height { get; set; } = 1;
	}
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>
		/// Any non-empty data counts as loaded, and the size stays as it was. Unity decodes PNG or
		/// JPG data, resizes the texture to the image and returns false when decoding fails.
		/// </summary>
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void Apply() { }
	}
	public sealed class Sprite : Object
	{
		public Texture2D texture { get; set; } = new Texture2D();
		public Rect rect { get { return new Rect(0, 0, texture.width, texture.height); } }
		public Vector4 border { get { return Vector4.zero; } }
		/// <summary>
		/// The rect and pivot are ignored, so the sprite's rect always covers the whole texture,
		/// unlike Unity.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture.name }; }
	}
	/// <summary>
	/// Length is fixed at one second here; Unity gives the clip's real length.
	/// </summary>
	public sealed class AudioClip : Object { public float length { get { return 1f; } } }
	public class Shader : Object { public static Shader Find(string name) { return new Shader { name = name }; } }
	public class Material : Object
	{
		public Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source?.shader; color = source?.color ?? Color.white; }
		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public void SetFloat(string n, float v) { }
		public void SetColor(string n, Color c) { }
	}
	public sealed class Font : Object { }
	public class RuntimeAnimatorController : Object { }
	public sealed class AnimationClip : Object { public float length { get { return 1f; } } }
	public class AssetBundle : Object
	{
		public T LoadAsset<T>(string name) where T : Object { return Resources.Load<T>(name); }
		public Object LoadAsset(string name) { return Resources.Load(name); }
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public sealed class Camera : Behaviour
	{
		static Camera mainCamera;
		/// <summary>The scene's camera; one is made when the scene has none.</summary>
		public static Camera main
		{
			get
			{
				if (mainCamera == null)
				{
					mainCamera = FindObjectOfType<Camera>() ?? new GameObject("Main Camera").AddComponent<Camera>();
					mainCamera.gameObject.tag = "MainCamera";
				}
				return mainCamera;
			}
		}
		public float orthographicSize { get; set; } = Screen.height / 2f;
		public bool orthographic { get; set; } = true;
		public float fieldOfView { get; set; } = 60f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public Color backgroundColor { get; set; }
		public CameraClearFlags clearFlags { get; set; }
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float UnitsPerPixel { get { return orthographicSize * 2f / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToViewportPoint(Vector3 p) { return ScreenToViewportPoint(WorldToScreenPoint(p)); }
	}
}
