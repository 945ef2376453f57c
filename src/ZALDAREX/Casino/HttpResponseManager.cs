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
		public P_Res_Guest_Registration res_guest_registration = new P_Res_Guest_Registration();
		public P_Res_Guest_Login res_guest_login = new P_Res_Guest_Login();
		public P_Res_Facebook_Login res_facebook_login = new P_Res_Facebook_Login();
		public P_Res_Internal_Asset_Update res_internal_asset_update = new P_Res_Internal_Asset_Update();
		// vip_info_list and popup stay null until their request has run: readers test for that.
		public P_Res_VIP_Info res_vip_info = new P_Res_VIP_Info();
		public P_Res_Popup res_popup = new P_Res_Popup();
		public P_Res_Facebook_Regist_Check res_facebook_regist_check = new P_Res_Facebook_Regist_Check();
		public P_Res_App_Shop_Product_List res_shop_product_list = new P_Res_App_Shop_Product_List { shop_coin = new List<obj_shop_product>(), shop_diamond = new List<obj_shop_product>(), shop_item = new List<obj_shop_product>(), shop_sale = new List<obj_shop_product>() };
		public P_Res_Lobby res_lobby_slot_list = new P_Res_Lobby { slots = new List<obj_slots>(), vips = new List<obj_slots>() };
		public P_Res_Game_Int r_game_int = new P_Res_Game_Int();
		public P_Res_Inbox_List res_inbox = new P_Res_Inbox_List();
		public P_Res_Gift_Send res_gift_send = new P_Res_Gift_Send();
		public P_Res_Gift_Open res_gift_open = new P_Res_Gift_Open();
		public P_Res_Open_All_Friends_Gift res_open_all_friends_gift = new P_Res_Open_All_Friends_Gift();
		public P_Res_News res_news = new P_Res_News();
		public P_Res_Inbox_Rank res_inbox_rank = new P_Res_Inbox_Rank();
		public P_Res_Noti_Reward res_noti_reward = new P_Res_Noti_Reward();
		public P_Res_App_Friends_Init res_app_friends_init = new P_Res_App_Friends_Init();
		public P_Res_App_Friends_List res_app_friends_list = new P_Res_App_Friends_List();
		public P_Res_Friends_Request_List res_friends_request = new P_Res_Friends_Request_List();
		public P_Res_Set_Or_Block_Friends res_set_or_block_friends = new P_Res_Set_Or_Block_Friends();
		public P_Res_Invite_Friend_To_Thema res_invite_friend_to_thema = new P_Res_Invite_Friend_To_Thema();
		public P_Res_Set_Like res_set_like = new P_Res_Set_Like();
		public P_Res_Share_Greeting res_share_greeting = new P_Res_Share_Greeting();
		public P_Res_Coinpack_List res_coinpack_list = new P_Res_Coinpack_List();
		public P_Res_Buy_Coinpack_For_Friend res_buy_coinpack_for_friend = new P_Res_Buy_Coinpack_For_Friend();
		public P_Res_Online_User res_online_user = new P_Res_Online_User();
		/// <summary>The friends list a Friends popup shows, grown page by page.</summary>
		public List<obj_app_friends_list> friend_list = new List<obj_app_friends_list>();

		public override void Awake()
		{
			isPersistant = true;
			base.Awake();
		}
	}
}
