/*
 * Wraps sixteen bonus-related server calls (lounge, daily and VIP bonuses, bonanza, roulette,
 * lotto and Vegas card features) in static methods that coroutines can wait on. Each private
 * request method builds a request object from the user id and access token in SV.MY_INFO and hands
 * it to HttpManager with a reply callback. The callback parses the reply JSON with the shared
 * jsonSettings and, on success, writes the result into HttpResponseManager.instance, where callers
 * read it once the coroutine finishes. Some callbacks also read earlier stored replies and send
 * analytics through TapjoyAnalyticController.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Game.UI;
using Game.Net;

namespace ZALDAREX.Casino
{
    /// <summary>
    /// Each bonus request follows one pattern: Req_X clears its flag and sends, _onX parses the
    /// reply, stores it only when err_msg is empty and sets the flag on any reply, and IE_Req_X
    /// yields every frame until the flag is set.
    /// </summary>
    public class Http_Bonus : Http_Default
    {
        /// <summary>
        /// One completion flag per request kind, all static and so shared by every caller. A flag
        /// is false from the moment its request is sent until its reply callback runs. Starting the
        /// same request again before the earlier reply arrives resets the flag, so whichever reply
        /// returns first ends every coroutine waiting on it.
        /// </summary>
        public static bool isDailyBonusLoaded = false;
        public static bool isBonanzaLoaded = false;
		public static bool isDailyVIPLoaded = false;
		public static bool isBonusExistCheckLoaded = false;
		public static bool isRouletteIndexLoaded = false;
		public static bool isRouletteProductListLoaded = false;
		public static bool isBuyRouletteProductLoaded = false;
		public static bool isRefillFreeKnifeLoaded = false;
		public static bool isGetRewardInRouletteLoaded = false;
		public static bool isLottoIndexLoaded = false;
		public static bool isBuyLottoTicketLoaded = false;
		public static bool isLottoRefillTicketLoaded = false;
        public static bool isVegasWinCardLoaded = false;
        public static bool isVegasWinCardThemaLoaded = false;
        public static bool isVegasWinCardRewardLoaded = false;
        
        
		#region 보너스 라운지 관련
		/// <summary>
		/// Declared inside its region rather than with the block above, but used in exactly the
		/// same way.
		/// </summary>
		public static bool isBonusLoungeLoaded = false;
		/// <summary>
		/// mdev and mver carry the same fixed values in every request built in this class. Only uid
		/// and actoken vary, and they are read from SV.MY_INFO when the request is built, so they
		/// reflect the login state at that moment.
		/// </summary>
		private static void Req_BonusLounge()
        {
			isBonusLoungeLoaded = false;
            var req = new P_Req_BonusLounge
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken
			};
			// The callback receives the reply as a plain object, and every handler here turns it
			// back into JSON text with ToString before parsing.
			HttpManager.instance.SetRequest(req, "get", _onBonusLounge);
		}
		private static void _onBonusLounge(System.Object m)
		{
            // This first parse is used only for the err_msg check.
            var res = JsonConvert.DeserializeObject<P_Res_BonusLounge>(m.ToString(), jsonSettings);
			// On a non-empty err_msg nothing is stored, but the flag is still set so the coroutine
			// waiting on it ends; error handling happens elsewhere.
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                // The reply is parsed again for each destination, so my_common and the
                // request-specific field hold two separate objects with equal content; changing
                // one does not change the other. my_common is overwritten by every successful
                // handler except the two Vegas card fetches, so it holds whichever of those
                // replies arrived last.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_BonusLounge>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_bonus_lounge = JsonConvert.DeserializeObject<P_Res_BonusLounge>(m.ToString(), jsonSettings);
            }
            isBonusLoungeLoaded = true;
		}
		/// <summary>
		/// Usable with StartCoroutine or yield return; it ends one frame after any reply, and after
		/// an error reply the previous result stays stored.
		/// </summary>
		public static IEnumerator IE_Req_BonusLounge()
		{
			// The request goes out on the first MoveNext, not when the iterator is created,
			// because an iterator method body runs only as it is advanced.
			Req_BonusLounge ();
			while(!isBonusLoungeLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region ?일 보너스 관련
		private static void Req_Daily_Bonus()
        {
			// Reset before sending, so a flag left true by an earlier reply cannot end the wait
			// early.
			isDailyBonusLoaded = false;
            var req = new P_Req_Daily_Bonus
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken
			};
			// Same flow as the lounge request: no extra parameters, reply stored in
			// res_daily_bonus.
			HttpManager.instance.SetRequest(req, "get", _onDailyBonus);
		}
		private static void _onDailyBonus(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Daily_Bonus>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Daily_Bonus>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_daily_bonus = JsonConvert.DeserializeObject<P_Res_Daily_Bonus>(m.ToString(), jsonSettings);
            }
            isDailyBonusLoaded = true;
		}
		/// <summary>
		/// Waits on isDailyBonusLoaded; an error reply leaves res_daily_bonus holding the previous
		/// result.
		/// </summary>
		public static IEnumerator IE_Req_Daily_Bonus()
		{
			Req_Daily_Bonus ();
			while(!isDailyBonusLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region 보너스 잔치 관련
		private static void Req_Bonanza()
        {
			isBonanzaLoaded = false;
            var req = new P_Req_Bonanza
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken
			};
			// Only the user fields are sent; the reply goes to res_bonanza.
			HttpManager.instance.SetRequest(req, "get", _onBonanza);
		}
		private static void _onBonanza(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Bonanza>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Bonanza>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_bonanza = JsonConvert.DeserializeObject<P_Res_Bonanza>(m.ToString(), jsonSettings);
            }
            isBonanzaLoaded = true;
		}
		public static IEnumerator IE_Req_Bonanza()
		{
			Req_Bonanza ();
			while(!isBonanzaLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region VIP 일일 보너스 관련
		private static void Req_Daily_VIP()
        {
			isDailyVIPLoaded = false;
            var req = new P_Req_Daily_VIP
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken
			};
			// The reply goes to res_daily_vip; nothing else is updated besides my_common.
			HttpManager.instance.SetRequest(req, "get", _onDailyVIP);
		}
		private static void _onDailyVIP(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Daily_VIP>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Daily_VIP>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_daily_vip = JsonConvert.DeserializeObject<P_Res_Daily_VIP>(m.ToString(), jsonSettings);
            }
            isDailyVIPLoaded = true;
		}
		public static IEnumerator IE_Req_Daily_VIP()
		{
			Req_Daily_VIP ();
			while(!isDailyVIPLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region 보너스 여부 확인 관련
		private static void Req_Bonus_Exist_Check()
        {
			isBonusExistCheckLoaded = false;
            var req = new P_Req_Bonus_Exist_Check
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken
			};
			// The reply goes to res_bonus_exist_check; this handler sends no analytics event.
			HttpManager.instance.SetRequest(req, "get", _onBonusExistCheck);
		}
		private static void _onBonusExistCheck(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Bonus_Exist_Check>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Bonus_Exist_Check>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_bonus_exist_check = JsonConvert.DeserializeObject<P_Res_Bonus_Exist_Check>(m.ToString(), jsonSettings);
            }
            isBonusExistCheckLoaded = true;
		}
		public static IEnumerator IE_Req_Bonus_Exist_Check()
		{
			Req_Bonus_Exist_Check ();
			while(!isBonusExistCheckLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region 룰렛 index 관련
		/// <summary>
		/// add_knife, pos and knife are copied into the request unchanged, with no range check
		/// here.
		/// </summary>
		private static void Req_Roulette_Index(int add_knife, int pos, int knife)
        {
			isRouletteIndexLoaded = false;
            var req = new P_Req_Roulette_Index
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken,
				add_knife = add_knife,
				pos = pos,
				knife = knife
			};
			HttpManager.instance.SetRequest(req, "get", _onRouletteIndex);
		}
		private static void _onRouletteIndex(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Roulette_Index>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Roulette_Index>(m.ToString(), jsonSettings);
                // _onGetRewardInRoulette later reads its knife counts from this stored reply, so
                // an index reply must have been stored before a reward reply is handled.
                HttpResponseManager.instance.res_roulette_index = JsonConvert.DeserializeObject<P_Res_Roulette_Index>(m.ToString(), jsonSettings);
            }
            isRouletteIndexLoaded = true;
		}
		public static IEnumerator IE_Req_Roulette_Index(int add_knife, int pos, int knife)
		{
			// The three arguments are captured by the iterator and forwarded only when it first
			// advances.
			Req_Roulette_Index (add_knife, pos, knife);
			while(!isRouletteIndexLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region 룰렛 상품 목록 관련
		private static void Req_Roulette_Product_List()
        {
			isRouletteProductListLoaded = false;
            var req = new P_Req_Roulette_Product_List
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken
			};
			HttpManager.instance.SetRequest(req, "get", _onRouletteProductList);
		}
		private static void _onRouletteProductList(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Roulette_Product_List>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Roulette_Product_List>(m.ToString(), jsonSettings);
                // _onBuyRouletteProduct searches this list for the price of a purchased product,
                // so the list should be loaded before a purchase is made.
                HttpResponseManager.instance.res_roulette_product_list = JsonConvert.DeserializeObject<P_Res_Roulette_Product_List>(m.ToString(), jsonSettings);
            }
            isRouletteProductListLoaded = true;
		}
		public static IEnumerator IE_Req_Roulette_Product_List()
		{
			Req_Roulette_Product_List ();
			while(!isRouletteProductListLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region 룰렛 상품 구입 관련
		private static void Req_Buy_Roulette_Product(string product_name, string open_type)
        {
			// The product name is stored before sending so the reply handler can find it again;
			// the reply itself is not used for the name.
			Singleton<GlobalGameModel>.Instance.lastPaymentProductId = product_name;

			isBuyRouletteProductLoaded = false;
            var req = new P_Req_Buy_Roulette_Product
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken,
				product_name = product_name,
				open_type = open_type
			};
			HttpManager.instance.SetRequest(req, "get", _onBuyRouletteProduct);
		}
		private static void _onBuyRouletteProduct(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Buy_Roulette_Product>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Buy_Roulette_Product>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_buy_roulette_product = JsonConvert.DeserializeObject<P_Res_Buy_Roulette_Product>(m.ToString(), jsonSettings);

				// Looks up the diamond price of the purchased product in the stored list. For
				// example, with a list of product "A" at 0 and product "B" at 30, buying "B" gives
				// diamond 30 and sends TrackEvent_Diamond(Roulette_Use, 1, 30).
				int diamond = 0;
				var productList = HttpResponseManager.instance.res_roulette_product_list.product_list;
				for(int i = 0, count = productList.Count; i < count; ++i)
				{
					if(productList[i].product_name == Singleton<GlobalGameModel>.Instance.lastPaymentProductId)
					{
						diamond = productList[i].diamond;
						break;
					}
				}

				// A name not found in the list, or a price of 0, leaves diamond at 0 and sends no
				// event. With duplicate names, the first match wins because of the break.
				if(diamond > 0)
				{
					TapjoyAnalyticController.Instance.TrackEvent_Diamond(TapjoyAnalyticController.DiamondType.Roulette_Use, 1, diamond);
				}
            }
            isBuyRouletteProductLoaded = true;
		}
		public static IEnumerator IE_Req_Buy_Roulette_Product(string product_name, string open_type)
		{
			// product_name and open_type are forwarded unchanged; the wait ends on any reply, as
			// with the other requests.
			Req_Buy_Roulette_Product (product_name, open_type);
			while(!isBuyRouletteProductLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region 무료 칼 지급 관련
		private static void Req_Refill_Knife()
        {
			isRefillFreeKnifeLoaded = false;
            var req = new P_Req_Refill_Knife
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken
			};
			// No parameters beyond the user fields; the reply goes to res_refill_knife.
			HttpManager.instance.SetRequest(req, "get", _onRefillFreeKnife);
		}
		private static void _onRefillFreeKnife(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Refill_Knife>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Refill_Knife>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_refill_knife = JsonConvert.DeserializeObject<P_Res_Refill_Knife>(m.ToString(), jsonSettings);

				// The knife counts reported here come from this refill reply itself, read back
				// from the field just stored.
				TapjoyAnalyticController.Instance.TrackEvent_Roulette_EarnFreeKnife(HttpResponseManager.instance.res_refill_knife.knife_1, HttpResponseManager.instance.res_refill_knife.knife_2, HttpResponseManager.instance.res_refill_knife.knife_3);
            }
            isRefillFreeKnifeLoaded = true;
		}
		public static IEnumerator IE_Req_Refill_Knife()
		{
			Req_Refill_Knife ();
			while(!isRefillFreeKnifeLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region 룰렛 보상 선택 관련
		private static void Req_Get_Reward_In_Roulette()
        {
			isGetRewardInRouletteLoaded = false;
            var req = new P_Req_Get_Reward_In_Roulette
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken
			};
			// No reward choice is sent; the request carries only the user fields.
			HttpManager.instance.SetRequest(req, "get", _onGetRewardInRoulette);
		}
		private static void _onGetRewardInRoulette(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Get_Reward_In_Roulette>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Get_Reward_In_Roulette>(m.ToString (), jsonSettings);
                HttpResponseManager.instance.res_get_reward_in_roulette = JsonConvert.DeserializeObject<P_Res_Get_Reward_In_Roulette>(m.ToString (), jsonSettings);

				// The knife counts come from the last stored roulette index reply, not from this
				// reply, while the coin amount comes from this reply's add_coin.
				// Req_Roulette_Index must therefore have succeeded before this handler runs.
				TapjoyAnalyticController.Instance.TrackEvent_Roulette_UseKnife(HttpResponseManager.instance.res_roulette_index.knife_1, HttpResponseManager.instance.res_roulette_index.knife_2, HttpResponseManager.instance.res_roulette_index.knife_3);
				TapjoyAnalyticController.Instance.TrackEvent_Roulette_EranCoin(1, HttpResponseManager.instance.res_get_reward_in_roulette.add_coin);
            }
            isGetRewardInRouletteLoaded = true;
		}
		public static IEnumerator IE_Req_Get_Reward_In_Roulette()
		{
			Req_Get_Reward_In_Roulette ();
			while(!isGetRewardInRouletteLoaded) yield return null;
			yield return null;
		}

		#endregion

		#region 로또 index 관련
		/// <summary>
		/// use_ticket is forwarded as given, with no check here.
		/// </summary>
		private static void Req_Lotto_Index(int use_ticket)
        {
			isLottoIndexLoaded = false;
            var req = new P_Req_Lotto_Index
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken,
				use_ticket = use_ticket
			};
			HttpManager.instance.SetRequest(req, "get", _onLottoIndex);
		}
		private static void _onLottoIndex(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Lotto_Index>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Lotto_Index>(m.ToString(), jsonSettings);
                // Stored in res_lotto_index; this handler sends no analytics event.
                HttpResponseManager.instance.res_lotto_index = JsonConvert.DeserializeObject<P_Res_Lotto_Index>(m.ToString(), jsonSettings);
            }
            isLottoIndexLoaded = true;
		}
		public static IEnumerator IE_Req_Lotto_Index(int use_ticket)
		{
			Req_Lotto_Index (use_ticket);
			while(!isLottoIndexLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region 로또 복권 구입 관련
		/// <summary>
		/// Unlike the roulette purchase, this sets no lastPaymentProductId and its handler sends no
		/// analytics event.
		/// </summary>
		private static void Req_Buy_Lotto_Ticket(string product_name)
        {
			isBuyLottoTicketLoaded = false;
            var req = new P_Req_Buy_Lotto_Ticket
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken,
				product_name = product_name
			};
			HttpManager.instance.SetRequest(req, "get", _onBuyLottoTicket);
		}
		private static void _onBuyLottoTicket(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Buy_Lotto_Ticket>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Buy_Lotto_Ticket>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_buy_lotto_ticket = JsonConvert.DeserializeObject<P_Res_Buy_Lotto_Ticket>(m.ToString(), jsonSettings);
            }
            isBuyLottoTicketLoaded = true;
		}
		public static IEnumerator IE_Req_Buy_Lotto_Ticket(string product_name)
		{
			// The wait ends on any reply; after an error, res_buy_lotto_ticket keeps its previous
			// value.
			Req_Buy_Lotto_Ticket (product_name);
			while(!isBuyLottoTicketLoaded) yield return null;
			yield return null;
		}
		#endregion

		#region 로또 무료 보급 관련
		private static void Req_Lotto_Refill_Ticket()
        {
			isLottoRefillTicketLoaded = false;
            var req = new P_Req_Lotto_Refill_Ticket
		    {
				mdev = 'A',
				mver = "23",
				uid = SV.MY_INFO.id,
				actoken = SV.MY_INFO.accessToken
			};
			// No parameters beyond the user fields; the reply goes to res_lotto_refill_ticket.
			HttpManager.instance.SetRequest(req, "get", _onLottoRefillTicket);
		}
		private static void _onLottoRefillTicket(System.Object m)
		{
            var res = JsonConvert.DeserializeObject<P_Res_Lotto_Refill_Ticket>(m.ToString(), jsonSettings);
			if (string.IsNullOrEmpty(res.err_msg))
		    {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Lotto_Refill_Ticket>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_lotto_refill_ticket = JsonConvert.DeserializeObject<P_Res_Lotto_Refill_Ticket>(m.ToString(), jsonSettings);
            }
            isLottoRefillTicketLoaded = true;
		}
		public static IEnumerator IE_Req_Lotto_Refill_Ticket()
		{
			Req_Lotto_Refill_Ticket ();
			while(!isLottoRefillTicketLoaded) yield return null;
			yield return null;
		}
        #endregion
        #region 라스베가스 카드 레벨 가져오기
        private static void Req_VegasWinCard()
        {
            isVegasWinCardLoaded = false;
            var req = new P_Req_VegasWinCard
            {
                mdev = 'A',
                mver = "23",
                uid = SV.MY_INFO.id,
                actoken = SV.MY_INFO.accessToken
            };
            // Same request shape as the others, but the handler below stores only
            // res_vegas_win_card.
            HttpManager.instance.SetRequest(req, "get", _onVegasWinCard);
        }
        private static void _onVegasWinCard(System.Object m)
        {
            var res = JsonConvert.DeserializeObject<P_Res_VegasWinCard>(m.ToString(), jsonSettings);
            if (string.IsNullOrEmpty(res.err_msg))
            {
                // Unlike most handlers here, this one leaves my_common untouched on success.
                HttpResponseManager.instance.res_vegas_win_card = JsonConvert.DeserializeObject<P_Res_VegasWinCard>(m.ToString(), jsonSettings);
            }
            isVegasWinCardLoaded = true;
        }
        public static IEnumerator IE_Req_VegasWinCard()
        {
            Req_VegasWinCard();
            while (!isVegasWinCardLoaded) yield return null;
            yield return null;
        }
        #endregion

        #region 라스베가스 카드슬롯 테마별 결과 가져오기
        private static void Req_Vegas_Win_Card_Thema(int m_type)
        {
            isVegasWinCardThemaLoaded = false;
            var req = new P_Req_VegasWinCardThema
            {
                mdev = 'A',
                mver = "23",
                uid = SV.MY_INFO.id,
                actoken = SV.MY_INFO.accessToken,
                m_type = m_type
            };
            // m_type is forwarded unchanged; the handler stores only res_vegas_win_card_thema and
            // leaves my_common as it was.
            HttpManager.instance.SetRequest(req, "get", _onVegasWinCardThema);
        }
        private static void _onVegasWinCardThema(System.Object m)
        {
            var res = JsonConvert.DeserializeObject<P_Res_VegasWinCardThema>(m.ToString(), jsonSettings);
            if (string.IsNullOrEmpty(res.err_msg))
            {
                HttpResponseManager.instance.res_vegas_win_card_thema = JsonConvert.DeserializeObject<P_Res_VegasWinCardThema>(m.ToString(), jsonSettings);
            }
            isVegasWinCardThemaLoaded = true;
        }
        public static IEnumerator IE_Req_Vegas_Win_Card_Thema(int m_type)
        {
            Req_Vegas_Win_Card_Thema(m_type);
            while (!isVegasWinCardThemaLoaded) yield return null;
            yield return null;
        }
        #endregion

        #region 라스베가스 카드슬롯 보상받기
        private static void Req_Vegas_Win_Card_Reward(int m_type, string ms_name)
        {
            isVegasWinCardRewardLoaded = false;
            var req = new P_Req_VegasWinCardReward
            {
                mdev = 'A',
                mver = "23",
                uid = SV.MY_INFO.id,
                actoken = SV.MY_INFO.accessToken,
                m_type = m_type,
                ms_name = ms_name
            };
            // m_type and ms_name are forwarded unchanged.
            HttpManager.instance.SetRequest(req, "get", _onVegasWinCardReward);
        }
        private static void _onVegasWinCardReward(System.Object m)
        {
            var res = JsonConvert.DeserializeObject<P_Res_VegasWinCardReward>(m.ToString(), jsonSettings);
            if (string.IsNullOrEmpty(res.err_msg))
            {
                // Of the three Vegas card handlers, only this reward handler also updates
                // my_common.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_VegasWinCardReward>(m.ToString(), jsonSettings);
                HttpResponseManager.instance.res_vegas_win_card_reward = JsonConvert.DeserializeObject<P_Res_VegasWinCardReward>(m.ToString(), jsonSettings);
            }
            isVegasWinCardRewardLoaded = true;
        }
        public static IEnumerator IE_Req_Vegas_Win_Card_Reward(int m_type, string ms_name)
        {
            // The arguments are captured by the iterator and sent only when it first advances; the
            // wait then ends one frame after any reply.
            Req_Vegas_Win_Card_Reward(m_type, ms_name);
            while (!isVegasWinCardRewardLoaded) yield return null;
            yield return null;
        }
        #endregion
    }
}
