// Stand-in for UnityEngine.WWW: real HTTP through one shared HttpClient; results are read on the main thread.
using System;
using System.IO;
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
        AssetBundle bundle;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            lock (gate) { if (inFlight++ == 0) idle.Reset(); }
            Task.Run(() => Fetch(url, postData));
        }

        async Task Fetch(string url, byte[] postData)
        {
            try
            {
                var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (postData != null)
                {
                    req.Content = new ByteArrayContent(postData);
                    req.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                }
                using (var resp = await client.SendAsync(req))
                {
                    data = await resp.Content.ReadAsByteArrayAsync();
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
        /// <summary>
        /// Progress is only ever 0 or 1 in this stub, since no partial progress is tracked; Unity's
        /// WWW reports fractions while the download runs.
        /// </summary>
        public float progress { get { return done ? 1f : 0f; } }
        public string error { get { return done ? err : null; } }
        public string text
        {
            get
            {
                var b = done ? data : new byte[0];
                int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(b, skip, b.Length - skip);
            }
        }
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
        /// <summary>
        /// The body is empty in this stub, so the request runs to the end and stays counted in
        /// InFlight, whereas Unity's Dispose aborts an unfinished request.
        /// </summary>
        public void Dispose() { }
    }
}
