using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZALDAREX.Casino {
	public class Protocol_Obj {
	}

	/// <summary>
	/// Base of every response object. Field names map one to one onto JSON keys, so keep the
	/// spelling exactly.
	/// </summary>
	public class res_err_msg : Game.Net.IModel
	{
		public string	message_id;
		public string	err_code;
		public string	err_msg;
	}

	/// <summary>
	/// Unsent numeric fields keep the zero defaults below rather than stale values.
	/// </summary>
	public class Common_Info : res_err_msg
	{
		public char		user_type;	// 0: 일반 , 1: 일반 + VIP 
		public int		level=0;
		public long		exp_now=0;
		public long		exp_next=0;
		public long		levelup_coin=0;
		public long		levelup_royal=0;
		public long		exp_all=0;
		/// <summary>
		/// A whole percent, so 45 means 45% of the way to the next level.
		/// </summary>
		public int		exp_per=0; // 퍼센트 단위
		public long		coin=0;
		public long		royal=0;
		public float	exp_double=0f;

		/// <summary>
		/// Read as a flag, not as a count.
		/// </summary>
		public long		vip=0;		// 가입 여부 판단 
		public string	vip_grade;
		public string	vip_name; // 초급, 중급...
		public string	vip_name_next;
		public float	vip_grade_gage=0f;
		public float	vip_grade_limit=0f;
		public float	vip_point_next=0f;
		public float	vip_grade_per;
		public long		vip_grade_levelup_reward=0;

		public long		social_gage = 0;
		public long		social_gage_max = 0;
		public long		social_gage_reward = 0;

		public long		total_spin_count;
	}

	//
	// 커먼 인포의 사용자 정보 강화 
	//
	public class obj_user_asset : Common_Info
	{
		public long		bigwin=0;
		public long		count_win=0;
		public long		count_spin=0;
		public int		present;
	}

	//
	// 유저 프로파일 
	//
	public class obj_user_profile : Common_Info {
		public string uid;
		public string fullname;
		public string userlink;
		public string email;
		public char		sex;
		public string loc;
		public string pic;
		public int f_rank=0;
	}



	//
	// Banner Meta
	//
	public class obj_banner {
		public string l_text;
		public string l_pic; //고객센터로 이동할경우
		public string l_type; //노출타입(N: 뉴스 C: 고객센터로 이동, P: 구매페이지이동)
		public string l_target; //type이 news의 경우 뉴스 번호, P의경우 상품번호, M의경우 머신번호
		/// <summary>
		/// A parameterless constructor is kept so the JSON deserializer can still build banners.
		/// </summary>
		public obj_banner() {
		}
		/// <summary>
		/// Packs the three parts into l_target as "type|room|themenum". For example ("M", "2",
		/// "15") gives "M|2|15". Any reader must split on '|' in that same order.
		/// </summary>
		public obj_banner(string type, string room, string themenum) { 
			// The builder is a shared static. Without clearing it first, text left from an earlier
			// use would appear before the new target.
			ExtensionMethods.sb.Clear ();
			ExtensionMethods.sb.Append(type);
			ExtensionMethods.sb.Append('|');
			ExtensionMethods.sb.Append(room);
			ExtensionMethods.sb.Append('|');
			ExtensionMethods.sb.Append(themenum);
			l_target  = ExtensionMethods.sb.ToString();
		}
	}

	//
	// 보낸 선물 리스트
	//
	public class obj_gift_list { 
		public int gift_idx;
		public string fid;
		public string fullname;
		public string pic;
		public string vip_grade;
		public string vip_name;
		public int gift_type;
		public long gift_amount;
		public int gift_payback;
		public int slot_idx;
		public int m_type; // 슬롯머신 종류
		public long total_bet;
	}

	//
	// 토너먼트 진행중 결과
	//
	public class obj_my_result {
		public int tm_idx;
		public int tm_num;
		public int m_type; // 슬롯머신 번호 
		public string date;
		public string rank;
		public long prize;
		public int tm_type; // 기본 1일 , 라이브 2 
	}

	//
	// 라이브 토너먼트 결과
	//
	public class obj_live_tm_res {
		public string date;
		public string rank;
		public float reward;
	}

	public class obj_slots_machine {
		public string slot_idx;
		public long jackpot;
		public long bet;
		/// <summary>
		/// '0' means normal and '1' means VIP. These are characters, not the numbers 0 and 1.
		/// </summary>
		public char degree; // 등급 (0: 일반 , 1: VIP )
		public int level; // 잠금 (0: 해금, 레벨업)
		/*
		m=미오픈(주황색 openlevel만 보임)
		o=오픈상태
		n=새 슬롯상태
		c=새 슬롯으로 바뀜
		u=업데이트가 필요
		d=다운로드필요(미지원)
		*/
		public string status;
		public string product_id; // 등급을 미리 풀어서 보여줄 목적으로 쓰임
		public string useable; // 구매가능여부(0: 불가능 1: )
		public char access; // 접근 가능 여부( 0: 불가능 1: 가능)
	}
	//
	// 슬롯머신을 실행하기전 토너먼트 팝업
	//
	/*
	"tm_idx": "", 토너먼트 인덱스
    "m_type": "", 슬롯머신 종류 
    "coin": "", 토너먼트 상금
    "rank": "", 내 토너먼트 순위
    "tm_type": "", 토너먼트 종류 ( 1: 일반 , 2: 라이브 )	
	 */
	public class obj_tm_popup {
		public int tm_idx; // 토너먼트 인덱스 
		public int m_type; // 슬롯머신 번호 
		public long coin; // 토너먼트 상금 
		public string rank; // 토너먼트 순위 
		// 토너먼트 타입 1: 일반 , 2: 라이브 
		public int tm_type; // 토너먼트 타입 
	}

	public class obj_tm_slots {
		public int		tm_idx;
		public int		m_type=0;
		public long		prize_pool;
		/// <summary>
		/// Compared as the characters '0' (coin) and '1' (royal).
		/// </summary>
		public char		entry_type; // 0 coin, 1 royal
		public long		entry_cost;
		public char		status;
		public int 		re_enter;
	}

	public class obj_tm_user_rank {
		public string		user_id;
		public string		pic;
		public string 		username;
		public int			internal_seq;
		public long			score;
		public int			me;
		public int 			prize;
		public int			done;
	}
	
	public class obj_all_rank {
		public int		seq;
		public string	fid;
		public int		level;
		public string	username;
		public string	pic;
		public long		coin;
	}

	// 무지개 
	public class obj_reel_effection {
		public List<int> reel;
		/// <summary>
		/// An array of lists, one list per index, with each list held separately.
		/// </summary>
		public List<int>[] symbol;
		
	}


	//
	// 당첨 정보 
	//
	public class obj_outcome_info {
		public string 	pay_simbol;
		public int		simbol_count;
		public int		pay_line_num;
		public List<int> 	pay_line_data;
		/// <summary>
		/// Read alongside pay_line_data, one entry for each position.
		/// </summary>
		public List<int>	pay_line_effect; // 이펙트의 종류에 대한 것으로 새로 추가된 필드 
		public int		multiple;
		public long		wager_amount;
		public string	pay_name;
		public List<string> symbol_data;
	}

	public class muliti_slot_info {
		public List<obj_reel_effection> effection;
		/// <summary>
		/// One list of symbol names per array slot. The matrix shape comes from the server.
		/// </summary>
		public List<string>[] matrix;
		public List<obj_outcome_info> outcome_info;
		public long		outcome_coin=0;
		public int		wprocmode=0;
		public List<int> wprocdata_1;
		/// <summary>
		/// Like wprocdata_1, but holds one list per array slot.
		/// </summary>
		public List<int>[] wprocdata_2;
		public List<int>[] wprocdata_3;
	}

	//
	// 럭키휠(팔아 마시는)
	//
	public class obj_popup
	{
		public int			index; // 상자 종류 , 1:럭키휠
		public long			coins; // 현재 보유 중인 코인 
		public string		info;  // 기간 or 스핀
		public string		spins; // 스핀 횟수
		public long			num;  // 상자 갯수
	}

    //
    // 데일리
    //
    public class obj_daily_info
    {
		public long			daily_coin;
		public int			img_step;

    }
    //
    // 사라진 카지노데일리
    //
	public class obj_coupon_noti
	{
		public char		type; // 타입 (1: 쿠폰 2: 쿠폰제외)
		public int      coupon_idx; // 코훈 인덱스(type이 1인 경우)
		public float    period_to; // 쿠폰 사용시간
		public float	expire_left; // 쿠폰 남은 시간
		public string   coupon_desc; // 코훈 설명
		public string   noti_desc;   // Notice desc
		public string	coupon_img; // 쿠폰 이미지(DB)
		public char  	vip_up;   // VIP up 여부
		public int		noti_status;  // 0 : 등록된 쿠폰이 없음, 1: 쿠폰 알릴 내용 있음, 2: 모든 공지를 확인 함
		public int		coupon_count; // 쿠폰 갯수 
	}


	//
	// 페이스북 친구 
	//
	public class obj_friends
	{
		public string fid;
		public string fullname;
		public string pic;
		/// <summary>
		/// Starts unselected for every friend built here.
		/// </summary>
		public bool isSelected=false;

	}

	//
	// 페이스북 챌린지
	//
	public class obj_invite_info
	{
		public string datamark;
		public int invite_cnt;
	}

	//
	// 라이브 토너먼트 팝업
	//
	public class obj_live_tm_popup {
		public string rank;
		public float reward;
	}

	public class obj_product_list {
		public string product_id;
		public long cash;
		public long coin;
		public long total_coin;
		public int add_per;
		public long add_coin;
		public long add_vip_point;
		public float final_vip_point;
		public string final_grade;
		public string final_membership;
		/// <summary>
		/// A jagged array, so each row can have its own length.
		/// </summary>
		public string[][] vip_graph_action;
	}
	public class obj_coupon {
		public string coupon_idx;
		public long time_left;
		public string coupon_img;
		public List<obj_product_list> product_list;
	}
	//
	// 페이스북 초대로 받음 
	//
	public class GIFT_OPEN : Common_Info
	{
		public int gift_type;
		public long gift_amount;
	}

	//
	// 슬롯머신 목록 
	//
	public class OBJ_TM_SLOTS {
		public int m_type=0;
		public string s_name;
		public string s_status;
		public int s_order=0;
		public int s_new_order=0;
		public int s_level=0;
		public string s_useable;
		public string assetBundleName; // SlotMachine_002
		/// <summary>
		/// Local download state starts false for every new entry. None of these flags are filled by
		/// the server.
		/// </summary>
		public bool isDownloaded=false;
		public string url;
		public bool isDownloading=false;
		public bool needToCheckDownloading=false;
		/// <summary>
		/// Stays null until a texture is assigned.
		/// </summary>
		public Texture2D themeImage=null;
		public char slots_type;
		public int slots_id=0;
		public int os_valid=0;
	}

	//
	// 랭킹 
	//
	public class obj_rank_list {
		public int		internal_seq=0;
		public string 	fid;
		public int 		level=0;
		public long 	exp=0;
		public float 	exp_data=0f;
		public string 	fullname;
		public string 	pic;
		public string	grade;
		public string	membership;
		public float	point=0f;
		public int		me=0;
	}

	//
	// Live tm 랭킹
	//
	public class obj_live_rank_list {
		public int		internal_seq=0;
		public string 	fid;
		public int 		level=0;
		public long		point=0;
		public string 	fullname;
		public string 	pic;
		public string	grade;
		public string	membership;
		public int		me=0;
	}

	//
	// Choose tm 랭킹
	//
	public class obj_choose_rank_list {
		public int		internal_seq=0;
		public string 	fid;
		public int 		level=0;
		public long		score=0;
		public string 	fullname;
		public string 	pic;
		public string	grade;
		public string	membership;
	}

	//
	// 샵 이벤트 - 딜상품
	//
	public class obj_shop_event_deal_product_list {
		public string product_id;
		public long cash;
		public long coin;
		public float add_vip_point;
		public string img_buy;
	}

	public class obj_mobile_notice {
		public int	num;
		public string subject;
		public string contents;
		public string uptime;
	}

	public class obj_xp_booster_product_list {
		public string product_id;
		public int	cash;
		public float timer;
	}
	
	public class obj_leader_board_ranking {
		public string num;	// 리더보드 순위 번호 
		public string uid;
		public long score;
		public string fullname;
		public string pic;
		public string name;
		public int internal_seq;
		public string m_type; // 해당하는 슬롯머신 번호 
		public string grade;			// VIP 등급 
		public string membership;	// VIP 명칭
	}

	//
	// 에이미 선물
	//
	public class obj_amys_gift {
		public char amy_type;
		public int num;
		public string title;
		public string contents;
		public char p_type;
		public long p_amount;
		public float time_left;
		public char icon_type;
	}

	//
	// 친구가 보낸 선물 리스트(이벤트 전용) 
	//
	public class obj_friends_gift {
		public int gift_idx;
		public string fid;
		public string fullname;
		public string pic;
		public string vip_grade;
		public string vip_name;
		public string title;
		public string contents;
		public int gift_type;
		public int gift_amount;
		/// <summary>
		/// '0' means the gift cannot be sent back. This is read as a character.
		/// </summary>
		public char gift_payback; // 다시 선물을 보낼 수 있는지 여부 0: 불가능 
		public int slot_idx;
		public int m_type; // 슬롯머신 종류
		public long total_bet;
		public int multiple;
	}

	public class obj_play_with_friends {
		public string title;

	}

	public class obj_vip_grade_list {
		public string grade;
		public string membership;
		public long point_limit;
		public long coinpack;
		public long levelup;
		public long s_gage;
		public long p_coin;
		public int  p_freespin;
		public long r_fanpage; 
		public long bonus_lobby;
		public float bonus_wheel;
		public long bonus_c_daily;
		public long bonus_s_daily;
		public long doulbe_xp;
		public int bet_limit;
		public long store;
		public int vip_coupon;
	}

	#region Video Poker Start
	/// <summary>
	/// Bundles the video poker rules, pay tables and rankings into one response record.
	/// </summary>
	public class Obj_Go_Base
	{
		public int rule_num;
		public List<int> bet_limit;
		public List<Obj_Pay_Table> pay_table;
		public List<Obj_Case_Count> case_count;
		public List<Obj_Naming> naming;
		public List<int> hands_cnt_list;
		public List<Obj_VideoPoker_Rank_list> rank_list;
	}

	public class Obj_Pay_Table
	{
		public int bet_level;
		/// <summary>
		/// One multiplier table for each bet_level.
		/// </summary>
		public List<Obj_Table> table;
	}

	public class Obj_Table
	{
		public string name;
		public int multiple;
	}

	public class Obj_Naming
	{
		public string name;
		public string long_name;
	}

	public class Obj_Go_Data1
	{
		public int hands_count;
		public int bet_level;
		public int coin_value;
		public List<string> cards;
		public string result;
		/// <summary>
		/// Positions for the client to pre-hold. Their meaning depends on the order of cards.
		/// </summary>
		public List<int> auto_hold;
	}

	public class Obj_Go_Data2
	{
		public long bank;
		public List<string> last_card;
	}

	public class Obj_Bet_Limit
	{
		public int bet_num;
		public long bet_min;
		public long bet_max;

	}

	public class Obj_VideoPoker_Rank_list
	{
		public int internal_seq;
		public string fid;
		public int level;
		public long score;
		public string fullname;
		public string pic;
		public string grade;
		public string membership;
	}

	public class Obj_Case_Count
	{
		public string name;
		public int count;
	}

	public class Obj_Draw_Hands
	{
		public string result;
		public List<string> hands;
		public List<int> info;
		public long win;
	}

	public class Obj_Video_Popup
	{
		public popup_levelup_info levelup;
		public popup_levelup_info biglevelup;

	}

	public class popup_levelup_info
	{
		public long coin;
		public int diamond;
		public int on_event;

	}

	public class popup_goodscore_info
	{
		public string type; // goodsample , levelup, bigwin , goodscore
		public long coin;
	}
	#endregion
	public class Obj_freespin
	{
		public int spin;
		public long bet;
		public long bet_price;
		/// <summary>
		/// A single character flag, compared by character value.
		/// </summary>
		public char use;
		public string[] vip_grade;
	}
}
