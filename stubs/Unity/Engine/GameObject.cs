// Stand-in for UnityEngine.GameObject: components, activation, messages and lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isAsset, persistent;
        internal bool active = true;
        Transform _transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { Register(); }
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            SetTransform(new Transform());
        }
        internal GameObject(string name, bool asset, bool noTransform) { this.name = name; isAsset = asset; }

        internal void SetTransform(Transform t)
        {
            t.gameObject = this;
            if (_transform is null) components.Insert(0, t); else components[components.IndexOf(_transform)] = t;
            _transform = t;
        }
        internal void Register()
        {
            if (isAsset) return;
            Engine.objects.Add(this);
            foreach (var c in components) Engine.live.Add(c);
        }

        public Transform transform { get { return _transform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool CompareTag(string tag) { return this.tag == tag; }
        public bool activeSelf { get { return active; } }
        internal bool ChainActive { get { return active && (_transform.parent is null || _transform.parent.gameObject.ChainActive); } }
        public bool activeInHierarchy { get { return !isAsset && !destroyed && ChainActive; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActivityChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (rt != null && !rt.IsAbstract && GetComponent(rt) is null) AddComponent(rt);
            if (type == typeof(RectTransform))
            {
                if (_transform is RectTransform) return _transform;
                var rt = new RectTransform();
                _transform.CopyTo(rt);
                if (!isAsset) { Engine.live.Remove(_transform); Engine.live.Add(rt); }
                _transform.destroyed = true;
                SetTransform(rt);
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (!isAsset) { Engine.live.Add(c); if (activeInHierarchy) Engine.Wake(c); }
            return c;
        }

        public T GetComponent<T>() { foreach (var c in components) if (c is T t) return t; return default(T); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type || c.GetType().FullName == type); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
        public Component[] GetComponents(Type type) { return components.Where(type.IsInstanceOfType).ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) { return (Component)Collect(type, includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Collect(typeof(T), includeInactive).Cast<T>().ToArray(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Collect(type, includeInactive).Cast<Component>().ToArray(); }
        internal List<object> Collect(Type type, bool includeInactive)
        {
            var list = new List<object>();
            if (!includeInactive && !ChainActive) return list;
            list.AddRange(components.Where(type.IsInstanceOfType));
            foreach (var ch in _transform.children.ToArray()) list.AddRange(ch.gameObject.Collect(type, includeInactive));
            return list;
        }
        public T GetComponentInParent<T>()
        {
            for (var t = _transform; !(t is null); t = t.parent) { var c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
            return default(T);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Engine.Send(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            foreach (var g in Collect(typeof(Transform), false).Cast<Transform>().Select(t => t.gameObject).ToArray()) any |= Engine.Send(g, methodName, parameter);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var r in Engine.Roots.Where(g => g.name == parts[0]))
                {
                    var t = parts.Length > 1 ? r.transform.Find(parts[1]) : r.transform;
                    if (!(t is null) && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            return Engine.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }
    }
}
