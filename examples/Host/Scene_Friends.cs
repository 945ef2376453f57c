// The friends popups the lobby holds: "Friends" (the tabs, a NORMAL list and the bt_invite button that
// opens the next) and "InviteFriends" (an INVITE list and bt_close; hidden until opened), each list a
// recycled NGUI list of rows with two friends per row.
using UnityEngine;
using ZALDAREX.Casino;

namespace Host
{
    public static partial class Scenes
    {
        public const int FRIEND_ROWS = 6;

        public static void FriendsPopups(Transform parent)
        {
            Friends f = Make<Friends>("Friends", parent);
            f.sv_friends = FriendList(f.transform, SV_Friends.MODE.NORMAL);
            GameObject invite = Make<InviteFriendController>("InviteFriends", parent).gameObject;
            invite.SetActive(false);
            FriendList(invite.transform, SV_Friends.MODE.INVITE);
            Make<UIButtonActivate>("bt_invite", f.transform).target = invite;
            Make<UIButtonActivate>("bt_close", invite.transform, b => b.state = false).target = invite;
        }

        /// <summary>
        /// ScrollView (UIScrollView, UIPanel) / List (SV_Friends, MyCustomWrapper) / Row i / two items:
        /// 0 picture (texture, grade frame), 1 name, 2 coin, 3 check, 4 online, 5 gift button, 6 profile
        /// button; a click on an item selects it. Buttons under the popup start the list's actions.
        /// An INVITE list is of a popup type whose rows show their checks, and holds only what it uses:
        /// no gift or profile buttons, no count label or no-requests view, and only the select-all
        /// and invite buttons.
        /// </summary>
        static SV_Friends FriendList(Transform popup, SV_Friends.MODE mode)
        {
            GameObject view = new GameObject("ScrollView", typeof(UIScrollView), typeof(UIPanel));
            view.transform.SetParent(popup, false);
            GameObject list = new GameObject("List");
            list.SetActive(false);
            list.transform.SetParent(view.transform, false);
            list.AddComponent<MyCustomWrapper>();
            SV_Friends sv = list.AddComponent<SV_Friends>();
            sv.mode = mode;
            bool invite = mode == SV_Friends.MODE.INVITE;
            if (invite)
                sv.fPopupType = SV_Friends.FriendsPopupType.Followers;
            sv.direction = ZALDAREXEndlessScrollView.Direction.Vertical;
            sv.subItemNum = 2;
            for (int r = 0; r < FRIEND_ROWS; r++)
            {
                Transform row = new GameObject("Row" + r).transform;
                row.SetParent(list.transform, false);
                for (int k = 0; k < 2; k++)
                {
                    MyButtonMessage item = Button<MyButtonMessage>("Item" + k, row, list, "OnItemClick");
                    Transform pic = new GameObject("pic").transform;
                    pic.SetParent(item.transform, false);
                    Make<UITexture>("tt_pic", pic);
                    Make<UISprite>("sp_grade", pic);
                    Make<UILabel>("lb_name", item.transform);
                    Make<UILabel>("lb_coin", item.transform);
                    Button<MyButtonMessage>("sp_check", item.transform, list, "OnItemClick").gameObject.AddComponent<UISprite>();
                    Make<UISprite>("sp_online", item.transform);
                    if (!invite)
                    {
                        Button<UIButtonMessage>("bt_sendGift", item.transform, list, "OnSendGiftClick");
                        Button<MyButtonMessage>("bt_profile", item.transform, list, "OnItemPictureClick");
                    }
                    sv.scrollViewItem.Add(new SV_Friends.ScrollViewItem { trans_container = item.transform });
                }
            }
            foreach (string action in invite ? new[] { "OnSelectAllClick", "OnInviteFriendInGame" } : new[] { "OnFollowBackClick", "OnShowOthersClick", "OnFollowClick", "OnSelectAllClick", "OnInviteFriendInGame" })
                Button<UIButtonMessage>("bt_" + action, popup, list, action);
            sv.go_noFriends = new GameObject("go_noFriends");
            sv.go_noFriends.transform.SetParent(popup, false);
            if (!invite)
            {
                sv.lb_numOfFriends = Make<UILabel>("lb_numOfFriends", popup);
                sv.go_noReqests = new GameObject("go_noReqests");
                sv.go_noReqests.transform.SetParent(popup, false);
            }
            sv.scrollBar = Make<UIScrollBar>("scrollBar", popup);
            list.SetActive(true);
            return sv;
        }

        static T Button<T>(string name, Transform parent, GameObject target, string method) where T : UIButtonMessage
        {
            T b = Make<T>(name, parent);
            b.target = target;
            b.functionName = method;
            return b;
        }
    }
}
