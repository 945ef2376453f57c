/*
 * Declares the request and reply messages for the bonus lounge, daily rewards, knife roulette,
 * lotto and Vegas win card calls, with ids 20010 to 20160 in steps of ten. Each request sets its
 * msgid in its constructor, so a new instance is ready to send. Every reply here extends
 * P_Common_Info. Besides its own fields, each reply therefore brings the error fields and the
 * player's level, money and VIP header, and several replies add nothing more.
 */
using System.Collections.Generic;

namespace ZALDAREX.Casino {
	//
	// Bonus lounge: refill countdowns of the roulette knives and lotto tickets
	//
	public class P_Req_BonusLounge : P_Req_Common
	{
		public P_Req_BonusLounge() {
			msgid = "20010";
		}
	}

	public class P_Res_BonusLounge : P_Common_Info
	{
		public float roulette;
		public float lotto;
	}

	public class P_Req_Daily_Bonus : P_Req_Common
	{
		public P_Req_Daily_Bonus() {
			msgid = "20020";
		}
	}

	public class P_Res_Daily_Bonus : P_Common_Info
	{
	}

	public class P_Req_Bonanza : P_Req_Common
	{
		public P_Req_Bonanza() {
			msgid = "20030";
		}
	}

	public class P_Res_Bonanza : P_Common_Info
	{
	}

	public class P_Req_Daily_VIP : P_Req_Common
	{
		public P_Req_Daily_VIP() {
			msgid = "20040";
		}
	}

	public class P_Res_Daily_VIP : P_Common_Info
	{
	}

	public class P_Req_Bonus_Exist_Check : P_Req_Common
	{
		public P_Req_Bonus_Exist_Check() {
			msgid = "20050";
		}
	}

	public class P_Res_Bonus_Exist_Check : P_Common_Info
	{
	}

	//
	// Knife roulette: the board (add_knife 0 reads it, 1 stabs hole pos with knife 1..3)
	//
	public class P_Req_Roulette_Index : P_Req_Common
	{
		public int add_knife;
		public int pos;
		public int knife;
		public P_Req_Roulette_Index() {
			msgid = "20060";
		}
	}

	public class P_Res_Roulette_Index : P_Common_Info
	{
		/// <summary>
		/// There is one value per knife number, 1 to 3: the same numbers that the request's knife
		/// field and the non-zero matrix entries use.
		/// </summary>
		public int knife_1;
		public int knife_2;
		public int knife_3;
		// per hole: 0 empty, else the knife (1..3) stabbed into it
		public int[] matrix = new int[0];
		/// <summary>
		/// The matrix above starts empty rather than null, so a reply without it reads as a board
		/// with no holes.
		/// </summary>
		public float refill_time;
		/// <summary>
		/// This is a long, like the other coin amounts; the collect call 20100 answers with
		/// add_coin.
		/// </summary>
		public long reward;
		// 0 the round goes on, 1 it is over until the reward is collected
		public int status;
	}

	public class P_Req_Roulette_Product_List : P_Req_Common
	{
		public P_Req_Roulette_Product_List() {
			msgid = "20070";
		}
	}

	public class P_Res_Roulette_Product_List : P_Common_Info
	{
		/// <summary>
		/// This list is not pre-filled, unlike the lotto lists, so a reply without product_list
		/// leaves it null.
		/// </summary>
		public List<obj_roulette_product> product_list;
	}

	public class obj_roulette_product
	{
		/// <summary>
		/// It matches the product_name field of P_Req_Buy_Roulette_Product.
		/// </summary>
		public string product_name;
		public int diamond;
	}

	public class P_Req_Buy_Roulette_Product : P_Req_Common
	{
		public string product_name;
		public string open_type;
		public P_Req_Buy_Roulette_Product() {
			msgid = "20080";
		}
	}

	public class P_Res_Buy_Roulette_Product : P_Common_Info
	{
	}

	public class P_Req_Refill_Knife : P_Req_Common
	{
		public P_Req_Refill_Knife() {
			msgid = "20090";
		}
	}

