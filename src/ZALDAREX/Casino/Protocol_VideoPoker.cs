using UnityEngine;
using System.Collections.Generic;

namespace ZALDAREX.Casino {
	//
	// Video poker entry: the rule tables the lobby lists
	//
	public class P_Req_Game_Int : P_Req_Common
	{
		public P_Req_Game_Int() {
			msgid = "60010";
		}
	}

	public class P_Res_Game_Int : P_Common_Info
	{
		public List<obj_vp_rule> rule_list = new List<obj_vp_rule>();
		// An unfinished game: 0 none, 1 a dealt hand waiting for the draw (go_data1), 2 a gamble (go_data2)
		public int go_to;
		public Obj_Go_Data1 go_data1;
		public Obj_Go_Data2 go_data2;
	}

	public class obj_vp_rule
	{
		public int		rule_num;
		public string	assetBundleName;

		// Set by the client while the bundles load
		public float	downloadingRate = -1;
		public Texture2D tt_center;
		public Texture2D tt_bottom;
		public GameObject icon_prefab;
	}

	//
	// Video poker table: its rules and pay tables
	//
	public class P_Req_Game_Scene : P_Req_Common
	{
		public int rule_num;
		public P_Req_Game_Scene() {
			msgid = "60020";
		}
	}

	public class P_Res_Game_Scene : P_Common_Info
	{
		public Obj_Go_Base go_base;
	}

	//
	// Deal: five cards for the bet (hands x level x coin value); the reply id 60031 counts as a spin
	//
	public class P_Req_Deal : P_Req_Common
	{
		public int hands_count;
		public int bet_level;
		public int coin_value;
		public P_Req_Deal() {
			msgid = "60030";
		}
	}

	public class P_Res_Deal : P_Common_Info
	{
		public List<string> cards = new List<string>();
		public List<int> auto_hold = new List<int>();
	}

	//
	// Draw: the held cards (1 = held) stay in every hand, the others are replaced
	//
	public class P_Req_Draw : P_Req_Common
	{
		public int hold1, hold2, hold3, hold4, hold5;
		public P_Req_Draw() {
			msgid = "60040";
		}
	}

	public class P_Res_Draw : P_Common_Info
	{
		public List<Obj_Draw_Hands> draw_hands = new List<Obj_Draw_Hands>();
		public long get_coin;
		public List<Obj_Case_Count> case_count = new List<Obj_Case_Count>();
	}

	//
	// Gamble: the win becomes the bank; a guess of colour (R/B) doubles it, of suit (S/H/D/C) quadruples it
	//
	public class P_Req_Gamble_Scene : P_Req_Common
	{
		public P_Req_Gamble_Scene() {
			msgid = "60050";
		}
	}

	public class P_Res_Gamble_Scene : P_Common_Info
	{
		public long bank;
		public List<string> last_card = new List<string>();
	}

	public class P_Req_Gamble_Select : P_Req_Common
	{
		public char select;
		public P_Req_Gamble_Select() {
			msgid = "60060";
		}
	}

	public class P_Res_Gamble_Select : P_Common_Info
	{
		public string card;
		public char result;		// 'W' won, 'L' lost
		public long bank;
		public List<string> last_card = new List<string>();
	}

	public class P_Req_Gamble_Collect : P_Req_Common
	{
		public P_Req_Gamble_Collect() {
			msgid = "60070";
		}
	}
}
