// Stand-in for UnityEngine.SceneManagement: scenes are built by builders the Host registers (stand-in only).
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal string _name;
        public string name { get { return _name; } }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active = "";
        static string pending;
        static AsyncOperation pendingOp;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Stand-in only: what loading that scene builds.</summary>
        public static void RegisterBuilder(string name, Action build) { builders[name] = build; }

        public static Scene GetActiveScene() { return new Scene { _name = active }; }

        public static void LoadScene(string sceneName) { pending = sceneName; pendingOp = null; }
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return pendingOp = new AsyncOperation();
        }

        internal static void ProcessPending()
        {
            if (pending == null) return;
            string name = pending; var op = pendingOp;
            pending = null; pendingOp = null;
            foreach (var r in Engine.Roots) if (!r.persistent) Engine.DestroyNow(r);
            Engine.pendingDestroy.RemoveAll(p => p.Key.destroyed);
            active = name;
            // A name with no builder still clears the scene and raises sceneLoaded, while Unity
            // logs an error for a scene not in the build and loads nothing.
            if (builders.TryGetValue(name, out var build))
            {
                try { build(); } catch (Exception e) { Debug.LogException(e); }
            }
            try { sceneLoaded?.Invoke(new Scene { _name = name }, LoadSceneMode.Single); }
            catch (Exception e) { Debug.LogException(e); }
            if (op != null) op.isDone = true;
        }

        internal static void ResetState() { active = ""; pending = null; pendingOp = null; }
    }
}
