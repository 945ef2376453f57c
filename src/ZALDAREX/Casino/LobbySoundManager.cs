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
	}
}
