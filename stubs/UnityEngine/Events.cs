// Stand-in for UnityEngine.Events of the Unity engine: UnityAction and UnityEvent, which hold
// the persistent calls a scene or prefab line sets and the listeners added at run time, and call
// them in that order on Invoke.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract class UnityEventBase
	{
		protected readonly List<Delegate> listeners = new List<Delegate>();
		/// <summary>The calls a scene or prefab line sets: a clone carries them, RemoveAllListeners keeps them.</summary>
		internal readonly List<Delegate> persistentCalls = new List<Delegate>();
		public void RemoveAllListeners() { listeners.Clear(); }
		public int GetPersistentEventCount() { return 0; }
		protected void Each<TD>(Action<TD> call) where TD : Delegate
		{
			foreach (Delegate d in persistentCalls.Concat(listeners).ToArray()) call((TD)d);
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveListener(UnityAction call) { listeners.Remove(call); }
		public void Invoke() { Each<UnityAction>(a => a()); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0) { Each<UnityAction<T0>>(a => a(arg0)); }
	}

	[Serializable]
	public class UnityEvent<T0, T1> : UnityEventBase
	{
		public void AddListener(UnityAction<T0, T1> call) { listeners.Add(call); }
		public void RemoveListener(UnityAction<T0, T1> call) { listeners.Remove(call); }
		public void Invoke(T0 arg0, T1 arg1) { Each<UnityAction<T0, T1>>(a => a(arg0, arg1)); }
	}
}
