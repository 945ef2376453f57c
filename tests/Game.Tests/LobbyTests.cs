/*
 * Drives the lobby and its popups end to end. Lobby() logs a new guest in through the login scene
 * and loads the lobby. Each test then opens popups directly or by name through Call, lets pending
 * replies land with Land, and checks the labels, sprites and active objects it finds with Get.
 * Server state is steered through Server.options and read back through Server.requests.
 * SV.LOBBY_ENTER_POPUPS holds the popups queued for lobby entry, so the coin totals asserted here
 * build on the new guest's 1,010,000.
 */
using System.Linq;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using ZALDAREX.Casino;
using static Host.Program;

namespace Game.Tests
{
    public class LobbyTests : GameTest
    {
        /// <summary>A new guest logs in (its Welcome popup queued unless dropped), then enters the lobby.</summary>
        internal static LobbySystemManager Lobby(bool welcome = false)
        {
            // Cleared first so entries left by an earlier test are not shown alongside this
            // guest's Welcome.
            SV.LOBBY_ENTER_POPUPS.Clear();
            // Logging out of Facebook and wiping PlayerPrefs drops any stored session or guest
            // credentials, so the guest button registers a new account instead of resuming a
            // stored one.
            Facebook.Unity.FB.LogOut();
            PlayerPrefs.DeleteAll();
            SceneManager.LoadScene("2 Login");
            Land();
            LoginTests.Click("GuestLoginClick");
            Assert.True(LoginTests.ReachesLobby());
            // Requests made during login are dropped here, so a test's request counts cover only
            // what happens from the lobby on.
            Server.requests.Clear();
            // Without welcome the queue is emptied again after login, which removes the new
            // guest's Welcome entry, so the lobby opens with no entry popup.
            if (!welcome)
                SV.LOBBY_ENTER_POPUPS.Clear();
            SceneManager.LoadScene("4 Lobby");
            Land();
            return LobbySystemManager.instance;
        }

        /// <summary>Runs until the replies in flight have landed and what waits on them has run.</summary>
        internal static void Land()
        {
            // Settle lets outstanding replies arrive, and the extra 0.2 s of frames runs the
            // callbacks and popup openings they trigger.
            Settle();
            Engine.RunFor(0.2f);
        }

        /// <summary>
        /// Returns the first active loaded component of type T, or null if there is none, so each
        /// popup checked this way is expected to exist once.
        /// </summary>
        internal static T Get<T>() where T : Component { return Object.FindObjectOfType<T>(); }

        [Fact]
        public void EnterPopupsOpenOneAfterAnother()
        {
            var lsm = Lobby(true);
            SV.LOBBY_ENTER_POPUPS.Add(LobbyHelper.GetLobbyPopupsForm(PopUpType.Sales_Popup,
                JsonConvert.SerializeObject(new SalesPopup.SalesPopupInfo { popup = new obj_Popup_List { image = Server.Url + "assets/none.png", link_arr = new() } })));
            Assert.Equal("1,010,000", lsm.myLabels.h_coin.text);
            Assert.Equal("[FFFF00FF]10,000 [FFFFFFFF]Coins", Get<Welcome>().lb_reward.text);
            // Only Welcome is open here, because the Sales popup waits in the queue until Welcome
            // closes.
            Assert.Equal(1, lsm.GetActivePopupCounts());
            Call("LobbySystemManager.ClosePopup", "Welcome");
            Assert.True(lsm.IsThePopupOpened(PopUpType.Sales_Popup));
            Land();
            Assert.Null(Get<SalesPopup>().tt_image.mainTexture);
            // Both entries have left the queue once shown.
            Assert.Empty(SV.LOBBY_ENTER_POPUPS);
        }

        [Fact]
        public void RewardCollectShowsTheRewardAndForwardsItsClose()
        {
            var lsm = Lobby();
            Assert.False(lsm.go_loadingEffect.activeSelf || lsm.go_inboxAlarm.activeSelf || lsm.lb_vegasWinCard.gameObject.activeSelf);
            lsm.OpenPopup(PopUpType.Shop, false, "");
            Assert.False(Get<Shop>().go_diamonds.activeSelf);
            // closeEventTarget and methodNameInCommon name the popup and method RewardCollect
            // calls on close. Here that is Shop.OnDiamondsClick, so closing the reward switches
            // the open shop to its diamonds page. ItemType.C with 10,000 shows the coin icon and
            // "10,000 Coins".
            lsm.OpenPopup(PopUpType.RewardCollect, false, "SetRewardInfo", JsonConvert.SerializeObject(new RewardCollect.RewardPopupInfo
                { closeEventTarget = PopUpType.Shop, methodNameInCommon = "OnDiamondsClick", rewardType = ItemType.C, rewardItemQuantity = 10000 }));
            var rc = Get<RewardCollect>();
            Assert.Equal("icon_coin", rc.sp_itemIcon.spriteName);
            Assert.Equal("10,000 Coins", rc.lb_rewardDesc.text);
            Call("RewardCollect.OnCloseClick");
            Assert.False(lsm.IsThePopupOpened(PopUpType.RewardCollect));
            Assert.True(Get<Shop>().go_diamonds.activeSelf);
        }

        [Fact]
        public void PurchaseFailedTellsTheShortfallAndLeadsToTheShop()
        {
            var lsm = Lobby();
            // The "50" given to SetContent appears in the text as the number of diamonds missing.
            lsm.OpenPopup(PopUpType.PurchaseFailed, false, "SetContent", "50");
            Assert.Contains("You need more 50 diamonds.", Get<PurchaseFailed>().lb_content.text);
            Call("PurchaseFailed.OnShopClick");
            Assert.False(lsm.IsThePopupOpened(PopUpType.PurchaseFailed));
            Assert.True(Get<Shop>().go_diamonds.activeSelf);
            lsm.OpenPopup(PopUpType.PurchaseFailed, false, "SetContent", "5");
            Call("PurchaseFailed.OnDontMindClick");
            Assert.False(lsm.IsThePopupOpened(PopUpType.PurchaseFailed));
        }

