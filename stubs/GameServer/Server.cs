// Stand-in for the game server and the asset server: a small HttpListener on 127.0.0.1 that
// answers each request by its msgid from a per-uid state (kept in a file between runs when given one),
// and serves /assets/<name> from a folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>Marks a static handler `JObject H(Server s, User u, JObject req)` for a request msgid.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class MsgAttribute : Attribute
    {
        public string Id;
        public MsgAttribute(string id) { Id = id; }
    }

    /// <summary>What the server keeps for one player.</summary>
    public class User
    {
        public string uid, password, nick, fid;
        public long coin = 1000000;
        public int diamond = 100;
        public int level = 1;
        public long exp;
        public long spin_idx = 1;
        public long vip;
        /// <summary>State of the single features (roulette board, lotto, video poker hand...).</summary>
        public Dictionary<string, object> data = new Dictionary<string, object>();

        public T Get<T>(string key) where T : new()
        {
            if (!data.TryGetValue(key, out object v))
                data[key] = v = new T();
            else if (v is JToken kept) // read back from the store
                data[key] = v = kept.ToObject<T>();
            return (T)v;
        }
    }

    public class Server : IDisposable
    {
        private static readonly Dictionary<string, MethodInfo> handlers = typeof(Server).Assembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .SelectMany(m => m.GetCustomAttributes<MsgAttribute>().Select(a => (a.Id, m)))
            .ToDictionary(p => p.Id, p => p.m);

        private readonly HttpListener listener = new HttpListener();
        private readonly object gate = new object();
        public readonly Dictionary<string, User> users = new Dictionary<string, User>();
        public readonly Random rnd = new Random();
        /// <summary>Steering for tests and the Host: e.g. "asset_check" = Y/U/N, "err_code" = 9005/9999 for the next reply.</summary>
        public readonly Dictionary<string, string> options = new Dictionary<string, string>();
        /// <summary>Every request seen, newest last.</summary>
        public readonly List<JObject> requests = new List<JObject>();
        private readonly string assetFolder = Path.Combine(AppContext.BaseDirectory, "Bundles");
        public string Url { get; private set; }
        /// <summary>The file the players are kept in between runs; null keeps them in memory only.</summary>
        public string Store { get; private set; }
        private int nextUid = 1000;

        public Server Start(int port = 0, string store = null)
        {
            Store = store;
            if (store != null && File.Exists(store))
                foreach (User u in JsonConvert.DeserializeObject<List<User>>(File.ReadAllText(store)))
                {
                    users[u.uid] = u;
                    if (int.TryParse(u.uid, out int n) && n >= nextUid) nextUid = n + 1;
                }
            if (port == 0)
            {
                var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
            return this;
        }

        public void Dispose()
        {
            try { listener.Stop(); listener.Close(); } catch (Exception) { }
        }

        private void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch (Exception) { return; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        private void Serve(HttpListenerContext ctx)
        {
            byte[] body;
            int status = 200;
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                if (path.StartsWith("/assets/"))
                {
                    string file = Path.Combine(assetFolder, Uri.UnescapeDataString(path.Substring(8)));
                    if (File.Exists(file)) body = File.ReadAllBytes(file);
                    else { status = 404; body = Encoding.UTF8.GetBytes("not found"); }
                }
                else
                {
                    string json = ctx.Request.QueryString["data"];
                    if (json == null)
                        using (var r = new StreamReader(ctx.Request.InputStream)) json = r.ReadToEnd();
                    body = Encoding.UTF8.GetBytes(Handle(json));
                }
            }
            catch (Exception e)
            {
                status = 500;
                body = Encoding.UTF8.GetBytes(e.ToString());
            }
            ctx.Response.StatusCode = status;
            ctx.Response.ContentLength64 = body.Length;
            ctx.Response.OutputStream.Write(body, 0, body.Length);
            ctx.Response.Close();
        }

        /// <summary>Answers one request's JSON with the reply's JSON.</summary>
        public string Handle(string json)
        {
            JObject req = JObject.Parse(json);
            string msgid = (string)req["msgid"] ?? "";
            JObject reply;
            lock (gate)
            {
                requests.Add(req);
                User u = UserOf((string)req["uid"]);
                // options["vip"] sets the VIP points of the player who asks next
                if (u != null && Take("vip") is string points)
                    u.vip = long.Parse(points);
                // a spin answers a forced error itself, with its status
                if (msgid != "50040" && Take("err_code") is string forced)
                {
                    reply = Forced(forced);
                }
                else if (handlers.TryGetValue(msgid, out MethodInfo h))
                    reply = (JObject)h.Invoke(null, new object[] { this, u, req });
                else
                    reply = Error("9000", "unknown msgid " + msgid);
                if (Store != null)
                    File.WriteAllText(Store, JsonConvert.SerializeObject(users.Values));
            }
            if (int.TryParse(msgid, out int id)) reply["msgid"] = (id + 1).ToString();
            if (reply["err_code"] == null) reply["err_code"] = "NONE";
            return reply.ToString(Formatting.None);
        }

        /// <summary>Takes a one-time steering option: its value, or null when it is not set.</summary>
        public string Take(string key)
        {
            if (!options.TryGetValue(key, out string v))
                return null;
            options.Remove(key);
            return v;
        }

        public static JObject Error(string code, string msg)
        {
            return new JObject { ["err_code"] = code, ["err_msg"] = msg };
        }

        /// <summary>The reply to a request when options["err_code"] forces 9005 or 9999.</summary>
        public static JObject Forced(string code)
        {
            return Error(code, code == "9999" ? "The server is under maintenance." : "Your session has ended.");
        }

        /// <summary>The player of a uid; an unknown uid gets a fresh player.</summary>
        public User UserOf(string uid)
        {
            if (string.IsNullOrEmpty(uid)) return null;
            if (!users.TryGetValue(uid, out User u))
                users[uid] = u = new User { uid = uid, nick = "Player" + uid, fid = uid };
            return u;
        }

        public User NewUser()
        {
            string uid = (nextUid++).ToString();
            User u = UserOf(uid);
            u.password = Guid.NewGuid().ToString("N").Substring(0, 12);
            return u;
        }

        /// <summary>The common header (P_Common_Info) for a player, merged into a reply.</summary>
        public JObject Common(User u, object extra = null)
        {
            JObject o = extra == null ? new JObject() : JObject.FromObject(extra);
            if (u == null) return o;
            o["exp_info"] = new JObject { ["level"] = u.level, ["exp_now"] = u.exp, ["exp_next"] = u.level * 1000L, ["exp_per"] = u.exp * 100f / (u.level * 1000f) };
            o["resource_info"] = new JObject { ["coin"] = u.coin, ["diamond"] = u.diamond, ["level"] = u.level, ["exp"] = u.exp };
            o["vip_info"] = Handlers_Login.Vip(u);
            return o;
        }
    }
}
