// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour (coroutines, Invoke, messages).
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        internal bool awoken, enableCalled, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        internal virtual bool IsOn { get { return true; } }

        /// <summary>Stand-in only: one line of state for the Engine.Dump screen, or null.</summary>
        public virtual string Describe() { return null; }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        internal override bool IsOn { get { return _enabled; } }
        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (!destroyed && awoken && gameObject.activeInHierarchy)
                {
                    if (value && !enableCalled) { enableCalled = true; Engine.Call(this, "OnEnable"); }
                    else if (!value && enableCalled) { enableCalled = false; Engine.Call(this, "OnDisable"); }
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.FindMethod(GetType(), methodName, -1);
            if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            // An inactive object still gets a Coroutine here, and the method is not called. Unity
            // logs an error and starts nothing.
            if (!gameObject.activeInHierarchy) return Engine.StartCoroutine(this, null, methodName);
            var it = Engine.Invoke(this, m, value) as IEnumerator;
            return it == null ? null : Engine.StartCoroutine(this, it, methodName);
        }
        public void StopCoroutine(string methodName) { Engine.StopCoroutines(c => c.owner == this && c.method == methodName); }
        public void StopAllCoroutines() { Engine.StopCoroutines(c => c.owner == this); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.InvokeEntry { owner = this, method = methodName, due = Engine.time + time, repeat = Math.Max(repeatRate, 0.0001f) });
        }
        public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
    }
}
