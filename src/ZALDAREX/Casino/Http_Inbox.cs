/*
 * Sends the inbox requests and exposes each one as a coroutine. A Req_ method clears its flag and
 * queues a request carrying the user id and access token. The matching _on callback stores the
 * parsed reply on HttpResponseManager when err_msg is empty and sets the flag, and the IE_ method
 * waits on that flag. The inbox list takes its callback from WaitOwnReply and hands _onInboxList
 * over as the handler. News replies are sorted before their flag is set, and other replies are
 * stored as parsed.
 */
namespace ZALDAREX.Casino
{
    using Game.Net;
    using Newtonsoft.Json;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// These are inbox requests: gifts, news, rank and notification rewards. They use the same
    /// pattern of a static flag plus a polling coroutine as the friend requests; the list waiter
    /// polls for its own reply.
    /// </summary>
    public class Http_Inbox : Http_Default
    {
        /// <summary>
        /// Each flag belongs to one request type: its Req_ method clears it and its callback sets
        /// it on any reply, whether or not the reply carries an error.
        /// </summary>
        public static bool isGiftSendLoaded;
        public static bool isGiftOpenLoaded;
        public static bool isOpenAllFriendsGiftLoaded;
        public static bool isNewsLoaded;
        public static bool isInboxRankLoaded;
        public static bool isNotiRewardLoaded;

        /// <summary>
        /// This flag is shared by all inbox types. Each list waiter keeps its own reply and hands
        /// it to _onInboxList just before it ends, so when tabs switch while a request is in
        /// flight each caller still reads the list of its own tab.
        /// </summary>
        public static bool isInboxListLoaded = false;

        /// <summary>
        /// inbox_type picks the tab as a single char. The reply goes to whatever callback the
        /// caller passes, here the one from WaitOwnReply.
        /// </summary>
        private static void Req_Inbox_List(char inbox_type, HttpManager.__CallBack cb)
        {
            isInboxListLoaded = false;
            P_Req_Inbox_List requestObject = new P_Req_Inbox_List();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.inbox_type = inbox_type;
            HttpManager.instance.SetRequest(requestObject, "get", cb, null);
        }

        /// <summary>
        /// fid_list arrives already joined and is sent as given, unlike the friend requests that
        /// join an array themselves.
        /// </summary>
        private static void Req_Gift_Send(char p_cate, string fid_list)
        {
            isGiftSendLoaded = false;
            P_Req_Gift_Send requestObject = new P_Req_Gift_Send();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.p_cate = p_cate;
            requestObject.fid_list = fid_list;
            HttpManager.instance.SetRequest(requestObject, "get", _onGiftSend, null);
        }

        /// <summary>
        /// idx_list is sent as given; this method neither splits nor checks it.
        /// </summary>
        private static void Req_Gift_Open(string idx_list)
        {
            isGiftOpenLoaded = false;
            P_Req_Gift_Open requestObject = new P_Req_Gift_Open();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.idx_list = idx_list;
            HttpManager.instance.SetRequest(requestObject, "get", _onGiftOpen, null);
        }

        /// <summary>
        /// Needs no ids; the reply fills res_open_all_friends_gift.
        /// </summary>
        private static void Req_Open_All_Friends_Gift()
        {
            isOpenAllFriendsGiftLoaded = false;
            P_Req_Open_All_Friends_Gift requestObject = new P_Req_Open_All_Friends_Gift();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            HttpManager.instance.SetRequest(requestObject, "get", _onOpenAllFriendGift, null);
        }

        private static void Req_News()
        {
            isNewsLoaded = false;
            P_Req_News requestObject = new P_Req_News();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            HttpManager.instance.SetRequest(requestObject, "get", _onNews, null);
        }

        /// <summary>
        /// rank is sent as given; the reply fills res_inbox_rank.
        /// </summary>
        private static void Req_Inbox_Rank(int rank)
        {
            isInboxRankLoaded = false;
            P_Req_Inbox_Rank requestObject = new P_Req_Inbox_Rank();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.rank = rank;
            HttpManager.instance.SetRequest(requestObject, "get", _onInboxRank, null);
        }

        /// <summary>
        /// push_num is sent as given; the reply fills res_noti_reward.
        /// </summary>
        private static void Req_Noti_Reward(int push_num)
        {
            isNotiRewardLoaded = false;
            P_Req_Noti_Reward requestObject = new P_Req_Noti_Reward();
            requestObject.mdev = 'A';
            requestObject.mver = "23";
            requestObject.uid = SV.MY_INFO.id;
            requestObject.actoken = SV.MY_INFO.accessToken;
            requestObject.push_num = push_num;
            HttpManager.instance.SetRequest(requestObject, "get", _onNotiReward, null);
        }


        /// <summary>
        /// On an error reply, res_inbox keeps its previous contents; the flag is set either way.
        /// </summary>
        private static void _onInboxList(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Inbox_List>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // my_common is overwritten by whichever inbox or friend reply is handled last.
                // res_inbox changes only on an inbox list reply without err_msg.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Inbox_List>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_inbox = JsonConvert.DeserializeObject<P_Res_Inbox_List>(m.ToString(), Http_Default.jsonSettings);
            }
            isInboxListLoaded = true;
        }

