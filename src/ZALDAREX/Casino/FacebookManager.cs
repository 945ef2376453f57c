namespace ZALDAREX.Casino
{
	using Facebook.Unity;
	using System;

	/// <summary>
	/// Signs the player in and out of Facebook. A sign-in made in the login scene carries on with
	/// its Facebook login; a refused one shows the login buttons again.
	/// </summary>
	public class FacebookManager : MonoSingleton<FacebookManager>
	{
		public string lastPostId;

		public override void Awake()
		{
			isPersistant = true;
			base.Awake();
		}

		public void LogInToFacebook(Action callback)
		{
			FB.LogInWithReadPermissions(new[] { "public_profile", "user_friends" }, result =>
			{
				LoginSceneManager lsm = LoginSceneManager.Instance;
				if (!FB.IsLoggedIn || result.Cancelled || !string.IsNullOrEmpty(result.Error))
				{
					if (lsm != null)
						lsm.SetActiveButtons(true);
					return;
				}
				SV.MY_INFO.fb_session = AccessToken.CurrentAccessToken.TokenString;
				if (lsm != null)
					lsm.StartCoroutine(lsm.GetReadyForFacebookUser());
				if (callback != null)
					callback();
			});
		}

		/// <summary>
		/// clearSession also forgets the session key the game server knows the player by.
		/// </summary>
		public void LogOutFaceBook(bool clearSession)
		{
			FB.LogOut();
			if (clearSession)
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
