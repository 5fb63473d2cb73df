// Stand-in for the Unity engine's Animator: it remembers the state the scripts play and its speed,
// and animates nothing (so no animation events, such as a clip's closing call, are sent).
namespace UnityEngine
{
	public sealed class Animator : Behaviour
	{
		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		/// <summary>The state last played, or null.</summary>
		internal string state;

		public void Play(string stateName) { state = stateName; }
		public void Play(string stateName, int layer) { state = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { state = stateName; }
	}
}
