namespace ZALDAREX.Casino
{
	using System.Collections.Generic;

	/// <summary>
	/// Holds the last good reply of each request. Every field starts as an empty reply so readers
	/// never meet null before the first request.
	/// </summary>
	public class HttpResponseManager : MonoSingleton<HttpResponseManager>
	{
		public P_Common_Info my_common = new P_Common_Info();
		public P_Res_Api_Param_get res_api_param_get = new P_Res_Api_Param_get();
		public P_Res_Popup res_popup = new P_Res_Popup();
		// vip_info_list stays null until 10120 answers: Membership asks for it once.
		public P_Res_VIP_Info res_vip_info = new P_Res_VIP_Info();
		public P_Res_Facebook_Regist_Check res_facebook_regist_check = new P_Res_Facebook_Regist_Check();

		public override void Awake()
		{
			isPersistant = true;
			base.Awake();
		}
	}
}
