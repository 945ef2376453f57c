// Stand-in for UnityEngine.WWW and WWWForm: real HTTP through one shared HttpClient; results are read on the main thread.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        static int inFlight;
        static readonly ManualResetEventSlim idle = new ManualResetEventSlim(true);
        static readonly object gate = new object();

        /// <summary>Stand-in only: requests not yet done.</summary>
        public static int InFlight { get { return Volatile.Read(ref inFlight); } }

        /// <summary>Waits up to seconds of wall time for all requests in flight to finish.</summary>
        internal static void WaitIdle(float seconds) { idle.Wait(TimeSpan.FromSeconds(seconds)); }

        volatile bool done;
        byte[] data = new byte[0];
        string err;
        Dictionary<string, string> headers = new Dictionary<string, string>();
        AssetBundle bundle;

        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            lock (gate) { if (inFlight++ == 0) idle.Reset(); }
            Task.Run(() => Fetch(url, postData, headers));
        }

        async Task Fetch(string url, byte[] postData, Dictionary<string, string> hs)
        {
            try
            {
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null) req.Content = new ByteArrayContent(postData);
                foreach (var h in hs ?? new Dictionary<string, string>())
                {
                    if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
                    {
                        if (req.Content == null) req.Content = new ByteArrayContent(new byte[0]);
                        req.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
                    }
                    else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                if (postData != null && req.Content.Headers.ContentType == null)
                    req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                using (var resp = await client.SendAsync(req))
                {
                    var bytes = await resp.Content.ReadAsByteArrayAsync();
                    var rh = new Dictionary<string, string> { ["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase };
                    foreach (var h in resp.Headers.Concat(resp.Content.Headers)) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    headers = rh;
                    data = bytes;
                    if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                }
            }
            catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
            finally
            {
                done = true;
                lock (gate) { if (--inFlight == 0) idle.Set(); }
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return done; } }
        public override bool keepWaiting { get { return !done; } }
        public float progress { get { return done ? 1f : 0f; } }
        public float uploadProgress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? err : null; } }
        public byte[] bytes { get { return done ? data : new byte[0]; } }
        public int bytesDownloaded { get { return bytes.Length; } }
        public string text
        {
            get
            {
                var b = bytes;
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
        public Dictionary<string, string> responseHeaders { get { return done ? headers : new Dictionary<string, string>(); } }
        public Texture2D texture
        {
            get
            {
                if (!done || err != null) return null;
                var t = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(new Uri(url).AbsolutePath) };
                t.LoadImage(data);
                return t;
            }
        }
        public AssetBundle assetBundle
        {
            get
            {
                if (!done || err != null) return null;
                return bundle ?? (bundle = AssetBundle.LoadFromMemory(data));
            }
        }
        public void Dispose() { }

        public static string EscapeURL(string s) { return WebUtility.UrlEncode(s); }
        public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName = null, string mimeType = null) { AddField(fieldName, Convert.ToBase64String(contents)); }
        public Dictionary<string, string> headers { get { return new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" }; } }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WebUtility.UrlEncode(f.Key) + "=" + WebUtility.UrlEncode(f.Value)))); } }
    }
}
