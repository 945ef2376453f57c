// Stand-in game server: the login group (guest and Facebook login, version check, VIP table, popups).
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class Handlers_Login
    {
        const long RegBonus = 10000;
        /// <summary>The VIP grades: grade n + 1 from n * VipStep points.</summary>
        static readonly string[] VipNames = { "Bronze", "Silver", "Gold", "Platinum", "Diamond" };
        const long VipStep = 1000;

        /// <summary>A player's grade, the points they have and those left to the next grade.</summary>
        internal static JObject Vip(User u)
        {
            int g = (int)Math.Min(u.vip / VipStep, VipNames.Length - 1);
            long next = g < VipNames.Length - 1 ? (g + 1) * VipStep : u.vip;
            return new JObject
            {
                ["vip_grade"] = "V" + (g + 1), ["vip_name"] = VipNames[g], ["vip_name_next"] = VipNames[Math.Min(g + 1, VipNames.Length - 1)],
                ["vip_now"] = u.vip, ["vip_next"] = next - u.vip, ["vip_per"] = u.vip * 100f / next,
            };
        }

        /// <summary>The person a Facebook session key names: the stand-in's tokens read "person.token".</summary>
        static string Person(string key) { return key?.Split('.')[0]; }

        static JObject Registered(User u)
        {
            u.coin += RegBonus;
            return new JObject { ["uid"] = u.uid, ["password"] = u.password, ["regtime"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["reg_bonus"] = RegBonus };
        }

        static JObject LoggedIn(Server s, User u, JObject extra)
        {
            extra["uid"] = u.uid;
            extra["actoken"] = Guid.NewGuid().ToString("N");
            extra["pic"] = "";
            extra["svrstamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            extra["chat_filter_file"] = s.Url + "assets/chat_filter.txt";
            return s.Common(u, extra);
        }

        [Msg("10010")]
        static JObject GuestRegistration(Server s, User u, JObject req)
        {
            return Registered(s.NewUser());
        }

        [Msg("10020")]
        static JObject GuestLogin(Server s, User u, JObject req)
        {
            if (u == null || u.password != (string)req["password"])
                return Server.Error("1021", "wrong guest id or password");
            return LoggedIn(s, u, new JObject());
        }

        /// <summary>The session key names the Facebook person; an unknown one is registered.</summary>
        [Msg("10030")]
        static JObject FacebookLogin(Server s, User u, JObject req)
        {
            string key = (string)req["fb_session_key"];
            if (string.IsNullOrEmpty(key))
                return Server.Error("1031", "no facebook session");
            User f = s.users.Values.FirstOrDefault(x => x.fid == Person(key));
            JObject extra = new JObject { ["reg_bonus"] = 0 };
            if (f == null)
            {
                f = s.NewUser();
                f.fid = Person(key);
                extra = Registered(f);
            }
            return LoggedIn(s, f, extra);
        }

        /// <summary>asset_check comes from options["asset_check"] (Y, U or N; Y by default).</summary>
        [Msg("10110")]
        static JObject AssetUpdate(Server s, User u, JObject req)
        {
            return new JObject
            {
                ["asset_check"] = s.options.TryGetValue("asset_check", out string c) ? c : "Y",
                ["asset_url"] = s.Url + "assets/",
                ["market_url"] = "https://play.google.com/store/apps/details?id=com.company.game",
                ["pre_thema"] = new JArray(),
            };
        }

        [Msg("10120")]
        static JObject VipInfo(Server s, User u, JObject req)
        {
            return s.Common(u, new
            {
                vip_info_title = new[] { "MEMBERSHIP", "TOTAL POINT", "COIN BONUS", "DAILY REWARD", "FRIEND GIFT", "BONANZA COIN" },
                vip_info_list = VipNames.Select((n, i) => new { membership = n, total_point = (i * VipStep).ToString("n0"), per_addcoin = i * 10 + "%", per_daily_reward = i * 20 + "%", friend_gift = (1000 + i * 500).ToString("n0"), bonanza_coin = i * 10 + "%" }),
            });
        }

        [Msg("10130")]
        static JObject Popup(Server s, User u, JObject req)
        {
            return s.Common(u, new { popup = new[] { new { image = s.Url + "assets/blank.png", link_cnt = 1, link_arr = new[] { new { l_type = "shop", l_target = "coin" } } } } });
        }

        [Msg("10140")]
        static JObject FacebookRegistCheck(Server s, User u, JObject req)
        {
            User f = s.users.Values.FirstOrDefault(x => x.fid == Person((string)req["fb_session_key"]));
            if (f == null)
                return new JObject { ["uid"] = "" };
            return new JObject
            {
                ["uid"] = f.uid,
                ["f_baseinfo"] = new JObject { ["fid"] = f.fid, ["nick"] = f.nick },
                ["f_vip"] = Vip(f),
                ["f_resource"] = new JObject { ["exp"] = f.exp, ["level"] = f.level, ["coin"] = f.coin, ["diamond"] = f.diamond },
            };
        }
    }
}
