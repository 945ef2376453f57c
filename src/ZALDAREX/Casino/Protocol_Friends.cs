/*
 * Declares the friends messages, with ids 40010 to 40100 in steps of ten. Each request sets its
 * msgid in its constructor, and every reply extends P_Common_Info for the error fields and the
 * player header. The request-list and online-user replies reuse P_Res_App_Friends_List, so they
 * share its friend_list and friend_cnt shape. Several friends at once go out as one fid_list
 * string, while a coin pack gift names a single fid.
 */
using System.Collections.Generic;

namespace ZALDAREX.Casino {
	//
	// App friends init (Facebook session)
	//
	public class P_Req_App_friends_Init : P_Req_Common
	{
		public string fb_session_key;
		public P_Req_App_friends_Init() {
			msgid = "40010";
		}
	}

	public class P_Res_App_Friends_Init : P_Common_Info
	{
	}

	//
	// Friends list (one page)
	//
	public class P_Req_App_friends_List : P_Req_Common
	{
		/// <summary>
		/// Results come in pages of limit entries; with friend_cnt as the total, 45 friends at a
		/// limit of 20 fill 3 pages (20, 20 and 5).
		/// </summary>
		public int pg;
		public int limit;
		public char sortkey;
		public P_Req_App_friends_List() {
			msgid = "40020";
		}
	}

	public class P_Res_App_Friends_List : P_Common_Info
	{
		/// <summary>
		/// The list starts empty, so a reply without friend_list deserializes to zero friends, not
		/// null.
		/// </summary>
		public List<obj_app_friends_list> friend_list = new List<obj_app_friends_list>();
		public int friend_cnt;		// total count
	}

	public class obj_app_friends_list
	{
		public string fid;
		public string nick;
		public long coin;
		public string grade;
		public int online;		// 1: online
		public string pic;		// url or profile number
		public bool isSelected;	// client side only
	}

	//
	// Friends who follow me
	//
	public class P_Req_Friends_Request_List : P_Req_Common
	{
		public int pg;
		public int limit;
		public P_Req_Friends_Request_List() {
			msgid = "40030";
		}
	}

	/// <summary>
	/// It reuses the friends list reply, so it has friend_list and friend_cnt as well.
	/// </summary>
	public class P_Res_Friends_Request_List : P_Res_App_Friends_List
	{
	}

	//
	// Follow ('Y') or unfollow
	//
	public class P_Req_Set_Or_Block_Friends : P_Req_Common
	{
		public string fid_list;	// "a|b"
		public char mode;
		public P_Req_Set_Or_Block_Friends() {
			msgid = "40040";
		}
	}

	public class P_Res_Set_Or_Block_Friends : P_Common_Info
	{
	}

	public class P_Req_Invite_Friend_To_Thema : P_Req_Common
	{
		/// <summary>
		/// This uses the same joined "a|b" form as fid_list in P_Req_Set_Or_Block_Friends.
		/// </summary>
		public string fid_list;
		public char g_type;
		/// <summary>
		/// m_type numbers a machine, as in P_Req_Select_Slots.
		/// </summary>
		public int m_type;
		public P_Req_Invite_Friend_To_Thema() {
			msgid = "40050";
		}
	}

	public class P_Res_Invite_Friend_To_Thema : P_Common_Info
	{
	}

	public class P_Req_Set_Like : P_Req_Common
	{
		public string fid_list;
		public P_Req_Set_Like() {
			msgid = "40060";
		}
	}

	public class P_Res_Set_Like : P_Common_Info
	{
	}

	public class P_Req_Share_Greeting : P_Req_Common
	{
		public int greet_num;
		public P_Req_Share_Greeting() {
			msgid = "40070";
		}
	}

	public class P_Res_Share_Greeting : P_Common_Info
	{
	}

	//
	// Coin packs to give a friend
	//
	public class P_Req_Coinpack_List : P_Req_Common
	{
		public P_Req_Coinpack_List() {
			msgid = "40080";
		}
	}

	public class P_Res_Coinpack_List : P_Common_Info
	{
		public List<obj_coinpack> product_list = new List<obj_coinpack>();
	}

	public class obj_coinpack
	{
		public string product_name;
		public long coin;
		public int diamond;
	}

	public class P_Req_Buy_Coinpack_For_Friend : P_Req_Common
	{
		/// <summary>
		/// This is a single friend id, not the joined fid_list form.
		/// </summary>
		public string fid;
		public string product_name;
		public P_Req_Buy_Coinpack_For_Friend() {
			msgid = "40090";
		}
	}

	public class P_Res_Buy_Coinpack_For_Friend : P_Common_Info
	{
	}

	//
	// Online users
	//
	public class P_Req_Online_User : P_Req_Common
	{
		public P_Req_Online_User() {
			msgid = "40100";
		}
	}

	/// <summary>
	/// It has the same list shape as P_Res_App_Friends_List.
	/// </summary>
	public class P_Res_Online_User : P_Res_App_Friends_List
	{
	}
}
