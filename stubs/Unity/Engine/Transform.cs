// Stand-in for UnityEngine.Transform and RectTransform: parent/child tree and plain position state
// (world position = parent world position + local position; rotation and scale are not applied to it).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        internal virtual void CopyTo(Transform t)
        {
            t._parent = _parent; t.children = children; t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
            if (!(_parent is null)) _parent.children[_parent.children.IndexOf(this)] = t;
            foreach (var c in children) c._parent = t;
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, _parent)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 wp = position; Quaternion wr = rotation;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
            Engine.ActivityChanged(gameObject, was);
        }

        public int childCount { get { return children.Count; } }
        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list in this stub,
        /// where Unity throws its own out-of-bounds exception.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { var t = this; while (!(t._parent is null)) t = t._parent; return t; } }
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (var part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t is null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        public Vector3 position
        {
            get { return _parent is null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent is null ? value : value - _parent.position; }
        }
        public Quaternion rotation
        {
            get { return _parent is null ? localRotation : _parent.rotation * localRotation; }
            set { localRotation = _parent is null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        /// <summary>The position, when away from the parent's origin.</summary>
        public override string Describe() { return localPosition == Vector3.zero ? null : "pos=" + localPosition; }

        public void SetSiblingIndex(int index)
        {
            var s = _parent?.children; if (s == null) return;
            s.Remove(this); s.Insert(Mathf.Clamp(index, 0, s.Count), this);
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// This stub sizes the rect by sizeDelta alone. In Unity, sizeDelta equals the rect's size
        /// only when the anchors meet, because stretched anchors add the parent's size.
        /// </summary>
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
    }
}
