/*
 * Runs the login screen: Start checks the network and the last HTTP error, then logs in
 * automatically through a Facebook session or saved guest credentials, or shows the login buttons.
 * Both login paths end in CheckVersion, which reads the asset update status and either loads the
 * lobby loading scene or shows an update panel; results are read from HttpResponseManager after
 * each request coroutine finishes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

namespace ZALDAREX.Casino
{
	public class LoginSceneManager : MonoBehaviour
	{
		/// <summary>
		/// Set in Awake and cleared in OnDestroy.
		/// </summary>
		public static LoginSceneManager Instance = null;

		public GameObject switchcode;
		/// <summary>
		/// Container for the login buttons, toggled by SetActiveButtons.
		/// </summary>
		public GameObject go_bts;
		/// <summary>
		/// Shown with either the recommended or the forced panel below it.
		/// </summary>
		public GameObject go_update;
		public GameObject go_update_force;
		public GameObject go_update_recommend;
		public UILabel lb_desc;

		void Awake()
		{
			Instance = this;

			// Buttons start hidden so automatic login can proceed without input; Start shows them
			// only when no auto-login path applies.
			SetActiveButtons(false);
		}

		void OnDestroy()
		{
			Instance = null;

			TextureUrlMgr.Instance.Clear();
		}

		void Update()
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				ExitGameController.Show();
			}
		}

		void Start()
		{
			SceneFadeInOutController.Instance.FadeOut();

			// With no connection, the alert's close callback reloads this scene to retry, and
			// nothing else in Start runs.
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				AlertMessageController.Show("You have been disconnected. Please check your network connetcion.\nPress CLOSE to resume.", ReloadScene);
				return;
			}

			if (MonoSingleton<LobbySoundManager>.instance != null)
				MonoSingleton<LobbySoundManager>.instance.stopMusic();

			TapjoyAnalyticController.Instance.TrackEvent_LoadingFunnel(TapjoyAnalyticController.LoadingType.Login);

			// Auto-login runs only when the last error is the NONE sentinel; otherwise the error
			// is reset and the buttons are shown for a manual choice.
			if (Http_CommonCallback.Instance.lastError == "NONE")
			{
				if (Facebook.Unity.FB.IsLoggedIn)
				{
					SV.MY_INFO.fb_session = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
					StartCoroutine(GetReadyForFacebookUser());
				}
				else
				{
					// Auto guest login needs a saved ID, a saved password and the auto-login flag
					// all set.
					if (GameSetting.LoadGuestUserID() != string.Empty && GameSetting.LoadGuestPassword() != string.Empty && GameSetting.LoadCanAutoLogin())
					{
						StartCoroutine(GetReadyForGuestUser());
					}
					else
					{
						// 登録ボタン表示
						SetActiveButtons(true);
					}
				}
			}
			else
			{
				Http_CommonCallback.Instance.lastError = "NONE";

				// 登録ボタン表示
				SetActiveButtons(true);
			}
		}

		public static void ReloadScene()
		{
			if (LobbySystemManager.instance != null)
				LobbySystemManager.instance.destroyOnLoad = true;

			SceneManager.LoadScene("2 Login");
		}

		public void FaceBookLoginClick()
		{
			SetActiveButtons(false);
			FacebookManager.instance.LogInToFacebook(null);
		}

		public void GuestLoginClick()
		{
			SetActiveButtons(false);
			StartCoroutine(GetReadyForGuestUser());
		}
		public void SwitchDeviceClick()
		{
			ZALDAREXTools.SetActive(switchcode, true);
		}


		public void SetActiveButtons(bool value)
		{
			ZALDAREXTools.SetActive(go_bts, value);
		}

		public IEnumerator GetReadyForFacebookUser()
		{
			yield return StartCoroutine(Http_Login.IE_Req_Login());

			// A positive bonus such as 5000 queues a welcome popup reading 5,000 Coins, with NGUI
			// color tags making the number yellow and the word white.
			if (MonoSingleton<HttpResponseManager>.instance.res_facebook_login.reg_bonus > 0)
				SV.LOBBY_ENTER_POPUPS.Add(LobbyHelper.GetLobbyPopupsForm(PopUpType.Welcome, string.Format("[FFFF00FF]{0} [FFFFFFFF]{1}", MonoSingleton<HttpResponseManager>.instance.res_facebook_login.reg_bonus.ToString("n0"), "Coins")));

			StartCoroutine(CheckVersion());
		}

		public IEnumerator GetReadyForGuestUser()
		{
			// Missing credentials mean a first-time guest: register, save the returned uid and
			// password, then log in with them.
			if (string.IsNullOrEmpty(GameSetting.LoadGuestUserID()) || string.IsNullOrEmpty(GameSetting.LoadGuestPassword()))
			{
				yield return StartCoroutine(Http_Login.IE_Req_Guest_Registaration());
				GameSetting.SaveGuestUserID(MonoSingleton<HttpResponseManager>.instance.res_guest_registration.uid);
				GameSetting.SaveGuestUserPassword(MonoSingleton<HttpResponseManager>.instance.res_guest_registration.password);

				if (MonoSingleton<HttpResponseManager>.instance.res_guest_registration.reg_bonus > 0)
					SV.LOBBY_ENTER_POPUPS.Add(LobbyHelper.GetLobbyPopupsForm(PopUpType.Welcome, string.Format("[FFFF00FF]{0} [FFFFFFFF]{1}", MonoSingleton<HttpResponseManager>.instance.res_guest_registration.reg_bonus.ToString("n0"), "Coins")));
			}

			yield return StartCoroutine(Http_Login.IE_Req_Guest_Login());

			StartCoroutine(CheckVersion());
		}

		IEnumerator CheckVersion()
		{
			yield return StartCoroutine(Http_Login.IE_Req_Internal_Asset_Update());

			// Y resets bundles, sets the download URL and loads the lobby loading scene; U shows
			// the optional update panel, N the forced one; other values show nothing.
			if (MonoSingleton<HttpResponseManager>.instance.res_internal_asset_update.asset_check == 'Y')
			{
				yield return StartCoroutine("ResetAssetBundle");

				DownloadManager.SetManualUrl(MonoSingleton<HttpResponseManager>.instance.res_internal_asset_update.asset_url);

				StartCoroutine("LoadNextScene");
			}
			else if (MonoSingleton<HttpResponseManager>.instance.res_internal_asset_update.asset_check == 'U')
			{
				ZALDAREXTools.SetActive(go_update_recommend, true);
				ZALDAREXTools.SetActive(go_update, true);
			}
			else if (MonoSingleton<HttpResponseManager>.instance.res_internal_asset_update.asset_check == 'N')
			{
				ZALDAREXTools.SetActive(go_update_force, true);
				ZALDAREXTools.SetActive(go_update, true);
			}
		}

		public void OnUpdateClick()
		{
			AppsflyerAnalyticController.Instance.TrackEvent_UpdateApp();
			Application.OpenURL(MonoSingleton<HttpResponseManager>.instance.res_internal_asset_update.market_url);
		}

		public void OnLaterClick()
		{
			ZALDAREXTools.SetActive(go_update, false);
			// Continues without updating; unlike the Y path, no bundle reset or manual URL is set
			// first.
			StartCoroutine("LoadNextScene");
		}

		IEnumerator ResetAssetBundle()
		{
			if (FindObjectOfType<DownloadManager>())
			{
				yield return StartCoroutine(DownloadManager.Instance.ResetBundleManager());
			}
		}

		IEnumerator LoadNextScene()
		{
			// Yields each frame until the lobby loading scene finishes loading.
			AsyncOperation asyncLobbyLoadICon = SceneManager.LoadSceneAsync("3 LobbyLoading");
			while (!asyncLobbyLoadICon.isDone)
				yield return null;
		}
	}
}
