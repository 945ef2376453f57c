namespace ZALDAREX.Casino
{
	using System.Collections;

	/// <summary>
	/// The login group: each request waits until a good reply is stored, then one more frame
	/// (Http_Default.Send).
	/// </summary>
	public class Http_Login : Http_Default
	{
		/// <summary>
		/// The logins are the only replies that say who the player is.
		/// </summary>
		static void SetPlayer(string uid, string actoken, P_Common_Info common)
		{
			SV.MY_INFO.id = uid;
			SV.MY_INFO.accessToken = actoken;
			HttpResponseManager.instance.my_common = common;
		}

		/// <summary>
		/// The Facebook login, with the session of SV.MY_INFO.fb_session.
		/// </summary>
		public static IEnumerator IE_Req_Login()
		{
			P_Req_Facebook_Login req = new P_Req_Facebook_Login();
			req.fb_session_key = SV.MY_INFO.fb_session;
			return Send<P_Res_Facebook_Login>(req, r => { HttpResponseManager.instance.res_facebook_login = r; SetPlayer(r.uid, r.actoken, r); });
		}

		public static IEnumerator IE_Req_Guest_Registaration()
		{
			return Send<P_Res_Guest_Registration>(new P_Req_Guest_Registration(), r => HttpResponseManager.instance.res_guest_registration = r);
		}

		/// <summary>
		/// Logs in with the guest account stored by GameSetting.
		/// </summary>
		public static IEnumerator IE_Req_Guest_Login()
		{
			P_Req_Guest_Login req = new P_Req_Guest_Login();
			req.uid = GameSetting.LoadGuestUserID();
			req.password = GameSetting.LoadGuestPassword();
			return Send<P_Res_Guest_Login>(req, r => { HttpResponseManager.instance.res_guest_login = r; SetPlayer(r.uid, r.actoken, r); });
		}

		public static IEnumerator IE_Req_Internal_Asset_Update()
		{
			return Send<P_Res_Internal_Asset_Update>(new P_Req_Internal_Asset_Update(), r => HttpResponseManager.instance.res_internal_asset_update = r);
		}

		public static IEnumerator IE_Req_VIP_Info()
		{
			return Send<P_Res_VIP_Info>(new P_Req_VIP_Info(), r => HttpResponseManager.instance.res_vip_info = r);
		}

		public static IEnumerator IE_Req_Popup()
		{
			return Send<P_Res_Popup>(new P_Req_Popup(), r => HttpResponseManager.instance.res_popup = r);
		}

		/// <summary>
		/// Asks which game account, if any, the Facebook session of SV.MY_INFO.fb_session belongs to.
		/// </summary>
		public static IEnumerator IE_Req_Facebook_Regist_Check()
		{
			P_Req_Facebook_Regist_Check req = new P_Req_Facebook_Regist_Check();
			req.fb_session_key = SV.MY_INFO.fb_session;
			return Send<P_Res_Facebook_Regist_Check>(req, r => HttpResponseManager.instance.res_facebook_regist_check = r);
		}
	}
}
