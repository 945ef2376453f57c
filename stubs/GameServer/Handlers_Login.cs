// Stand-in game server: the lobby's login-group requests (VIP tiers, sales popups).
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class Handlers_Login
    {
        static readonly string[] Tiers = { "Bronze", "Silver", "Gold", "Platinum", "Diamond" };

        [Msg("10120")]
        static JObject VipInfo(Server s, User u, JObject req)
        {
            JArray list = new JArray();
            for (int i = 0; i < Tiers.Length; i++)
                list.Add(new JObject { ["membership"] = Tiers[i], ["total_point"] = (i * 1000).ToString("n0"), ["per_addcoin"] = i * 5 + "%",
                    ["per_daily_reward"] = i * 10 + "%", ["friend_gift"] = (i + 1) * 1000 + "", ["bonanza_coin"] = i * 20 + "%" });
            return s.Common(u, new { vip_info_title = new[] { "Membership", "Points", "Coins", "Daily", "Gift", "Bonanza" }, vip_info_list = list });
        }

        /// <summary>One sale per call; options["popup"] = "0" answers none.</summary>
        [Msg("10130")]
        static JObject Popup(Server s, User u, JObject req)
        {
            JArray popups = new JArray();
            if (!s.options.TryGetValue("popup", out string n) || n != "0")
                popups.Add(new JObject { ["image"] = "sale_" + s.rnd.Next(1, 4) + ".png", ["link_cnt"] = 1,
                    ["link_arr"] = new JArray(new JObject { ["l_type"] = "shop", ["l_target"] = "coin" }) });
            return s.Common(u, new { popup = popups });
        }
    }
}
