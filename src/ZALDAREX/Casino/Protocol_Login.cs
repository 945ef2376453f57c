/*
 * Defines P_Req_Common, the base of every request class here, and the login, profile, device and
 * reward messages built on it. P_Req_Common holds the uid, actoken, msgid, mdev and mver fields
 * and defaults msgid to 10000. Each subclass constructor overwrites msgid with its own code in the
 * 10010 to 10140 range, so a request's code is set when it is constructed. Responses derive from
 * either P_Common_Info or P_err_msg. Nested obj_ classes group related profile data, and several
 * of them are reused across responses.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace ZALDAREX.Casino {
	public class Protocol_Login {
	}

	//
	// 공통 요청
	//
	public class P_Req_Common : Game.Net.IModel
	{
		/// <summary>
		/// uid and actoken share names with the fields returned by P_Res_Guest_Login and
		/// P_Res_Facebook_Login.
		/// </summary>
		public string uid;
		public string actoken;
		/// <summary>
		/// Every subclass constructor assigns this after the base constructor sets 10000, so only a
		/// bare P_Req_Common keeps 10000.
		/// </summary>
		public string msgid;
		public char mdev;
		public string mver;
		public P_Req_Common() {
			msgid = "10000";
		}
	}

	public class P_Res_Common : P_Common_Info
	{
	}

	//
	// 회원 가입
	//
	public class P_Req_Guest_Registration : P_Req_Common
	{
		public P_Req_Guest_Registration() {
			msgid = "10010";
		}
	}

	/// <summary>
	/// Derives from P_err_msg rather than P_Common_Info, and returns the password field that
	/// P_Req_Guest_Login carries.
	/// </summary>
	public class P_Res_Guest_Registration : P_err_msg
	{
		public string uid;
		public string password;
		public long regtime;
		public long reg_bonus;
	}

	//
	// Guest Login
	//
	public class P_Req_Guest_Login : P_Req_Common
	{
		public string password;
		public P_Req_Guest_Login() {
			msgid = "10020";
		}
	}

	public class P_Res_Guest_Login : P_Common_Info
	{
		public string uid;
		public string pic;
		public string actoken;
		/// <summary>
		/// svrstamp is a long here but a string in P_Res_Facebook_Login, so code reading either
		/// response must handle each type on its own.
		/// </summary>
		public long svrstamp;
		public string chat_filter_file;
		public List<string> welcome_msg;
	}

	//
	// Facebook Login
	//
	public class P_Req_Facebook_Login : P_Req_Common
	{
		public string fb_session_key;
		public P_Req_Facebook_Login() {
			msgid = "10030";
		}
	}

	public class P_Res_Facebook_Login : P_Common_Info
	{
		public string uid;
		public string pic;
		public string actoken;
		public string svrstamp;
		public long regtime;
		public string chat_filter_file;
		public long reg_bonus;
		public List<string> welcome_msg;
	}

	//
	// 프로파일 수정 
	//
	public class P_Req_Update_Profile : P_Req_Common
	{
		public string in_nick;
		public string in_sex;
		public string in_talk;
		public int in_b_year;
		public string in_pic;
		public P_Req_Update_Profile() {
			msgid = "10040";
		}
	}

	public class P_Res_Update_Profile : P_Common_Info
	{
		public int age;
	}

	// 
	// 게스트 이용자가 페이스북 로그인(연동)
	//
	public class P_Req_Add_FacebookInfo_In_Guest : P_Req_Common
	{
		/// <summary>
		/// Carries the same fb_session_key field as P_Req_Facebook_Login and
		/// P_Req_Facebook_Regist_Check, and its response returns merge_bonus.
		/// </summary>
		public string fb_session_key;
		public P_Req_Add_FacebookInfo_In_Guest() {
			msgid = "10050";
		}
	}

	public class P_Res_Add_FacebookInfo_In_Guest : P_Common_Info
	{
		public long merge_bonus;
	}

	//
	// 유저 프로파일 보기
	//
	public class P_Req_User_Profile_View : P_Req_Common
	{
		public string fid;
		public P_Req_User_Profile_View() {
			msgid = "10060";
		}
	}

	/// <summary>
	/// Groups its data into five nested obj_ types. obj_f_baseinfo, obj_f_vip_info and
	/// obj_f_resource are reused by P_Res_Facebook_Regist_Check, and obj_social_info by
	/// P_Res_Get_Social_Reward.
	/// </summary>
	public class P_Res_User_Profile_View : P_err_msg
	{
		public int btn_like;
		public int btn_share;
		public char conn_device;
		public char in_game;
		public int in_thema;
		public string talk;
		public obj_f_baseinfo f_baseinfo;
		public obj_f_vip_info f_vip;
		public obj_social_info f_social;
		public obj_f_resource f_resource;
		public obj_f_score f_score;
	}

	public class obj_f_baseinfo
	{
		public string fid;
		public string first_name;
		public string last_name;
		public string nick;
		public string gender;
		public string country;
		public string locale;
		public string pic;
		public int age;
		public int birth_y;
	}

	public class obj_f_vip_info
	{
		public string vip_cardnum;
		public string vip_grade;
		public string vip_name;
		public long vip_all;
		public long vip_now;
		public long vip_next;
		public float vip_per;
		public string vip_name_next;
	}

	public class obj_social_info
	{
		public long social_all;
		public long social_now;
		public long social_next;
		public float social_per;
		public int social_reward;
		public int level;
		public long honor;
		public long share;
		public long likes;
	}

	public class obj_f_resource
	{
		public long exp;
		public int level;
		public long coin;
		/// <summary>
		/// diamond is an int here, while P_Res_Get_Social_Reward.rcv_diamond and
		/// P_Res_Open_All_Friends_Gift.diamond are long.
		/// </summary>
		public int diamond;
	}

	public class obj_f_score
	{
		public long win_all;
		public long spin_all;
		public long spin_win;
		public long spin_getmoney;
		public long spin_highscore;
		public long vpoker_all;
		public long vpoker_win;
		public long vpoker_getmoney;
		public long vpoker_highscore;
	}

	//
	// 디바이스 변경 요청
	//
	public class P_Req_Change_Device_Req : P_Req_Common
	{
		public P_Req_Change_Device_Req() {
			msgid = "10070";
		}
	}

	public class P_Res_Change_Device_Req : P_err_msg
	{
		/// <summary>
		/// device_str has the same name as the field sent by P_Req_Change_Device_Input and
		/// P_Req_Login_Others_Info.
		/// </summary>
		public string device_str;
		public long period;
	}

	//
	// 디바이스 복구 요청 
	//
	public class P_Req_Change_Device_Input : P_Req_Common
	{
		public string device_str;
		public P_Req_Change_Device_Input() {
			msgid = "10080";
		}
	}

	public class P_Res_Change_Device_Input : P_err_msg
	{
		public int res;
		/// <summary>
		/// uid is an int in this response but a string in P_Req_Common and in the registration and
		/// login responses.
		/// </summary>
		public int uid;
		public string password;
	}

	//
	// 소셜 게이지 보상 요청
	//
	public class P_Req_Get_Social_Reward : P_Req_Common
	{
		public P_Req_Get_Social_Reward() {
			msgid = "10090";
		}
	}

	public class P_Res_Get_Social_Reward : P_Common_Info
	{
		public obj_social_info f_social;
		public long rcv_coin;
		public long rcv_diamond;
	}

	//
	// 로비 접속 후 초기 1회 실행 
	//
	public class P_Req_Login_Others_Info : P_Req_Common
	{
		public string device_str;
		public P_Req_Login_Others_Info() {
			msgid = "10100";
		}
	}

	public class P_Res_Login_Others_Info : P_err_msg
	{
		public int bonus;
		public int inbox;
		/// <summary>
		/// obj_news_list holds a single int per category, named like the three lists of P_Res_News
		/// (event_list against events).
		/// </summary>
		public obj_news_list news_list;
		public int mission;
		public obj_roulette roulette;
	}

	public class obj_news_list
	{
		public int maintenance;
		public int update;
		public int event_list;
	}

	public class obj_roulette
	{
		public int doll;
	}

	//
	// 자산 업데이트
	//
	public class P_Req_Internal_Asset_Update : P_Req_Common
	{
		public P_Req_Internal_Asset_Update() {
			msgid = "10110";
		}
	}

	public class P_Res_Internal_Asset_Update : P_err_msg
	{
		public char asset_check;
		public string asset_url;
		public string market_url;
		/// <summary>
		/// pre_thema has no initializer, so it is null until assigned.
		/// </summary>
		public List<int> pre_thema;
	}

	//
	// VIP 정보 얻기 
	//
	public class P_Req_VIP_Info : P_Req_Common
	{
		public P_Req_VIP_Info() {
			msgid = "10120";
		}
	}

	public class P_Res_VIP_Info : P_Common_Info
	{
		/// <summary>
		/// Every value in obj_vip_info_list, including total_point, is a string, so numeric use
		/// needs parsing.
		/// </summary>
		public List<string> vip_info_title;
		public List<obj_vip_info_list> vip_info_list;
	}

	public class obj_vip_info_list
	{
		public string membership;
		public string total_point;
		public string per_addcoin;
		public string per_daily_reward;
		public string friend_gift;
		public string bonanza_coin;
	}

	//
	// 팝업 얻기 
	//
	public class P_Req_Popup : P_Req_Common
	{
		public P_Req_Popup() {
			msgid = "10130";
		}
	}

	public class P_Res_Popup : P_Common_Info
	{
		public List<obj_Popup_List> popup;
	}

	public class obj_Popup_List
	{
		public string image;
		/// <summary>
		/// link_cnt is stored apart from link_arr, and nothing in this class derives one from the
		/// other.
		/// </summary>
		public int link_cnt;
		public List<obj_Popup_array> link_arr;
	}

	public class obj_Popup_array
	{
		/// <summary>
		/// Same l_type and l_target pair as obj_news.
		/// </summary>
		public string l_type;
		public string l_target;
	}

	//
	// 페이스북 로그인 해본적 있는지 물어본다 
	//
	public class P_Req_Facebook_Regist_Check : P_Req_Common
	{
		public string fb_session_key;
		public P_Req_Facebook_Regist_Check() {
			msgid = "10140";
		}
	}

	public class P_Res_Facebook_Regist_Check : P_err_msg
	{
		public string uid;
		public obj_f_baseinfo f_baseinfo;
		public obj_f_vip_info f_vip;
		public obj_f_resource f_resource;
	}
}
