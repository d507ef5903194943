// Stands in for the Unity engine's Object, Component and Behaviour.
using System;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        string m_name = "";
        int m_id = ++nextId;
        internal bool m_destroyed;

        public virtual string name { get => m_name; set => m_name = value; }
        public override string ToString() => name + " (" + GetType().FullName + ")";

        static bool IsNull(Object o) => (object)o == null || o.m_destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object x ? this == x : o == null && IsNull(this);
        public override int GetHashCode() => m_id;

        public static void Destroy(Object obj) => EngineLoop.ScheduleDestroy(obj, 0f);
        public static void Destroy(Object obj, float t) => EngineLoop.ScheduleDestroy(obj, t);
        public static void DestroyObject(Object obj) => EngineLoop.ScheduleDestroy(obj, 0f);

        public static void DontDestroyOnLoad(Object target)
        {
            // A Component target is ignored here, and a child object marks its root as kept.
            // Unity's version works for root objects and for components on root objects.
            if (target is GameObject go && go) go.transform.root.gameObject.m_keep = true;
        }

        public static Object Instantiate(Object original) => EngineLoop.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) =>
            EngineLoop.Clone(original, position, rotation);

        internal object EngineShallowCopy() => MemberwiseClone();
        internal void EngineNewId() => m_id = ++nextId;
    }

    public class Component : Object
    {
        internal GameObject m_go;
        public GameObject gameObject => m_go;
        public Transform transform => m_go?.transform;
        public override string name { get => m_go?.name; set { if (m_go != null) m_go.name = value; } }
        public string tag { get => m_go.tag; set => m_go.tag = value; }

        public Component GetComponent(Type type) => m_go.GetComponent(type);
        public T GetComponent<T>() => m_go.GetComponent<T>();
        public T GetComponentInChildren<T>() => m_go.GetComponentInChildren<T>();

        public void SendMessage(string methodName) => m_go.SendMessage(methodName);

        public Collider collider => m_go.collider;

        // Engine components (camera, animation, ...) may override this to advance each frame while active.
        internal virtual void EngineUpdate() { }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        public bool enabled
        {
            get => m_enabled;
            set { if (m_enabled == value) return; m_enabled = value; EngineEnabledChanged(); }
        }
        internal virtual void EngineEnabledChanged() { }
    }
}
