/*
 * Drives the lobby's friends, invite and chat popups against the test server. Lobby makes a guest
 * who follows players 601 to 625. FollowedBy signs in as other players for a moment so that they
 * follow the guest. Click presses a UIButtonMessage found by path under a popup and lets the
 * engine settle. Assertions read HttpResponseManager's friend lists, the SV_Friends popup state
 * and the requests the server recorded.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using ZALDAREX.Casino;
using static Host.Program;

namespace Game.Tests
{
    public class FriendsTests : GameTest
    {
        static HttpResponseManager Hrm { get { return HttpResponseManager.instance; } }

        /// <summary>A guest in the lobby following 25 players, with its friends popup.</summary>
        static LobbySystemManager Lobby(out SV_Friends normal)
        {
            var lsm = LobbyTests.Lobby();
            // Ids 601 to 625 give the 25 friends behind the "25 Friends you have." label.
            Run(Http_Friends.IE_Req_Set_Or_Block_Friends(Enumerable.Range(601, 25).Select(i => i.ToString()).ToArray(), 'Y'));
            normal = GameObject.Find("Friends").GetComponentInChildren<SV_Friends>();
            return lsm;
        }

        /// <summary>These players follow me (and so are online).</summary>
        static void FollowedBy(params string[] players)
        {
            string me = SV.MY_INFO.id;
            foreach (string f in players)
            {
                // Each request is sent under the follower's own id, and the guest's id is restored
                // afterwards, so later calls run as the guest again.
                SV.MY_INFO.id = f;
                Run(Http_Friends.IE_Req_Set_Or_Block_Friends(new[] { me }, 'Y'));
            }
            SV.MY_INFO.id = me;
        }

        static void Click(Component popup, string path)
        {
            popup.transform.Find(path).GetComponent<UIButtonMessage>().OnClick();
            Settle();
        }

        [Fact]
        public void MyFriendsShowTwoPerRowAndLoadTheNextPage()
        {
            var lsm = Lobby(out SV_Friends sv);
            // A VIP value of 2500 on player 602 is what the grade frame "frame_v3" below is
            // checked against.
            Server.UserOf("602").vip = 2500;
            Call("Friends.OnMyFriendsClick");
            // The list reaches 20 of the 25 friends before the test looks at the items.
            Assert.True(Engine.RunUntil(() => Hrm.friend_list.Count == 20, 10f));
            Engine.RunFor(1f);
            Settle();
            var item = sv.scrollViewItem[1];
            Assert.True(sv.maxFriendCount == 25 && sv.lb_numOfFriends.text == "25 Friends you have." && !sv.go_noFriends.activeSelf);
            Assert.True(item.lb_name.text == "Player602" && item.lb_coin.text == "1M" && item.sp_online.spriteName == "box_11" && item.sp_gradeFrame.spriteName == "frame_v3");
            Assert.Equal("blank", item.tt_pic.mainTexture.name);
            Assert.Equal("02", sv.scrollViewItem[0].tt_pic.mainTexture.name);
            Assert.False(item.sp_check.gameObject.activeSelf);

            // With two items per row, Row1/Item1 is the fourth item, index 3, so its profile opens
            // for 601+3 = 604.
            Click(sv.transform.parent, "List/Row1/Item1/bt_profile");
            Assert.True(SV.MY_INFO.profileFid == "604" && lsm.IsThePopupOpened(PopUpType.Profile));
            Call("SV_Friends.OnSendGiftClick");
            Assert.True(lsm.IsThePopupOpened(PopUpType.SendGiftsToFriends));
        }

        [Fact]
        public void ANextPageStoppedByClosingThePopupLoadsWhenItIsOpenAgain()
        {
            var lsm = Lobby(out SV_Friends sv);
            Call("Friends.OnMyFriendsClick");
            Assert.True(Engine.RunUntil(() => Hrm.friend_list.Count == 20, 10f));
            Call("Friends/SV_Friends.LoadNextFriends");
            // The loading effect shows while the next page is requested.
            Assert.True(lsm.go_loadingEffect.activeSelf);
            GameObject popup = Friends.instance.gameObject;
            popup.SetActive(false);
            Settle();
            popup.SetActive(true);
            Call("Friends.OnMyFriendsClick");
            // On reopening, the list passes through 10 before it reaches 20. The tab starts over
            // rather than keeping the stopped page, and the loading effect is gone afterwards.
            Assert.True(Engine.RunUntil(() => Hrm.friend_list.Count == 10, 10f));
            Assert.True(Engine.RunUntil(() => Hrm.friend_list.Count == 20, 10f));
            Assert.False(lsm.go_loadingEffect.activeSelf);
            // a tab asked for while a next page loads (its reply the later) starts from its own first page
            Call("Friends/SV_Friends.LoadNextFriends");
            // The test waits until the next-page request is actually out before it clicks the tab.
            // The lock then holds the tab's request back for a second.
            Assert.True(Engine.RunUntil(() => WWW.InFlight > 0, 1f));
            Game.Net.HttpManager.isLock = true;
            Call("Friends.OnMyFriendsClick");
            Engine.RunFor(1f);
            Game.Net.HttpManager.isLock = false;
            Settle();
            Assert.Equal("601", Hrm.friend_list[0].fid);
        }

        [Fact]
        public void AnErrorReplyLeavesTheListAndAsksForTheSamePageAgain()
        {
            var lsm = Lobby(out SV_Friends sv);
            Call("Friends.OnMyFriendsClick");
            Assert.True(Engine.RunUntil(() => Hrm.friend_list.Count == 20, 10f));
            foreach (string click in new[] { "Friends/SV_Friends.LoadNextFriends", "Friends.OnFollowersClick" })
            {
                // The error code is set again before each click, so each of the two requests gets
                // the error reply.
                Server.options["err_code"] = "9100";
                Call(click);
                Settle();
                // Neither the failed next page nor the failed Followers tab changes the list, the
                // tab or the loading effect.
                Assert.True(Hrm.friend_list.Count == 20 && sv.fPopupType == SV_Friends.FriendsPopupType.MyFriends && !lsm.go_loadingEffect.activeSelf);
            }
            Call("Friends/SV_Friends.LoadNextFriends");
            Settle();
            // The retry after the error fetches the missing page once, giving all 25 ids without
            // duplicates.
            Assert.Equal(25, Hrm.friend_list.Select(f => f.fid).Distinct().Count());
        }

        [Fact]
        public void InviteSelectsOneOrAllAndInvites()
        {
            Lobby(out _);
            Call("Friends.OnMyFriendsClick");
            Engine.RunUntil(() => Hrm.friend_list.Count == 20, 10f);
            Call("bt_invite/UIButtonActivate.OnClick");
            Settle();
            SV_Friends invite = InviteFriendController.instance.GetComponentInChildren<SV_Friends>();
            // The first number is the friend's index in friend_list, as in the OnItemClick call of
            // the Followers test. The label then counts 1 of the 20 loaded friends.
            Call("InviteFriends/SV_Friends.OnItemClick", "1,1");
            Assert.Equal("1 / 20", InviteFriendController.instance.lb_selected.text);
            Assert.True(Hrm.friend_list[1].isSelected && invite.scrollViewItem[1].sp_check.spriteName == "btn_12" && invite.scrollViewItem[1].sp_check.gameObject.activeSelf);
            // Row0/Item1 is the same friend at index 1, so clicking its check clears the selection
            // again.
            Click(invite.transform.parent, "List/Row0/Item1/sp_check");
            Assert.Equal("0 / 20", InviteFriendController.instance.lb_selected.text);
            Click(invite.transform.parent.parent, "bt_OnSelectAllClick");
            Assert.True(Hrm.friend_list.All(f => f.isSelected) && invite.scrollViewItem.All(i => i.sp_check.spriteName == "btn_12"));
            Click(invite.transform.parent.parent, "bt_OnInviteFriendInGame");
            // The invite request, msgid 40050, carries every selected id joined by '|', one per
            // loaded friend.
            Assert.Equal(20, ((string)Server.requests.Last(r => (string)r["msgid"] == "40050")["fid_list"]).Split('|').Length);
        }

        [Fact]
        public void FollowBackShowOthersAndFollowFromTheOnlineTab()
        {
            Lobby(out SV_Friends sv);
            string me = SV.MY_INFO.id;
            FollowedBy("701", "702", "703");
            Call("Friends.OnFollowersClick");
            Engine.RunUntil(() => Hrm.friend_list.Count == 3, 10f);
            Settle();
            Assert.True(sv.fPopupType == SV_Friends.FriendsPopupType.Followers && sv.scrollViewItem[0].sp_check.gameObject.activeSelf);
            // This selects the first follower, 701, before following back.
            Click(sv.transform.parent, "List/Row0/Item0");
            Click(sv.transform.parent.parent, "bt_OnFollowBackClick");
            // Once followed back, 701 leaves the Followers list. The request list then counts the
            // two followers still not followed back.
            Assert.Equal(new[] { "702", "703" }, Hrm.friend_list.Select(f => f.fid));
            Run(Http_Friends.IE_Req_Friends_Request_List(0, 10));
            Assert.Equal(2, Hrm.res_friends_request.friend_cnt);

            Click(sv.transform.parent.parent, "bt_OnShowOthersClick");
            // Show Others lists other players, including the follower 702 and never the guest.
            Assert.True(Hrm.friend_list.Count >= 3 && Hrm.friend_list.All(f => f.fid != me) && Hrm.friend_list.Any(f => f.fid == "702"));
            Assert.Equal("box_10", sv.scrollViewItem[0].sp_online.spriteName);

            Call("Friends.OnOnlineFriendsClick");
            Settle();
            int at = Hrm.friend_list.FindIndex(f => f.fid == "703");
            // The item is selected by its index in the online list.
            sv.OnItemClick(new[] { at, 0 });
            Click(sv.transform.parent.parent, "bt_OnFollowClick");
            Settle();
            Assert.Equal(SV_Friends.FriendsPopupType.OnliePlayers, sv.fPopupType);
            // The follow request, msgid 40040, names only the selected player. The popup stays on
            // the online tab with every selection cleared.
            Assert.Equal("703", (string)Server.requests.Last(r => (string)r["msgid"] == "40040")["fid_list"]);
            Assert.DoesNotContain(Hrm.friend_list, f => f.isSelected);
        }
        [Fact]
        public void ShowOthersFromMyFriendsListsOnlyTheOnlinePlayers()
        {
            Lobby(out SV_Friends sv);
            FollowedBy("701", "702", "703");
            Call("Friends.OnMyFriendsClick");
            Assert.True(Engine.RunUntil(() => Hrm.friend_list.Count == 20, 10f));
            Settle();
            Click(sv.transform.parent.parent, "bt_OnShowOthersClick");
            int n = Hrm.res_online_user.friend_list.Count;
            // The online-user reply sets the count instead of the 25 friends, with between 3 and 9
            // players.
            Assert.True(n >= 3 && n < 10 && sv.maxFriendCount == n);
            Assert.Equal(sv.maxFriendCount.ToString("n0") + " Friends you have.", sv.lb_numOfFriends.text);
            Assert.Equal(Hrm.res_online_user.friend_list.Select(f => f.nick), Enumerable.Range(0, n).Select(i => sv.scrollViewItem[i].lb_name.text));
            // Items past the online players are hidden.
            Assert.All(sv.scrollViewItem.Skip(n), i => Assert.False(i.trans_container.gameObject.activeSelf));
            Engine.RunFor(1f);
            // A further second loads no next page, so the list stays at the online count.
            Assert.Equal(n, Hrm.friend_list.Count);
        }

        [Fact]
        public void ChatRowsFilterGrowAndHoldEmotions()
        {
            Host.Scenes.Persistent();
            ChatMainController.CREATE(Game.Net.HttpManager.instance);
            // Filter words are separated by newlines.
            ChatMessageModel.SetFilterData("darn\nheck");
            ChatItemController template = Host.Scenes.Make<ChatItemController>("ChatRow", new GameObject("ChatList").transform);
            template.gameObject.AddComponent<RectTransform>();
            template.gameObject.SetActive(false);

            ChatItemController text = ChatItemController.CREATE(template.gameObject, ChatItemController.Type.LEFT, "Bo", "oh darn, that spin was a Heck of a ride");
            // Matching ignores case, so "Heck" is starred as well as "darn".
            Assert.Equal("oh ****, that spin was a **** of a ride", text.textMessage.text);
            // A new row is placed under the template's parent and starts at Y -100000.
            Assert.True(text.transform.parent == template.transform.parent && text.GetY() == -100000);
            // This text row is expected to be 100 + 3 * 25 = 175 high, while the emotion row below
            // is 100.
            Assert.Equal(100 + 3 * 25, text.GetHeight());

            ChatItemController emo = ChatItemController.CREATE(template.gameObject, ChatItemController.Type.RIGHT_E, "Me", "3");
            // For an emotion row the message "3" selects the child Emotion3 and shows it.
            Assert.True(emo.trObject.GetChild(0).name == "Emotion3" && emo.trObject.GetChild(0).gameObject.activeSelf);
            Assert.Equal(100, emo.GetHeight());
        }
    }
}
