// Stand-in for UnityEngine.GameObject: components, activation, messages and lookups.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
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
                if (GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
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
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return Collect(typeof(T), false).Cast<T>().ToArray(); }
        internal List<object> Collect(Type type, bool includeInactive)
        {
            var list = new List<object>();
            if (!includeInactive && !ChainActive) return list;
            list.AddRange(components.Where(type.IsInstanceOfType));
            foreach (var ch in _transform.children.ToArray()) list.AddRange(ch.gameObject.Collect(type, includeInactive));
            return list;
        }
        public void SendMessage(string methodName, object value)
        {
            if (!Engine.Send(this, methodName, value)) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// Names are matched whole, so a name containing '/' finds only an object literally named
        /// that way, while Unity's Find reads such a name as a path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.FirstOrDefault(g => !g.destroyed && g.name == name && g.activeInHierarchy);
        }
    }
}
