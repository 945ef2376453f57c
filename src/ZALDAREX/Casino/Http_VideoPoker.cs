namespace ZALDAREX.Casino
{
	using System;
	using System.Collections.Generic;
	using Newtonsoft.Json;

	/// <summary>
	/// The video poker requests (Protocol_VideoPoker.cs). Each REQ_ clears its flag and sends; a good
	/// reply is stored in HttpResponseManager (and my_common) and then sets the flag. VideoPokerManager
	/// polls the flags.
	/// </summary>
	public class Http_VideoPoker : Http_Default
	{
		public static bool canContinuevideoPokerGame;
		public static bool isGameInitLoaded;
		public static bool isGameSceneLoaded;
		public static bool isDealLoaded;
		public static bool isDrawLoaded;
		public static bool isGambleSceneLoaded;
		public static bool isGambleSelectLoaded;
		public static bool isGambleCollectLoaded;

		static HttpResponseManager hrm { get { return HttpResponseManager.instance; } }

		/// <summary>No wait here (VideoPokerManager polls the flags); a good reply's header goes into my_common first.</summary>
		static void Send<T>(P_Req_Common req, Action<T, string> store) where T : P_Common_Info
		{
			Request<T>(req, (r, m) =>
			{
				hrm.my_common = r;
				store(r, m);
			});
		}

		/// <summary>
		/// The rule list and any unfinished game. A gamble left open (go_to 2) is put in r_gamble_scene
		/// too, since the resumed gamble window reads its bank and last cards from there.
		/// </summary>
		public static void REQ_GAME_INT()
		{
			isGameInitLoaded = false;
			Send<P_Res_Game_Int>(new P_Req_Game_Int(), (r, m) =>
			{
				hrm.r_game_int = r;
				canContinuevideoPokerGame = r.go_to != 0;
				if (r.go_to == 2)
					hrm.r_gamble_scene = new P_Res_Gamble_Scene { bank = r.go_data2.bank, last_card = r.go_data2.last_card ?? new List<string>() };
				isGameInitLoaded = true;
			});
		}

		public static void REQ_GAME_SCENE(int rule_num)
		{
			isGameSceneLoaded = false;
			Send<P_Res_Game_Scene>(new P_Req_Game_Scene { rule_num = rule_num }, (r, m) => { hrm.go_base = r; isGameSceneLoaded = true; });
		}

		public static void REQ_DEAL(int hands, int betLevel, int coinValue)
		{
			isDealLoaded = false;
			Send<P_Res_Deal>(new P_Req_Deal { hands_count = hands, bet_level = betLevel, coin_value = coinValue }, (r, m) => { hrm.r_deal = r; isDealLoaded = true; });
		}

		/// <summary>The draw reply is also kept whole in dict_Draw, whose "popup" holds any level-up.</summary>
		public static void REQ_DRAW(int hold1, int hold2, int hold3, int hold4, int hold5)
		{
			isDrawLoaded = false;
			Send<P_Res_Draw>(new P_Req_Draw { hold1 = hold1, hold2 = hold2, hold3 = hold3, hold4 = hold4, hold5 = hold5 }, (r, m) =>
			{
				hrm.r_draw = r;
				hrm.dict_Draw = JsonConvert.DeserializeObject<Dictionary<string, object>>(m);
				isDrawLoaded = true;
			});
		}

		public static void REQ_GAMBLE_SCENE()
		{
			isGambleSceneLoaded = false;
			Send<P_Res_Gamble_Scene>(new P_Req_Gamble_Scene(), (r, m) => { hrm.r_gamble_scene = r; isGambleSceneLoaded = true; });
		}

		public static void REQ_GAMBLE_SELECT(char select)
		{
			isGambleSelectLoaded = false;
			Send<P_Res_Gamble_Select>(new P_Req_Gamble_Select { select = select }, (r, m) => { hrm.r_gamble_select = r; isGambleSelectLoaded = true; });
		}

		/// <summary>The bank goes into the balance, which the reply's my_common carries.</summary>
		public static void REQ_GAMBLE_COLLECT()
		{
			isGambleCollectLoaded = false;
			Send<P_Common_Info>(new P_Req_Gamble_Collect(), (r, m) => isGambleCollectLoaded = true);
		}
	}
}
