// Stand-in for the Spine runtime's Skeleton, SkeletonData, Animation and Event (namespace Spine):
// no bones or art, only the names. Every animation asked for exists and lasts
// Animation.StandInDuration seconds.
using System.Collections.Generic;

namespace Spine
{
	public class Animation
	{
		/// <summary>How long every animation lasts in the stand-in, in seconds of the player's clock.</summary>
		public const float StandInDuration = 0.5f;

		public Animation(string name, float duration) { Name = name; Duration = duration; }
		public string Name { get; }
		public float Duration { get; set; }
		public override string ToString() { return Name; }
	}

	public class SkeletonData
	{
		readonly Dictionary<string, Animation> animations = new Dictionary<string, Animation>();

		public string Name { get; set; } = "";
		/// <summary>Any name is an animation of StandInDuration seconds.</summary>
		public Animation FindAnimation(string animationName)
		{
			if (animationName == null) return null;
			if (!animations.TryGetValue(animationName, out Animation a))
				animations[animationName] = a = new Animation(animationName, Animation.StandInDuration);
			return a;
		}
	}

	public class Skeleton
	{
		public Skeleton(SkeletonData data) { Data = data; }
		public SkeletonData Data { get; }
		public void SetBonesToSetupPose() { }
		public void SetSlotsToSetupPose() { }
	}

	public class EventData
	{
		public EventData(string name) { Name = name; }
		public string Name { get; }
	}

	/// <summary>A key of an animation's timeline; the stand-in's animations have none.</summary>
	public class Event
	{
		public Event(EventData data) { Data = data; }
		public EventData Data { get; }
		public override string ToString() { return Data.Name; }
	}
}
