// Stand-in for Unity's assets, Resources and AssetBundle. Art is blank; prefabs and bundles are JSON specs:
// bundle = {"name":"b","assets":{"<asset>": spec}}; spec = {"type":"GameObject","name":"N","active":true,
// "components":["Full.Type.Name"],"children":[spec]} | {"type":"Texture2D","name":"N"}
// | {"type":"AudioClip","name":"N","length":1.5}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        /// <summary>
        /// Unlike Unity, which decodes PNG or JPG pixels and returns false for data it can't read,
        /// this stub keeps no pixels and always returns true. It only takes the big-endian width
        /// and height from a PNG header, so any other data leaves the size unchanged.
        /// </summary>
        public bool LoadImage(byte[] data)
        {
            if (data != null && data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
            }
            return true;
        }
    }

    public sealed class Sprite : Object
    {
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            // Pivot and pixelsPerUnit are ignored and the texture itself is not kept, unlike
            // Unity's sprite. Only the rect and the texture's name remain.
            return new Sprite { rect = rect, name = texture?.name ?? "" };
        }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    public class ScriptableObject : Object { }

    internal static class AssetSpec
    {
        internal static Object Build(JToken spec, string defName)
        {
            var name = (string)spec["name"] ?? defName;
            switch ((string)spec["type"])
            {
                case "GameObject": var g = BuildGo(spec, defName, null); Engine.Wire(g); return g;
                case "Texture2D": return new Texture2D(2, 2) { name = name };
                case "AudioClip": return new AudioClip { name = name, length = (float?)spec["length"] ?? 1f };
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

        /// <summary>The asset as the asked type: a GameObject asset gives its component.</summary>
        internal static Object As(Object raw, Type type)
        {
            if (raw is null || type.IsInstanceOfType(raw)) return raw;
            return raw is GameObject g && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
        }
    }

    public static class Resources
    {
        static readonly string Root = Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (!cache.TryGetValue(path, out var raw) || raw.destroyed)
            {
                raw = Read(path);
                if (raw is null) return null;
                cache[path] = raw;
            }
            return AssetSpec.As(raw, systemTypeInstance);
        }

        static Object Read(string path)
        {
            var file = Path.Combine(Root, path) + ".json";
            if (!File.Exists(file)) return null;
            return AssetSpec.Build(JToken.Parse(File.ReadAllText(file)), Path.GetFileName(path));
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            foreach (var k in cache.Where(p => ReferenceEquals(p.Value, assetToUnload)).Select(p => p.Key).ToList()) cache.Remove(k);
        }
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
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name, Type type)
        {
            // A null name gives null here, where Unity throws.
            if (name == null || assets[name] == null) return null;
            if (!loaded.TryGetValue(name, out var raw)) loaded[name] = raw = AssetSpec.Build(assets[name], Path.GetFileNameWithoutExtension(name));
            return AssetSpec.As(raw, type);
        }
    }
}
