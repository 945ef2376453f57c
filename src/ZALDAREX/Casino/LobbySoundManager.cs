namespace ZALDAREX.Casino
{
	using UnityEngine;

	public class LobbySoundManager : MonoSingleton<LobbySoundManager>
	{
		public AudioSource music;

		public void stopMusic()
		{
			if (music != null)
				music.Stop();
		}
	}
}
