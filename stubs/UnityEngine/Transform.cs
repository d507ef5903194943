// Stands in for the Unity engine's Transform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Vector3 m_pos, m_scale = Vector3.one;
        internal Quaternion m_rot = Quaternion.identity;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform() { }

        public Vector3 localPosition { get => m_pos; set => m_pos = value; }
        public Quaternion localRotation { get => m_rot; set => m_rot = value; }
        public Vector3 localScale { get => m_scale; set => m_scale = value; }
        public Vector3 localEulerAngles { get => m_rot.eulerAngles; set => m_rot = Quaternion.Euler(value); }

        public Vector3 position
        {
            get => m_parent != null ? m_parent.TransformPoint(m_pos) : m_pos;
            set => m_pos = m_parent != null ? m_parent.InverseTransformPoint(value) : value;
        }
        public Quaternion rotation
        {
            get => m_parent != null ? m_parent.rotation * m_rot : m_rot;
            set => m_rot = m_parent != null ? Quaternion.Inverse(m_parent.rotation) * value : value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        /// <summary>
        /// Multiplies the local scales component by component and ignores rotation, where Unity
        /// derives the lossy scale from the world matrix, so parents that are rotated and scaled
        /// unevenly give other values here.
        /// </summary>
        public Vector3 lossyScale => m_parent != null ? Vector3.Scale(m_parent.lossyScale, m_scale) : m_scale;

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = m_pos + m_rot * Vector3.Scale(m_scale, p);
            return m_parent != null ? m_parent.TransformPoint(v) : v;
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (m_parent != null) p = m_parent.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(m_rot) * (p - m_pos);
            return new Vector3(Div(v.x, m_scale.x), Div(v.y, m_scale.y), Div(v.z, m_scale.z));
        }
        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        // The world position, rotation and scale stay.
        public Transform parent { get => m_parent; set => SetParent(value); }
        void SetParent(Transform p)
        {
            if ((object)p != null && p.m_destroyed) p = null;
            if (ReferenceEquals(p, m_parent)) return;
            for (var t = p; t != null; t = t.m_parent)
                if (ReferenceEquals(t, this)) { Debug.LogError("Cannot make a transform a child of itself."); return; }
            bool wasActive = m_go.activeInHierarchy;
            Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
            m_parent?.m_children.Remove(this);
            m_parent = p;
            p?.m_children.Add(this);
            position = wp; rotation = wr;
            Vector3 ps = p != null ? p.lossyScale : Vector3.one;
            m_scale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            if (wasActive != m_go.activeInHierarchy) EngineLoop.RefreshTree(m_go);
        }

        public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
        public int childCount => m_children.Count;
        public Transform GetChild(int index) => m_children[index];
        public IEnumerator GetEnumerator() => m_children.ToArray().GetEnumerator();

        // Child by name or "a/b" path, inactive children included.
        public Transform Find(string name)
        {
            if (name == null) return null;
            int slash = name.IndexOf('/');
            string first = slash < 0 ? name : name.Substring(0, slash);
            foreach (var c in m_children)
            {
                if (c.m_go.name != first) continue;
                if (slash < 0) return c;
                var r = c.Find(name.Substring(slash + 1));
                if (r != null) return r;
            }
            return null;
        }
    }
}
