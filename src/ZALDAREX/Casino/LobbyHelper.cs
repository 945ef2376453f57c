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
	}
}
