namespace ZALDAREX.Casino
{
	public static class LobbyHelper
	{
		/// <summary>
		/// One entry of SV.LOBBY_ENTER_POPUPS: "Type|arg", e.g. "Welcome|10,000 Coins". The lobby splits
		/// it at the first '|' to know which popup to open and what to hand it.
		/// </summary>
		public static string GetLobbyPopupsForm(PopUpType type, string arg)
		{
			return type + "|" + arg;
		}

		/// <summary>
		/// A countdown in days: "2D 03:04:05", or "03:04:05" under a day.
		/// </summary>
		public static string GetTimeInDForm(float seconds)
		{
			System.TimeSpan t = System.TimeSpan.FromSeconds(seconds);
			return (t.Days > 0 ? t.Days + "D " : "") + t.ToString(@"hh\:mm\:ss");
		}
	}
}
