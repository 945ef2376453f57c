using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Facebook.Unity;
using Game.Net;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZALDAREX.Casino;
using static Game.Tests.LoginTests;

namespace Game.Tests
{
    public class GlobalTests : GameTest
    {
        static AlertMessageController Alert()
        {
            // This waits up to 10 seconds; if no alert has appeared by then, the returned value is
            // null.
            Engine.RunUntil(() => UnityEngine.Object.FindObjectOfType<AlertMessageController>() != null, 10f);
            return UnityEngine.Object.FindObjectOfType<AlertMessageController>();
        }

        [Fact]
        public void CheckerCountsAndTracksSpinsOnceLoggedIn()
        {
            Open();
            NoticeScrollController notice = new GameObject("Notice").AddComponent<NoticeScrollController>();
            Singleton<GlobalGameModel>.Instance.lastThemeId = 14;
            Tapjoy.Events.Clear();
            var logs = new List<string>();
            Application.logMessageReceived += (c, s, t) => logs.Add(c);
            string spin = "{\"msgid\":\"50041\",\"err_code\":\"NONE\",\"use_money\":100,\"getspin_money\":40,\"status\":{\"now_status\":\"NS\"}}";
            Http_CommonCallback checker = Http_CommonCallback.Instance;
            checker.Checker(spin);
            // A spin reply checked before a user id is set is not counted and sends no Tapjoy
            // event.
            Assert.Equal(0, notice.spinCount);
            SV.MY_INFO.id = "5";
            checker.Checker(spin);
            checker.Checker(spin.Replace("NS", "FS"));
            checker.Checker("{\"msgid\":\"60031\",\"err_code\":\"NONE\"}");
            checker.Checker("{\"err_code\":\"1234\",\"err_msg\":\"bad\",\"err_desc\":\"why\"}");
            // After login the four replies raise the count to 3.
            Assert.Equal(3, notice.spinCount);
            // with no notice bar a deal's reply still has its error checked
            NoticeScrollController.instance = null;
            checker.Checker("{\"msgid\":\"60031\",\"err_code\":\"1234\",\"err_msg\":\"deal\",\"err_desc\":\"why\"}");
            // Each event is sent twice, once for theme 14 and once for theme 0. The normal spin
            // gives use and get, and the free spin ("FS") gives only get.
            Assert.Equal(new[] { "ThemePlay/14/use", "ThemePlay/14/get", "ThemePlay/0/use", "ThemePlay/0/get", "ThemeFreePlay/14/get", "ThemeFreePlay/0/get" }, Tapjoy.Events.Select(e => e.Key));
            Assert.Equal("5", OneSignal.Tags["uid"]);
            // Error replies are logged as "err_msg : err_desc", including the deal's error once
            // the notice bar is gone.
            Assert.Equal(new[] { "bad : why", "deal : why" }, logs);
        }

        [Theory]
        [InlineData("9005", "Your session has ended.")]
        [InlineData("9999", "The game server have been downed.")]
        public void ServerErrorAlertReloadsTheLogin(string code, string text)
        {
            LoginSceneManager first = Open();
            // Facebook is logged in first, so the two codes can be told apart by whether the
            // session survives the reload.
            FB.LogInWithReadPermissions();
            Server.options["err_code"] = code;
            Click("GuestLoginClick");
            Assert.StartsWith(text, Alert().lbMessage.text);
            CloseAlertAndReload(first);
            // 9005 ends the Facebook session and the buttons wait; after 9999 the session logs in again.
            Assert.Equal(code == "9005", !FB.IsLoggedIn && LoginSceneManager.Instance.go_bts.activeSelf);
        }

        [Fact]
        public void AlertHoldsRequestsAndButtonsUntilClosed()
        {
            Open();
            Button button = new GameObject("Button").AddComponent<Button>();
            Button off = new GameObject("Off").AddComponent<Button>();
            // off starts disabled, so the test can check that closing alerts leaves it disabled
            // instead of enabling every button.
            off.interactable = false;
            // an alert that another's close opens holds them until it closes too
            AlertMessageController.Show("first", () => AlertMessageController.Show("second"));
            // Closing the first alert opens the second from its close callback. One step later the
            // second alert is shown, and requests and buttons are still held.
            Host.Program.Call("AlertMessageController.OnClick_Close");
            Engine.Step();
            Assert.Equal("second", Alert().lbMessage.text);
            Assert.True(HttpManager.isLock && !button.interactable && !off.interactable);
            Host.Program.Call("AlertMessageController.OnClick_Close");
            Engine.Step();
            // Only the button that was enabled before the alerts is enabled again.
            Assert.True(!HttpManager.isLock && button.interactable && !off.interactable);
            bool closed = false;
            AlertMessageController.Show("hello", () => closed = true);
            AlertMessageController alert = Alert();
            Assert.Equal("UI Root", alert.transform.parent.name);
            Assert.True(HttpManager.isLock && !button.interactable);
            Click("GuestLoginClick");
            Engine.RunFor(1f);
            // The login clicked under the alert sends no request during a second of engine time.
            Assert.Empty(Server.requests);
            Host.Program.Call("AlertMessageController.OnClick_Close");
            Assert.True(closed);
            // After the close, the held login goes ahead and reaches the lobby.
            Assert.True(ReachesLobby());
            Assert.True(!HttpManager.isLock && button.interactable && !off.interactable);
        }

