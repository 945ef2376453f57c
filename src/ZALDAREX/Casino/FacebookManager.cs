namespace ZALDAREX.Casino
{
	using Facebook.Unity;

	/// <summary>
	/// The player's Facebook session.
	/// </summary>
	public class FacebookManager : MonoSingleton<FacebookManager>
	{
		public string lastPostId;

		public void LogOutFaceBook(bool reset)
		{
			FB.LogOut();
			SV.MY_INFO.fb_session = null;
		}

		/// <summary>
		/// Shares a win on the player's feed; the post id is kept.
		/// </summary>
		public void Share(string title, string description)
		{
			FB.ShareLink(null, title, description, null, r => lastPostId = r.PostId);
		}
	}
}
