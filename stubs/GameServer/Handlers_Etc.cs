// Stand-in game server: the misc requests (api parameters, error reports).
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class Handlers_Etc
    {
        [Msg("80010")]
        static JObject ApiParamGet(Server s, User u, JObject req)
        {
            return new JObject { ["api_code"] = req["api_code"], ["param"] = req["thema"] + "|" + req["coin"] + "|" + req["level"] };
        }

        [Msg("80020")]
        static JObject ErrorMsgSave(Server s, User u, JObject req)
        {
            return new JObject();
        }
    }
}
