namespace ZALDAREX.Casino
{
    using Game.Net;
    using Newtonsoft.Json;
    using System.Collections;

    /// <summary>
    /// Each request below clears its flag before sending, and its callback sets it again on any
    /// reply. One flag serves every caller of the same request, so a second call resets the flag
    /// for a coroutine that is already waiting.
    /// </summary>
    public class Http_Etc : Http_Default
    {
        public static bool isApiParamGetLoaded;
        public static bool isErrorMsgSave = false;

        private static void Req_Api_Param_Get(string api_code, int thema, long coin, int level)
        {
            isApiParamGetLoaded = false;
            P_Req_Api_Param_Get requestObject = new P_Req_Api_Param_Get();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.api_code = api_code;
            requestObject.thema = thema;
            requestObject.coin = coin;
            requestObject.level = level;
            HttpManager.instance.SetRequest(requestObject, "get", _onApiParamGet, null);
        }

        private static void Req_Error_Msg_Save(string code, string desc)
        {
            isErrorMsgSave = false;
            P_Req_Error_Msg_Save requestObject = new P_Req_Error_Msg_Save();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.code = code;
            requestObject.desc = desc;
            HttpManager.instance.SetRequest(requestObject, "get", _onErrorMsgSave, null);
        }

        /// <summary>
        /// The reply is stored only when err_msg is null or empty; any reply sets the flag, so after
        /// an error the wait ends with the previous result kept.
        /// </summary>
        private static void _onApiParamGet(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Api_Param_get>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                HttpResponseManager.instance.res_api_param_get = JsonConvert.DeserializeObject<P_Res_Api_Param_get>(m.ToString(), Http_Default.jsonSettings);
            }
            isApiParamGetLoaded = true;
        }

        /// <summary>
        /// This sets the flag on any reply and does not check err_msg.
        /// </summary>
        private static void _onErrorMsgSave(object m)
        {
            isErrorMsgSave = true;
        }

        /// <summary>
        /// This waits one frame at a time until the flag is set, then yields one more frame.
        /// Nothing here times out.
        /// </summary>
        public static IEnumerator IE_Req_Api_Param_Get(string api_code, int thema, long coin, int level)
        {
            Req_Api_Param_Get(api_code, thema, coin, level);
            while (!isApiParamGetLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Error_Msg_Save(string code, string desc)
        {
            Req_Error_Msg_Save(code, desc);
            while (!isErrorMsgSave)
            {
                yield return null;
            }
            yield return null;
        }
    }
}
