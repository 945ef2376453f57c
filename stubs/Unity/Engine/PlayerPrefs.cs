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

        /// <summary>
        /// Writes the file on every set, while Unity keeps changes in memory until Save or quit.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static int GetInt(string key, int defaultValue = 0) { return Values.TryGetValue(key, out var v) && v.Type == JTokenType.Integer ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Values.TryGetValue(key, out var v) && v.Type == JTokenType.String ? (string)v : defaultValue; }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save() { System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(Values)); }
    }
}
