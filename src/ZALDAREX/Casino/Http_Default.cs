namespace ZALDAREX.Casino
{
    using Game.Net;
    using Newtonsoft.Json;
    using System;
    using System.Collections;

    /// <summary>
    /// Base of the request groups: the settings every reply is read with, and the common send.
    /// </summary>
    public class Http_Default
    {
        public static JsonSerializerSettings jsonSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };

        /// <summary>
        /// Sends the request with the player's common fields; a good reply (no err_msg) goes to store
        /// with its text. An error reply is not stored (the common checker handles the error).
        /// </summary>
        protected static void Request<T>(P_Req_Common req, Action<T, string> store) where T : P_err_msg
        {
            req.mdev = 'A';
            req.mver = "23";
            if (req.uid == null)
                req.uid = SV.MY_INFO.id;
            req.actoken = SV.MY_INFO.accessToken;
            HttpManager.instance.SetRequest(req, "get", m =>
            {
                T res = JsonConvert.DeserializeObject<T>(m.ToString(), jsonSettings);
                if (string.IsNullOrEmpty(res.err_msg))
                    store(res, m.ToString());
            });
        }

        /// <summary>
        /// The same as a wait: it ends one frame after a good reply is stored; an error reply stores
        /// nothing, and the wait goes on (the common checker handles the error).
        /// </summary>
        protected static IEnumerator Send<T>(P_Req_Common req, Action<T> store) where T : P_err_msg
        {
            bool loaded = false;
            Request<T>(req, (r, m) => { store(r); loaded = true; });
            while (!loaded)
                yield return null;
            yield return null;
        }

        /// <summary>
        /// Sends with a callback of this wait's own and waits for that reply, then hands it to the
        /// store callback a frame later: a caller of a request that another caller may have in
        /// flight reads its own reply.
        /// </summary>
        protected static IEnumerator WaitOwnReply(Action<HttpManager.__CallBack> send, HttpManager.__CallBack store)
        {
            object reply = null;
            send(m => reply = m);
            while (reply == null)
                yield return null;
            yield return null;
            store(reply);
        }
    }
}
