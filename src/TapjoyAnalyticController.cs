/*
 * Sends game events to Tapjoy through Tapjoy.TrackEvent, each with a category, a name and a
 * number. One component, made on first use and reached through Instance, maps each tracked action
 * to one event, or two for a theme play.
 */
using UnityEngine;

/// <summary>
/// Sends the game's analytics events to Tapjoy, each as (category, name, value).
/// </summary>
public class TapjoyAnalyticController : MonoBehaviour
{
	public enum LoadingType { Login, Theme, VideoPoker, Lotto, Roulette }
	public enum StoreType { Unknown, Coin, Diamond, Item, Sale }
	public enum DiamondType { Lotto_Use, Roulette_Use }

	private static TapjoyAnalyticController _instance;

	/// <summary>
	/// Created on first use and kept across scene loads.
	/// </summary>
	public static TapjoyAnalyticController Instance
	{
		get
		{
			if (_instance == null)
			{
				var obj = new GameObject("TapjoyAnalyticController");
				DontDestroyOnLoad(obj);
				_instance = obj.AddComponent<TapjoyAnalyticController>();
			}
			return _instance;
		}
	}

	public void TrackEvent_LoadingFunnel(LoadingType type)
	{
		Tapjoy.TrackEvent("LoadingFunnel", type.ToString(), 1);
	}

	public void TrackEvent_ThemePlay(int themeId, long useMoney, long getMoney)
	{
		// A theme play sends two events under one category, for example theme 12 gives names
		// "12/use" with the bet and "12/get" with the win.
		Tapjoy.TrackEvent("ThemePlay", themeId + "/use", useMoney);
		Tapjoy.TrackEvent("ThemePlay", themeId + "/get", getMoney);
	}

	public void TrackEvent_ThemeFreePlay(int themeId, long getMoney)
	{
		Tapjoy.TrackEvent("ThemeFreePlay", themeId + "/get", getMoney);
	}

	public void TrackEvent_Diamond(DiamondType type, int count, long diamond)
	{
		// The name joins type and count, so Lotto_Use with count 3 gives "Lotto_Use/3".
		Tapjoy.TrackEvent("Diamond", type + "/" + count, diamond);
	}

	public void TrackEvent_Lotto_EarnFreeTicket(long ticket)
	{
		Tapjoy.TrackEvent("Lotto", "EarnFreeTicket", ticket);
	}

	public void TrackEvent_Roulette_EarnFreeKnife(long knife1, long knife2, long knife3)
	{
		// The three knife counts are summed into one value, so 1, 2 and 0 send 3 and which kind
		// was earned is not kept.
		Tapjoy.TrackEvent("Roulette", "EarnFreeKnife", knife1 + knife2 + knife3);
	}

	public void TrackEvent_Roulette_UseKnife(long knife1, long knife2, long knife3)
	{
		Tapjoy.TrackEvent("Roulette", "UseKnife", knife1 + knife2 + knife3);
	}

	public void TrackEvent_Roulette_EranCoin(int count, long coin)
	{
		Tapjoy.TrackEvent("Roulette", "EarnCoin/" + count, coin);
	}
}
