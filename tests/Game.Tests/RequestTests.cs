using Xunit;
using ZALDAREX.Casino;

namespace Game.Tests
{
    public class RequestTests : GameTest
    {
        [Fact]
        public void ApiParamGetStoresTheReply()
        {
            SV.MY_INFO.id = "77";
            Run(Http_Etc.IE_Req_Api_Param_Get("slot", 14, 5000, 3));
            Assert.True(Http_Etc.isApiParamGetLoaded);
            Assert.Equal("14|5000|3", HttpResponseManager.instance.res_api_param_get.param);
        }

        [Fact]
        public void ErrorMsgSaveReachesTheServer()
        {
            Run(Http_Etc.IE_Req_Error_Msg_Save("Error", "boom"));
            Assert.True(Http_Etc.isErrorMsgSave);
            Assert.Contains(Server.requests, r => (string)r["msgid"] == "80020" && (string)r["desc"] == "boom");
        }

        [Fact]
        public void AnErrorReplyLeavesTheFlagUnset()
        {
            Server.options["err_code"] = "9100";
            Host.Scenes.Persistent();
            Game.Net.HttpManager.instance.StartCoroutine(Http_Etc.IE_Req_Api_Param_Get("slot", 1, 1, 1));
            UnityEngine.Engine.RunUntil(() => UnityEngine.WWW.InFlight == 0 && Server.requests.Count > 0, 5f);
            UnityEngine.Engine.RunFor(1f);
            Assert.False(Http_Etc.isApiParamGetLoaded);
        }
    }
}
