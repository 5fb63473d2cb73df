// Stand-in for NGUI's EventDelegate: a call to a method, given as a delegate or as a script and
// the name of its method, that Execute makes.
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback call;
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate() { }
	public EventDelegate(Callback call) { this.call = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	/// <summary>Makes the call; false when there is nothing to call.</summary>
	public bool Execute()
	{
		if (call != null) { call(); return true; }
		if (target == null || string.IsNullOrEmpty(methodName)) return false;
		target.CallMessage(methodName);
		return true;
	}
}
