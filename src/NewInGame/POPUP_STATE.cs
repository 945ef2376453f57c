namespace NewInGame
{
	/// <summary>The popups of the WinPopUp view, and the theme's own game popup (GAME_1).</summary>
	public enum POPUP_STATE
	{
		POPUP_WIN,
		POPUP_JACKPOT,
		GAME_1,
	}
}
