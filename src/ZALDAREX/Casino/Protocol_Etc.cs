/*
 * Declares the API parameter lookup (80010) and the error report (80020). The lookup reply extends
 * P_err_msg directly, so it carries the error fields but no level, money or VIP header.
 */
namespace ZALDAREX.Casino {
	//
	// API parameter lookup
	//
	public class P_Req_Api_Param_Get : P_Req_Common
	{
		public string api_code;
		public int thema;
		public long coin;
		public int level;
		public P_Req_Api_Param_Get() {
			msgid = "80010";
		}
	}

	public class P_Res_Api_Param_get : P_err_msg
	{
		public string api_code;
		public string param;
	}

	//
	// Error report
	//
	public class P_Req_Error_Msg_Save : P_Req_Common
	{
		public string code;
		public string desc;
		public P_Req_Error_Msg_Save() {
			msgid = "80020";
		}
	}
}