        private static void _onGiftSend(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Gift_Send>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // Stores the gift send reply. An error reply leaves both my_common and
                // res_gift_send as they were.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Gift_Send>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_gift_send = JsonConvert.DeserializeObject<P_Res_Gift_Send>(m.ToString(), Http_Default.jsonSettings);
            }
            isGiftSendLoaded = true;
        }

        private static void _onGiftOpen(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Gift_Open>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // Stores the gift open reply as two separately parsed objects with the same
                // content.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Gift_Open>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_gift_open = JsonConvert.DeserializeObject<P_Res_Gift_Open>(m.ToString(), Http_Default.jsonSettings);
            }
            isGiftOpenLoaded = true;
        }

        private static void _onOpenAllFriendGift(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Open_All_Friends_Gift>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // Same handling as a single gift open, for the open-all reply.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Open_All_Friends_Gift>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_open_all_friends_gift = JsonConvert.DeserializeObject<P_Res_Open_All_Friends_Gift>(m.ToString(), Http_Default.jsonSettings);
            }
            isOpenAllFriendsGiftLoaded = true;
        }

        /// <summary>
        /// The reply is parsed several times. Only the stored copy is sorted, before the flag is
        /// set, so waiters always see it sorted. Any reply sets the flag; an error reply stores
        /// nothing.
        /// </summary>
        private static void _onNews(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_News>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // my_common gets its own parse of the reply and keeps the server order of events
                // and update. Only res_news is reordered below.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_News>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_news = JsonConvert.DeserializeObject<P_Res_News>(m.ToString(), Http_Default.jsonSettings);
                // Sorts ascending by seq, and by num when seq is equal. For example, (seq 2, num
                // 5), (seq 1, num 9), (seq 2, num 3) end up as (1,9), (2,3), (2,5). The ?. skips
                // sorting when the reply has no events list.
                HttpResponseManager.instance.res_news.events?.Sort((obj_news a, obj_news b) =>
                {
                    if (a.seq > b.seq)
                    {
                        return 1;
                    }
                    if (a.seq < b.seq)
                    {
                        return -1;
                    }
                    if (a.seq == b.seq)
                    {
                        if (a.num > b.num)
                        {
                            return 1;
                        }
                        if (a.num < b.num)
                        {
                            return -1;
                        }
                    }
                    // Items with equal seq and num compare as 0. List.Sort is not stable, so such
                    // items can come out in any order.
                    return 0;
                });
                // Updates use the same seq-then-num ordering as events. A list the reply lacks is
                // left null and not sorted.
                HttpResponseManager.instance.res_news.update?.Sort((obj_news a, obj_news b) =>
                {
                    if (a.seq > b.seq)
                    {
                        return 1;
                    }
                    if (a.seq < b.seq)
                    {
                        return -1;
                    }
                    if (a.seq == b.seq)
                    {
                        if (a.num > b.num)
                        {
                            return 1;
                        }
                        if (a.num < b.num)
                        {
                            return -1;
                        }
                    }
                    return 0;
                });
            }
            isNewsLoaded = true;
        }

        private static void _onInboxRank(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Inbox_Rank>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // Stores the rank reply in both my_common and res_inbox_rank as separately parsed
                // objects.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Inbox_Rank>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_inbox_rank = JsonConvert.DeserializeObject<P_Res_Inbox_Rank>(m.ToString(), Http_Default.jsonSettings);
            }
            isInboxRankLoaded = true;
        }

        private static void _onNotiReward(object m)
        {
            if (string.IsNullOrEmpty(JsonConvert.DeserializeObject<P_Res_Inbox_Rank>(m.ToString(), Http_Default.jsonSettings).err_msg))
            {
                // Stores the reward reply. my_common is replaced here too, so an earlier reply
                // held there is lost.
                HttpResponseManager.instance.my_common = JsonConvert.DeserializeObject<P_Res_Noti_Reward>(m.ToString(), Http_Default.jsonSettings);
                HttpResponseManager.instance.res_noti_reward = JsonConvert.DeserializeObject<P_Res_Noti_Reward>(m.ToString(), Http_Default.jsonSettings);
            }
            isNotiRewardLoaded = true;
        }


        public static IEnumerator IE_Req_Inbox_List(char inbox_type)
        {
            // The lambda passes WaitOwnReply's callback into the request, and _onInboxList is the
            // handler that finally stores the list.
            return WaitOwnReply(cb => Req_Inbox_List(inbox_type, cb), _onInboxList);
        }

        public static IEnumerator IE_Req_Gift_Send(char p_cate, string fid_list)
        {
            // Gift send changes no local model. Callers see the result only through res_gift_send
            // after this ends.
            Req_Gift_Send(p_cate, fid_list);
            while (!isGiftSendLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Gift_Open(string idx_list)
        {
            // Callers read res_gift_open after this ends. An error reply leaves the result of the
            // previous open in place.
            Req_Gift_Open(idx_list);
            while (!isGiftOpenLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Open_All_Friends_Gift()
        {
            Req_Open_All_Friends_Gift();
            while (!isOpenAllFriendsGiftLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_News()
        {
            // When this ends, res_news is already sorted, or still holds the previous news if the
            // reply carried err_msg.
            Req_News();
            while (!isNewsLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Inbox_Rank(int rank)
        {
            // Waits on its own flag, so it runs independently of the inbox list coroutine.
            Req_Inbox_Rank(rank);
            while (!isInboxRankLoaded)
            {
                yield return null;
            }
            yield return null;
        }

        public static IEnumerator IE_Req_Noti_Reward(int push_num)
        {
            // Sends push_num and waits. res_noti_reward keeps its old value if the reply carries
            // err_msg.
            Req_Noti_Reward(push_num);
            while (!isNotiRewardLoaded)
            {
                yield return null;
            }
            yield return null;
        }
    }
}
