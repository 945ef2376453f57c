/*
 * Sends the friend and social requests and exposes each one as a coroutine that callers can yield
 * on. Each Req_ method clears its own static flag, fills a request object with the device letter,
 * version string, user id and access token, and queues it on HttpManager with a callback. The
 * matching _on callback parses the reply, stores it on HttpResponseManager when err_msg is empty,
 * and sets the flag. The IE_ methods tie the two together by polling the flag. Follow and like
 * changes also go to the local SocialUserModel and SocialMainController as soon as the request is
 * queued, without waiting for the reply.
 */
using DmUtil = DataManager.DataManager;

namespace ZALDAREX.Casino
{
    using Game.Net;
    using Game.UI;
    using Newtonsoft.Json;
    using System.Collections;

    public class Http_Friends : Http_Default
    {
        /// <summary>
        /// Cleared by Req_App_Friends_List and set only by _onAppFriendsList. The list coroutine
        /// passes that handler to WaitOwnReply instead of binding it to the request.
        /// </summary>
        public static bool isAppFriendsListLoaded;
        /// <summary>
        /// Cleared by Req_Friends_Request_List and set by _onFriendsRequest, which the request
        /// coroutine passes to WaitOwnReply in the same way as the friends list.
        /// </summary>
        public static bool isFriendsRequestLoaded;
        /// <summary>
        /// Each of these flags belongs to one request type. It is false from the moment its Req_
        /// method runs until its callback handles a reply, and an error reply also sets it.
        /// </summary>
        public static bool isSetOrBlockFriendsLoaded;
        public static bool isInviteFriendToThemaLoaded;
        public static bool isSetLikeLoaded;
        public static bool isShareGreetingLoaded;
        public static bool isCoinpackListLoaded;
        public static bool isBuyCoinpackForFriendLoaded;
        public static bool isOnlineUsersLoaded;

        /// <summary>
        /// This flag is set by any init reply. A reply that carries err_msg stores nothing.
        /// </summary>
        public static bool isAppFriendsInitLoaded = false;

        /// <summary>
        /// Sends the session key held in SV.MY_INFO.fb_session along with the usual id and token.
        /// The reply is routed to _onAppFriendsInit.
        /// </summary>
        private static void Req_App_Friends_Init()
        {
            isAppFriendsInitLoaded = false;
            P_Req_App_friends_Init requestObject = new P_Req_App_friends_Init();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.fb_session_key = SV.MY_INFO.fb_session;
            HttpManager.instance.SetRequest(requestObject, "get", _onAppFriendsInit, null);
        }

        /// <summary>
        /// Unlike most requests here, the callback comes from the caller, so this method does not
        /// decide where the reply lands. IE_Req_App_Friends_List passes the callback that
        /// WaitOwnReply gives it. pg, limit and sortKey are sent unchecked.
        /// </summary>
        private static void Req_App_Friends_List(int pg, int limit, char sortKey, HttpManager.__CallBack cb)
        {
            isAppFriendsListLoaded = false;
            P_Req_App_friends_List requestObject = new P_Req_App_friends_List();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.pg = pg;
            requestObject.limit = limit;
            requestObject.sortkey = sortKey;
            HttpManager.instance.SetRequest(requestObject, "get", cb, null);
        }

        /// <summary>
        /// Works like the friends list request: the caller supplies the callback, and pg and limit
        /// go to the server as given.
        /// </summary>
        private static void Req_Friends_Request_List(int pg, int limit, HttpManager.__CallBack cb)
        {
            isFriendsRequestLoaded = false;
            P_Req_Friends_Request_List requestObject = new P_Req_Friends_Request_List();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.pg = pg;
            requestObject.limit = limit;
            HttpManager.instance.SetRequest(requestObject, "get", cb, null);
        }

        private static void Req_Set_Or_Block_Friends(string[] fid_list, char mode)
        {
            isSetOrBlockFriendsLoaded = false;
            P_Req_Set_Or_Block_Friends requestObject = new P_Req_Set_Or_Block_Friends();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            // The ids go out as one pipe-joined string, so {"12","34"} becomes "12|34". An empty
            // array sends an empty string. A null array throws from string.Join after the flag is
            // cleared, so nothing is queued.
            requestObject.fid_list = string.Join("|", fid_list);
            requestObject.mode = mode;
            HttpManager.instance.SetRequest(requestObject, "get", _onSetOrBlockFriends, null);

            // The local model changes right after the request is queued, not in the callback, so
            // it shows the change whatever the server replies. Mode 'Y' marks each id as followed,
            // and any other mode character unmarks it.
            for(int i = 0; i < fid_list.Length; i++)
            {
                Singleton<SocialUserModel>.Instance.UpdateUser_Follow(DmUtil.ToInt(fid_list[i]), (mode == 'Y') ? true : false);
            }

            // Refreshes the social screen once after all ids are updated, and still does so when
            // fid_list is empty.
            SocialMainController.UPDATE_DATA();
        }

