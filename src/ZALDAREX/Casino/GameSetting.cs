namespace ZALDAREX.Casino
{
	using UnityEngine;

	/// <summary>
	/// Fixed names of sounds and bundles, and the guest login kept in PlayerPrefs.
	/// </summary>
	public static class GameSetting
	{
		public const string BUNDLE_LOBBY_SOUND_MANAGER = "LobbySoundManager.assetBundle";
		public const string BUNDLE_CLIP_LSM = "LobbySoundManager";

		public const string CLIP_UI_CLICK = "ui_click";
		public const string CLIP_BUTTON_CLICK = "button_click";
		public const string CLIP_COLLECT_COINS = "collect_coins";
		public const string CLIP_LOTTO_MIX = "lotto_mix";
		public const string CLIP_LOTTO_OUT = "lotto_out";

		const string KEY_GUEST_UID = "guest_uid";
		const string KEY_GUEST_PASSWORD = "guest_password";
		const string KEY_AUTO_LOGIN = "can_auto_login";

		public static string LoadGuestUserID()
		{
			return PlayerPrefs.GetString(KEY_GUEST_UID, "");
		}

		public static string LoadGuestPassword()
		{
			return PlayerPrefs.GetString(KEY_GUEST_PASSWORD, "");
		}

		// Nothing turns auto-login off, so it is on unless the flag was stored as 0.
		public static bool LoadCanAutoLogin()
		{
			return PlayerPrefs.GetInt(KEY_AUTO_LOGIN, 1) == 1;
		}

		public static void SaveGuestUserID(string uid)
		{
			PlayerPrefs.SetString(KEY_GUEST_UID, uid);
		}

		public static void SaveGuestUserPassword(string password)
		{
			PlayerPrefs.SetString(KEY_GUEST_PASSWORD, password);
		}
	}
}
