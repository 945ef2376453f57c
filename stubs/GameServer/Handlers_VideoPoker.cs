// Stand-in game server: video poker. A shuffled deck per player; a hand is evaluated against the
// pay table the table request sent; the gamble guesses a card drawn from its own deck.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>One player's table: stage 0 idle, 1 dealt (waiting for the draw), 2 gambling.</summary>
    class VideoPokerTable
    {
        public List<string> deck = new List<string>(), gambleDeck = new List<string>(), cards, lastCards = new List<string>();
        public int stage, hands, level, coin;
        public long bank;
    }

    static class Handlers_VideoPoker
    {
        const string Ranks = "A23456789TJQK";
        static readonly string[] Rows = { "RF", "SF", "4A", "FK", "FH", "FL", "ST", "TK", "TP", "JB" };
        static readonly string[] Names = { "ROYAL FLUSH", "STRAIGHT FLUSH", "FOUR ACES", "FOUR OF A KIND", "FULL HOUSE", "FLUSH", "STRAIGHT", "THREE OF A KIND", "TWO PAIR", "JACKS OR BETTER" };
        static readonly int[] Pays = { 250, 50, 80, 25, 8, 5, 4, 3, 2, 1 };

        static int Multiple(int level, int row) { return row == 0 && level == 5 ? 4000 : Pays[row] * level; }

        static List<string> Shuffled(Server s, IEnumerable<string> without = null)
        {
            return "SHDC".SelectMany(x => Ranks.Select(r => "" + x + r)).Except(without ?? new string[0]).OrderBy(c => s.rnd.Next()).ToList();
        }

        /// <summary>The top card; the option "vp_cards" (a comma list) puts cards on top for tests and the Host.</summary>
        static string Next(Server s, List<string> deck)
        {
            if (s.options.TryGetValue("vp_cards", out string forced))
            {
                string[] c = forced.Split(',');
                if (c.Length > 1) s.options["vp_cards"] = string.Join(",", c.Skip(1)); else s.options.Remove("vp_cards");
                deck.Remove(c[0]);
                return c[0];
            }
            string top = deck[0];
            deck.RemoveAt(0);
            return top;
        }

        /// <summary>The pay table row a hand makes ("NN" none) and the cards that make it (1).</summary>
        static (string, int[]) Eval(List<string> cards)
        {
            int[] r = cards.Select(c => Ranks.IndexOf(c[1])).ToArray();
            var g = r.GroupBy(x => x).OrderByDescending(x => x.Count()).ToList();
            int[] sorted = r.OrderBy(x => x).ToArray(), all = { 1, 1, 1, 1, 1 };
            bool flush = cards.All(c => c[0] == cards[0][0]), royal = sorted.SequenceEqual(new[] { 0, 9, 10, 11, 12 });
            bool straight = g.Count == 5 && (sorted[4] - sorted[0] == 4 || royal);
            int[] Mark(params int[] ranks) => r.Select(x => ranks.Contains(x) ? 1 : 0).ToArray();
            if (straight && flush) return (royal ? "RF" : "SF", all);
            if (g[0].Count() == 4) return (g[0].Key == 0 ? "4A" : "FK", Mark(g[0].Key));
            if (g[0].Count() == 3 && g[1].Count() == 2) return ("FH", all);
            if (flush) return ("FL", all);
            if (straight) return ("ST", all);
            if (g[0].Count() == 3) return ("TK", Mark(g[0].Key));
            if (g[0].Count() == 2 && g[1].Count() == 2) return ("TP", Mark(g[0].Key, g[1].Key));
            if (g[0].Count() == 2 && (g[0].Key == 0 || g[0].Key >= 10)) return ("JB", Mark(g[0].Key));
            return ("NN", new int[5]);
        }

        /// <summary>The game init reply (60010) carries the unfinished game, if any.</summary>
        public static JObject Unfinished(User u, JObject reply)
        {
            VideoPokerTable t = u.Get<VideoPokerTable>("videopoker");
            reply["go_to"] = t.stage;
            if (t.stage == 1)
                reply["go_data1"] = new JObject { ["hands_count"] = t.hands, ["bet_level"] = t.level, ["coin_value"] = t.coin, ["cards"] = new JArray(t.cards), ["auto_hold"] = new JArray(Eval(t.cards).Item2) };
            if (t.stage == 2)
                reply["go_data2"] = new JObject { ["bank"] = t.bank, ["last_card"] = new JArray(t.lastCards) };
            return reply;
        }

        [Msg("60020")]
        static JObject GameScene(Server s, User u, JObject req)
        {
            return s.Common(u, new JObject
            {
                ["go_base"] = new JObject
                {
                    ["rule_num"] = req["rule_num"], ["hands_cnt_list"] = new JArray(1, 3, 5, 10), ["bet_limit"] = new JArray(100, 500, 1000, 5000),
                    ["pay_table"] = new JArray(Enumerable.Range(1, 5).Select(l => new JObject { ["bet_level"] = l, ["table"] = new JArray(Rows.Select((n, i) => new JObject { ["name"] = n, ["multiple"] = Multiple(l, i) })) })),
                    ["naming"] = new JArray(Rows.Select((n, i) => new JObject { ["name"] = n, ["long_name"] = Names[i] })),
                },
            });
        }

        [Msg("60030")]
        static JObject Deal(Server s, User u, JObject req)
        {
            VideoPokerTable t = u.Get<VideoPokerTable>("videopoker");
            int hands = (int)req["hands_count"], level = (int)req["bet_level"], coin = (int)req["coin_value"];
            if (t.stage != 0 || u.coin < (long)hands * level * coin)
                return Server.Error("9100", "cannot deal");
            u.coin -= (long)hands * level * coin;
            u.exp += hands * level * coin;
            t.hands = hands; t.level = level; t.coin = coin; t.stage = 1;
            t.deck = Shuffled(s);
            t.cards = Enumerable.Range(0, 5).Select(i => Next(s, t.deck)).ToList();
            return s.Common(u, new JObject { ["cards"] = new JArray(t.cards), ["auto_hold"] = new JArray(Eval(t.cards).Item2) });
        }

        /// <summary>
        /// Hand 1 draws from the dealt deck, every other hand from a fresh deck without the dealt cards.
        /// The win is paid at once and becomes the gamble's bank; the exp of the bet may level up.
        /// </summary>
        [Msg("60040")]
        static JObject Draw(Server s, User u, JObject req)
        {
            VideoPokerTable t = u.Get<VideoPokerTable>("videopoker");
            if (t.stage != 1)
                return Server.Error("9100", "no hand dealt");
            int[] hold = Enumerable.Range(1, 5).Select(i => (int)req["hold" + i]).ToArray();
            JArray hands = new JArray();
            int[] counts = new int[Rows.Length];
            long got = 0;
            for (int h = 0; h < t.hands; h++)
            {
                List<string> deck = h == 0 ? t.deck : Shuffled(s, t.cards);
                List<string> cards = t.cards.Select((c, i) => hold[i] == 1 ? c : Next(s, deck)).ToList();
                var (result, info) = Eval(cards);
                int row = System.Array.IndexOf(Rows, result);
                long win = row < 0 ? 0 : (long)Multiple(t.level, row) * t.coin;
                if (row >= 0) counts[row]++;
                got += win;
                hands.Add(new JObject { ["result"] = result, ["hands"] = new JArray(cards), ["info"] = new JArray(info), ["win"] = win });
            }
            u.coin += got;
            t.bank = got;
            t.stage = 0;
            JToken popup = new JArray();
            if (u.exp >= u.level * 1000L)
            {
                u.exp -= u.level * 1000L;
                u.level++;
                bool big = u.level % 5 == 0;
                JObject reward = new JObject { ["coin"] = u.level * 1000L, ["diamond"] = big ? 5 : 0, ["on_event"] = big ? 1 : 0 };
                u.coin += u.level * 1000L;
                u.diamond += big ? 5 : 0;
                popup = new JObject { [big ? "biglevelup" : "levelup"] = reward };
            }
            return s.Common(u, new JObject
            {
                ["draw_hands"] = hands, ["get_coin"] = got, ["popup"] = popup,
                ["case_count"] = new JArray(Rows.Select((n, i) => new JObject { ["name"] = n, ["count"] = counts[i] })),
            });
        }

        /// <summary>The last win leaves the balance for the bank.</summary>
        [Msg("60050")]
        static JObject GambleScene(Server s, User u, JObject req)
        {
            VideoPokerTable t = u.Get<VideoPokerTable>("videopoker");
            if (t.stage == 0 && t.bank > 0)
            {
                u.coin -= t.bank;
                t.stage = 2;
            }
            if (t.stage != 2)
                return Server.Error("9100", "nothing to gamble");
            return s.Common(u, new JObject { ["bank"] = t.bank, ["last_card"] = new JArray(t.lastCards) });
        }

        /// <summary>R/B guess the colour (x2), S/H/D/C the suit (x4). An emptied deck is reshuffled, noted by "SH".</summary>
        [Msg("60060")]
        static JObject GambleSelect(Server s, User u, JObject req)
        {
            VideoPokerTable t = u.Get<VideoPokerTable>("videopoker");
            if (t.stage != 2)
                return Server.Error("9100", "nothing to gamble");
            if (t.gambleDeck.Count == 0)
                t.gambleDeck = Shuffled(s);
            char pick = ((string)req["select"])[0];
            string card = Next(s, t.gambleDeck);
            bool red = card[0] == 'H' || card[0] == 'D';
            bool won = pick == 'R' ? red : pick == 'B' ? !red : pick == card[0];
            t.bank = won ? t.bank * (pick == 'R' || pick == 'B' ? 2 : 4) : 0;
            if (!won)
                t.stage = 0;
            t.lastCards.Add(card);
            if (t.gambleDeck.Count == 0)
            {
                t.gambleDeck = Shuffled(s);
                t.lastCards.Add("SH");
            }
            t.lastCards = t.lastCards.Skip(t.lastCards.Count - 6).ToList();
            return s.Common(u, new JObject { ["card"] = card, ["result"] = won ? "W" : "L", ["bank"] = t.bank, ["last_card"] = new JArray(t.lastCards) });
        }

        [Msg("60070")]
        static JObject GambleCollect(Server s, User u, JObject req)
        {
            VideoPokerTable t = u.Get<VideoPokerTable>("videopoker");
            if (t.stage == 2)
                u.coin += t.bank;
            t.bank = 0;
            t.stage = 0;
            return s.Common(u);
        }
    }
}
