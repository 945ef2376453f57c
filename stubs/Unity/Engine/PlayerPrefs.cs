// Stand-in for UnityEngine.PlayerPrefs: values in memory, saved as JSON in persistentDataPath/playerprefs.json.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JToken> values;
        static string File { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        static Dictionary<string, JToken> Values
        {
            get
            {
                if (values == null)
                    values = System.IO.File.Exists(File) ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, JToken>();
                return values;
            }
        }

        static void Set(string key, JToken v) { Values[key] = v; Save(); }
        public static void SetInt(string key, int value) { Set(key, new JValue(value)); }
        public static void SetFloat(string key, float value) { Set(key, new JValue((double)value)); }
        public static void SetString(string key, string value) { Set(key, new JValue(value)); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v.Type == JTokenType.Integer ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return Values.TryGetValue(key, out var v) && v.Type == JTokenType.Float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v.Type == JTokenType.String ? (string)v : defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(Values)); }
    }
}
