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
		public P_Res_Lobby res_lobby_slot_list = new P_Res_Lobby { slots = new List<obj_slots>(), vips = new List<obj_slots>() };
		public P_Res_Game_Int r_game_int = new P_Res_Game_Int();

		public override void Awake()
		{
			isPersistant = true;
			base.Awake();
		}
	}
}
