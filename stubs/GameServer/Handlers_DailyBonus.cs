// Stand-in game server: the bonus lounge, the timed bonuses (daily, bonanza, VIP daily) and the Vegas win card.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class Handlers_DailyBonus
    {
        /// <summary>When each timed bonus was last taken, and which win card rewards were.</summary>
        class Claims
        {
            public Dictionary<string, DateTime> at = new Dictionary<string, DateTime>();
            public HashSet<string> cards = new HashSet<string>();
        }

        /// <summary>Pays the bonus when its interval has passed since it was last taken.</summary>
        static JObject Timed(Server s, User u, string name, TimeSpan every, long coin)
        {
            var c = u.Get<Claims>("claims");
            if (!c.at.TryGetValue(name, out DateTime last) || DateTime.UtcNow - last >= every)
            {
                c.at[name] = DateTime.UtcNow;
                u.coin += coin;
            }
            return s.Common(u);
        }

        [Msg("20010")]
        static JObject Lounge(Server s, User u, JObject req)
        {
            return s.Common(u, new JObject { ["roulette"] = Handlers_Bonus.Left(u.Get<Handlers_Bonus.RouletteBoard>("roulette").refillAt), ["lotto"] = Handlers_Bonus.Left(u.Get<Handlers_Bonus.LottoMachine>("lotto").refillAt) });
        }

        [Msg("20020")]
        static JObject Daily(Server s, User u, JObject req) { return Timed(s, u, "daily", TimeSpan.FromDays(1), 10000L * u.level); }

        [Msg("20030")]
        static JObject Bonanza(Server s, User u, JObject req) { return Timed(s, u, "bonanza", TimeSpan.FromHours(1), 5000); }

        [Msg("20040")]
        static JObject DailyVip(Server s, User u, JObject req) { return Timed(s, u, "vip", TimeSpan.FromDays(1), 20000); }

        [Msg("20050")]
        static JObject ExistCheck(Server s, User u, JObject req) { return s.Common(u); }

        [Msg("20140")]
        static JObject WinCard(Server s, User u, JObject req) { return s.Common(u); }

        [Msg("20150")]
        static JObject WinCardThema(Server s, User u, JObject req) { return s.Common(u); }

        /// <summary>A mission of a theme's win card pays 50,000 once.</summary>
        [Msg("20160")]
        static JObject WinCardReward(Server s, User u, JObject req)
        {
            if (u.Get<Claims>("claims").cards.Add(req["m_type"] + "|" + req["ms_name"]))
                u.coin += 50000;
            return s.Common(u);
        }
    }
}
