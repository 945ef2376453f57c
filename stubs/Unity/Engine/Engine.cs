// Stand-in for the Unity player loop (stand-in only API): steps frames on a simulated clock, runs the
// lifecycle messages, coroutines and Invoke, destroys at the end of frame, dumps the scene, wires placeholders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;
        internal static double time, realTime;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static int tick;
        static bool inFrame;

        internal class InvokeEntry { public MonoBehaviour owner; public string method; public double due; public float repeat; }

        /// <summary>The live roots: scene objects and DontDestroyOnLoad ones.</summary>
        public static IEnumerable<GameObject> Roots { get { return objects.Where(g => !g.destroyed && g.transform.parent is null).ToList(); } }

        // ---------- messages ----------
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The most derived instance method of that name; paramCount -1 = 0 or 1 parameters.</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && m == null && t != typeof(object); t = t.BaseType)
                m = t.GetMethods(Flags).FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition &&
                    (paramCount < 0 ? x.GetParameters().Length <= 1 : x.GetParameters().Length == paramCount));
            return methods[key] = m;
        }

        internal static object Invoke(object target, MethodInfo m, object arg)
        {
            try
            {
                var ps = m.GetParameters();
                if (ps.Length == 0) return m.Invoke(target, null);
                var t = ps[0].ParameterType;
                if (arg == null && t.IsValueType) arg = Activator.CreateInstance(t);
                return m.Invoke(target, new[] { arg });
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return null;
        }

        internal static void Call(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name, 0);
            if (m == null) return;
            var r = Invoke(c, m, null);
            if (r is IEnumerator it && c is MonoBehaviour mb && !c.destroyed) mb.StartCoroutine(it);
        }

        internal static bool Send(GameObject g, string name, object arg)
        {
            if (!g.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in g.components.OfType<MonoBehaviour>().ToArray())
            {
                var m = FindMethod(c.GetType(), name, -1);
                if (m == null || c.destroyed) continue;
                any = true;
                if (Invoke(c, m, arg) is IEnumerator it && c.gameObject.activeInHierarchy) c.StartCoroutine(it);
            }
            return any;
        }

        // ---------- lifecycle ----------
        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.gameObject.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (!c.destroyed && c.IsOn && !c.enableCalled && c.gameObject.activeInHierarchy) { c.enableCalled = true; Call(c, "OnEnable"); }
        }

        internal static void ActivityChanged(GameObject g, bool was)
        {
            bool now = g.activeInHierarchy;
            if (!was && now) Activate(g);
            else if (was && !now) Deactivate(g);
        }

        static void Activate(GameObject g)
        {
            foreach (var c in g.components.ToArray()) Wake(c);
            foreach (var ch in g.transform.children.ToArray())
                if (ch.gameObject.activeInHierarchy) Activate(ch.gameObject);
        }

        static void Deactivate(GameObject g)
        {
            foreach (var c in g.components.ToArray())
                if (c.enableCalled) { c.enableCalled = false; Call(c, "OnDisable"); }
            StopCoroutines(co => ReferenceEquals(co.owner.gameObject, g));
            foreach (var ch in g.transform.children.ToArray())
                if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) Deactivate(g);
                var all = g.Collect(typeof(Transform), true).Cast<Transform>().Select(t => t.gameObject).ToList();
                foreach (var x in all) foreach (var c in x.components.ToArray()) Kill(c);
                foreach (var x in all) x.destroyed = true;
                g.transform._parent?.children.Remove(g.transform);
            }
            else if (o is Component c)
            {
                if (c.enableCalled) { c.enableCalled = false; Call(c, "OnDisable"); }
                Kill(c);
                c.gameObject.components.Remove(c);
            }
            else o.destroyed = true;
        }

        static void Kill(Component c)
        {
            if (c.destroyed) return;
            if (c.awoken) Call(c, "OnDestroy");
            c.destroyed = true;
            StopCoroutines(co => ReferenceEquals(co.owner, c));
            invokes.RemoveAll(i => ReferenceEquals(i.owner, c));
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null && method == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, method = method };
            co.stack.Push(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(Predicate<Coroutine> which)
        {
            foreach (var co in coroutines.Where(c => which(c)).ToList()) { co.done = true; coroutines.Remove(co); }
        }

        static void Advance(Coroutine co)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
                if (co.done) return;
                if (!more)
                {
                    if (co.stack.Count > 0) co.stack.Pop();
                    if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); return; }
                    continue;
                }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
                co.wait = y;
                co.waitFrame = inFrame ? frame : frame - 1;
                co.waitTick = tick;
                if (y is WaitForSeconds ws) co.wake = time + ws.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co)
        {
            var y = co.wait;
            if (y is WaitForEndOfFrame) return false;
            if (co.waitFrame >= frame) return false;
            if (y is WaitForSeconds) return time >= co.wake - 1e-6;
            if (y is CustomYieldInstruction cy) return !cy.keepWaiting;
            if (y is AsyncOperation op) return op.isDone;
            if (y is Coroutine other) return other.done;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            tick++;
            foreach (var co in coroutines.ToArray())
            {
                if (co.done || co.waitTick >= tick) continue;
                if (endOfFrame ? co.wait is WaitForEndOfFrame : Ready(co)) Advance(co);
            }
        }

        // ---------- frame ----------
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();

        public static void PressKey(KeyCode k) { pendingKeys.Add(k); }

        static void Each(string method)
        {
            foreach (var c in live.ToArray())
            {
                if (c.destroyed || !c.IsOn || !c.started || !c.gameObject.activeInHierarchy) continue;
                Call(c, method);
            }
        }

        /// <summary>One frame.</summary>
        public static void Step()
        {
            var sw = Stopwatch.StartNew();
            bool net = WWW.InFlight > 0;
            if (net) WWW.WaitIdle(FrameTime);
            // Each step is one fixed 1/30 s frame scaled by Time.timeScale, unlike Unity's
            // measured frame time, so game time doesn't depend on how long the step really ran.
            Time.deltaTime = FrameTime * Time.timeScale;
            Input.BeginFrame(pendingKeys);
            pendingKeys.Clear();
            inFrame = true;
            foreach (var c in live.ToArray())
            {
                if (c.destroyed || c.started || !c.awoken || !c.IsOn || !c.gameObject.activeInHierarchy) continue;
                c.started = true;
                Call(c, "Start");
            }
            Each("Update");
            RunCoroutines(false);
            Each("LateUpdate");
            foreach (var inv in invokes.Where(i => time >= i.due - 1e-6).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                inv.due += inv.repeat;
                var m = FindMethod(inv.owner.GetType(), inv.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Invoke(inv.owner, m, null);
            }
            RunCoroutines(true);
            var due = pendingDestroy.Where(p => time >= p.Value - 1e-6).ToList();
            foreach (var p in due) { pendingDestroy.Remove(p); DestroyNow(p.Key); }
            SceneManagement.SceneManager.ProcessPending();
            objects.RemoveAll(g => g.destroyed);
            live.RemoveAll(c => c.destroyed);
            Input.EndFrame();
            inFrame = false;
            time += Time.deltaTime;
            // The real-time clock also moves one fixed frame per step rather than by wall-clock
            // time, so WaitForSecondsRealtime and RunFor count simulated frames; only the network
            // wait and sleep make a step take real time.
            realTime += FrameTime;
            frame++;
            if (net)
            {
                int rest = (int)(FrameTime * 1000 - sw.ElapsedMilliseconds);
                if (rest > 0) System.Threading.Thread.Sleep(rest);
            }
        }

        /// <summary>Steps until cond() holds (checked before each step) or maxSeconds of simulated time pass.</summary>
        public static bool RunUntil(Func<bool> cond, float maxSeconds = 60f)
        {
            double end = realTime + maxSeconds;
            while (!cond())
            {
                if (realTime >= end - 1e-6) return cond();
                Step();
            }
            return true;
        }

        public static void RunFor(float seconds)
        {
            double end = realTime + seconds;
            while (realTime < end - 1e-6) Step();
        }

        /// <summary>The app goes to the background for that long and comes back.</summary>
        public static void Pause(float seconds)
        {
            SendAll("OnApplicationPause", true);
            time += seconds; realTime += seconds;
            SendAll("OnApplicationPause", false);
        }

        internal static void SendAll(string name, object arg)
        {
            foreach (var c in live.OfType<MonoBehaviour>().ToArray())
            {
                if (c.destroyed || !c.gameObject.activeInHierarchy) continue;
                var m = FindMethod(c.GetType(), name, arg == null ? 0 : 1);
                if (m != null) Invoke(c, m, arg);
            }
        }

        /// <summary>The screen: active objects, indented, with the components' Describe().</summary>
        public static string Dump()
        {
            var sb = new StringBuilder();
            foreach (var r in Roots) if (r.activeInHierarchy && (r.hideFlags & HideFlags.HideInHierarchy) == 0) Dump(sb, r, 0);
            return sb.ToString();
        }

        static void Dump(StringBuilder sb, GameObject g, int depth)
        {
            sb.Append(' ', depth * 2).Append(g.name);
            foreach (var c in g.components)
            {
                var d = c.Describe();
                if (d != null) sb.Append(" [").Append(d).Append(']');
            }
            sb.Append('\n');
            foreach (var ch in g.transform.children) if (ch.gameObject.activeSelf) Dump(sb, ch.gameObject, depth + 1);
        }

        /// <summary>Destroys everything and resets clocks, input and device state (between tests).</summary>
        public static void Reset()
        {
            foreach (var c in live.ToArray()) if (!c.destroyed && c.awoken) Call(c, "OnDestroy");
            foreach (var c in live) c.destroyed = true;
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); live.Clear(); pendingDestroy.Clear(); invokes.Clear();
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear(); pendingKeys.Clear();
            time = realTime = 0;
            frame = 0; Time.timeScale = 1f;
            Input.BeginFrame(pendingKeys); Input.EndFrame();
            SceneManagement.SceneManager.ResetState();
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Application.ClearLogHandlers();
            Screen.width = 1280; Screen.height = 720;
            Resources.cache.Clear();
        }

        // ---------- Instantiate ----------
        internal static Object Clone(Object original)
        {
            if (original is null || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            // Only GameObjects and components can be cloned here. Any other Object, such as a
            // ScriptableObject that Unity's Instantiate copies, fails this cast with an
            // InvalidCastException.
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CloneGo(srcGo, map);
            root.name = srcGo.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>().ToList()) Remap(c, map);
            foreach (var g in map.Values.OfType<GameObject>()) g.Register();
            if (root.activeInHierarchy) Activate(root);
            return (Object)map[original];
        }

        static object CloneMember(object o) { return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null); }

        static GameObject CloneGo(GameObject src, Dictionary<object, object> map)
        {
            var g = new GameObject(src.name, false, true) { hideFlags = src.hideFlags, active = src.activeSelf };
            map[src] = g;
            foreach (var c in src.components)
            {
                // Unity copies only serialized fields and leaves the rest as the new object's
                // initializers set them. MemberwiseClone instead copies every field, private and
                // non-serialized ones included. Only the lifecycle flags below are reset, and
                // Remap later swaps references into the copied hierarchy.
                var n = (Component)CloneMember(c);
                n.awoken = n.enableCalled = n.started = false;
                if (n is Transform tr) g.SetTransform(tr);
                else { n.gameObject = g; g.components.Add(n); }
                map[c] = n;
            }
            var t = g.transform;
            t.children = new List<Transform>();
            t._parent = null;
            foreach (var ch in src.transform.children)
            {
                var cg = CloneGo(ch.gameObject, map);
                cg.transform._parent = t;
                t.children.Add(cg.transform);
            }
            return g;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var fs)) return fs;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(RectTransform); t = t.BaseType)
                list.AddRange(t.GetFields(Flags).Where(f => !f.IsStatic && !f.IsLiteral));
            return fieldCache[type] = list.ToArray();
        }

        static void Remap(object target, Dictionary<object, object> map)
        {
            foreach (var f in Fields(target.GetType()))
            {
                if (f.FieldType.IsPrimitive || f.FieldType.IsEnum) continue;
                var v = f.GetValue(target);
                if (v == null) continue;
                var n = RemapValue(v, map);
                if (!ReferenceEquals(n, v)) f.SetValue(target, n);
            }
        }

        static object RemapValue(object v, Dictionary<object, object> map)
        {
            if (v is Object) return map.TryGetValue(v, out var m) ? m : v;
            if (map.TryGetValue(v, out var done)) return done;
            var t = v.GetType();
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                map[v] = copy;
                var et = t.GetElementType();
                if (!et.IsPrimitive && !et.IsEnum)
                    for (int i = 0; i < copy.Length; i++) { var e = copy.GetValue(i); if (e != null) copy.SetValue(RemapValue(e, map), i); }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (var e in (IList)v) list.Add(e == null ? null : RemapValue(e, map));
                return list;
            }
            if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Dictionary<,>) || t.GetGenericTypeDefinition() == typeof(HashSet<>)))
                return map[v] = Activator.CreateInstance(t, v);
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t))
            {
                var copy = CloneMember(v);
                map[v] = copy;
                Remap(copy, map);
                return copy;
            }
            return v;
        }

        // ---------- placeholder wiring ----------
        /// <summary>Fills null serialized fields of every component of root and its children with placeholders.</summary>
        public static void Wire(GameObject root)
        {
            foreach (var c in root.Collect(typeof(Component), true).Cast<Component>().ToArray()) WireFields(c, c.gameObject, new HashSet<Type> { c.GetType() });
        }

        static void WireFields(object target, GameObject owner, HashSet<Type> path)
        {
            for (var t = target.GetType(); t != null && t != typeof(object) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                {
                    if (f.IsStatic || f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    var v = f.GetValue(target);
                    if (v != null && !(v is Object o && o.destroyed)) continue;
                    var n = Placeholder(f.FieldType, f.Name, owner, path);
                    if (n != null) f.SetValue(target, n);
                }
        }

        static object Placeholder(Type ft, string name, GameObject owner, HashSet<Type> path)
        {
            if (ft == typeof(string)) return "";
            if (ft.IsArray) return Array.CreateInstance(ft.GetElementType(), 0);
            if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(ft);
            if (path.Contains(ft)) return null;
            // Unlike Unity, where an unassigned object reference stays null, a missing GameObject
            // or Transform reference gets a new child object named after the field. So does a
            // reference to a concrete component type from this stub's own assembly.
            if (ft == typeof(GameObject)) return Child(owner, name);
            if (typeof(Transform).IsAssignableFrom(ft))
            {
                var g = Child(owner, name);
                return ft == typeof(RectTransform) ? g.AddComponent<RectTransform>() : g.transform;
            }
            if (typeof(Component).IsAssignableFrom(ft))
            {
                if (ft.Assembly != typeof(Engine).Assembly || ft.IsAbstract) return null;
                var g = Child(owner, name);
                var c = g.AddComponent(ft);
                path.Add(ft);
                foreach (var x in g.components.ToArray()) WireFields(x, g, path);
                path.Remove(ft);
                return c;
            }
            if (ft.IsClass && !ft.IsAbstract && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && ft.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var h = Activator.CreateInstance(ft, true);
                path.Add(ft);
                WireFields(h, owner, path);
                path.Remove(ft);
                return h;
            }
            return null;
        }

        static GameObject Child(GameObject owner, string name)
        {
            var g = new GameObject(name, owner.isAsset);
            g.Register();
            g.transform.SetParent(owner.transform, false);
            return g;
        }

        // ---------- type lookup (asset specs) ----------
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        internal static Type FindType(string name)
        {
            if (types.TryGetValue(name, out var t) && t != null) return t;
            t = Type.GetType(name);
            var asms = AppDomain.CurrentDomain.GetAssemblies();
            if (t == null) t = asms.Select(a => a.GetType(name)).FirstOrDefault(x => x != null);
            if (t == null)
                t = asms.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
                        .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            return types[name] = t;
        }
    }
}