        static IEnumerator Throw()
        {
            yield return null;
            throw new InvalidOperationException("bad state");
        }

        [Fact]
        public void ErrorsAreReportedAtMostOncePerWindow()
        {
            Open();
            // Resetting the private last-report time to 0 lets the first error be reported at
            // once.
            typeof(GlobalGameController).GetField("lastReportedCrash", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0f);
            Debug.LogError("boom");
            // Eleven seconds let the reporting window pass, so the coroutine's exception is
            // reported as well.
            Engine.RunFor(11f);
            HttpManager.instance.StartCoroutine(Throw());
            Engine.Step();
            // This error comes within the window opened by the exception, so it is not reported.
            Debug.LogError("dropped");
            Engine.RunFor(1f);
            string[] reports = Server.requests.Where(r => (string)r["msgid"] == "80020").Select(r => (string)r["desc"]).ToArray();
            Assert.Equal(2, reports.Length);
            Assert.Contains("boom", reports[0]);
            // Reports go out as msgid 80020, and their text holds the message and the current
            // scene name.
            Assert.Contains("Scene 2 Login", reports[0]);
            Assert.Contains("InvalidOperationException: bad state", reports[1]);
        }

        [Theory]
        [InlineData("Y", true)]
        [InlineData("N", false)]
        public void EnterThemeSetsUpInputAndTheSocialParts(string socket, bool social)
        {
            Open();
            HttpResponseManager.instance.res_select_slots.socket_valid = socket;
            GlobalGameController.EnterTheme();
            Engine.Step();
            GlobalGameController ggc = GlobalGameController.instance;
            Assert.False(NguiToUguiRaycastController.instance.transform.Find("Blocker").gameObject.activeSelf);
            Assert.NotNull(UguiToNguiRaycastController.instance);
            // A socket_valid of "Y" adds chat, social and gift-store parts, and "N" adds none of
            // them.
            Assert.Equal(social, ChatMainController.instance != null);
            Assert.Equal(social, ggc.GetComponent<SocialMainController>() != null && ggc.GetComponent<GiftStoreController>() != null);
        }

        [Fact]
        public void ShopLookupGoesCoinDiamondItemSale()
        {
            Open();
            P_Res_App_Shop_Product_List list = HttpResponseManager.instance.res_shop_product_list;
            list.shop_sale.Add(new obj_shop_product { product_name = "p" });
            list.shop_diamond.Add(new obj_shop_product { product_name = "p" });
            list.shop_item.Add(new obj_shop_product { product_name = "i" });
            GlobalGameController ggc = GlobalGameController.instance;
            // "p" is listed as both a diamond and a sale product, and the diamond entry is found
            // first. An unlisted name gives null and the type Unknown.
            Assert.Same(list.shop_diamond[0], ggc.Find_ShopProduct("p"));
            Assert.Null(ggc.Find_ShopProduct("x"));
            Assert.Equal(new[] { TapjoyAnalyticController.StoreType.Diamond, TapjoyAnalyticController.StoreType.Item, TapjoyAnalyticController.StoreType.Unknown },
                new[] { "p", "i", "x" }.Select(ggc.Find_ShopProductType));
        }

        [Fact]
        public void ChatFilterComesFromTheLoginReply()
        {
            Open();
            Click("GuestLoginClick");
            Assert.True(ReachesLobby());
            GlobalGameController.instance.DownloadChatFilter();
            // The filter arrives some time after the lobby is reached, so the test polls for up to
            // 5 seconds.
            Assert.True(Engine.RunUntil(() => ChatMessageModel.filterWords.Contains("scam"), 5f));
        }

        [Fact]
        public void TimersTickAndTakeOffShortPausesButLongOnesRestart()
        {
            LoginSceneManager first = Open();
            TimerManager timer = TimerManager.instance;
            timer.DailyRewardTime = 100;
            timer.ShopSaleTime = 100;
            Engine.RunFor(3.5f);
            // After 3.5 seconds, only 3 whole seconds have come off.
            Assert.Equal(97, timer.DailyRewardTime);
            Engine.Pause(50);
            Assert.Equal(47, timer.DailyRewardTime);
            // A 50-second pause is taken off both timers.
            Assert.Equal(47, timer.ShopSaleTime);
            Engine.Pause(901);
            // A pause of 901 seconds ends the connection with an alert and leaves the timer at 47
            // instead of taking the pause off.
            Assert.StartsWith("The connection is terminated", Alert().lbMessage.text);
            Assert.Equal(47, timer.DailyRewardTime);
            CloseAlertAndReload(first);
        }
    }
}
