// Stand-in game server: friends (follows, likes, pages of friends and followers, online players, coin packs for friends).
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>A player's social state: whom they follow and like, their inbox, the pushes already rewarded.</summary>
    class Social
    {
        public List<string> follows = new List<string>();
        public HashSet<string> likes = new HashSet<string>();
        public List<JObject> inbox = new List<JObject>();
        public HashSet<int> pushes = new HashSet<int>();
        public string fb_session;
    }

    static class Handlers_Friends
    {
        static int nextIdx = 1;
        static readonly (string name, long coin, int diamond)[] packs = { ("coinpack_1", 10000, 1), ("coinpack_2", 50000, 4), ("coinpack_3", 200000, 12) };

        internal static Social So(User u) { return u.Get<Social>("social"); }
        internal static string[] Fids(JObject req) { return ((string)req["fid_list"] ?? "").Split('|').Where(f => f != "").ToArray(); }

        /// <summary>Puts an item into a player's inbox, from the sender.</summary>
        internal static void Give(User to, User from, string cate, string type, long amount)
        {
            So(to).inbox.Add(new JObject { ["idx"] = nextIdx++, ["fid"] = from.uid, ["nick"] = from.nick, ["p_cate"] = cate, ["p_type"] = type, ["p_amount"] = amount });
        }

        /// <summary>A player is online once they have sent a request.</summary>
        static bool IsOnline(Server s, User f) { return s.requests.Any(r => (string)r["uid"] == f.uid); }

        /// <summary>A player as a friends-list row: even uids have a picture url, odd ones a profile number.</summary>
        internal static JObject Row(Server s, User f)
        {
            int n = int.TryParse(f.uid, out int v) ? v : 0;
            return new JObject
            {
                ["fid"] = f.uid, ["nick"] = f.nick, ["coin"] = f.coin, ["grade"] = Handlers_Login.Vip(f)["vip_grade"],
                ["online"] = IsOnline(s, f) ? 1 : 0,
                ["pic"] = n % 2 == 0 ? s.Url + "assets/blank.png" : (n % 4 + 1).ToString("D2"),
            };
        }

        static JObject Page(Server s, User u, IEnumerable<User> all, JObject req)
        {
            var list = all.ToList();
            int pg = (int?)req["pg"] ?? 0, limit = (int?)req["limit"] ?? 20;
            return s.Common(u, new JObject { ["friend_list"] = new JArray(list.Skip(pg * limit).Take(limit).Select(f => Row(s, f))), ["friend_cnt"] = list.Count });
        }

        [Msg("40010")]
        static JObject Init(Server s, User u, JObject req)
        {
            So(u).fb_session = (string)req["fb_session_key"];
            return s.Common(u);
        }

        [Msg("40020")]
        static JObject List(Server s, User u, JObject req)
        {
            return Page(s, u, So(u).follows.Select(s.UserOf), req);
        }

        /// <summary>Players who follow me and whom I do not follow back.</summary>
        [Msg("40030")]
        static JObject Requests(Server s, User u, JObject req)
        {
            return Page(s, u, s.users.Values.Where(f => f != u && So(f).follows.Contains(u.uid) && !So(u).follows.Contains(f.uid)), req);
        }

        [Msg("40040")]
        static JObject SetOrBlock(Server s, User u, JObject req)
        {
            foreach (string f in Fids(req))
            {
                So(u).follows.Remove(f);
                if ((string)req["mode"] == "Y") So(u).follows.Add(f);
            }
            return s.Common(u);
        }

        /// <summary>Each invited friend gets an invitation ('I') naming the theme.</summary>
        [Msg("40050")]
        static JObject Invite(Server s, User u, JObject req)
        {
            foreach (string f in Fids(req)) Give(s.UserOf(f), u, "I", "T", (int?)req["m_type"] ?? 0);
            return s.Common(u);
        }

        [Msg("40060")]
        static JObject SetLike(Server s, User u, JObject req)
        {
            So(u).likes.UnionWith(Fids(req));
            return s.Common(u);
        }

        [Msg("40070")]
        static JObject ShareGreeting(Server s, User u, JObject req)
        {
            return s.Common(u);
        }

        [Msg("40080")]
        static JObject Coinpacks(Server s, User u, JObject req)
        {
            return s.Common(u, new JObject { ["product_list"] = new JArray(packs.Select(p => new JObject { ["product_name"] = p.name, ["coin"] = p.coin, ["diamond"] = p.diamond })) });
        }

        /// <summary>The pack is paid in diamonds and lands as a coin gift in the friend's inbox.</summary>
        [Msg("40090")]
        static JObject BuyCoinpack(Server s, User u, JObject req)
        {
            var p = packs.FirstOrDefault(x => x.name == (string)req["product_name"]);
            if (p.name == null) return Server.Error("9200", "unknown product");
            if (u.diamond < p.diamond) return Server.Error("9201", "not enough diamonds");
            u.diamond -= p.diamond;
            Give(s.UserOf((string)req["fid"]), u, "F", "C", p.coin);
            return s.Common(u);
        }

        [Msg("40100")]
        static JObject Online(Server s, User u, JObject req)
        {
            return Page(s, u, s.users.Values.Where(f => f != u && IsOnline(s, f)), new JObject { ["limit"] = 100 });
        }
    }
}
