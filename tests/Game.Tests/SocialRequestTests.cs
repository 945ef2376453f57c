/*
 * Runs the inbox, friends and bonus request coroutines against the simulated server and checks
 * what HttpResponseManager keeps from each reply. Users are switched through SV.MY_INFO.id between
 * calls, so one user's actions, such as sending a gift, are read back by another. The loaded flags
 * and the stored reply objects are checked, including after error replies and when two requests
 * run at once.
 */
using System.Collections;
using System.Linq;
using Xunit;
using ZALDAREX.Casino;

namespace Game.Tests
{
    public class SocialRequestTests : GameTest
    {
        static HttpResponseManager Hrm { get { return HttpResponseManager.instance; } }

        [Fact]
        public void InboxCallsStoreTheirReplies()
        {
            SV.MY_INFO.id = "301";
            // User 301 sends a gift to 302 and 303, so each of them later finds one gift from 301.
            Run(Http_Inbox.IE_Req_Gift_Send('F', "302|303"));
            Assert.True(Http_Inbox.isGiftSendLoaded);
            SV.MY_INFO.id = "302";
            Run(Http_Inbox.IE_Req_Inbox_List('F'));
            obj_inbox gift = Hrm.res_inbox.inbox_list.Single();
            Assert.Equal("301", gift.fid);
            Run(Http_Inbox.IE_Req_Gift_Open(gift.idx.ToString()));
            Assert.Equal(1000, Hrm.res_gift_open.coin);
            // Opening the gift adds 1000 to the balance: 1,000,000 plus 1000 gives 1,001,000.
            Assert.Equal(1001000, Hrm.my_common.resource_info.coin);
            SV.MY_INFO.id = "303";
            Run(Http_Inbox.IE_Req_Open_All_Friends_Gift());
            Assert.Equal(1000, Hrm.res_open_all_friends_gift.coin);
            Run(Http_Inbox.IE_Req_Inbox_Rank(2));
            Assert.Equal(2, Hrm.res_inbox_rank.rank.Count);
            Assert.Equal("303", Hrm.res_inbox_rank.my_rank[0].uid);
            Run(Http_Inbox.IE_Req_Noti_Reward(7));
            Assert.Equal(1000, Hrm.res_noti_reward.p_amount);
            // The same reward asked for twice pays 1000 once, then 0.
            Run(Http_Inbox.IE_Req_Noti_Reward(7));
            Assert.Equal(0, Hrm.res_noti_reward.p_amount);
        }

        [Fact]
        public void NewsComeSortedBySeqThenNum()
        {
            SV.MY_INFO.id = "310";
            Run(Http_Inbox.IE_Req_News());
            // Both lists must already be in order: sorting by seq, then num, must give the same
            // num order.
            foreach (var list in new[] { Hrm.res_news.events, Hrm.res_news.update })
                Assert.Equal(list.OrderBy(n => n.seq).ThenBy(n => n.num).Select(n => n.num), list.Select(n => n.num));
        }

        [Fact]
        public void FriendsCallsStoreTheirReplies()
        {
            // The social controller is attached to the HTTP manager so that friend replies reach
            // its seats.
            Host.Scenes.Persistent();
            SocialMainController.ATTACH(Game.Net.HttpManager.instance);
            SocialUserModel.Instance.Clear();
            // A known profile for 402 lets the seat show the nick Bo after the like.
            SocialUserModel.Instance.AddUser(1, new P_Res_User_Profile_View { f_baseinfo = new obj_f_baseinfo { fid = "402", nick = "Bo" } });
            SV.MY_INFO.id = "401";
            SV.MY_INFO.fb_session = "fb-401";
            Run(Http_Friends.IE_Req_App_Friends_Init());
            Assert.True(Http_Friends.isAppFriendsInitLoaded);
            Run(Http_Friends.IE_Req_Set_Or_Block_Friends(new[] { "402", "403", "404" }, 'Y'));
            Run(Http_Friends.IE_Req_Set_Like(new[] { "402" }));
            Assert.Equal("Bo [like] [follow]", SocialMainController.instance.seats[0].text);
            Run(Http_Friends.IE_Req_App_Friends_List(1, 2, 'A'));
            // friend_cnt counts all three friends, while the list returned holds only 404.
            Assert.True(Hrm.res_app_friends_list.friend_cnt == 3 && Hrm.res_app_friends_list.friend_list.Single().fid == "404");
            Run(Http_Friends.IE_Req_Invite_Friend_To_Thema(new[] { "402" }, 'N', 14));
            Run(Http_Friends.IE_Req_Share_Greeting(2));
            Assert.True(Http_Friends.isInviteFriendToThemaLoaded && Http_Friends.isShareGreetingLoaded);

            SV.MY_INFO.id = "402";
            Run(Http_Friends.IE_Req_Friends_Request_List(0, 10));
            Assert.Equal("401", Hrm.res_friends_request.friend_list.Single().fid);
            Run(Http_Friends.IE_Req_Coinpack_List());
            // The second product is bought as a gift for 401, leaving the buyer 96 diamonds.
            Run(Http_Friends.IE_Req_Buy_Coinpack_For_Friend("401", Hrm.res_coinpack_list.product_list[1].product_name));
            Assert.Equal(96, Hrm.my_common.resource_info.diamond);
            Run(Http_Friends.IE_Req_Online_User());
            Assert.Contains(Hrm.res_online_user.friend_list, f => f.fid == "401" && f.online == 1);
        }

