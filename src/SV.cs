/// <summary>
/// Session values shared by every scene: who the player is and what the lobby shows on entry.
/// </summary>
public static class SV
{
	public class MyInfo
	{
		public string id;
		public string accessToken;
		public string fb_session;
		public string profileFid;
		public string buy_loc;
	}

	public static MyInfo MY_INFO = new MyInfo();

	/// <summary>
	/// Popups the lobby opens on entry, in order, each in LobbyHelper.GetLobbyPopupsForm's form.
	/// </summary>
	public static System.Collections.Generic.List<string> LOBBY_ENTER_POPUPS = new System.Collections.Generic.List<string>();
	/// <summary>The player's own profile picture, once loaded.</summary>
	public static UnityEngine.Texture2D MY_PIC;
	/// <summary>How many friends one page of the friends list asks for.</summary>
	public static int MAX_FRIENDS_TO_LOAD = 10;
}
