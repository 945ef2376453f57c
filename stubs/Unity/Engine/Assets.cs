// Stand-in for Unity's assets, Resources and AssetBundle. Art is blank; prefabs and bundles are JSON specs:
// bundle = {"name":"b","assets":{"<asset>": spec}}; spec = {"type":"GameObject","name":"N","active":true,
// "components":["Full.Type.Name"],"children":[spec]} | {"type":"Texture2D"|"Sprite","name":"N"}
// | {"type":"AudioClip","name":"N","length":1.5} | {"type":"TextAsset","text":"..."}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }
        public bool LoadImage(byte[] data)
        {
            if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return true;
        }
        public void Apply() { }
        public void SetPixel(int x, int y, Color color) { }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture?.name ?? "" };
        }
    }

    public sealed class Shader : Object
    {
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
        public Shader shader { get; set; }
        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
        public byte[] bytes { get { return Encoding.UTF8.GetBytes(content); } }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(System.Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
    }

    public class Font : Object { }
    public class RuntimeAnimatorController : Object { }

    internal static class AssetSpec
    {
        static readonly string[] kinds = { "GameObject", "Texture2D", "Sprite", "AudioClip", "TextAsset" };
        internal static bool IsSpec(JToken t) { return t is JObject o && o["type"]?.Type == JTokenType.String && kinds.Contains((string)o["type"]); }

        internal static Object Build(JToken spec, string defName)
        {
            var name = (string)spec["name"] ?? defName;
            switch ((string)spec["type"])
            {
                case "GameObject": var g = BuildGo(spec, defName, null); Engine.Wire(g); return g;
                case "Texture2D": return new Texture2D(2, 2) { name = name };
                case "Sprite": return Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(0.5f, 0.5f));
                case "AudioClip": return new AudioClip { name = name, length = (float?)spec["length"] ?? 1f };
                case "TextAsset": return new TextAsset((string)spec["text"] ?? "") { name = name };
            }
            return null;
        }

        static GameObject BuildGo(JToken s, string defName, Transform parent)
        {
            var g = new GameObject((string)s["name"] ?? defName, true);
            g.active = (bool?)s["active"] ?? true;
            if (!(parent is null)) g.transform.SetParent(parent, false);
            foreach (var tn in s["components"] ?? new JArray())
            {
                var t = Engine.FindType((string)tn);
                if (t == null) Debug.LogError("Asset '" + g.name + "': unknown component type " + tn);
                else g.AddComponent(t);
            }
            foreach (var ch in s["children"] ?? new JArray()) BuildGo(ch, "GameObject", g.transform);
            return g;
        }

        internal static Object FromFile(string file, Type type)
        {
            var name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".png": case ".jpg": case ".jpeg":
                    var tex = new Texture2D(2, 2) { name = name };
                    tex.LoadImage(File.ReadAllBytes(file));
                    return type == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)) : tex;
                case ".txt": case ".bytes": case ".json": case ".xml": case ".csv":
                    return new TextAsset(File.ReadAllText(file)) { name = name };
                case ".wav": case ".ogg": case ".mp3":
                    return new AudioClip { name = name, length = 1f };
            }
            return null;
        }

        /// <summary>The asset as the asked type: a GameObject asset gives its component.</summary>
        internal static Object As(Object raw, Type type)
        {
            if (raw is null || type == null || type.IsInstanceOfType(raw)) return raw;
            if (raw is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            if (raw is Texture2D t && type == typeof(Sprite)) return Sprite.Create(t, new Rect(0, 0, t.width, t.height), new Vector2(0.5f, 0.5f));
            return null;
        }
    }

    public static class Resources
    {
        /// <summary>Stand-in only: the folder Resources.Load reads.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = path + (systemTypeInstance == typeof(Sprite) ? "#sprite" : "");
            if (!cache.TryGetValue(key, out var raw) || raw.destroyed)
            {
                raw = Read(path, systemTypeInstance);
                if (raw is null) return null;
                cache[key] = raw;
            }
            return AssetSpec.As(raw, systemTypeInstance);
        }

        static Object Read(string path, Type type)
        {
            var full = Path.Combine(Root, path);
            var dir = Path.GetDirectoryName(full);
            if (File.Exists(full + ".json"))
            {
                var tok = JToken.Parse(File.ReadAllText(full + ".json"));
                if (AssetSpec.IsSpec(tok)) return AssetSpec.Build(tok, Path.GetFileName(path));
            }
            if (!Directory.Exists(dir)) return null;
            var file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
            return file == null ? null : AssetSpec.FromFile(file, type);
        }

        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type type)
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).Select(f => Path.GetFileNameWithoutExtension(f)).Distinct()
                .Select(n => Load(path.TrimEnd('/') + "/" + n, type)).Where(o => !(o is null)).ToArray();
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var k in cache.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) cache.Remove(k);
        }

        public static AsyncOperation UnloadUnusedAssets() { var op = new AsyncOperation(); op.Finish(); return op; }
    }

    public class AssetBundle : Object
    {
        JObject assets;
        readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            try
            {
                var j = JObject.Parse(Encoding.UTF8.GetString(binary));
                return new AssetBundle { name = (string)j["name"] ?? "", assets = (JObject)j["assets"] ?? new JObject() };
            }
            catch (Exception e) { Debug.LogError("AssetBundle.LoadFromMemory failed: " + e.Message); return null; }
        }
        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null; }

        string Key(string n)
        {
            if (assets == null || n == null) return null;
            if (assets[n] != null) return n;
            return assets.Properties().Select(p => p.Name).FirstOrDefault(k => string.Equals(k, n, StringComparison.OrdinalIgnoreCase)
                || string.Equals(Path.GetFileNameWithoutExtension(k), n, StringComparison.OrdinalIgnoreCase));
        }

        public bool Contains(string name) { return Key(name) != null; }
        public string[] GetAllAssetNames() { return assets?.Properties().Select(p => p.Name).ToArray() ?? new string[0]; }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            var k = Key(name);
            if (k == null) return null;
            if (!loaded.TryGetValue(k, out var raw)) loaded[k] = raw = AssetSpec.Build(assets[k], Path.GetFileNameWithoutExtension(k));
            return AssetSpec.As(raw, type);
        }
        public Object[] LoadAllAssets() { return GetAllAssetNames().Select(n => LoadAsset(n)).Where(o => !(o is null)).ToArray(); }
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in loaded.Values) if (!(o is null)) o.destroyed = true;
            loaded.Clear();
            assets = null;
            destroyed = true;
        }
    }
}
