// Stand-in for what a Unity scene or prefab file holds: the references an artist sets in the
// inspector. Every field that Unity serializes and that is a GameObject, a Transform or a
// Component gets a child object named after the field (the scene's listed child of that name when
// there is one, else a listed object of that name deeper in the tree), holding that component (a
// game script of that type that the scene or prefab itself holds in the same tree is used
// instead), wired the same way to a fixed depth; an array
// or List of them gets a fixed number of such children (or the game scripts of that type already
// in the tree, or the children listed as field_0, field_1 ...); art gets a blank placeholder.
// Cloner: Instantiate's deep copy of a live object's tree, references inside the tree pointing at
// the clones, events carrying their persistent calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Wiring
	{
		internal const int Depth = 3;
		internal const int ArrayLength = 10;
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized || f.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute))) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
					if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					yield return f;
				}
		}

		static Type ElementType(Type t)
		{
			if (t.IsArray) return t.GetElementType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
			return null;
		}

		internal static void Wire(GameObject owner, Component c) { Wire(owner, c, Depth); }

		static void Wire(GameObject owner, Component c, int depth)
		{
			if (depth <= 0) return;
			Player.building++;
			try
			{
				foreach (FieldInfo f in SerializedFields(c.GetType()))
				{
					if (Player.Inspected(c, f.Name)) continue;
					Type ft = f.FieldType;
					Type et = ElementType(ft);
					if (et != null && typeof(Object).IsAssignableFrom(et))
					{
						IList cur = f.GetValue(c) as IList;
						if (cur != null && cur.Count > 0) continue;
						Component[] existing = typeof(Component).IsAssignableFrom(et) && et.Assembly != engine
							? owner.transform.root.gameObject.GetComponentsInChildren(et, true) : new Component[0];
						// Children that the scene or prefab lists as field_0, field_1 ... are the whole array.
						int listedCount = 0;
						while (Player.Listed(owner, f.Name + "_" + listedCount) != null) listedCount++;
						if (listedCount > 0) existing = new Component[0];
						int count = existing.Length > 0 ? existing.Length : listedCount > 0 ? listedCount : ArrayLength;
						IList list = ft.IsArray ? (IList)Array.CreateInstance(et, count) : (IList)Activator.CreateInstance(ft);
						for (int i = 0; i < count; i++)
						{
							Object o = existing.Length > 0 ? existing[i] : Make(owner, f.Name + "_" + i, et, depth, false);
							if (ft.IsArray) list[i] = o; else list.Add(o);
						}
						f.SetValue(c, list);
					}
					else if (typeof(Object).IsAssignableFrom(ft))
					{
						if ((f.GetValue(c) as Object) != null) continue;
						f.SetValue(c, Make(owner, f.Name, ft, depth, true));
					}
				}
			}
			finally { Player.building--; }
		}

		static Object Make(GameObject owner, string name, Type type, int depth, bool reuse)
		{
			// A child of that name that the scene lists is the object the field refers to.
			Transform listed = Player.Listed(owner, name) ?? Player.ListedBelow(owner, name);
			if (listed != null)
			{
				if (type == typeof(GameObject)) { listed.gameObject.autoAdd = true; return listed.gameObject; }
				if (type == typeof(Transform) || type == typeof(RectTransform)) return listed;
				if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
				{
					Component held = listed.GetComponent(type);
					if (held != null) return held;
					Component added = listed.gameObject.AddComponent(type);
					added.wired = true;
					Wire(listed.gameObject, added, type.Assembly == engine ? Math.Max(depth - 1, 1) : depth - 1);
					return added;
				}
			}
			if (type == typeof(GameObject))
			{
				// A GameObject field often holds a prefab (a list's cell): like a prefab placeholder,
				// it adds, wired, what GetComponent asks of it.
				GameObject go = Child(owner, name).gameObject;
				go.autoAdd = true;
				return go;
			}
			if (type == typeof(Transform) || type == typeof(RectTransform)) return Child(owner, name);
			if (typeof(Component).IsAssignableFrom(type))
			{
				if (reuse && type.Assembly != engine)
				{
					GameObject root = owner.transform.root.gameObject;
					Component found = root.GetComponentsInChildren(type, true).FirstOrDefault(c => !c.wired);
					if (found != null) return found;
				}
				if (type.IsAbstract || type == typeof(Component) || type == typeof(Behaviour) || type == typeof(MonoBehaviour)) return null;
				GameObject go = Child(owner, name).gameObject;
				Component comp = go.AddComponent(type);
				comp.wired = true;
				Wire(go, comp, type.Assembly == engine ? Math.Max(depth - 1, 1) : depth - 1);
				return comp;
			}
			if (type.IsAbstract || type == typeof(Object)) return null;
			Object art = (Object)Activator.CreateInstance(type, true);
			art.name = name;
			return art;
		}

		static Transform Child(GameObject owner, string name)
		{
			GameObject go = new GameObject(name, owner.inScene);
			go.transform.SetParent(owner.transform, false);
			return go.transform;
		}
	}

	internal static class Cloner
	{
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone;
			Player.building++;
			try
			{
				clone = CopyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToList())
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			finally { Player.building--; }
			clone.name = source.name + "(Clone)";
			clone.transform.SetParent(parent, worldPositionStays && parent != null);
			return original is GameObject ? clone : map[original];
		}

		static GameObject CopyTree(GameObject from, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject to = new GameObject(from.name, true);
			to.autoAdd = from.autoAdd;
			to.tag = from.tag;
			to.layer = from.layer;
			to.SetActive(from.activeSelf);
			RectTransform ft = (RectTransform)from.transform, tt = (RectTransform)to.transform;
			if (parent != null) tt.SetParent(parent, false);
			tt.localPosition = ft.localPosition; tt.localScale = ft.localScale; tt.localRotation = ft.localRotation;
			tt.sizeDelta = ft.sizeDelta; tt.anchorMin = ft.anchorMin; tt.anchorMax = ft.anchorMax; tt.pivot = ft.pivot;
			map[from] = to;
			map[ft] = tt;
			foreach (Component c in from.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = to.AddComponent(c.GetType());
				if (c is Behaviour b) ((Behaviour)copy).enabled = b.enabled;
				map[c] = copy;
			}
			foreach (Transform child in from.transform.children) CopyTree(child.gameObject, tt, map);
			return to;
		}

		static IEnumerable<FieldInfo> Fields(Type type)
		{
			if (type.Assembly != engine) return Wiring.SerializedFields(type);
			List<FieldInfo> all = new List<FieldInfo>();
			for (Type t = type; t != null && t.Assembly == engine && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				all.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(f => (!f.IsInitOnly || typeof(Events.UnityEventBase).IsAssignableFrom(f.FieldType)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
			return all.Concat(type.BaseType != null && type.BaseType.Assembly != engine ? Wiring.SerializedFields(type.BaseType) : new FieldInfo[0]);
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType()))
				// An event keeps the clone's own listeners and carries the persistent calls, as Unity's clone does.
				if (f.GetValue(from) is Events.UnityEventBase e && f.GetValue(to) is Events.UnityEventBase own) own.persistentCalls.AddRange(e.persistentCalls);
				else f.SetValue(to, CopyValue(f.GetValue(from), map, 0));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (v is Events.UnityEventBase || v is Delegate) return v;
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array src = (Array)v;
				Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
				for (int i = 0; i < src.Length; i++) dst.SetValue(CopyValue(src.GetValue(i), map, depth + 1), i);
				return dst;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList dst = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) dst.Add(CopyValue(e, map, depth + 1));
				return dst;
			}
			if (t.IsValueType || depth > 4 || !t.IsSerializable || t.GetConstructor(Type.EmptyTypes) == null) return v;
			object copy = Activator.CreateInstance(t);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsInitOnly) f.SetValue(copy, CopyValue(f.GetValue(v), map, depth + 1));
			return copy;
		}
	}
}
