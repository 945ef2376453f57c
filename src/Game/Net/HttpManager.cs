namespace Game.Net
{
    using Newtonsoft.Json;
    using System;
    using System.Collections;
    using UnityEngine;

    /// <summary>
    /// Sends each request's public fields as JSON to the game server and hands the reply text to
    /// the common checker, then to the caller's callback. Requests wait while an alert holds the lock.
    /// </summary>
    public class HttpManager : MonoSingleton<HttpManager>
    {
        public delegate void __CallBack(object m);

        public static bool isLock = false;

        public static string ServerUrl
        {
            get
            {
                string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
                return string.IsNullOrEmpty(url) ? "http://127.0.0.1:5080/" : url;
            }
        }

        public override void Awake()
        {
            isPersistant = true;
            base.Awake();
        }

        public void SetRequest(IModel req, string method, __CallBack cb, __CallBack onError = null)
        {
            StartCoroutine(_Send(JsonConvert.SerializeObject(req), method, cb, onError));
        }

        private IEnumerator _Send(string json, string method, __CallBack cb, __CallBack onError)
        {
            while (isLock)
                yield return null;
            WWW www = method == "post"
                ? new WWW(ServerUrl, System.Text.Encoding.UTF8.GetBytes(json))
                : new WWW(ServerUrl + "?data=" + Uri.EscapeDataString(json));
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogWarning("HttpManager: " + www.error);
                if (onError != null)
                    onError(www.error);
                yield break;
            }
            Http_CommonCallback.Instance.Checker(www.text);
            if (cb != null)
                cb(www.text);
        }
    }
}
