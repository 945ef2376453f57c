// The Unity host's part: builds each scene's objects as the scene file would hold them (scenes are
// not written), and the persistent objects the first scene holds.
using System;
using System.Linq;
using System.Reflection;
using Game.Net;
using UnityEngine;
using UnityEngine.SceneManagement;
using ZALDAREX.Casino;

namespace Host
{
    /// <summary>Marks a static void method that builds the named scene.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class SceneAttribute : Attribute
    {
        public string Name;
        public SceneAttribute(string name) { Name = name; }
    }

    public static partial class Scenes
    {
        /// <summary>Registers every [Scene] builder of this assembly with the engine stand-in.</summary>
        public static void Register()
        {
            foreach (MethodInfo m in typeof(Scenes).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                SceneAttribute a = m.GetCustomAttribute<SceneAttribute>();
                if (a != null)
                    SceneManager.RegisterBuilder(a.Name, (Action)Delegate.CreateDelegate(typeof(Action), m));
            }
        }

        /// <summary>
        /// A new object holding one component, wired as the scene would have it: its placeholder
        /// fields and what setup sets are in place before its Awake runs.
        /// </summary>
        public static T Make<T>(string name, Transform parent = null, Action<T> setup = null) where T : Component
        {
            GameObject go = new GameObject(name);
            go.SetActive(false);
            if (parent != null)
                go.transform.SetParent(parent, false);
            T c = go.AddComponent<T>();
            Engine.Wire(go);
            setup?.Invoke(c);
            go.SetActive(true);
            return c;
        }

        /// <summary>The managers that live across scenes, made once.</summary>
        public static void Persistent()
        {
            if (HttpManager.instance == null)
                Make<HttpManager>("HttpManager");
            if (HttpResponseManager.instance == null)
                Make<HttpResponseManager>("HttpResponseManager");
        }
    }
}
