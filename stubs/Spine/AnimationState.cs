// Stand-in for the Spine runtime's AnimationState and TrackEntry (namespace Spine): tracks of
// named animations that each last a short time (Animation.StandInDuration of the player's
// clock). Update(delta) moves them on; an animation fires Complete when it reaches its end, a
// looping one at the end of every cycle, and an animation that is replaced or cleared fires
// Interrupt and End. Entries queued with AddAnimation start when the one before them ends.
using System;
using System.Collections.Generic;

namespace Spine
{
	public delegate void TrackEntryDelegate(TrackEntry trackEntry);
	public delegate void TrackEntryEventDelegate(TrackEntry trackEntry, Event e);

	/// <summary>One animation playing (or queued) on a track.</summary>
	public class TrackEntry
	{
		internal bool completed;   // a non-looping entry that has fired its Complete
		internal bool queued;      // still waiting behind the entry before it
		internal float startAt;    // for a queued entry: the time of the entry before it at which it starts

		public Animation Animation { get; internal set; }
		public int TrackIndex { get; internal set; }
		public bool Loop { get; set; }
		public float Delay { get; set; }
		public float TimeScale { get; set; } = 1f;
		public float TrackTime { get; set; }
		public TrackEntry Next { get; internal set; }
		public bool IsComplete { get { return Animation != null && TrackTime >= Animation.Duration; } }

		public event TrackEntryDelegate Start, Interrupt, End, Complete;
#pragma warning disable 0067 // the stand-in's animations have no timeline events
		public event TrackEntryEventDelegate Event;
#pragma warning restore 0067

		internal void OnStart() { Start?.Invoke(this); }
		internal void OnInterrupt() { Interrupt?.Invoke(this); }
		internal void OnEnd() { End?.Invoke(this); }
		internal void OnComplete() { Complete?.Invoke(this); }

		/// <summary>The animation's name, as the game matches it (track.ToString().StartsWith(...)).</summary>
		public override string ToString() { return Animation == null ? "<none>" : Animation.Name; }
	}

	public class AnimationState
	{
		readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();
		readonly SkeletonData data;

		public AnimationState() : this(new SkeletonData()) { }
		public AnimationState(SkeletonData data) { this.data = data ?? new SkeletonData(); }

		public float TimeScale { get; set; } = 1f;
		public SkeletonData Data { get { return data; } }

		public event TrackEntryDelegate Start, Interrupt, End, Complete;
#pragma warning disable 0067 // the stand-in's animations have no timeline events
		public event TrackEntryEventDelegate Event;
#pragma warning restore 0067

		public TrackEntry GetCurrent(int trackIndex)
		{
			return tracks.TryGetValue(trackIndex, out TrackEntry e) ? e : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			return SetAnimation(trackIndex, Find(animationName), loop);
		}
		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
		{
			if (animation == null) throw new ArgumentNullException(nameof(animation));
			TrackEntry entry = new TrackEntry { Animation = animation, TrackIndex = trackIndex, Loop = loop };
			Replace(trackIndex, entry);
			return entry;
		}

		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			return AddAnimation(trackIndex, Find(animationName), loop, delay);
		}
		public TrackEntry AddAnimation(int trackIndex, Animation animation, bool loop, float delay)
		{
			if (animation == null) throw new ArgumentNullException(nameof(animation));
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null) return SetAnimation(trackIndex, animation, loop);
			while (last.Next != null) last = last.Next;
			TrackEntry entry = new TrackEntry { Animation = animation, TrackIndex = trackIndex, Loop = loop, Delay = delay, queued = true };
			// A delay of zero or less counts from the end of the entry before; a positive one from its start.
			entry.startAt = delay > 0f ? delay : Math.Max(0f, last.Animation.Duration + delay);
			last.Next = entry;
			return entry;
		}

		public void ClearTracks()
		{
			foreach (int i in new List<int>(tracks.Keys)) ClearTrack(i);
		}
		public void ClearTrack(int trackIndex)
		{
			TrackEntry current = GetCurrent(trackIndex);
			if (current == null) return;
			tracks.Remove(trackIndex);
			Ended(current, false);
		}

		/// <summary>Moves every track on by delta seconds, firing Complete, and starting queued entries.</summary>
		public void Update(float delta)
		{
			delta *= TimeScale;
			foreach (int i in new List<int>(tracks.Keys))
			{
				TrackEntry e = GetCurrent(i);
				if (e == null) continue;
				float before = e.TrackTime;
				e.TrackTime += delta * e.TimeScale;
				float duration = e.Animation.Duration;
				if (e.Loop)
				{
					for (int n = (int)(before / duration); n < (int)(e.TrackTime / duration); n++)
					{
						Fire(e, x => x.OnComplete(), Complete);
						if (GetCurrent(i) != e) break;
					}
				}
				else if (!e.completed && e.TrackTime >= duration)
				{
					e.completed = true;
					Fire(e, x => x.OnComplete(), Complete);
				}
				if (GetCurrent(i) == e && e.Next != null && e.TrackTime >= e.Next.startAt)
				{
					TrackEntry next = e.Next;
					next.queued = false;
					next.TrackTime = e.TrackTime - next.startAt;
					e.Next = null;
					Replace(i, next);
				}
			}
		}

		Animation Find(string name)
		{
			Animation a = data.FindAnimation(name);
			if (a == null) throw new ArgumentException("Animation not found: " + name, "animationName");
			return a;
		}

		void Replace(int trackIndex, TrackEntry entry)
		{
			TrackEntry old = GetCurrent(trackIndex);
			tracks[trackIndex] = entry;
			if (old != null) Ended(old, true);
			Fire(entry, x => x.OnStart(), Start);
		}

		void Ended(TrackEntry old, bool interrupted)
		{
			old.Next = null;
			if (interrupted) Fire(old, x => x.OnInterrupt(), Interrupt);
			Fire(old, x => x.OnEnd(), End);
		}

		void Fire(TrackEntry e, Action<TrackEntry> own, TrackEntryDelegate all)
		{
			own(e);
			all?.Invoke(e);
		}

		/// <summary>What the renderer's stand-in shows: the animation of each track.</summary>
		public override string ToString()
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<int, TrackEntry> t in tracks)
				parts.Add(t.Value + (t.Value.Loop ? " (loop)" : t.Value.IsComplete ? " (done)" : ""));
			return string.Join(", ", parts);
		}
	}
}
