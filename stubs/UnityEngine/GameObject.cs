// Stands in for the Unity engine's GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true, m_asset, m_keep;
        readonly Transform m_transform;

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            m_transform = new Transform { m_go = this };
            m_components.Add(m_transform);
            EngineLoop.objects.Add(this);
            foreach (var t in components) AddComponent(t);
        }

        public Transform transform => m_transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, whereas Unity rejects a tag that is not defined in
        /// the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Any int is kept as the layer here, whereas Unity only accepts layers 0 to 31.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf => m_activeSelf;
        public bool activeInHierarchy =>
            m_activeSelf && !m_destroyed && (m_transform.m_parent is Transform p ? p.m_go.activeInHierarchy : !m_asset);
        public void SetActive(bool value)
        {
            if (m_activeSelf == value || m_destroyed) return;
            m_activeSelf = value;
            EngineLoop.RefreshTree(this);
        }

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_go = this;
            m_components.Add(c);
            if (c is MonoBehaviour mb) { EngineLoop.behaviours.Add(mb); mb.EngineRefresh(); }
            return c;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in m_components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>()
        {
            foreach (var c in m_components) if (c is T t) return t;
            return default;
        }
        public Component GetComponent(string type)
        {
            foreach (var c in m_components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }
        public T[] GetComponents<T>()
        {
            var l = new List<T>();
            foreach (var c in m_components) if (c is T t) l.Add(t);
            return l.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default;
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            Collect(this, includeInactive, l);
            return l.ToArray();
        }
        static void Collect<T>(GameObject go, bool inactive, List<T> l)
        {
            if (!inactive && !go.activeInHierarchy) return;
            foreach (var c in go.m_components) if (c is T t) l.Add(t);
            foreach (var ch in go.m_transform.m_children) Collect(ch.m_go, inactive, l);
        }

        public void SendMessage(string methodName) => EngineLoop.Send(this, methodName, null, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string methodName, object value) => EngineLoop.Send(this, methodName, value, SendMessageOptions.RequireReceiver, false);
        public void SendMessage(string methodName, SendMessageOptions options) => EngineLoop.Send(this, methodName, null, options, false);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => EngineLoop.Send(this, methodName, value, options, false);
        public void BroadcastMessage(string methodName) => EngineLoop.Send(this, methodName, null, SendMessageOptions.RequireReceiver, true);

        public Renderer renderer => GetComponent<Renderer>();
        public Collider collider => GetComponent<Collider>();
        public Animation animation => GetComponent<Animation>();

        // Active scene objects by name, or by "a/b" path (a leading '/' means a root object).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            bool rooted = name[0] == '/';
            string path = name.TrimStart('/');
            int slash = path.IndexOf('/');
            string first = slash < 0 ? path : path.Substring(0, slash), rest = slash < 0 ? null : path.Substring(slash + 1);
            foreach (var go in EngineLoop.objects)
            {
                if (go.name != first || !go.activeInHierarchy || rooted && go.m_transform.m_parent != null) continue;
                if (rest == null) return go;
                var t = go.m_transform.Find(rest);
                if (t != null && t.m_go.activeInHierarchy) return t.m_go;
            }
            return null;
        }
    }
}
