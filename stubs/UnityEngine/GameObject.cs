// Stand-in for UnityEngine.GameObject of the Unity engine: a named object in the scene tree that
// holds components, with activation, component lookup and Find. Every object's transform is a
// RectTransform, so the UI's GetComponent<RectTransform>() always answers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;       // DontDestroyOnLoad
		internal bool inScene = true;   // false for a prefab placeholder that Resources.Load hands out
		internal bool autoAdd;          // a prefab placeholder's root adds what GetComponent asks for
		bool active = true;
		RectTransform rect;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components) AddComponent(t);
		}
		internal GameObject(string name, bool live)
		{
			this.name = name;
			inScene = live;
			rect = new RectTransform();
			rect.Attach(this);
			components.Add(rect);
			if (live) Player.AddRoot(this);
		}

		public Transform transform { get { return rect; } }
		public GameObject gameObject { get { return this; } }
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool isStatic { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && (rect.parent == null || rect.parent.gameObject.activeInHierarchy); }
		}
		public SceneManagement.Scene scene { get { return SceneManager_Active(); } }
		static SceneManagement.Scene SceneManager_Active() { return SceneManagement.SceneManager.GetActiveScene(); }

		public void SetActive(bool value)
		{
			if (destroyed || active == value) return;
			active = value;
			Player.Refresh(this);
		}
		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return rect;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.Attach(this);
			components.Add(c);
			Player.Refresh(this, false);
			return c;
		}

		internal Component Find(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			if (autoAdd && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
			{
				Player.building++;
				Component c;
				try
				{
					c = AddComponent(type);
					Wiring.Wire(this, c);
				}
				finally { Player.building--; }
				Player.Refresh(this);
				return c;
			}
			return null;
		}
		public T GetComponent<T>() { return (T)(object)Find(typeof(T)); }
		public Component GetComponent(Type type) { return Find(type); }
		public Component GetComponent(string type)
		{
			return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
		}
		public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }

		internal IEnumerable<GameObject> Tree(bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) yield break;
			yield return this;
			foreach (Transform child in rect.children.ToArray())
				foreach (GameObject g in child.gameObject.Tree(includeInactive)) yield return g;
		}
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T found = GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
			return found == null && autoAdd ? GetComponent<T>() : found;
		}
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type, false).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			IEnumerable<GameObject> tree = activeInHierarchy || includeInactive ? Tree(includeInactive) : new[] { this };
			return tree.SelectMany(g => g.components).Where(c => !c.destroyed).OfType<T>().ToArray();
		}
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return GetComponentsInChildren<Component>(includeInactive).Where(type.IsInstanceOfType).ToArray();
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = rect; t != null; t = t.parent)
			{
				// Inactive parents are searched too. Unity's GetComponentInParent with no argument
				// returns only components on active objects.
				T c = t.gameObject.components.Where(x => !x.destroyed).OfType<T>().FirstOrDefault();
				if (c != null) return c;
			}
			return default(T);
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			List<T> all = new List<T>();
			for (Transform t = rect; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy)
					all.AddRange(t.gameObject.components.Where(x => !x.destroyed).OfType<T>());
			return all.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value)
		{
			// Every MonoBehaviour with the method is called, and nothing is logged when none has
			// it. Unity's default option logs an error for a message with no receiver.
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour mb) mb.CallMessage(methodName, value);
		}
		public void BroadcastMessage(string methodName, object value = null)
		{
			foreach (GameObject g in Tree(false).ToList()) g.SendMessage(methodName, value);
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name)) return null;
			if (name.Contains("/"))
			{
				string path = name.TrimStart('/');
				string first = path.Split('/')[0];
				string rest = path.Length > first.Length ? path.Substring(first.Length + 1) : "";
				foreach (GameObject root in Player.Roots())
				{
					if (root.name != first || !root.activeInHierarchy) continue;
					if (rest.Length == 0) return root;
					Transform t = root.transform.Find(rest);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				if (name.StartsWith("/")) return null;
			}
			return Player.AllObjects().FirstOrDefault(g => g.activeInHierarchy && (g.name == name || PathOf(g).EndsWith("/" + name)));
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Player.AllObjects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
		internal static string PathOf(GameObject g)
		{
			return g.transform.parent == null ? g.name : PathOf(g.transform.parent.gameObject) + "/" + g.name;
		}
	}
}
