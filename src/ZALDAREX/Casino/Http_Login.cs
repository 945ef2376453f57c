namespace ZALDAREX.Casino
{
	using Game.Net;
	using Newtonsoft.Json;
	using System.Collections;

	public class Http_Login : Http_Default
	{
		public static bool isPopupLoaded;
		public static bool isVIPInfoLoaded;

		static T Fill<T>(T req) where T : P_Req_Common
		{
			req.mdev = 'A';
			req.mver = "23";
			req.uid = SV.MY_INFO.id;
			req.actoken = SV.MY_INFO.accessToken;
			return req;
		}

		/// <summary>
		/// The sales popups (10130) into res_popup.
		/// </summary>
		public static IEnumerator IE_Req_Popup()
		{
			isPopupLoaded = false;
			HttpManager.instance.SetRequest(Fill(new P_Req_Popup()), "get", m =>
			{
				P_Res_Popup res = JsonConvert.DeserializeObject<P_Res_Popup>(m.ToString(), jsonSettings);
				if (string.IsNullOrEmpty(res.err_msg))
				{
					HttpResponseManager.instance.my_common = HttpResponseManager.instance.res_popup = res;
					isPopupLoaded = true;
				}
			});
			while (!isPopupLoaded)
				yield return null;
		}

		/// <summary>
		/// The VIP tiers (10120) into res_vip_info.
		/// </summary>
		public static IEnumerator IE_Req_VIP_Info()
		{
			isVIPInfoLoaded = false;
			HttpManager.instance.SetRequest(Fill(new P_Req_VIP_Info()), "get", m =>
			{
				P_Res_VIP_Info res = JsonConvert.DeserializeObject<P_Res_VIP_Info>(m.ToString(), jsonSettings);
				if (string.IsNullOrEmpty(res.err_msg))
				{
					HttpResponseManager.instance.my_common = HttpResponseManager.instance.res_vip_info = res;
					isVIPInfoLoaded = true;
				}
			});
			while (!isVIPInfoLoaded)
				yield return null;
		}
	}
}
