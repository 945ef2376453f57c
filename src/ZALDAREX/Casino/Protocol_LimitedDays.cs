/*
 * Request and response message types for the gift, news, ranking and notice-reward calls. Each
 * request class derives from P_Req_Common and, in its constructor, overwrites the inherited msgid
 * with its own code (30010 to 30070, a different one per class). Each response derives from
 * P_Common_Info and adds only that call's fields. The obj_ classes are the element types of the
 * response lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALDAREX.Casino
{
	// 이벤트 페이지 진입시 읽어 온다
	public class P_Req_Open_All_Friends_Gift : P_Req_Common
	{
		public P_Req_Open_All_Friends_Gift() {
			// The base constructor has already set msgid to 10000, and this body runs after it, so
			// a new instance carries 30040.
			msgid = "30040";
		}
	}

	public class P_Res_Open_All_Friends_Gift : P_Common_Info
	{
		public long coin;
		public long diamond;
	}

	public class P_Req_News : P_Req_Common
	{
		public P_Req_News() {
			msgid = "30050";
		}
	}

	public class P_Res_News : P_Common_Info
	{
		public List<obj_news> maintenance;
		public List<obj_news> update;
		public List<obj_news> events;
	}

	public class obj_news {
		public int num;
		public string title;
		public string description;
		public string image;
		public string link_idx;
		public string contents; 
		public string expire_time;
		public string l_type;
		public string l_target;
		public int seq;
	}

	public class P_Req_Inbox_Rank : P_Req_Common
	{
		public int rank;
		public P_Req_Inbox_Rank() {
			msgid = "30060";
		}
	}

	public class P_Res_Inbox_Rank : P_Common_Info
	{
		/// <summary>
		/// Uses the same obj_rank element type as rank, so one row type serves both lists.
		/// </summary>
		public List<obj_rank> my_rank;
		public List<obj_rank> rank;
	}

	public class obj_rank
	{
		public int rank;
		public string uid;
		public string nick;
		public string pic;
		public long coin;
		public int m_type;
		public string vip_grade;
		public string vip_point;
	}

	public class P_Req_Noti_Reward : P_Req_Common
	{
		public int push_num;
		public P_Req_Noti_Reward() {
			msgid = "30070";
		}
	}

	public class P_Res_Noti_Reward : P_Common_Info
	{
		public string p_type;
		public int p_amount;
	}

	public class P_Req_Inbox_List : P_Req_Common
	{
		public char inbox_type;	// inbox category (p_cate)
		public P_Req_Inbox_List() {
			msgid = "30010";
		}
	}

	public class P_Res_Inbox_List : P_Common_Info
	{
		/// <summary>
		/// Starts as an empty list, unlike the other response lists in this file, which stay null
		/// until assigned.
		/// </summary>
		public List<obj_inbox> inbox_list = new List<obj_inbox>();
	}

	public class obj_inbox
	{
		public int idx;
		public string fid;		// sender
		public string nick;
		public char p_cate;
		public string p_type;	// C: coins
		public long p_amount;
	}

	public class P_Req_Gift_Send : P_Req_Common
	{
		public char p_cate;
		public string fid_list;
		public P_Req_Gift_Send() {
			msgid = "30020";
		}
	}

	/// <summary>
	/// Adds no fields, so only the inherited ones are available.
	/// </summary>
	public class P_Res_Gift_Send : P_Common_Info
	{
	}

	public class P_Req_Gift_Open : P_Req_Common
	{
		public string idx_list;	// "1|2"
		public P_Req_Gift_Open() {
			msgid = "30030";
		}
	}

	public class P_Res_Gift_Open : P_Common_Info
	{
		public long coin;		// coins received
	}

	public class Protocol_LimitedDays : MonoBehaviour
	{
		void Start() {
		}

		void Update() {
		}
	}
}