        [Fact]
        public void MembershipOpensAtTheGradeAndPages()
        {
            // The vip option sets the value the server reports: 1500 shows Silver, with Gold next
            // at 2000, so the label reads 1500/2000 and the bar 1500 / 2000 = 0.75.
            Server.options["vip"] = "1500";
            var lsm = Lobby();
            Call("LobbySystemManager.OpenPopup", "Membership", "false", "");
            Land();
            var m = Get<Membership>();
            Assert.True(m.container.activeSelf);
            Assert.Equal("Silver", m.lb_contents[0].text);
            Assert.Equal("TOTAL POINT", m.lb_titles[1].text);
            Assert.Equal("card_gold", m.sp_nextGrade.spriteName);
            Assert.Equal("1500/2000", m.lb_percent.text);
            Assert.Equal(0.75f, m.pb_bar.value, 3);
            // Pages step by grade: next from Silver shows Gold, and two steps back reach Bronze,
            // the first page, where the previous button is hidden.
            Call("Membership.OnNextClick");
            Assert.Equal("Gold", m.lb_contents[0].text);
            Assert.Equal("card_gold", m.sp_bcImage.spriteName);
            Call("Membership.OnPreviousClick");
            Call("Membership.OnPreviousClick");
            Assert.Equal("Bronze", m.lb_contents[0].text);
            Assert.False(m.go_previousBt.activeSelf);
            Assert.False(lsm.go_loadingEffect.activeSelf);
        }

        [Fact]
        public void MembershipClosedWhileLoadingPutsTheLoadingOffAndOpensAgain()
        {
            var lsm = Lobby();
            // Right after opening, the request is still out, so the loading effect is on.
            Call("LobbySystemManager.OpenPopup", "Membership", "false", "");
            Assert.True(lsm.go_loadingEffect.activeSelf);
            // The popup is closed before the reply lands. Land then delivers that reply to a
            // closed popup, and the loading effect must still go off, and a second open must build
            // normally.
            Call("LobbySystemManager.ClosePopup", "Membership");
            Land();
            Assert.False(lsm.go_loadingEffect.activeSelf);
            Call("LobbySystemManager.OpenPopup", "Membership", "false", "");
            Land();
            Assert.True(Get<Membership>().container.activeSelf && !lsm.go_loadingEffect.activeSelf);
        }

        [Fact]
        public void SalesPopupComesEveryTwoHoursInTheLobby()
        {
            var lsm = Lobby();
            // At a time scale of 1000, the 7200 game seconds of two hours pass in 7.2 s of frames,
            // inside the 10 s wait.
            Time.timeScale = 1000f;
            Assert.True(Engine.RunUntil(() => lsm.IsThePopupOpened(PopUpType.Sales_Popup), 10f));
            // Put back to 1 before the texture wait, so the rest of the test runs at normal speed.
            Time.timeScale = 1f;
            Assert.True(Time.time >= 7200f);
            Assert.True(Engine.RunUntil(() => Get<SalesPopup>().tt_image.mainTexture != null, 10f));
            Assert.Equal("blank", Get<SalesPopup>().tt_image.mainTexture.name);
            Assert.Equal("shop:coin ", Get<SalesPopup>().lb_links.text);
            // Exactly one request with msgid 10130 is sent over the whole two hours.
            Assert.Single(Server.requests, r => (string)r["msgid"] == "10130");
        }

        [Fact]
        public void MergeCompareShowsBothAccountsThenConnectsOrCancels()
        {
            var lsm = Lobby();
            // The Facebook login gives a token, and copying it into fb_session makes the
            // registration check ask about this Facebook account.
            Facebook.Unity.FB.LogInWithReadPermissions();
            SV.MY_INFO.fb_session = Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
            // A second server account with the same Facebook user id gives the check an existing
            // account to compare with. Its 2,510,000 coins show as 2.51M, at level 7.
            GameServer.User f = Server.NewUser();
            f.fid = Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
            f.coin = 2510000;
            f.level = 7;
            // The check runs to completion before the popup opens, so MergeCompare has both
            // accounts when it builds its labels.
            Run(Http_Login.IE_Req_Facebook_Regist_Check());
            lsm.OpenPopup(PopUpType.MergeCompare, false, "");
            var mc = Get<MergeCompare>();
            Assert.Equal(new[] { "7", "BRONZE", "2.51M", "100" }, new[] { mc.lb_fc_level, mc.lb_fc_vip, mc.lb_fc_coin, mc.lb_fc_diamond }.Select(l => l.text));
            Assert.Equal(new[] { "1", "BRONZE", "1.01M", "100" }, new[] { mc.lb_cr_level, mc.lb_cr_vip, mc.lb_cr_coin, mc.lb_cr_diamond }.Select(l => l.text));
            // Connecting opens the merge notification for another account. Cancel then logs out of
            // Facebook and closes the compare popup.
            Call("MergeCompare.OnConnectClick");
            Assert.Equal(MergeNotification.MergeNotiType.AnotherAccount, Get<MergeNotification>().notiType);
            Call("MergeCompare.OnCancelClick");
            Assert.False(Facebook.Unity.FB.IsLoggedIn);
            Assert.False(lsm.IsThePopupOpened(PopUpType.MergeCompare));
        }
    }
}