        /// <summary>
        /// g_type and m_type are passed through unchanged. Unlike follow and like, an invite
        /// touches no local model.
        /// </summary>
        private static void Req_Invite_Friend_To_Thema(string[] fid_list, char g_type, int m_type)
        {
            isInviteFriendToThemaLoaded = false;
            P_Req_Invite_Friend_To_Thema requestObject = new P_Req_Invite_Friend_To_Thema();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.fid_list = string.Join("|", fid_list);
            requestObject.g_type = g_type;
            requestObject.m_type = m_type;
            HttpManager.instance.SetRequest(requestObject, "get", _onInviteFriendToThema, null);
        }

        /// <summary>
        /// Only ever marks ids as liked (true). There is no matching call here that clears a like.
        /// </summary>
        private static void Req_Set_Like(string[] fid_list)
        {
            isSetLikeLoaded = false;
            P_Req_Set_Like requestObject = new P_Req_Set_Like();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.fid_list = string.Join("|", fid_list);
            HttpManager.instance.SetRequest(requestObject, "get", _onSetLike, null);

            for (int i = 0; i < fid_list.Length; i++)
            {
                // Like the follow update, this runs before any reply arrives, so an error reply
                // does not undo the local like.
                Singleton<SocialUserModel>.Instance.UpdateUser_Like(DmUtil.ToInt(fid_list[i]), true);
            }

            SocialMainController.UPDATE_DATA();
        }

        /// <summary>
        /// greet_num is sent as given; the reply is routed to _onShareGreeting.
        /// </summary>
        private static void Req_Share_Greeting(int greet_num)
        {
            isShareGreetingLoaded = false;
            P_Req_Share_Greeting requestObject = new P_Req_Share_Greeting();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.greet_num = greet_num;
            HttpManager.instance.SetRequest(requestObject, "get", _onShareGreeting, null);
        }

        /// <summary>
        /// Takes no arguments besides the user's id and token; the reply fills res_coinpack_list.
        /// </summary>
        private static void Req_Coinpack_List()
        {
            isCoinpackListLoaded = false;
            P_Req_Coinpack_List requestObject = new P_Req_Coinpack_List();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            HttpManager.instance.SetRequest(requestObject, "get", _onCoinpackList, null);
        }

        /// <summary>
        /// fid is a single id string here, not a pipe-joined list as in the other friend requests.
        /// </summary>
        private static void Req_Buy_Coinpack_For_Friend(string fid, string product_name)
        {
            isBuyCoinpackForFriendLoaded = false;
            P_Req_Buy_Coinpack_For_Friend requestObject = new P_Req_Buy_Coinpack_For_Friend();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.fid = fid;
            requestObject.product_name = product_name;
            HttpManager.instance.SetRequest(requestObject, "get", _onBuyCoinpackForFriend, null);
        }

        /// <summary>
        /// Takes no arguments besides the id and token; the reply is routed to _onOnlineUser.
        /// </summary>
        private static void Req_Online_User()
        {
            isOnlineUsersLoaded = false;
            P_Req_Online_User requestObject = new P_Req_Online_User();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            HttpManager.instance.SetRequest(requestObject, "get", _onOnlineUser, null);
        }


        /// <summary>
        /// The reply text is deserialized once for the err_msg check and again for each store. As a
        /// result my_common and res_app_friends_init hold separate objects with the same content.
        /// </summary>
        private static void _onAppFriendsInit(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_App_Friends_Init>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_App_Friends_Init>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_app_friends_init = JsonConvert.DeserializeObject<P_Res_App_Friends_Init>(m.ToString(), Http_Default.jsonSettings);
            }
            isAppFriendsInitLoaded = true;
        }

