// Stand-in for UnityEngine.SceneManagement: scenes are built by builders the Host registers (stand-in only).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string _name;
        public string name { get { return _name; } }
        public int buildIndex { get { return SceneManager.order.IndexOf(_name); } }
        public bool isLoaded { get { return _name != null; } }
        public string path { get { return _name == null ? null : "Assets/Scenes/" + _name + ".unity"; } }
        public bool IsValid() { return _name != null; }
        public static bool operator ==(Scene a, Scene b) { return a._name == b._name; }
        public static bool operator !=(Scene a, Scene b) { return a._name != b._name; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return _name?.GetHashCode() ?? 0; }
    }

    public static class SceneManager
    {
        internal static readonly List<string> order = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "";
        static string pending;
        static LoadSceneMode pendingMode;
        static AsyncOperation pendingOp;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;

        /// <summary>Stand-in only: what loading that scene builds (in registration order = build index).</summary>
        public static void RegisterBuilder(string name, Action build)
        {
            if (!order.Contains(name)) order.Add(name);
            builders[name] = build;
        }
        public static void ClearBuilders() { order.Clear(); builders.Clear(); }

        public static int sceneCount { get { return 1; } }
        public static int sceneCountInBuildSettings { get { return order.Count; } }
        public static Scene GetActiveScene() { return new Scene { _name = active }; }
        public static Scene GetSceneByName(string name) { return new Scene { _name = name == active ? name : null }; }

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(int sceneBuildIndex) { LoadScene(order[sceneBuildIndex]); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { pending = sceneName; pendingMode = mode; pendingOp = null; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(order[sceneBuildIndex]); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            LoadScene(sceneName, mode);
            return pendingOp = new AsyncOperation();
        }

        internal static void ProcessPending()
        {
            if (pending == null || pendingOp != null && !pendingOp.allowSceneActivation) return;
            string name = pending; var mode = pendingMode; var op = pendingOp;
            pending = null; pendingOp = null;
            var old = GetActiveScene();
            if (mode == LoadSceneMode.Single)
            {
                foreach (var r in Engine.Roots) if (!r.persistent) Engine.DestroyNow(r);
                Engine.pendingDestroy.RemoveAll(p => p.Key.destroyed);
                if (old.IsValid() && old.name != "") sceneUnloaded?.Invoke(old);
                active = name;
                Engine.levelTime = 0;
            }
            if (builders.TryGetValue(name, out var build))
            {
                try { build(); } catch (Exception e) { Debug.LogException(e); }
            }
            var scene = new Scene { _name = name };
            try
            {
                if (mode == LoadSceneMode.Single) activeSceneChanged?.Invoke(old, scene);
                sceneLoaded?.Invoke(scene, mode);
            }
            catch (Exception e) { Debug.LogException(e); }
            op?.Finish();
        }

        internal static void ResetState() { active = ""; pending = null; pendingOp = null; }
    }
}
