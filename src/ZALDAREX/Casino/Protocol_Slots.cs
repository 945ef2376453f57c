using UnityEngine;
using System.Collections.Generic;

namespace ZALDAREX.Casino {
	public class Protocol_Slots {
	}

	//
	// 슬롯머신 리스트 
	//
	public class P_Req_Lobby : P_Req_Common
	{
		public P_Req_Lobby() {
			msgid = "50010";
		}
	}
	
	public class P_Res_Lobby : P_Common_Info
	{
		public List<obj_slots> slots;
		public List<obj_slots> vips;
		public List<obj_slots> mySlots = new List<obj_slots>();

	}
	
	public class obj_slots
	{
		public int		m_type;
		public string	thema;
		public string	slots_type; // same / arena / white
		public string	jackpot_type; // B: 빅잭팟 , N: 노멀
		public string	status; // o: 오픈상태 n: 오픈상태인데 신규, u: 새버전 업데이트 , s: 쇼피지급항목, m: 미오픈상태이지만 클릭시 오픈요청
		public int		seq1; // 그룹 번호  (정렬용)
		public int		seq2; // 정렬 번호 (정렬용) 
		public int		lock_level;	// status가 m일 때만 유효하면 이 레벨이 되어야 언락된다 
		public int		lock_royal;	// 로얄 언락할 경우의 값 (0보다 큰 경우 보임)
		public long		betmax;
		public long		betmin;
		public char		version_chk;

		// 윗쪽이 서버에서 오는 파라메터
		// --------------------------------------------------
		public string   assetBundleName; //:  SlotMachine_002
		public float	downloadingRate; // 아직 다운 안받았으면  -1
		public bool		isDownloadStarted;
		public Texture2D tt_center;
		public Texture2D tt_bottom;
		public GameObject icon_prefab;
		public Spine.Unity.SkeletonDataAsset spine_icon;

        public bool isDownloading;
        public bool isDownloaded;
    }
	
	// 셀렉트 usp
	public class P_Req_Select_Slots : P_Req_Common
	{
		public int		m_type;
		public char		join_type;
		
		public P_Req_Select_Slots() {
			msgid = "50020";
		}
	}
	
	public class P_Res_Select_Slots : P_Common_Info
	{
		public int 		mission_n;
		public int		slots_x;		// 슬롯 세로 
		public int		slots_y;		// 슬롯 가로 
		public List<int>[] bet_arr;
		public int		payline;		// 몇 라인 
		public long		spin_idx;		// 스핀 인덱스 
		public string	next_status;	// 토너먼트 상태값 0: 오픈전 , 1: 오픈(참여 가능) , 2: 오픈( 참여 불가능 framework) , 3:종료 
		public int		next_spincnt;	// 스핀 갯수 (몇 회 이후 애니메이션 넘어 가는지 체크)
		public string	socket_valid;	// 소켓 사용 여부를 체크 
		public string   socket_ip;	
		public int 		socket_port;
		
	}
	
	// Get jackpot
	public class P_Req_Get_Jackpot : P_Req_Common
	{
		public int		m_type;
		public long		bet;
		public P_Req_Get_Jackpot() {
			msgid = "50030";
		}
	}
	
	public class P_Res_Get_Jackpot : P_err_msg
	{
		public long		jackpot;
		public int[] 	booster;
	}
	
	//
	// Spin Request 
	//
	public class P_Req_Spin : P_Req_Common
	{
		public int		m_type;
		public long		bet;
		public long		spin_idx;	// 스핀 시작할 때 인덱스 값
        public int      fakemode;

		public int		w_pettern;

		public P_Req_Spin() {
			msgid = "50040";
		}
	}
	
	public class P_Res_Spin : P_Common_Info
	{
	}

	//
	// 배너 정보 얻어옴
	//
	public class P_Req_Get_Banner : P_Req_Common
	{
		public P_Req_Get_Banner() {
			msgid = "50050";
		}
	}

	public class P_Res_Get_Banner : P_Common_Info
	{
		public List<obj_get_banner> banner;
	}

	public class obj_get_banner {
		public string pic;
		public string l_type;
		public string l_target;
	}

	//
	// 새로고침 시 메시지 
	//
	/*
	 "coin":		""
	 "noti_list": 	"fid": "",
 			 		"nick": "", 
 			 		"msg_type": "",
 			 		"msg_desc": "",	
 			 		"g_type": "",
 			 		"m_type": "",
 			 		"s_name": ""  
	 */
	
	public class P_Req_Refresh_Notice : P_Req_Common
	{
		public P_Req_Refresh_Notice() {
			msgid = "50060";
		}
	}
	
	public class P_Res_Refresh_Notice : P_Common_Info
	{
		public int coin; // 기본값 -1 , 내 코인 갯수 
		public List<obj_refresh_notice> noti_list;
		public List<string> welcome_msg;
	}
	
	public class obj_refresh_notice
	{
		public int fid;
		public string nick;
		public string msg_type;
		public string msg_desc;
		public string g_type;
		public int m_type;
	}
	
	//
	// 잭팟 리스트 메시지 
	//
	
	/*
	"slot_idx": 	"", 
	"slot_type":	"A", 
	"slot_useable":	"0 ^^ 22", 
	"jackpot":		253286379,
	"bet":			500
	 */
	
	public class P_Req_Jackpot_List : P_Req_Common
	{
		public P_Req_Jackpot_List() {
			msgid = "50070";
		}
	}
	
	public class P_Res_Jackpot_List : P_Common_Info
	{
		public List<obj_jackpotlist_info> slots;
	}
	
	public class obj_jackpotlist_info {
		public int m_type;
		public long  jackpot;
		public List<long> booster;
	}

	//
	// 해당 슬롯 머신이 열렸는지 연다면 잭팟 소리를 또 울려 줘라~
	//
	/*
	 req_type: 슬롯오픈 시 어떠한 상황인지 구분
		"3": 뉴스 타입, 
		"4": 잭팟타입
		"2": 이니셜 타입
	 */
	public class P_Req_Noti_News_Jackpot : P_Req_Common
	{
		public char req_type;
		public P_Req_Noti_News_Jackpot() {
			msgid = "50080";
		}
	}



}
