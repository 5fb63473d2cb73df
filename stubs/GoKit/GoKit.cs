// Stand-in for the GoKit tween library (Go, GoTweenConfig, GoTween, AbstractGoTween, GoEaseType):
// a tween moves or scales its target (a Transform or RectTransform, or any object with the named
// property) to the end value over its duration, on the player's clock, and then calls its
// complete handlers. The tweens are driven from the Update of a hidden runner object ("GoKit",
// DontDestroyOnLoad) made on demand. Every ease type is played as a straight line; the end value
// is exact.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public enum GoEaseType { Linear, BackIn, BackOut, BackInOut }

public enum GoTweenState { Running, Paused, Complete, Destroyed }

public static class Go
{
	static GoRunner runner;

	static GoRunner Runner
	{
		get
		{
			if (runner == null)
			{
				GameObject go = new GameObject("GoKit") { hideFlags = HideFlags.HideAndDontSave };
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<GoRunner>();
			}
			return runner;
		}
	}

	/// <summary>Tweens the target's properties named in config to their end values over duration seconds.</summary>
	public static GoTween to(object target, float duration, GoTweenConfig config)
	{
		GoTween tween = new GoTween(target, duration, config);
		addTween(tween);
		return tween;
	}

	public static void addTween(AbstractGoTween tween)
	{
		if (tween.state == GoTweenState.Destroyed || tween.state == GoTweenState.Complete) return;
		if (!Runner.tweens.Contains(tween)) Runner.tweens.Add(tween);
	}

	public static void killAllTweensWithTarget(object target)
	{
		if (runner == null) return;
		foreach (AbstractGoTween t in runner.tweens.ToArray())
			if (t is GoTween g && ReferenceEquals(g.target, target)) t.destroy();
	}

	/// <summary>The runner's Update: moves every live tween on by the frame's time.</summary>
	internal sealed class GoRunner : MonoBehaviour
	{
		internal readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

		void Update()
		{
			foreach (AbstractGoTween t in tweens.ToArray())
			{
				if (t.state == GoTweenState.Running) t.tick(Time.deltaTime);
				if (t.state == GoTweenState.Complete || t.state == GoTweenState.Destroyed) tweens.Remove(t);
			}
		}
	}
}

public abstract class AbstractGoTween
{
	readonly List<Action<AbstractGoTween>> completeHandlers = new List<Action<AbstractGoTween>>();

	public GoTweenState state { get; protected set; } = GoTweenState.Running;
	public float duration { get; protected set; }
	public float delay { get; protected set; }
	public float totalElapsedTime { get; protected set; }
	public bool isValid() { return state != GoTweenState.Destroyed; }

	public void pause() { if (state == GoTweenState.Running) state = GoTweenState.Paused; }
	public void play() { if (state == GoTweenState.Paused) state = GoTweenState.Running; }
	/// <summary>Jumps to the end values and calls the complete handlers.</summary>
	public void complete()
	{
		if (state == GoTweenState.Complete || state == GoTweenState.Destroyed) return;
		totalElapsedTime = delay + duration;
		apply(1f);
		finish();
	}
	/// <summary>Stops the tween where it is; the complete handlers are not called.</summary>
	public void destroy() { state = GoTweenState.Destroyed; }

	protected void addComplete(Action<AbstractGoTween> handler) { if (handler != null) completeHandlers.Add(handler); }

	internal void tick(float deltaTime)
	{
		totalElapsedTime += deltaTime;
		if (totalElapsedTime < delay) return;
		if (!targetAlive()) { destroy(); return; }
		float t = duration <= 0f ? 1f : Math.Min(1f, (totalElapsedTime - delay) / duration);
		apply(t);
		if (t >= 1f) finish();
	}

	void finish()
	{
		state = GoTweenState.Complete;
		foreach (Action<AbstractGoTween> h in completeHandlers.ToArray())
		{
			try { h(this); }
			catch (Exception e) { Debug.LogException(e); }
		}
	}