	public class P_Res_Refill_Knife : P_Common_Info
	{
		/// <summary>
		/// These are the same knife values and refill_time as in P_Res_Roulette_Index, without the
		/// board, reward or status.
		/// </summary>
		public int knife_1;
		public int knife_2;
		public int knife_3;
		public float refill_time;
	}

	public class P_Req_Get_Reward_In_Roulette : P_Req_Common
	{
		public P_Req_Get_Reward_In_Roulette() {
			msgid = "20100";
		}
	}

	public class P_Res_Get_Reward_In_Roulette : P_Common_Info
	{
		public long add_coin;
	}

	//
	// Lotto: use_ticket 0 reads the machine, 1 draws a ball
	//
	public class P_Req_Lotto_Index : P_Req_Common
	{
		public int use_ticket;
		public P_Req_Lotto_Index() {
			msgid = "20110";
		}
	}

	public class P_Res_Lotto_Index : P_Common_Info
	{
		public int ticket;
		public float refill_time;
		// 0 nothing won, 1 ball_res[0] is the prize
		public int status;
		// marks collected towards each jackpot (3 complete it)
		public int jp_1;
		public int jp_2;
		public int jp_3;
		/// <summary>
		/// jp_n_reward goes with jp_n: it is the prize of the jackpot whose marks jp_n counts.
		/// </summary>
		public long jp_1_reward;
		public long jp_2_reward;
		public long jp_3_reward;
		/// <summary>
		/// Both lists start empty, so a reply that leaves them out still gives zero products and no
		/// balls rather than null.
		/// </summary>
		public List<obj_lotto_product> product_list = new List<obj_lotto_product>();
		public List<obj_lotto_ball> ball_res = new List<obj_lotto_ball>();
	}

	public class obj_lotto_product
	{
		public string product_name;
		public int diamond;
		public int ticket;
	}

	public class obj_lotto_ball
	{
		// an ItemType name: C, D, J1, J2, J3
		public string p_type;
		/// <summary>
		/// This is a long, while LobbyHelper.GetItemFullNameInRewardForm takes a float quantity and
		/// casts it back to long for its text.
		/// </summary>
		public long p_amount;
	}

	public class P_Req_Buy_Lotto_Ticket : P_Req_Common
	{
		/// <summary>
		/// It matches the product_name of an obj_lotto_product.
		/// </summary>
		public string product_name;
		public P_Req_Buy_Lotto_Ticket() {
			msgid = "20120";
		}
	}

	public class P_Res_Buy_Lotto_Ticket : P_Common_Info
	{
		public int ticket;
	}

	public class P_Req_Lotto_Refill_Ticket : P_Req_Common
	{
		public P_Req_Lotto_Refill_Ticket() {
			msgid = "20130";
		}
	}

	public class P_Res_Lotto_Refill_Ticket : P_Common_Info
	{
		/// <summary>
		/// These are the same ticket and refill_time fields as in P_Res_Lotto_Index.
		/// </summary>
		public int ticket;
		public float refill_time;
	}

	public class P_Req_VegasWinCard : P_Req_Common
	{
		public P_Req_VegasWinCard() {
			msgid = "20140";
		}
	}

	public class P_Res_VegasWinCard : P_Common_Info
	{
	}

	public class P_Req_VegasWinCardThema : P_Req_Common
	{
		/// <summary>
		/// m_type numbers a slot machine, as in P_Req_Select_Slots and
		/// LobbySystemManager.DisaplyVegasWinCardSlot.
		/// </summary>
		public int m_type;
		public P_Req_VegasWinCardThema() {
			msgid = "20150";
		}
	}

	public class P_Res_VegasWinCardThema : P_Common_Info
	{
	}

	public class P_Req_VegasWinCardReward : P_Req_Common
	{
		public int m_type;
		public string ms_name;
		public P_Req_VegasWinCardReward() {
			msgid = "20160";
		}
	}

	public class P_Res_VegasWinCardReward : P_Common_Info
	{
	}
}
