// Stand-in for the iTween library (iTween.MoveTo, ScaleTo, ValueTo, Hash, Stop, EaseType): each call
// adds an iTween component to the target object; its Update moves or scales the object (or
// counts a value, handed to "onupdate") to the end value over "time" seconds of the player's
// clock, after "delay", then sends "oncomplete" by name (SendMessage, with "oncompleteparams") to
// "oncompletetarget" or the object itself, and removes itself. A new tween of one kind stops the
// object's running one of that kind. Every ease type is played as a straight line; the end value
// is exact.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear }

	enum Kind { Move, Scale, Value }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	bool begun, isLocal;
	Vector3 from, to;
	object fromValue, toValue;

	// ---- the calls ----
	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(StringComparer.OrdinalIgnoreCase);
		if (args.Length % 2 != 0) { Debug.LogError("iTween: Hash needs an even number of arguments"); return table; }
		for (int i = 0; i < args.Length; i += 2) table[(string)args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Vector3 position, float time) { MoveTo(target, Hash("position", position, "time", time)); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ScaleTo(GameObject target, Vector3 scale, float time) { ScaleTo(target, Hash("scale", scale, "time", time)); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	/// <summary>Counts from "from" to "to" (float, Vector2, Vector3 or Color), handing each value to "onupdate".</summary>
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	/// <summary>Stops every tween running on the object; their oncomplete is not sent.</summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		foreach (iTween t in target.GetComponents<iTween>()) t.Halt();
	}

	static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null) { Debug.LogError("iTween: no target"); return; }
		args = args == null ? Hash() : Copy(args);
		foreach (iTween running in target.GetComponents<iTween>())
			if (running.kind == kind && kind != Kind.Value) running.Halt();
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		t.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.delay = args.ContainsKey("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
	}

	static Hashtable Copy(Hashtable args)
	{
		Hashtable copy = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in args) copy[e.Key.ToString()] = e.Value;
		return copy;
	}

	// ---- the running tween ----
	bool halted;
	void Halt() { halted = true; Destroy(this); }

	void Update()
	{
		if (halted) return;
		elapsed += Time.deltaTime;
		if (elapsed < delay) return;
		if (!begun) Begin();
		float t = time <= 0f ? 1f : Mathf.Clamp01((elapsed - delay) / time);
		Apply(t);
		if (t >= 1f)
		{
			halted = true;
			Send("oncomplete", "oncompletetarget", args.ContainsKey("oncompleteparams") ? args["oncompleteparams"] : null);
			Destroy(this);
		}
	}

	/// <summary>Reads the start values when the tween starts moving (after its delay).</summary>
	void Begin()
	{
		begun = true;
		Transform tr = transform;
		switch (kind)
		{
			case Kind.Move:
				from = isLocal ? tr.localPosition : tr.position;
				to = Target("position", from, t => isLocal ? t.localPosition : t.position);
				break;
			case Kind.Scale:
				from = tr.localScale;
				to = Target("scale", from, t => t.localScale);
				break;
			case Kind.Value:
				fromValue = args["from"];
				toValue = args["to"];
				break;
		}
	}

	/// <summary>The end value: the key's Vector3 (or Transform), with "x", "y", "z" setting one axis.</summary>
	Vector3 Target(string key, Vector3 start, Func<Transform, Vector3> ofTransform)
	{
		Vector3 end = start;
		if (args.ContainsKey(key))
		{
			object v = args[key];
			if (v is Transform t) end = ofTransform(t);
			else if (v is Vector2 v2) end = new Vector3(v2.x, v2.y, start.z);
			else if (v is Vector3 v3) end = v3;
		}
		if (args.ContainsKey("x")) end.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) end.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) end.z = Convert.ToSingle(args["z"]);
		return end;
	}

	void Apply(float t)
	{
		Transform tr = transform;
		switch (kind)
		{
			case Kind.Move:
				Vector3 p = t >= 1f ? to : Vector3.LerpUnclamped(from, to, t);
				if (isLocal) tr.localPosition = p; else tr.position = p;
				break;
			case Kind.Scale:
				tr.localScale = t >= 1f ? to : Vector3.LerpUnclamped(from, to, t);
				break;
			case Kind.Value:
				Send("onupdate", "onupdatetarget", Lerp(fromValue, toValue, t));
				break;
		}
	}

	static object Lerp(object a, object b, float t)
	{
		if (t >= 1f) return b;
		if (a is Vector3 v3) return Vector3.LerpUnclamped(v3, (Vector3)b, t);
		if (a is Vector2 v2) return v2 + ((Vector2)b - v2) * t;
		if (a is Color c) return Color.Lerp(c, (Color)b, t);
		if (a is IConvertible) { float f = Convert.ToSingle(a); return f + (Convert.ToSingle(b) - f) * t; }
		return b;
	}

	/// <summary>Sends the method named by key to the object named by targetKey (this object by default).</summary>
	void Send(string key, string targetKey, object value)
	{
		if (!args.ContainsKey(key) || args[key] == null) return;
		object method = args[key];
		if (method is Action a) { a(); return; }
		if (method is Action<object> ao) { ao(value); return; }
		GameObject target = args.ContainsKey(targetKey) && args[targetKey] is GameObject g ? g : gameObject;
		if (target != null) target.SendMessage(method.ToString(), value);
	}
}
