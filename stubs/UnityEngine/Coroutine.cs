// Stand-in for the Unity engine's coroutines: YieldInstruction, WaitForSeconds, WaitForEndOfFrame,
// WaitUntil, WaitWhile, Coroutine, and the scheduler that steps them once a frame after Update
// (null waits a frame, WaitForSeconds the player's clock, a nested IEnumerator or Coroutine runs
// to its end first). A coroutine stops when its object is deactivated or destroyed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public class CustomYieldInstruction : IEnumerator
	{
		public virtual bool keepWaiting { get { return false; } }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public virtual void Reset() { }
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float until;
		public WaitForSecondsRealtime(float time) { until = Time.realtimeSinceStartup + time; }
		public override bool keepWaiting { get { return Time.realtimeSinceStartup < until; } }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}
	public sealed class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return predicate(); } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal float resumeAt;
		internal bool endOfFrame;
		internal Coroutine waitFor;
		internal bool done;
		internal int steppedFrame = -1;
		internal Coroutine(MonoBehaviour owner, IEnumerator root)
		{
			this.owner = owner;
			this.root = root;
			if (root != null) stack.Push(root); else done = true;
		}
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> running = new List<Coroutine>();

		internal static void Clear() { running.Clear(); }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			running.Add(c);
			Step(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in running.ToArray())
				if (c.owner == (object)owner && which(c)) { c.done = true; running.Remove(c); }
		}

		internal static void StopOn(GameObject go)
		{
			foreach (Coroutine c in running.ToArray())
				if (c.owner.destroyed || c.owner.gameObject == null || c.owner.gameObject.destroyed || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					running.Remove(c);
				}
		}

		/// <summary>Resumes the coroutines due now; endOfFrame picks those waiting for the frame's end.</summary>
		internal static void Tick(bool endOfFrame)
		{
			foreach (Coroutine c in running.ToArray())
			{
				if (c.done || c.endOfFrame != endOfFrame) continue;
				if (c.waitFor != null && !c.waitFor.done) continue;
				if (Time.time < c.resumeAt || c.steppedFrame == Time.frameCount && !endOfFrame) continue;
				Step(c);
			}
		}

		static void Step(Coroutine c)
		{
			c.steppedFrame = Time.frameCount;
			c.endOfFrame = false;
			c.waitFor = null;
			c.resumeAt = 0f;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogException(e);
					Finish(c);
					return;
				}
				if (c.done) return;
				if (!more) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is WaitForSeconds w) { c.resumeAt = Time.time + w.seconds; return; }
				if (y is WaitForEndOfFrame) { c.endOfFrame = true; return; }
				if (y is Coroutine other) { if (!other.done) { c.waitFor = other; return; } continue; }
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				// WaitForFixedUpdate and any other yielded object, an AsyncOperation included,
				// resume on the next frame here. Unity resumes after the next physics step, or
				// once the operation is done.
				return; // null, WaitForFixedUpdate or anything else waits one frame
			}
			Finish(c);
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			running.Remove(c);
		}
	}
}
