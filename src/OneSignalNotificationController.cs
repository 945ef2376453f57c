using System.Collections.Generic;
using ZALDAREX.Casino;

/// <summary>
/// Keeps the push service's tags on the player's current state, for targeted notifications.
/// </summary>
public static class OneSignalNotificationController
{
	public static void SetCommonTags()
	{
		var common = HttpResponseManager.instance.my_common;
		OneSignal.SendTags(new Dictionary<string, string>
		{
			{ "uid", SV.MY_INFO.id },
			{ "level", common.exp_info.level.ToString() },
			{ "coin", common.resource_info.coin.ToString() },
			{ "last_play", System.DateTime.UtcNow.ToString("yyyy-MM-dd") },
		});
	}
}
