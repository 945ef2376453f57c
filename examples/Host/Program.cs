// The start: does the Unity host's part and no more. Starts the game server stand-in in-process
// (unless GAME_SERVER_URL names one), loads "2 Login", runs frames and reads typed commands.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Program
    {
        public static GameServer.Server Server;

        /// <summary>Starts the server stand-in (unless one is named), registers the scenes and loads the first.</summary>
        public static void Boot(string firstScene = "2 Login")
        {
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER_URL")))
            {
                // the players are kept beside the prefs, so a stored guest is known at the next start
                Server = new GameServer.Server().Start(0, System.IO.Path.Combine(Application.persistentDataPath, "players.json"));
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", Server.Url);
            }
            Scenes.Register();
            SceneManager.LoadScene(firstScene);
            Settle();
        }

        /// <summary>Runs frames until the replies in flight have landed.</summary>
        public static void Settle()
        {
            Engine.RunFor(0.2f);
            Engine.RunUntil(() => WWW.InFlight == 0, 10f);
            Engine.Step();
        }

        public static int Main(string[] args)
        {
            Boot();
            Console.WriteLine("ready: call [<Object>/]<Component>.<Method> [args] | key <KeyCode> | wait <s> | scene <name> | show | quit");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0) continue;
                try
                {
                    switch (w[0])
                    {
                        case "quit": return 0;
                        case "show": Console.Write(Engine.Dump()); break;
                        case "wait": Engine.RunFor(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
                        case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Settle(); break;
                        case "scene": SceneManager.LoadScene(string.Join(" ", w.Skip(1))); Settle(); break;
                        case "call": Console.WriteLine(Call(w[1], w.Skip(2).ToArray()) ?? "ok"); Settle(); break;
                        default: Console.WriteLine("unknown command " + w[0]); break;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("error: " + (e.InnerException ?? e).Message);
                }
            }
            return 0;
        }

        /// <summary>
        /// What a button does: calls Component.Method on the first active component of that type
        /// (a static method needs none), with the words converted to the parameter types; an
        /// IEnumerator result is started as a coroutine. Returns the result text, if any.
        /// "Object/Component.Method" takes the first one on or under the object of that name.
        /// </summary>
        public static string Call(string target, params string[] args)
        {
            int dot = target.LastIndexOf('.'), slash = target.LastIndexOf('/', dot);
            string under = slash < 0 ? null : target.Substring(0, slash);
            string typeName = target.Substring(slash + 1, dot - slash - 1), method = target.Substring(dot + 1);
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException) { return new Type[0]; } })
                .First(t => t.Name == typeName || t.FullName == typeName);
            MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy)
                .First(x => x.Name == method && x.GetParameters().Count(p => !p.IsOptional) <= args.Length && (x.GetParameters().Length >= args.Length || x.GetParameters().LastOrDefault()?.ParameterType == typeof(string)));
            Component owner = m.IsStatic ? null : UnityEngine.Object.FindObjectsOfType(type).Cast<Component>().First(c => under == null || Under(c.transform, under));
            ParameterInfo[] ps = m.GetParameters();
            if (args.Length > ps.Length) // the words left over make up the last (string) argument, e.g. a label with spaces
                args = args.Take(ps.Length - 1).Append(string.Join(" ", args.Skip(ps.Length - 1))).ToArray();
            object[] values = ps.Select((p, i) => i < args.Length ? Convert(args[i], p.ParameterType) : p.DefaultValue).ToArray();
            object result = m.Invoke(owner, values);
            if (result is IEnumerator routine)
            {
                (owner as MonoBehaviour ?? Game.Net.HttpManager.instance).StartCoroutine(routine);
                return null;
            }
            return result?.ToString();
        }

        static bool Under(Transform t, string name)
        {
            for (; t != null; t = t.parent)
                if (t.name == name) return true;
            return false;
        }

        static object Convert(string word, Type t)
        {
            if (word == "null" && !t.IsValueType) return null;
            if (t == typeof(string)) return word;
            if (t.IsEnum) return Enum.Parse(t, word);
            if (t == typeof(char)) return word[0];
            if (t.IsArray)
            {
                string[] parts = word.Split(',');
                Array arr = Array.CreateInstance(t.GetElementType(), parts.Length);
                for (int i = 0; i < parts.Length; i++)
                    arr.SetValue(Convert(parts[i], t.GetElementType()), i);
                return arr;
            }
            return System.Convert.ChangeType(word, t, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
