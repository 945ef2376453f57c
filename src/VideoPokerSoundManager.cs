using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The video poker table's sound effects, played by clip name from the clips the scene holds.
/// </summary>
public class VideoPokerSoundManager : MonoSingleton<VideoPokerSoundManager>
{
	public AudioSource sfx;
	public List<AudioClip> clips = new List<AudioClip>();

	/// <summary>Plays over whatever is playing.</summary>
	public void playSfx(string clip)
	{
		sfx.PlayOneShot(clips.Find(c => c.name == clip));
	}

	public void playSfx(string clip, float volume, SoundInterruptType interrupt, bool loop)
	{
		if (interrupt == SoundInterruptType.None)
		{
			sfx.PlayOneShot(clips.Find(c => c.name == clip), volume);
			return;
		}
		sfx.Stop();
		sfx.clip = clips.Find(c => c.name == clip);
		sfx.volume = volume;
		sfx.loop = loop;
		sfx.Play();
	}
}
