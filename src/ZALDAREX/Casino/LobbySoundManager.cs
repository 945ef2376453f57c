namespace ZALDAREX.Casino
{
	using UnityEngine;

	/// <summary>
	/// The lobby's music and effects; its prefab comes from the lobby sound manager bundle.
	/// </summary>
	public class LobbySoundManager : MonoSingleton<LobbySoundManager>
	{
		public AudioSource music;

		public void stopMusic()
		{
			if (music != null)
				music.Stop();
		}

		public AudioSource sfx;
		public AudioClip[] clips = new AudioClip[0];

		/// <summary>
		/// Plays the clip of that name (GameSetting.CLIP_*) on the effect source.
		/// </summary>
		public void playSfx(string clip, bool loop)
		{
			sfx.clip = System.Array.Find(clips, c => c.name == clip);
			sfx.loop = loop;
			sfx.Play();
		}

		public void PlayButtonClickSound()
		{
			playSfx(GameSetting.CLIP_BUTTON_CLICK, false);
		}
	}
}
