// Stand-in for the Unity engine's AudioSource: it holds its clip and settings and plays nothing;
// a sound counts as playing for the clip's length of the player's clock (for ever when looping).
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		float playingUntil = -1f;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool mute { get; set; }
		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return playingUntil >= 0f && (loop || Time.time < playingUntil); }
		}

		public void Play()
		{
			if (clip == null) return;
			playingUntil = Time.time + clip.length;
		}
		/// <summary>A one-shot sound does not change the source's clip or its isPlaying.</summary>
		public void PlayOneShot(AudioClip oneShot) { }
		public void PlayOneShot(AudioClip oneShot, float volumeScale) { }
		public void Stop() { playingUntil = -1f; }
	}
}