        /// <summary>
        /// Stores only res_app_friends_list and leaves my_common untouched, unlike the other
        /// callbacks in this class.
        /// </summary>
        private static void _onAppFriendsList(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_App_Friends_List>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                HttpResponseManager.instance.res_app_friends_list = JsonConvert.DeserializeObject<P_Res_App_Friends_List>(m.ToString(), Http_Default.jsonSettings);
            }
            isAppFriendsListLoaded = true;
        }

        private static void _onFriendsRequest(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Friends_Request_List>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // my_common is overwritten by whichever reply is handled last across these
                // callbacks, so read it before another request completes.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Friends_Request_List>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_friends_request = JsonConvert.DeserializeObject<P_Res_Friends_Request_List>(m.ToString(), Http_Default.jsonSettings);
            }
            isFriendsRequestLoaded = true;
        }

        private static void _onSetOrBlockFriends(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Set_Or_Block_Friends>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // Any later reply, even of another type, overwrites my_common, while
                // res_set_or_block_friends stays until the next successful follow or block reply.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Set_Or_Block_Friends>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_set_or_block_friends = JsonConvert.DeserializeObject<P_Res_Set_Or_Block_Friends>(m.ToString(), Http_Default.jsonSettings);
            }
            isSetOrBlockFriendsLoaded = true;
        }

        private static void _onInviteFriendToThema(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Set_Or_Block_Friends>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Invite_Friend_To_Thema>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_invite_friend_to_thema = JsonConvert.DeserializeObject<P_Res_Invite_Friend_To_Thema>(m.ToString(), Http_Default.jsonSettings);
            }
            isInviteFriendToThemaLoaded = true;
        }

        private static void _onSetLike(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Set_Like>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // Stores the like reply. The local like state was already set when the request was
                // sent, whatever this reply says.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Set_Like>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_set_like = JsonConvert.DeserializeObject<P_Res_Set_Like>(m.ToString(), Http_Default.jsonSettings);
            }
            isSetLikeLoaded = true;
        }

        private static void _onShareGreeting(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Share_Greeting>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Share_Greeting>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_share_greeting = JsonConvert.DeserializeObject<P_Res_Share_Greeting>(m.ToString(), Http_Default.jsonSettings);
            }
            isShareGreetingLoaded = true;
        }

        private static void _onCoinpackList(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Coinpack_List>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // The coin pack list is kept in res_coinpack_list until the next successful list
                // reply, so an error reply leaves the old list readable.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Coinpack_List>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_coinpack_list = JsonConvert.DeserializeObject<P_Res_Coinpack_List>(m.ToString(), Http_Default.jsonSettings);
            }
            isCoinpackListLoaded = true;
        }

        private static void _onBuyCoinpackForFriend(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Buy_Coinpack_For_Friend>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // Stores the purchase reply for the friend. Nothing local changes here apart from
                // the two stored objects.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Buy_Coinpack_For_Friend>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_buy_coinpack_for_friend = JsonConvert.DeserializeObject<P_Res_Buy_Coinpack_For_Friend>(m.ToString(), Http_Default.jsonSettings);
            }
            isBuyCoinpackForFriendLoaded = true;
        }

        private static void _onOnlineUser(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Buy_Coinpack_For_Friend>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Online_User>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_online_user = JsonConvert.DeserializeObject<P_Res_Online_User>(m.ToString(), Http_Default.jsonSettings);
            }
            isOnlineUsersLoaded = true;
        }


        /// <summary>
        /// Each IE_ coroutine sends its request, yields one frame at a time until its flag is true,
        /// then yields one more frame. Any reply sets the flag; after an error reply the stored
        /// result is the previous one.
        /// </summary>
        public static IEnumerator IE_Req_App_Friends_Init()
        {
            Req_App_Friends_Init();
            while (!isAppFriendsInitLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        /// <summary>
        /// A page is asked for by a tab and by the list's next page, so each list waiter keeps its
        /// own reply and stores it just before it ends: each caller reads the page it asked for.
        /// </summary>
        public static IEnumerator IE_Req_App_Friends_List(int pg, int limit, char sortKey)
        {
            // The lambda forwards the callback that WaitOwnReply supplies into the request.
            // _onAppFriendsList is passed separately as the handler that finally stores the reply.
            return WaitOwnReply(cb => Req_App_Friends_List(pg, limit, sortKey, cb), _onAppFriendsList);
        }

        public static IEnumerator IE_Req_Friends_Request_List(int pg, int limit)
        {
            // Same arrangement as the friends list, with _onFriendsRequest as the handler that
            // stores the reply.
            return WaitOwnReply(cb => Req_Friends_Request_List(pg, limit, cb), _onFriendsRequest);
        }

        public static IEnumerator IE_Req_Set_Or_Block_Friends(string[] fid_list, char mode)
        {
            // The local follow state and the screen refresh have already happened when this call
            // returns, before the first yield.
            Req_Set_Or_Block_Friends(fid_list, mode);
            while (!isSetOrBlockFriendsLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Invite_Friend_To_Thema(string[] fid_list, char g_type, int m_type)
        {
            Req_Invite_Friend_To_Thema(fid_list, g_type, m_type);
            while (!isInviteFriendToThemaLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Set_Like(string[] fid_list)
        {
            // The like already shows on the social screen while this coroutine is still waiting,
            // because Req_Set_Like refreshes it before returning.
            Req_Set_Like(fid_list);
            while (!isSetLikeLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Share_Greeting(int greet_num)
        {
            Req_Share_Greeting(greet_num);
            while (!isShareGreetingLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Coinpack_List()
        {
            Req_Coinpack_List();
            while (!isCoinpackListLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Buy_Coinpack_For_Friend(string fid, string product_name)
        {
            // Callers read res_buy_coinpack_for_friend once this ends. After an error reply it
            // still holds the previous purchase result.
            Req_Buy_Coinpack_For_Friend(fid, product_name);
            while (!isBuyCoinpackForFriendLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Online_User()
        {
            Req_Online_User();
            while (!isOnlineUsersLoaded)
            {
                yield return null;
            }
            yield return null;
        }
    }
}
