// Stand-in game server: the lobby's slot machine list and the video poker rule list.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class Handlers_Lobby
    {
        [Msg("50010")]
        static JObject Lobby(Server s, User u, JObject req)
        {
            return s.Common(u, new JObject { ["slots"] = Slots(u, 11, 12, 13, 14, 15, 22, 23, 24), ["vips"] = Slots(u, 26, 27, 30) });
        }

        /// <summary>Each theme unlocks two levels after the one before it; its scene bundle is SlotMachine_0NN.</summary>
        static JArray Slots(User u, params int[] types)
        {
            return new JArray(types.Select((t, i) => new JObject
            {
                ["m_type"] = t, ["thema"] = "t" + t, ["slots_type"] = "same", ["jackpot_type"] = "N",
                ["status"] = u.level >= i * 2 ? "o" : "m", ["seq1"] = 1, ["seq2"] = i + 1, ["lock_level"] = i * 2,
                ["betmin"] = 100, ["betmax"] = 100000L * (i + 1), ["version_chk"] = "Y", ["assetBundleName"] = "SlotMachine_0" + t,
            }));
        }

        [Msg("60010")]
        static JObject GameInt(Server s, User u, JObject req)
        {
            return Handlers_VideoPoker.Unfinished(u, s.Common(u, new JObject { ["rule_list"] = new JArray(new[] { 1, 2 }.Select(r => new JObject { ["rule_num"] = r, ["assetBundleName"] = "VideoPoker_00" + r })) }));
        }
    }
}
