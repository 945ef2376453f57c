/*
 * Reports registration, login, level, purchase, share and update events to AppsFlyer through a
 * singleton that is created on first access and kept across scenes. Start initializes the SDK and
 * begins launch tracking.
 */
using System.Collections.Generic;
using ZALDAREX.Casino;
using UnityEngine;

public class AppsflyerAnalyticController : MonoBehaviour
{

    private static AppsflyerAnalyticController _instance = null;
    public static AppsflyerAnalyticController Instance
    {
        get
        {
            // The first access creates a named GameObject that holds the component.
            if(_instance == null)
            {
                var obj = new GameObject();
                _instance = obj.AddComponent<AppsflyerAnalyticController>();
                obj.name = "AppsflyerAnalyticController";

                DontDestroyOnLoad(obj);
            }

            return _instance;
        }
    }
    
    void Start()
    {
		//appsflyerを初期化
        AppsFlyer.init("YOUR_APPSFLYER_DEV_KEY");
		//appIDを設定 (if you use only Android, leave it blank.)
		AppsFlyer.setAppID(Application.bundleIdentifier);
		// トラッキングスタート
		AppsFlyer.trackAppLaunch();
		AppsFlyer.setGCMProjectNumber("YOUR_GCM_PROJECT_NUMBER");
    }
	
	public void Init()
	{

	}

	/// <summary>
	/// Wraps a single key and value as the event parameters.
	/// </summary>
	private Dictionary<string, string> BuildData(string key, string value)
	{
		var dic = new Dictionary<string, string>();
		dic.Add(key, value);
		return dic;
	}
	
	public void TrackEvent_Register(string target)
	{
		AppsFlyer.trackRichEvent("af_complete_registration", BuildData("login_type", target));
	}

	public void TrackEvent_Login(string target)
	{
		AppsFlyer.trackRichEvent("af_login", BuildData("login_type", target));
	}

    public void TrackEvent_Level(int level)
	{
		// Levels above 30 are not reported.
		if(level > 30) return;
		// Level 7 gives "af_level_007_achieved".
		AppsFlyer.trackRichEvent(string.Format("af_level_{0:D3}_achieved", level), BuildData("level", level.ToString()));
    }

	public void TrackEvent_Purchase(string productId)
	{
		if(string.IsNullOrEmpty(productId)) return;

		var price = string.Empty;
		
		// The third dot-separated segment holds the price info, split on underscores. Fewer than
		// three segments, or a segment without an underscore, sends nothing.
		var dotParts = productId.Split('.');
		if(dotParts.Length < 3) return;

		var pieces = dotParts[2].Split('_');
		if(pieces.Length < 2) return;

		// Three pieces means the price comes from the shop list's pay_amount in cents, so 499
		// becomes "4.99". With no matching product the price stays empty, but the event is still
		// sent.
		if(pieces.Length == 3)
		{
			for(int i = 0; i < HttpResponseManager.instance.res_shop_product_list.shop_item.Count; i++)
			{
				var item = HttpResponseManager.instance.res_shop_product_list.shop_item[i];
				if(string.Equals(item.product_name, productId))
				{
					price = string.Format("{0:f2}", item.pay_amount / 100.0f);
					break;
				}
			}
		}

		// 末尾が 2500_cent など
		else if(pieces.Length == 2)
		{
			// ここでの値は product_nameではなく pay_amount と一致する。
			int priceFromStr = 0;
			// For "coin_2500" the suffix 2500 becomes "25.00". A non-numeric suffix leaves the
			// price empty.
			if(int.TryParse(pieces[1], out priceFromStr))
			{
				price = string.Format("{0:f2}", priceFromStr / 100.0f);
			}
		}

		var dic = new Dictionary<string, string>();
		dic.Add("af_content_id", productId);
		dic.Add("af_revenue", price);
		dic.Add("af_price", price);
		// The currency is always reported as USD.
		dic.Add("af_currency", "USD" );
		dic.Add("af_quantity", "1" );
		AppsFlyer.trackRichEvent("af_purchase", dic);
	}

	public void TrackEvent_Share(string code)
	{
		AppsFlyer.trackRichEvent("af_share", BuildData("code", code));
	}

	public void TrackEvent_UpdateApp()
	{
		// Reports the running platform and app version.
		var dic = new Dictionary<string, string>
		{
			{ "platform", Application.platform.ToString() }, 
			{ "version", Application.version }, 
		};
		AppsFlyer.trackRichEvent("af_update", dic);
    }
}