	protected abstract bool targetAlive();
	/// <summary>Sets the properties to the point t (0 to 1) of the way.</summary>
	protected abstract void apply(float t);
}

public class GoTween : AbstractGoTween
{
	readonly GoTweenConfig config;
	object[] starts;

	public object target { get; }
	public GoEaseType easeType { get { return config.easeType; } }

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		this.target = target is GameObject go ? go.transform : target;
		this.config = config ?? new GoTweenConfig();
		this.duration = duration;
		delay = this.config.delay;
		foreach (Action<AbstractGoTween> h in this.config.completeHandlers) addComplete(h);
		addComplete(onComplete);
	}

	protected override bool targetAlive()
	{
		return target != null && !(target is UnityEngine.Object o && o == null);
	}

	protected override void apply(float t)
	{
		List<GoTweenConfig.Property> props = config.properties;
		if (starts == null)
		{
			// The start values are read when the tween starts moving (after its delay).
			starts = new object[props.Count];
			for (int i = 0; i < props.Count; i++) starts[i] = Info(props[i].name).GetValue(target);
		}
		for (int i = 0; i < props.Count; i++)
		{
			GoTweenConfig.Property p = props[i];
			object end = p.relative ? Add(starts[i], p.end) : p.end;
			Info(p.name).SetValue(target, Lerp(starts[i], end, t));
		}
	}

	PropertyInfo Info(string name)
	{
		PropertyInfo info = target.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
		if (info == null) throw new InvalidOperationException("GoKit: " + target.GetType().Name + " has no property " + name);
		return info;
	}

	static object Add(object a, object b)
	{
		if (a is Vector3 v3) return v3 + (Vector3)b;
		if (a is Vector2 v2) return v2 + (Vector2)b;
		if (a is float f) return f + (float)b;
		return b;
	}

	static object Lerp(object a, object b, float t)
	{
		if (t >= 1f) return b;
		if (a is Vector3 v3) return Vector3.LerpUnclamped(v3, (Vector3)b, t);
		if (a is Vector2 v2) return v2 + ((Vector2)b - v2) * t;
		if (a is float f) return f + ((float)b - f) * t;
		if (a is Color c) return Color.Lerp(c, (Color)b, t);
		return b;
	}
}

/// <summary>What a tween changes (property, end value) and how: ease, delay, complete handlers.</summary>
public class GoTweenConfig
{
	internal struct Property { internal string name; internal object end; internal bool relative; }
	internal readonly List<Property> properties = new List<Property>();
	internal readonly List<Action<AbstractGoTween>> completeHandlers = new List<Action<AbstractGoTween>>();
	internal GoEaseType easeType = GoEaseType.Linear;
	internal float delay;

	GoTweenConfig Add(string name, object end, bool isRelative)
	{
		properties.Add(new Property { name = name, end = end, relative = isRelative });
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false) { return Add("position", endValue, isRelative); }
	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false) { return Add("localPosition", endValue, isRelative); }
	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false) { return Add("localScale", endValue, isRelative); }
	public GoTweenConfig scale(float endValue, bool isRelative = false) { return scale(new Vector3(endValue, endValue, endValue), isRelative); }
	public GoTweenConfig anchoredPosition(Vector2 endValue, bool isRelative = false) { return Add("anchoredPosition", endValue, isRelative); }
	/// <summary>Any public property of the target of type Vector3.</summary>
	public GoTweenConfig vector3Prop(string propertyName, Vector3 endValue, bool isRelative = false) { return Add(propertyName, endValue, isRelative); }
	/// <summary>Any public property of the target of type float.</summary>
	public GoTweenConfig floatProp(string propertyName, float endValue, bool isRelative = false) { return Add(propertyName, endValue, isRelative); }

	public GoTweenConfig setEaseType(GoEaseType easeType) { this.easeType = easeType; return this; }
	public GoTweenConfig setDelay(float seconds) { delay = seconds; return this; }
	public GoTweenConfig onComplete(Action<AbstractGoTween> onComplete) { if (onComplete != null) completeHandlers.Add(onComplete); return this; }
}
