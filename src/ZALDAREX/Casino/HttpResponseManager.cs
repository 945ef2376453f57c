/*
 * Keeps, on one singleton component, the latest reply object of each server request, one field per
 * reply type, plus friend_list and dict_Draw. Request code writes these fields and screens read
 * them. Friends.Load keeps the references held before a request and treats a field that still
 * holds one of them as no new page. So a reply counts as arrived only when a new object is
 * assigned, and filling the held object in place would go unseen there. The component is marked
 * persistent before its base Awake runs.
 */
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
		public P_Res_Select_Slots res_select_slots = new P_Res_Select_Slots();
		public P_Res_Facebook_Regist_Check res_facebook_regist_check = new P_Res_Facebook_Regist_Check();
		/// <summary>
		/// The shop reply starts with its four product lists empty, so shop_coin, shop_diamond,
		/// shop_item and shop_sale each count zero products rather than null before the shop has
		/// been asked.
		/// </summary>
		public P_Res_App_Shop_Product_List res_shop_product_list = new P_Res_App_Shop_Product_List { shop_coin = new List<obj_shop_product>(), shop_diamond = new List<obj_shop_product>(), shop_item = new List<obj_shop_product>(), shop_sale = new List<obj_shop_product>() };
		/// <summary>
		/// Likewise slots and vips start as empty lists, so both read as zero entries before the
		/// first lobby reply arrives.
		/// </summary>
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
		/// <summary>
		/// This field, res_friends_request and res_online_user are the three that Friends.Load
		/// compares by reference, so each new page must be a new object.
		/// </summary>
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
		public P_Res_Game_Scene go_base = new P_Res_Game_Scene();
		public P_Res_Deal r_deal = new P_Res_Deal();
		public P_Res_Draw r_draw = new P_Res_Draw();
		/// <summary>
		/// Unlike the typed fields, this one is a plain dictionary that starts empty, with no keys.
		/// </summary>
		public Dictionary<string, object> dict_Draw = new Dictionary<string, object>();
		public P_Res_Gamble_Scene r_gamble_scene = new P_Res_Gamble_Scene();
		public P_Res_Gamble_Select r_gamble_select = new P_Res_Gamble_Select();

		public P_Res_BonusLounge res_bonus_lounge = new P_Res_BonusLounge();
		public P_Res_Daily_Bonus res_daily_bonus = new P_Res_Daily_Bonus();
		public P_Res_Bonanza res_bonanza = new P_Res_Bonanza();
		public P_Res_Daily_VIP res_daily_vip = new P_Res_Daily_VIP();
		public P_Res_Bonus_Exist_Check res_bonus_exist_check = new P_Res_Bonus_Exist_Check();
		public P_Res_Roulette_Index res_roulette_index = new P_Res_Roulette_Index();
		// product_list stays null until the shop has asked for it once.
		public P_Res_Roulette_Product_List res_roulette_product_list = new P_Res_Roulette_Product_List();
		public P_Res_Buy_Roulette_Product res_buy_roulette_product = new P_Res_Buy_Roulette_Product();
		public P_Res_Refill_Knife res_refill_knife = new P_Res_Refill_Knife();
		public P_Res_Get_Reward_In_Roulette res_get_reward_in_roulette = new P_Res_Get_Reward_In_Roulette();
		public P_Res_Lotto_Index res_lotto_index = new P_Res_Lotto_Index();
		public P_Res_Buy_Lotto_Ticket res_buy_lotto_ticket = new P_Res_Buy_Lotto_Ticket();
		public P_Res_Lotto_Refill_Ticket res_lotto_refill_ticket = new P_Res_Lotto_Refill_Ticket();
		public P_Res_VegasWinCard res_vegas_win_card = new P_Res_VegasWinCard();
		public P_Res_VegasWinCardThema res_vegas_win_card_thema = new P_Res_VegasWinCardThema();
		public P_Res_VegasWinCardReward res_vegas_win_card_reward = new P_Res_VegasWinCardReward();

		public override void Awake()
		{
			// Set before base.Awake, in the same order as FacebookManager.Awake, so the flag is
			// already in place when the base's Awake runs.
			isPersistant = true;
			base.Awake();
		}
	}
}
