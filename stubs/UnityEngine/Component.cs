// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour of the Unity engine: the
// scripts' base classes, with Unity's messages (Awake, OnEnable, Start, Update, LateUpdate,
// OnDisable, OnDestroy) called by the player, coroutines, Invoke and InvokeRepeating.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		GameObject owner;
		internal bool awoken, liveEnabled, started;
		internal bool wired;   // made by the wiring for a field, not held by the scene or prefab itself

		internal virtual void Attach(GameObject go) { owner = go; }
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner != null) owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool CompareTag(string t) { return owner.CompareTag(t); }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public bool TryGetComponent<T>(out T component) { return owner.TryGetComponent(out component); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return owner.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return owner.GetComponentsInParent<T>(includeInactive); }
		public void SendMessage(string methodName, object value = null) { owner.SendMessage(methodName, value); }
		public void BroadcastMessage(string methodName, object value = null) { owner.BroadcastMessage(methodName, value); }

		/// <summary>What the renderer's stand-in prints for this component in `show`, or null.</summary>
		internal virtual string Describe() { return null; }
		/// <summary>Text typed into this component by the player's `type` command; false when it takes none.</summary>
		internal virtual bool TypeText(string text) { return false; }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject != null) Player.Refresh(gameObject, false);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		internal MethodInfo Message(string name)
		{
			Type type = GetType();
			if (!messages.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && !x.IsGenericMethod)
						.OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				messages[(type, name)] = m;
			}
			return m;
		}
		internal bool HasMessage(string name) { return Message(name) != null; }

		/// <summary>Calls a Unity message or an invoked method by name; an IEnumerator result runs as a coroutine.</summary>
		internal void CallMessage(string name, object arg = null)
		{
			MethodInfo m = Message(name);
			if (m == null) return;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { arg };
			object result;
			try { result = m.Invoke(this, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return; }
			if (result is IEnumerator routine) StartCoroutine(routine);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (gameObject == null || !gameObject.activeInHierarchy || destroyed)
			{
				Debug.LogWarning("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return new Coroutine(this, null);
			}
			return Coroutines.Start(this, routine);
		}
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Message(methodName);
			if (m == null) return null;
			object[] args = m.GetParameters().Length == 0 ? new object[0] : new[] { value };
			IEnumerator routine = m.Invoke(this, args) as IEnumerator;
			Coroutine c = StartCoroutine(routine);
			if (c != null) c.methodName = methodName;
			return c;
		}
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.root == routine); }
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.methodName == methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

		public void Invoke(string methodName, float time) { Player.Invoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Player.Invoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Player.CancelInvoke(this, null); }
		public void CancelInvoke(string methodName) { Player.CancelInvoke(this, methodName); }
		public bool IsInvoking() { return Player.IsInvoking(this, null); }
		public bool IsInvoking(string methodName) { return Player.IsInvoking(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
