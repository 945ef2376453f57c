using UnityEngine;
using System.Collections.Generic;

namespace ZALDAREX.Casino {
	/// <summary>
	/// An empty marker class. The payment messages below are separate types.
	/// </summary>
	public class Protocol_Payment {
	}

	//
	// 상점 상품 리스트 
	//
	public class P_Req_App_Shop_Product_List : P_Req_Common
	{
		public P_Req_App_Shop_Product_List() {
			// Each store message has its own id in the 70000 range. A new message needs an id that
			// is not used elsewhere.
			msgid = "70010";
		}
	}
	
	public class P_Res_App_Shop_Product_List : P_Common_Info
	{
		public float expire_time;
		public List<obj_shop_product> shop_coin;
		public List<obj_shop_product> shop_diamond;
		public List<obj_shop_product> shop_item;
		public List<obj_shop_product> shop_sale;
	}
	
	public class obj_shop_product
	{
		// Network
		public string	product_name;		// PlayFab에 등록한 다이아 상품 ID
		public int		product_img_idx; // 상품이미지 인덱스 
		public string	product_img_full;
		public string	product_desc;
						
		public string	pay_type;		// 원화 USD PHP BRL
		public int		pay_amount;
						
		public int		buy_limit;			// 구매 제한 
		public char		icon_flag;			// 0: 일반 1: 베스트, 2: NEW
		public int		buy_count=0;		// 구매 카운트 
		/// <summary>
		/// A null value means the item can be bought. Any check must handle null before comparing
		/// against "1" or "2".
		/// </summary>
		public string	buy_able;			// null:구매가능, 1:오늘구매불가, 2:구매불가

		public string	main_product_type=null; //coin , royal
		/// <summary>
		/// A float, so the diamond amount can hold fractions.
		/// </summary>
		public float	main_product_amount=0;	// 0.00
		
		public string	charge_type_plus=null; //coin , royal
		public long 	charge_amount_plus=0;

		// Default
		public List<obj_shop_package> package = new List<obj_shop_package>();		// 인앱패키지
		/// <summary>
		/// Client-side cache that stays null until an image is loaded.
		/// </summary>
		public Texture2D tt_shop_image=null;
	}


	public class obj_shop_package
	{
		public string	charge_type;	// 보상 통화 단위 coin, royal
		public float	charge_amount;	// 다이아의 경우 double 
	}
	
	
	//
	// 다이아로 구매하기 
	//
	public class P_Req_App_Buy_Item_By_Diamond : P_Req_Common
	{
		public string product_name;
		public string buy_loc;
		public int buy_thema;
		
		public P_Req_App_Buy_Item_By_Diamond() {
			msgid = "70020";
		}
	}
	
	public class P_Res_App_Buy_Item_By_Diamond : P_Common_Info
	{
		public string testflag;
	}


	//
	// 안드로이드에서 구매하기 
	//
	public class P_Req_App_Android_Payment : P_Req_Common
	{
		/// <summary>
		/// The raw store receipt is sent as is. The server decides whether the purchase is valid.
		/// </summary>
		public string receipt;
		public string open_type;
		public string buy_loc;
		public int buy_thema;
		
		public P_Req_App_Android_Payment() {
			msgid = "70030";
		}
	}
	
	public class P_Res_App_Android_Payment : P_Common_Info
	{
		public string testflag;
		public long buytime;
		/// <summary>
		/// The same response shape is used for Android, iPhone and Amazon. Keep the three aligned.
		/// </summary>
		public int buy_amount;
		public int on_event;
	}

	//
	// 아이폰에서 구매하기 
	//
	public class P_Req_App_Iphone_Payment : P_Req_Common
	{
		public string receipt;
		public string open_type;
		public string buy_loc;
		public int buy_thema;
		
		public P_Req_App_Iphone_Payment() {
			msgid = "70040";
		}
	}
	
	public class P_Res_App_Iphone_Payment : P_Common_Info
	{
		public string testflag;
		public long buytime;
		public int buy_amount;
		public int on_event;
	}

	//
	// 아마존 결제 
	//
	public class P_Req_App_Amazon_Payment : P_Req_Common
	{
		public string receipt;
		public string open_type;
		public string buy_loc;
		public int buy_thema;
		
		public P_Req_App_Amazon_Payment() {
			msgid = "70050";
		}
	}
	
	public class P_Res_App_Amazon_Payment : P_Common_Info
	{
		public string testflag;
		public long buytime;
		public int buy_amount;
		public int on_event;
	}

	//
	// 구입 가능한 제품 물어보기 
	//
	public class P_Req_All_Product_List : P_Req_Common
	{
		public P_Req_All_Product_List() {
			msgid = "70060";
		}
	}

	public class P_Res_All_Product_List : P_err_msg
	{
		public List<string> product;
	}

	//
	// 이벤트 제품 구분
	//
	//"atype":"o", //상품종류(m:평소에 판매하는 상품, p: 관리자 patch용, f: 이벤트 상품, o: 출석 이벤트 등 아웃탑재 상품)
	public class P_Req_Event_Product_List : P_Req_Common
	{
		/// <summary>
		/// A single character holding the atype code described above.
		/// </summary>
		public char event_type;
		public P_Req_Event_Product_List() {
			msgid = "70070";
		}
	}

	public class P_Res_Event_Product_List : P_err_msg
	{
		/// <summary>
		/// 1 means the lists match and 10 means they do not. Any other value is neither.
		/// </summary>
		public int match; //일치는 1불일치는 10
		/// <summary>
		/// Given in seconds, already rounded down.
		/// </summary>
		public long timeout; //패치및 이벤트 상품의 경우 timeout을 전다름--> 초단위로 내림
		public P_Res_Event_Product_List() { 
		}
	}

	public class obj_event_product {
		public string product_name;
		public string product_img_full;
		public string product_desc;
		public char pay_type;
		public int pay_amount;
		public string main_product_type;
		public int main_product_amount;
		public int main_product_org; // 패키지의  원가 
		/// <summary>
		/// A whole percent from 0 to 100. For example, 30 on an original of 1000 gives a sale of
		/// 30% off.
		/// </summary>
		public int main_product_sale_per;  // 세일 얼마나? 0~100
		public List<obj_shop_package> package = new List<obj_shop_package>();		// 인앱패키지

	}
	public class obj_event_product_package {
		public string charge_type;	// 보상 통화 단위 coin, royal
		/// <summary>
		/// An int here, while obj_shop_package uses a float for the same key.
		/// </summary>
		public int charge_amount;	// 다이아의 경우 double 
	}

}
