// Stand-in game server: the bonus group's knife roulette and lotto, with each player's board and machine.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public static class Handlers_Bonus
    {
        public const int Holes = 8;
        const float RefillSeconds = 4 * 3600;

        public class RouletteBoard
        {
            public int[] knives = { 3, 2, 1 };
            public int[] matrix = new int[Holes];
            public long reward;
            public int status;
            public DateTime refillAt = DateTime.UtcNow;
        }

        public class LottoMachine
        {
            public int ticket = 3;
            public int[] jp = new int[3];
            public DateTime refillAt = DateTime.UtcNow;
        }

        internal static float Left(DateTime at)
        {
            return (float)Math.Max(0, Math.Ceiling((at - DateTime.UtcNow).TotalSeconds));
        }

        static JObject Board(Server s, User u, RouletteBoard r)
        {
            return s.Common(u, new { knife_1 = r.knives[0], knife_2 = r.knives[1], knife_3 = r.knives[2], r.matrix, refill_time = Left(r.refillAt), r.reward, r.status });
        }

        /// <summary>A stab lands at random: 1 in 3 wins (options["roulette"] = win/lose decides the next). A miss adds
        /// 100,000 per knife level to the reward; a win multiplies it by 2/3/4 and ends the round.
        /// options["roulette_reward"] sets the reward the board holds.</summary>
        [Msg("20060")]
        static JObject RouletteIndex(Server s, User u, JObject req)
        {
            RouletteBoard r = u.Get<RouletteBoard>("roulette");
            if (s.Take("roulette_reward") is string reward)
                r.reward = long.Parse(reward);
            if ((int)req["add_knife"] == 1)
            {
                int pos = (int)req["pos"], knife = (int)req["knife"];
                if (r.status == 1 || knife < 1 || knife > 3 || r.knives[knife - 1] == 0 || pos < 0 || pos >= Holes || r.matrix[pos] != 0)
                    return Server.Error("2061", "the knife can not go there");
                r.knives[knife - 1]--;
                r.matrix[pos] = knife;
                bool win = s.Take("roulette") is string o ? o == "win" : s.rnd.Next(3) == 0;
                r.reward += 100000L * knife;
                if (win)
                {
                    r.reward *= knife + 1;
                    r.status = 1;
                }
            }
            return Board(s, u, r);
        }

        [Msg("20070")]
        static JObject RouletteProducts(Server s, User u, JObject req)
        {
            return s.Common(u, new { product_list = Enumerable.Range(1, 3).Select(k => new { product_name = "knife_" + k, diamond = 10 * k }) });
        }

        /// <summary>"knife_N" costs 10*N diamonds and gives 5 knives of level N.</summary>
        [Msg("20080")]
        static JObject BuyRouletteProduct(Server s, User u, JObject req)
        {
            string name = (string)req["product_name"] ?? "";
            if (!int.TryParse(name.Replace("knife_", ""), out int k) || k < 1 || k > 3)
                return Server.Error("2081", "no such product");
            if (u.diamond < 10 * k)
                return Server.Error("2082", "not enough diamonds");
            u.diamond -= 10 * k;
            u.Get<RouletteBoard>("roulette").knives[k - 1] += 5;
            return s.Common(u);
        }

        /// <summary>Once the countdown is over: 3 knives of level 1 and a new countdown.</summary>
        [Msg("20090")]
        static JObject RefillKnife(Server s, User u, JObject req)
        {
            RouletteBoard r = u.Get<RouletteBoard>("roulette");
            if (Left(r.refillAt) == 0)
            {
                r.knives[0] += 3;
                r.refillAt = DateTime.UtcNow.AddSeconds(RefillSeconds);
            }
            return s.Common(u, new { knife_1 = r.knives[0], knife_2 = r.knives[1], knife_3 = r.knives[2], refill_time = Left(r.refillAt) });
        }

        [Msg("20100")]
        static JObject RouletteReward(Server s, User u, JObject req)
        {
            RouletteBoard r = u.Get<RouletteBoard>("roulette");
            long add = r.reward;
            u.coin += add;
            r.reward = 0;
            r.status = 0;
            r.matrix = new int[Holes];
            return s.Common(u, new { add_coin = add });
        }

        static readonly long[] JackpotReward = { 5000000, 20000000, 100000000 };

        static JObject Machine(Server s, User u, LottoMachine l, object extra = null)
        {
            JObject o = s.Common(u, extra);
            o["ticket"] = l.ticket;
            o["refill_time"] = Left(l.refillAt);
            for (int i = 0; i < 3; i++)
            {
                o["jp_" + (i + 1)] = l.jp[i];
                o["jp_" + (i + 1) + "_reward"] = JackpotReward[i];
            }
            o["product_list"] = JArray.FromObject(Enumerable.Range(1, 3).Select(k => new { product_name = "ticket_" + k, diamond = 20 * k, ticket = 5 * k }));
            return o;
        }

        /// <summary>A draw takes a ticket and gives a random ball (options["lotto"] names the next one's p_type, "none" a
        /// losing draw): C coins, D diamonds or a jackpot mark J1..J3; a third mark pays that jackpot.</summary>
        [Msg("20110")]
        static JObject LottoIndex(Server s, User u, JObject req)
        {
            LottoMachine l = u.Get<LottoMachine>("lotto");
            if ((int)req["use_ticket"] == 0)
                return Machine(s, u, l, new { status = 0 });
            if (l.ticket == 0)
                return Server.Error("2111", "no ticket");
            l.ticket--;
            string[] kinds = { "none", "C", "D", "J1", "J2", "J3" };
            string kind = s.Take("lotto") ?? kinds[s.rnd.Next(kinds.Length)];
            if (kind == "none")
                return Machine(s, u, l, new { status = 0 });
            // a mark pays one mark; the third pays its jackpot in coins
            long amount = kind == "C" ? 50000 : kind == "D" ? 5 : 1;
            if (kind[0] == 'J' && ++l.jp[kind[1] - '1'] >= 3)
                amount = JackpotReward[kind[1] - '1'];
            if (kind == "D")
                u.diamond += (int)amount;
            else if (kind == "C" || amount > 1)
                u.coin += amount;
            JObject reply = Machine(s, u, l, new { status = 1, ball_res = new[] { new { p_type = kind, p_amount = amount } } });
            for (int i = 0; i < 3; i++)
                if (l.jp[i] >= 3) l.jp[i] = 0;
            return reply;
        }

        /// <summary>"ticket_N" costs 20*N diamonds and gives 5*N tickets.</summary>
        [Msg("20120")]
        static JObject BuyLottoTicket(Server s, User u, JObject req)
        {
            string name = (string)req["product_name"] ?? "";
            if (!int.TryParse(name.Replace("ticket_", ""), out int k) || k < 1 || k > 3)
                return Server.Error("2121", "no such product");
            if (u.diamond < 20 * k)
                return Server.Error("2122", "not enough diamonds");
            u.diamond -= 20 * k;
            LottoMachine l = u.Get<LottoMachine>("lotto");
            l.ticket += 5 * k;
            return s.Common(u, new { l.ticket });
        }

        /// <summary>Once the countdown is over: 3 tickets and a new countdown.</summary>
        [Msg("20130")]
        static JObject LottoRefillTicket(Server s, User u, JObject req)
        {
            LottoMachine l = u.Get<LottoMachine>("lotto");
            if (Left(l.refillAt) == 0)
            {
                l.ticket += 3;
                l.refillAt = DateTime.UtcNow.AddSeconds(RefillSeconds);
            }
            return s.Common(u, new { l.ticket, refill_time = Left(l.refillAt) });
        }
    }
}
