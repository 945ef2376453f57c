/*
 * Runs single Http_Etc request coroutines to completion against the test server and checks the
 * flags and stored replies they leave.
 */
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
            // The three numbers come back joined with | in res_api_param_get.param.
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
        public void AnErrorReplyEndsTheWaitAndKeepsTheLastReply()
        {
            SV.MY_INFO.id = "77";
            Run(Http_Etc.IE_Req_Api_Param_Get("slot", 14, 5000, 3));
            // With the error, the second call still sets the loaded flag, so a waiting caller
            // ends, while the stored param keeps the first reply's 14|5000|3.
            Server.options["err_code"] = "9100";
            Run(Http_Etc.IE_Req_Api_Param_Get("slot", 1, 1, 1));
            Assert.True(Http_Etc.isApiParamGetLoaded);
            Assert.Equal("14|5000|3", HttpResponseManager.instance.res_api_param_get.param);
        }
    }
}
