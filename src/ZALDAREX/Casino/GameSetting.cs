namespace ZALDAREX.Casino
{
	public static class GameSetting
	{
		/// <summary>The bundle holding the lobby sound manager, and the prefab's name in it.</summary>
		public const string BUNDLE_LOBBY_SOUND_MANAGER = "LobbySoundManager.assetBundle";
		public const string BUNDLE_CLIP_LSM = "LobbySoundManager";
	}
}
