// Stands in for the Unity engine's MonoBehaviour, Coroutine and the yield instructions.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken, m_started, m_live, m_startQueued;

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartRoutine(this, routine);
        public Coroutine StartCoroutine_Auto(IEnumerator routine) => EngineLoop.StartRoutine(this, routine);
        public Coroutine StartCoroutine(string methodName)
        {
            var m = EngineLoop.FindMethod(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return EngineLoop.StartRoutine(this, (IEnumerator)EngineLoop.Invoke(this, m, null));
        }
        public void StopAllCoroutines() => EngineLoop.StopRoutines(this);

        public static void print(object message) => Debug.Log(message);

        internal override void EngineEnabledChanged() => EngineRefresh();

        // Brings Awake/OnEnable/OnDisable in line with the object's active state and this behaviour's enabled flag.
        internal void EngineRefresh()
        {
            if (m_destroyed || m_go == null || EngineLoop.loading) return;
            bool active = m_go.activeInHierarchy;
            if (active && !m_awoken)
            {
                m_awoken = true;
                EngineLoop.CallLifecycle(this, "Awake");
                if (m_destroyed) return;
                active = m_go.activeInHierarchy;
            }
            bool live = active && m_enabled;
            if (live == m_live) return;
            m_live = live;
            if (live)
            {
                EngineLoop.CallLifecycle(this, "OnEnable");
                if (!m_started && !m_startQueued) { m_startQueued = true; EngineLoop.pendingStart.Add(this); }
            }
            else
            {
                EngineLoop.CallLifecycle(this, "OnDisable");
                if (!m_go.activeInHierarchy) StopAllCoroutines();
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int kind, frame;
        internal double until;
        internal object poll;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal Coroutine() { }
    }
}
