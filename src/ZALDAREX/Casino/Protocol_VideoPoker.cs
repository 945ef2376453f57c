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
}
