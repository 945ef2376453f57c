// Stand-in game server: the slot machines (select 50020, spin 50040). Each m_type has a table of
// symbol codes (the Host builds its symbol pools from it); spins draw from it at random.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Handlers_Slots
    {
        /// <summary>Per m_type: the symbol codes, the matrix rows and columns.</summary>
        public static readonly Dictionary<int, (string[] codes, int rows, int cols)> Machines = new Dictionary<int, (string[], int, int)>
        {
            [11] = ("WD,M1,M2,M3,M4,F5,F6,F7,F8".Split(','), 3, 5),
            [12] = ("W5,W3,WD,RD,M2,M3,F5,F6,F7".Split(','), 3, 5),
            [13] = ("WD,M1,M2,M3,M4,F5,F6,F7,F8".Split(','), 3, 5),
            [14] = ("WD,M1,F5,M2,M3,M4,F6,F7,F8".Split(','), 3, 5),
            [15] = ("WD,M1,M2,M3,M4,F5,F6,F7,F8".Split(','), 3, 5),
            [24] = ("WD,M1,M2,M3,M4,F5,F6,F7,F8".Split(','), 3, 5),
            [27] = ("WD,M1,M2,M3,M4,F5,F6,F7,F8".Split(','), 3, 5),
            [22] = ("WD,M1,M2,M3,M4,F5,F6,F7,F8".Split(','), 3, 5),
            [23] = ("WD,M1,M2,M3,M4,F5,F6,F7,F8".Split(','), 3, 5),
            // 9 reels in 3 groups of 3: the 5 rows of each group are stacked
            [26] = ("W1,W10,M1,M2,F5,F6,F7,F8".Split(','), 15, 3),
            [30] = ("WD,M1,M2,M3,M4,F5,F6,F7,F8".Split(','), 3, 5),
        };

        /// <summary>The sub reels' codes of m_type 12: its wheel mode (WS) draws from them.</summary>
        public static readonly string[] SubCodes12 = "R1,R2,R3,R4,R5".Split(',');

        /// <summary>The mode a player is in on one machine.</summary>
        class SlotState { public string mode = "NM"; public int left; public long total; }

        [Msg("50020")]
        static JObject SelectSlots(Server s, User u, JObject req)
        {
            u = u ?? s.UserOf("0");
            var bets = new JArray(new JArray(1, 100), new JArray(1, 500), new JArray(1, 1000), new JArray(5, 5000), new JArray(10, 10000));
            var (_, rows, cols) = Machines[(int)req["m_type"]];
            return s.Common(u, new { spin_idx = u.spin_idx, bet_arr = bets, slots_x = rows, slots_y = cols, payline = rows, socket_valid = s.Take("socket_valid") ?? "N", next_status = "0" });
        }

        /// <summary>
        /// A spin: a random matrix (or options "matrix"), a line pays when 3+ equal codes (W* is
        /// wild) lead a row (on t26 a row of one group's three reels); options "status" starts a mode
        /// (FS/WS/WW with options "count", or BN, which keeps the mode it comes in),
        /// options "ext" is merged into matrix.ext, options "popup" into the popups, options "reel_effect" sets each
        /// reel's effect (e.g. 1,2,0,0,0), options "spin_err" or "err_code" answers with that error. A
        /// request whose spin_idx is not the server's gets the server's index back and no result.
        /// </summary>
        [Msg("50040")]
        static JObject Spin(Server s, User u, JObject req)
        {
            u = u ?? s.UserOf("0");
            int mt = (int)req["m_type"];
            long bet = (long)req["bet"];
            var st = u.Get<Dictionary<int, SlotState>>("slots");
            if (!st.TryGetValue(mt, out SlotState m))
                st[mt] = m = new SlotState();
            // every spin reply carries a status: the common checker reads it
            var still = new JObject { ["now_status"] = m.mode, ["new_status"] = "", ["next_status"] = m.mode, ["next_spincnt"] = m.left };
            JObject refused = s.Take("err_code") is string forced ? Server.Forced(forced) : s.Take("spin_err") is string err ? Server.Error(err, "spin refused") : null;
            if (refused != null)
            {
                refused["status"] = still;
                return refused;
            }
            if ((long)req["spin_idx"] != u.spin_idx)
                return new JObject { ["spin_idx"] = u.spin_idx, ["status"] = still };
            u.spin_idx++;
            var (codes, rows, cols) = Machines[mt];
            // the spin that carries a bonus game (BN) is played in it, unless it comes during a mode
            string mode = m.mode, opt = s.Take("status") ?? "", now = opt == "BN" && mode == "NM" ? opt : mode, next = mode;
            if (mt == 12 && mode == "WS")
                codes = SubCodes12;
            var fin = s.Take("matrix") is string mx ? JArray.Parse(mx)
                : new JArray(Enumerable.Range(0, rows).Select(y => new JArray(Enumerable.Range(0, cols).Select(x => codes[s.rnd.Next(codes.Length)]))));
            var pays = new JArray();
            var cells = new JArray();
            long win = 0;
            // t30's wild spins: a bonus reel with a multiplier (W<n>) per row; a line pays times that of its row
            string[] bonus = mode == "WS" && mt == 30 ? Enumerable.Range(0, rows).Select(_ => "W" + "12358"[s.rnd.Next(5)]).ToArray() : null;
            for (int y = 0; y < fin.Count; y++)
            {
                string first = (string)fin[y][0];
                int n = 1;
                while (n < cols && ((string)fin[y][n] == first || ((string)fin[y][n]).StartsWith("W") || first.StartsWith("W")))
                    n++;
                if (n < 3)
                    continue;
                long r = bet * n * (bonus == null ? 1 : bonus[y][1] - '0');
                pays.Add(new JObject { ["payline"] = new JArray(Enumerable.Repeat(y.ToString(), cols)), ["count"] = n, ["reward"] = r });
                win += r;
                for (int x = 0; x < n; x++)
                    cells.Add(new JArray(y, x));
            }
            var ext = new JObject();
            if (mode == "NM")
                u.coin -= bet;
            else if (--m.left <= 0)
                next = m.mode = "NM";
            if (mode == "NM" && (opt == "FS" || opt == "WS" || opt == "WW"))
            {
                m.left = int.Parse(s.Take("count") ?? (opt == "WS" && mt == 14 ? "10" : "3"));
                m.total = win;
                next = m.mode = opt;
                if (opt == "WS" && mt == 14)
                    ext["WS"] = new JObject { ["freespin_cnt"] = m.left, ["freespin_matrix"] = new JArray(5, 10, 15, 20) };
            }
            if (opt == "BN" && mt == 14)
            {
                var eff = new JArray(Enumerable.Range(0, 3).Select(i => new JArray(s.rnd.Next(rows), i, s.rnd.Next(1, 7))));
                int score = eff.Sum(e => (int)e[2]);
                ext["BN"] = new JObject { ["effection"] = eff, ["last_score"] = score, ["money"] = bet * score };
                win += bet * score;
            }
            if (bonus != null)
                ext["bonus_reel"] = new JArray(bonus);
            if (opt == "BN" && mt == 22)
            {
                // the veggie board: 20 slots, "C" with a coin or (every fifth) "E"; picks in random order
                // up to the first "E", the first pick always a coin
                int[] coins = { 10, 50, 100, 200, 500 };
                var board = Enumerable.Range(1, 20).Select(i => new JArray(i, i % 5 == 0 ? "E" : "C", i % 5 == 0 ? 0 : coins[s.rnd.Next(5)])).ToList();
                var picks = new JArray();
                int total = 0;
                var order = board.OrderBy(_ => s.rnd.Next()).ToList();
                JArray firstCoin = order.First(v => (string)v[1] == "C");
                order.Remove(firstCoin);
                order.Insert(0, firstCoin);
                foreach (JArray v in order)
                {
                    total += (int)v[2];
                    picks.Add(new JArray(v[0], v[1], v[2], total));
                    if ((string)v[1] == "E")
                        break;
                }
                int mul = s.rnd.Next(1, 6);
                ext["coin"] = total * mul * bet;
                ext["minigame"] = new JObject
                {
                    ["step_one"] = new JObject { ["score"] = total, ["game_result"] = picks, ["veggies_object"] = new JArray(board) },
                    ["step_two"] = new JObject { ["multiple"] = mul },
                    ["last_score"] = total * mul,
                };
                win += total * mul * bet;
            }
            if (s.Take("ext") is string ex)
                ext.Merge(JObject.Parse(ex));
            // a mode's total takes the whole spin's win, a bonus played in it included
            if (mode != "NM")
                m.total += win;
            u.coin += win;
            u.exp += bet / 10;
            var popup = new JObject();
            if (u.exp >= u.level * 1000L)
            {
                u.exp = 0;
                u.level++;
                popup["levelup"] = new JObject { ["coin"] = 1000, ["diamond"] = 0, ["on_event"] = 0 };
                u.coin += 1000;
            }
            string[] goods = { "megawin", "hugewin", "bigwin" };
            long[] mult = { 50, 30, 15 };
            int g = System.Array.FindIndex(mult, k => win >= bet * k);
            if (g >= 0)
                popup["good_score"] = new JObject { ["type"] = goods[g], ["coin"] = win };
            if (s.Take("popup") is string pp)
                popup.Merge(JObject.Parse(pp));
            if (popup.Count > 0)
                popup["isPopUp"] = true;
            return s.Common(u, new JObject
            {
                ["spin_idx"] = u.spin_idx - 1,
                ["status"] = new JObject { ["now_status"] = now, ["new_status"] = opt, ["next_status"] = next, ["next_spincnt"] = m.left },
                ["matrix"] = new JObject { ["fin"] = fin, ["ext"] = ext },
                ["pay_res"] = pays,
                ["allget_money"] = mode == "NM" ? win : m.total,
                ["use_money"] = mode == "NM" ? bet : 0,
                ["getspin_money"] = win,
                ["reel_effect"] = new JObject { ["effect_value"] = new JArray(new JObject { ["reel"] = s.Take("reel_effect") is string re ? new JArray(re.Split(',').Select(int.Parse)) : new JArray(Enumerable.Repeat(0, cols)), ["symbol"] = cells }) },
                ["jb_value"] = 1000000 + u.spin_idx * 100,
                ["popup"] = popup.Count > 0 ? (JToken)popup : new JArray(),
            });
        }
    }
}
