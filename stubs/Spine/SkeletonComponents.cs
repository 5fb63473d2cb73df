// Stand-in for the Spine runtime's Unity components (namespace Spine.Unity): SkeletonGraphic (the
// UI one) and SkeletonAnimation. A renderer that draws nothing: its AnimationState moves on in the
// component's Update by the player's clock, so animations end after a short time and fire
// Complete; the player's `show` prints the animations playing.
using UnityEngine;

namespace Spine.Unity
{
	/// <summary>The skeleton and animation state that each component holds.</summary>
	internal sealed class SkeletonPlayback
	{
		internal readonly Skeleton skeleton;
		internal readonly AnimationState state;

		internal SkeletonPlayback()
		{
			SkeletonData data = new SkeletonData();
			skeleton = new Skeleton(data);
			state = new AnimationState(data);
		}

		internal void Start(string animation, bool loop)
		{
			if (!string.IsNullOrEmpty(animation) && state.GetCurrent(0) == null) state.SetAnimation(0, animation, loop);
		}

		internal void Tick(float timeScale) { if (Time.deltaTime > 0f) state.Update(Time.deltaTime * timeScale); }

		internal string Describe() { return "Spine: " + state; }
	}

	public class SkeletonGraphic : MonoBehaviour
	{
		readonly SkeletonPlayback playback = new SkeletonPlayback();

		/// <summary>
		/// What the prefab would start playing. A placeholder's setting is unknown, so it plays one
		/// pass of "animation" (an effect prefab such as a chest opening waits for that Complete).
		/// </summary>
		public string startingAnimation = "animation";
		public bool startingLoop;
		public float timeScale = 1f;

		public AnimationState AnimationState { get { return playback.state; } }
		public Skeleton Skeleton { get { return playback.skeleton; } }

		void Awake() { playback.Start(startingAnimation, startingLoop); }
		void Update() { playback.Tick(timeScale); }
		internal override string Describe() { return playback.Describe(); }
	}

	public class SkeletonAnimation : MonoBehaviour
	{
		readonly SkeletonPlayback playback = new SkeletonPlayback();

		/// <summary>What the prefab would start playing on track 0 (none by default).</summary>
		public string startingAnimation = "";
		public bool loop;
		public float timeScale = 1f;

		public AnimationState state { get { return playback.state; } }
		public AnimationState AnimationState { get { return playback.state; } }
		public Skeleton skeleton { get { return playback.skeleton; } }
		public Skeleton Skeleton { get { return playback.skeleton; } }
		/// <summary>The animation on track 0; setting it plays that one (looping when loop is set).</summary>
		public string AnimationName
		{
			get { return playback.state.GetCurrent(0)?.Animation.Name; }
			set
			{
				if (string.IsNullOrEmpty(value)) playback.state.ClearTrack(0);
				else if (AnimationName != value) playback.state.SetAnimation(0, value, loop);
			}
		}

		void Awake() { playback.Start(startingAnimation, loop); }
		void Update() { playback.Tick(timeScale); }
		internal override string Describe() { return playback.Describe(); }
	}
}
