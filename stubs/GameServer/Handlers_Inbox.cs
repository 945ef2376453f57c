// Stand-in game server: the inbox (gifts between players), news, rankings and push rewards.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class Handlers_Inbox
    {
        const long GIFT = 1000;

        [Msg("30010")]
        static JObject List(Server s, User u, JObject req)
        {
            return s.Common(u, new JObject { ["inbox_list"] = new JArray(Handlers_Friends.So(u).inbox.Where(i => (string)i["p_cate"] == (string)req["inbox_type"])) });
        }

        /// <summary>Every listed friend gets a coin gift of the category.</summary>
        [Msg("30020")]
        static JObject Send(Server s, User u, JObject req)
        {
            foreach (string f in Handlers_Friends.Fids(req))
                Handlers_Friends.Give(s.UserOf(f), u, (string)req["p_cate"], "C", GIFT);
            return s.Common(u);
        }

        /// <summary>Opens the listed items: coins are added, every opened item leaves the inbox.</summary>
        static long Open(User u, System.Func<JObject, bool> which)
        {
            var inbox = Handlers_Friends.So(u).inbox;
            var open = inbox.Where(which).ToList();
            long coin = open.Where(i => (string)i["p_type"] == "C").Sum(i => (long)i["p_amount"]);
            inbox.RemoveAll(open.Contains);
            u.coin += coin;
            return coin;
        }

        [Msg("30030")]
        static JObject GiftOpen(Server s, User u, JObject req)
        {
            var idx = ((string)req["idx_list"] ?? "").Split('|');
            return s.Common(u, new JObject { ["coin"] = Open(u, i => idx.Contains((string)i["idx"])) });
        }

        [Msg("30040")]
        static JObject OpenAllFriends(Server s, User u, JObject req)
        {
            return s.Common(u, new JObject { ["coin"] = Open(u, i => (string)i["p_cate"] == "F"), ["diamond"] = 0 });
        }

        /// <summary>The notices, in the order the server keeps them (by num), each with a display seq.</summary>
        [Msg("30050")]
        static JObject News(Server s, User u, JObject req)
        {
            JArray Items(string kind, int n) => new JArray(Enumerable.Range(1, n).Select(i => new JObject { ["num"] = i, ["title"] = kind + " " + i, ["seq"] = s.rnd.Next(1, 4) }));
            return s.Common(u, new JObject { ["maintenance"] = Items("maintenance", 1), ["update"] = Items("update", 4), ["events"] = Items("event", 6) });
        }

        /// <summary>The richest players up to the asked count, and my own place.</summary>
        [Msg("30060")]
        static JObject Rank(Server s, User u, JObject req)
        {
            var all = s.users.Values.OrderByDescending(f => f.coin).ToList();
            JObject Row(User f) => new JObject { ["rank"] = all.IndexOf(f) + 1, ["uid"] = f.uid, ["nick"] = f.nick, ["pic"] = Handlers_Friends.Row(s, f)["pic"], ["coin"] = f.coin, ["vip_grade"] = "V1" };
            return s.Common(u, new JObject { ["my_rank"] = new JArray(Row(u)), ["rank"] = new JArray(all.Take((int?)req["rank"] ?? 10).Select(Row)) });
        }

        /// <summary>A push brings 1,000 coins once.</summary>
        [Msg("30070")]
        static JObject NotiReward(Server s, User u, JObject req)
        {
            long amount = Handlers_Friends.So(u).pushes.Add((int?)req["push_num"] ?? 0) ? GIFT : 0;
            u.coin += amount;
            return s.Common(u, new JObject { ["p_type"] = "C", ["p_amount"] = amount });
        }
    }
}
