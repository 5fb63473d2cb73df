using UnityEngine;

/// <summary>
/// The game's sound player, kept across scenes: one AudioSource for the music and one for the
/// sound effects. Sound makes it on first use.
/// </summary>
public class GGSoundManager : MonoBehaviour
{
	static GGSoundManager sound;

	AudioSource music;

	AudioSource effect;

	public static GGSoundManager Sound
	{
		get
		{
			if (sound == null)
			{
				GameObject go = new GameObject("GGSoundManager");
				DontDestroyOnLoad(go);
				sound = go.AddComponent<GGSoundManager>();
				sound.music = go.AddComponent<AudioSource>();
				sound.music.loop = true;
				sound.effect = go.AddComponent<AudioSource>();
			}
			return sound;
		}
	}

	/// <summary>
	/// Plays an effect once, or over and over when loop is set; a missing clip plays nothing.
	/// </summary>
	public void playSFX(AudioClip clip, bool loop = false)
	{
		if (clip == null)
		{
			return;
		}
		if (loop)
		{
			effect.clip = clip;
			effect.loop = true;
			effect.Play();
		}
		else
		{
			effect.PlayOneShot(clip);
		}
	}

	/// <summary>
	/// Plays the effect of that name, from Resources/Sounds/effect/.
	/// </summary>
	public void playSFX(string name)
	{
		playSFX(Resources.Load<AudioClip>("Sounds/effect/" + name));
	}

	public void pauseMusic()
	{
		music.Stop();
	}
}