        [Fact]
        public void BonusCallsStoreTheirReplies()
        {
            SV.MY_INFO.id = "330";
            Run(Http_Bonus.IE_Req_BonusLounge());
            Assert.True(Hrm.res_bonus_lounge.roulette == 0 && Hrm.res_bonus_lounge.lotto == 0);
            Run(Http_Bonus.IE_Req_Daily_Bonus());
            // Daily bonus, bonanza and VIP together bring the coin total to 1,035,000; the second
            // daily bonus call is part of that expected total.
            Run(Http_Bonus.IE_Req_Daily_Bonus());
            Run(Http_Bonus.IE_Req_Bonanza());
            Run(Http_Bonus.IE_Req_Daily_VIP());
            Assert.Equal(1035000, Hrm.my_common.resource_info.coin);
            Run(Http_Bonus.IE_Req_Bonus_Exist_Check());
            Run(Http_Bonus.IE_Req_VegasWinCard());
            Run(Http_Bonus.IE_Req_Vegas_Win_Card_Thema(14));
            Assert.True(Http_Bonus.isBonusExistCheckLoaded && Http_Bonus.isVegasWinCardLoaded && Http_Bonus.isVegasWinCardThemaLoaded);
            // The card reward reply then holds 1,085,000.
            Run(Http_Bonus.IE_Req_Vegas_Win_Card_Reward(14, "spin100"));
            Assert.Equal(1085000, Hrm.res_vegas_win_card_reward.resource_info.coin);
        }

        [Fact]
        public void AnErrorReplyEndsTheWaitAndKeepsTheLastReply()
        {
            SV.MY_INFO.id = "320";
            // A successful reply first, so there are stored objects to compare against afterwards.
            Run(Http_Inbox.IE_Req_News());
            P_Res_News news = Hrm.res_news;
            P_Res_Inbox_List inbox = Hrm.res_inbox;
            foreach (IEnumerator wait in new[] { Http_Inbox.IE_Req_News(), Http_Inbox.IE_Req_Inbox_List('F'), Http_Inbox.IE_Req_Gift_Send('F', "321"),
                Http_Friends.IE_Req_App_Friends_Init(), Http_Bonus.IE_Req_BonusLounge() })
            {
                // The error code is set again before each request.
                Server.options["err_code"] = "9100";
                Run(wait);
            }
            Assert.True(Http_Inbox.isNewsLoaded && Http_Inbox.isGiftSendLoaded && Http_Friends.isAppFriendsInitLoaded);
            // Reference equality: the replies stored before the errors are the same objects
            // afterwards, and the loaded flags are still set.
            Assert.True(Hrm.res_news == news && Hrm.res_inbox == inbox);
        }

        [Fact]
        public void EachInboxTabReadsItsOwnList()
        {
            SV.MY_INFO.id = "341";
            Run(Http_Inbox.IE_Req_Gift_Send('F', "342"));
            Run(Http_Inbox.IE_Req_Gift_Send('G', "342"));
            SV.MY_INFO.id = "342";
            string f = null, g = null;
            // Both tab requests run at once; each ReadTab reads the shared res_inbox right after
            // its own request, so a tab must see only its own gift category.
            Game.Net.HttpManager.instance.StartCoroutine(ReadTab('F', c => f = c));
            Game.Net.HttpManager.instance.StartCoroutine(ReadTab('G', c => g = c));
            Assert.True(UnityEngine.Engine.RunUntil(() => f != null && g != null, 10f));
            Assert.Equal("F", f);
            Assert.Equal("G", g);
        }

        /// <summary>
        /// Concatenates p_cate of every item, so a single gift in tab F gives "F".
        /// </summary>
        static IEnumerator ReadTab(char tab, System.Action<string> read)
        {
            yield return Http_Inbox.IE_Req_Inbox_List(tab);
            read(string.Concat(Hrm.res_inbox.inbox_list.Select(i => i.p_cate)));
        }
    }
}
