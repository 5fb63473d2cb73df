// Stand-in for UnityEngine.SceneManagement and Resources of the Unity engine. A scene is a block
// of src/Resources/scenes.txt ("[Name]" then one line an object: "path/of/Object Script ...", a
// script followed by the values its inspector sets, "field=value" or field="two words"; an empty
// value leaves a reference empty; an event's "onValueChanged=Type.Method" is its persistent call,
// a Dropdown's options="A|B" its options); Resources.Load reads text files under Resources/ and hands out
// placeholders for prefabs (holding the script named like the prefab, or those
// Resources/prefabs.txt lists for its path, and the children it lists under that path,
// "path/Child Script field=value ...") and art.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0, Additive = 1 }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
		public bool isLoaded { get { return name != null; } }
		public bool IsValid() { return name != null; }
	}

	public static class SceneManager
	{
		internal static Scene active;
		public static int sceneCount { get { return 1; } }
		public static int sceneCountInBuildSettings { get { return Player.SceneNames().Count; } }
		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { Player.RequestScene(sceneName); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Player.RequestScene(sceneName); }
		public static void LoadScene(int sceneBuildIndex) { Player.RequestScene(Player.SceneNames()[sceneBuildIndex]); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { Player.RequestScene(sceneName); return new AsyncOperation(); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return LoadSceneAsync(sceneName); }
	}
}

namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get { return !Player.ScenePending; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public bool allowSceneActivation { get; set; } = true;
	}
	public class ResourceRequest : AsyncOperation
	{
		internal Object loaded;
		public Object asset { get { return loaded; } }
	}

	public static class Resources
	{
		/// <summary>The folder that holds src/Resources/ as copied next to the program.</summary>
		internal static string Root
		{
			get
			{
				string env = Environment.GetEnvironmentVariable("GAME_RESOURCES");
				if (!string.IsNullOrEmpty(env)) return env;
				return Path.Combine(AppContext.BaseDirectory, "Resources");
			}
		}
		static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		internal static string ReadText(string path)
		{
			string dir = Path.Combine(Root, Path.GetDirectoryName(path) ?? "");
			string file = Path.GetFileName(path);
			if (!Directory.Exists(dir)) return null;
			string match = Directory.GetFiles(dir, file + ".*").OrderBy(f => f).FirstOrDefault();
			if (match == null && File.Exists(Path.Combine(dir, file))) match = Path.Combine(dir, file);
			return match == null ? null : File.ReadAllText(match);
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Object))
			{
				string text = ReadText(path);
				if (text != null) return new TextAsset(text) { name = Path.GetFileName(path) };
				if (type == typeof(TextAsset)) return null;
			}
			if (type == typeof(GameObject) || type == typeof(Object)) return Prefab(path);
			if (typeof(Component).IsAssignableFrom(type)) return Prefab(path).GetComponent(type);
			Object art = (Object)Activator.CreateInstance(type, true);
			art.name = path;
			return art;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return new T[] { Load<T>(path) }; }
		public static ResourceRequest LoadAsync<T>(string path) where T : Object { return new ResourceRequest { loaded = Load<T>(path) }; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		public static void UnloadAsset(Object asset) { }

		/// <summary>
		/// The scripts a prefab holds: those that Resources/prefabs.txt lists for its path ("path
		/// Script ..." a line), else the script named like the prefab.
		/// </summary>
		static IEnumerable<string> PrefabScripts(string path, string name)
		{
			foreach (string line in (ReadText("prefabs") ?? "").Split('\n'))
			{
				string[] parts = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length > 1 && parts[0] == path) return parts.Skip(1);
			}
			return new[] { name };
		}

		/// <summary>
		/// A prefab placeholder: an object named after the last part of the path, holding the script
		/// of that name when there is one; its root adds, wired, any component asked of it.
		/// </summary>
		static GameObject Prefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject cached) && cached != null) return cached;
			GameObject go = new GameObject(Path.GetFileName(path), false) { autoAdd = true };
			List<(GameObject, Component)> children = PrefabChildren(path, go);
			foreach (string name in PrefabScripts(path, go.name))
			{
				Type script = Player.FindType(name);
				if (script != null && typeof(Component).IsAssignableFrom(script))
				{
					Component c = go.AddComponent(script);
					Wiring.Wire(go, c);
				}
			}
			foreach ((GameObject child, Component c) in children) Wiring.Wire(child, c);
			prefabs[path] = go;
			return go;
		}

		/// <summary>
		/// The children of a prefab that Resources/prefabs.txt lists under its path ("path/Child/Path
		/// Script ..." a line), for the code that finds them by path; made before the prefab's
		/// scripts are wired, so that a field named like one of them refers to it.
		/// </summary>
		static List<(GameObject, Component)> PrefabChildren(string path, GameObject root)
		{
			List<(GameObject, Component)> scripts = new List<(GameObject, Component)>();
			foreach (string line in (ReadText("prefabs") ?? "").Split('\n'))
			{
				List<string> parts = Player.SplitArgs(line.Trim().Replace('\t', ' '));
				if (parts.Count == 0 || !parts[0].StartsWith(path + "/")) continue;
				Transform t = root.transform;
				foreach (string part in parts[0].Substring(path.Length + 1).Split('/'))
				{
					Transform next = t.Find(part);
					if (next == null)
					{
						GameObject child = new GameObject(part, false);
						child.transform.SetParent(t, false);
						Player.List(child);
						next = child.transform;
					}
					t = next;
				}
				Component last = null;
				foreach (string name in parts.Skip(1))
				{
					// "field=value": a value the prefab sets on the script named before it.
					int eq = name.IndexOf('=');
					if (eq > 0)
					{
						if (last != null) Player.SetInspectorValue(last, name.Substring(0, eq), name.Substring(eq + 1));
						continue;
					}
					Type script = Player.FindType(name);
					if (script != null && typeof(Component).IsAssignableFrom(script))
					{
						last = t.gameObject.GetComponent(script) ?? t.gameObject.AddComponent(script);
						scripts.Add((t.gameObject, last));
					}
				}
			}
			return scripts;
		}
	}
}
