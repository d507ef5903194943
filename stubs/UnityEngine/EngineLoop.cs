// Stands in for the Unity engine's player loop; EngineLoop is the stand-in's own control API for hosts and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static List<Coroutine> endOfFrame = new List<Coroutine>();
        static readonly List<(Object obj, double at)> pendingDestroy = new List<(Object, double)>();
        internal static readonly List<string> pendingShots = new List<string>();
        internal static int? pendingLevel;
        static bool inFrame;
        // While a level loads, new and changed objects get no Awake/OnEnable; once it is in place the whole scene wakes.
        internal static bool loading;
        internal static string resourcesPath;

        public static Action<int> LevelLoader;
        public static readonly List<string> Log = new List<string>();
        public static event Action<string> Logged;

        public static void Reset(string dataPath, string resourcesPath = null)
        {
            foreach (var go in objects)
            {
                go.m_destroyed = true;
                foreach (var c in go.m_components) c.m_destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); pendingStart.Clear(); routines.Clear(); endOfFrame.Clear();
            pendingDestroy.Clear(); pendingShots.Clear(); pendingLevel = null; loading = false;
            Time.m_time = 0; Time.deltaTime = Time.unscaledDeltaTime = 0; Time.frameCount = 0; Time.timeScale = 1f;
            Input.Clear();
            Log.Clear();
            // The screen is a fixed 1280x720 after Reset; Unity reports the device's actual size.
            Screen.width = 1280; Screen.height = 720; Screen.sleepTimeout = SleepTimeout.SystemSetting;
            Application.persistentDataPath = Directory.CreateDirectory(dataPath).FullName;
            EngineLoop.resourcesPath = resourcesPath ?? FindResources();
            Resources.Clear();
            PlayerPrefs.Load();
        }

        static string FindResources()
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (File.Exists(Path.Combine(d.FullName, "Game.csproj"))) return Path.Combine(d.FullName, "Resources");
            return null;
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            for (double t = 0; t < seconds - 1e-6; t += dt) Frame(dt);
        }

        public static void Frame(float dt = 1f / 30f)
        {
            if (inFrame) throw new InvalidOperationException("EngineLoop.Frame called from inside a frame.");
            inFrame = true;
            try
            {
                Time.unscaledDeltaTime = dt;
                // No cap is applied; Unity limits deltaTime to Time.maximumDeltaTime, a third of a
                // second by default.
                Time.deltaTime = dt * Time.timeScale; Time.m_time += Time.deltaTime;
                Time.frameCount++;
                Input.BeginFrame();
                RunStarts();
                foreach (var mb in behaviours.ToArray()) if (mb.m_live && mb.m_started) CallLifecycle(mb, "Update");
                foreach (var go in objects.ToArray())
                    if (go.activeInHierarchy)
                        foreach (var c in go.m_components.ToArray())
                            if (c is not MonoBehaviour && (c is not Behaviour b || b.enabled) && !c.m_destroyed) c.EngineUpdate();
                StepRoutines();
                foreach (var mb in behaviours.ToArray()) if (mb.m_live && mb.m_started) CallLifecycle(mb, "LateUpdate");
                var eof = endOfFrame; endOfFrame = new List<Coroutine>();
                foreach (var c in eof) if (!c.done && c.kind == EndFrame && Alive(c)) Step(c);
                foreach (var s in pendingShots.ToArray()) Application.WriteScreenshot(s);
                pendingShots.Clear();
                // Pending destroys run after end-of-frame coroutines and screenshots; Unity
                // finishes them after the Update loop and before rendering, so its end-of-frame
                // coroutines already find those objects gone.
                ProcessDestroys();
                if (pendingLevel is int level) { pendingLevel = null; LoadLevelNow(level); }
            }
            finally { Input.EndFrame(); inFrame = false; }
        }

        public static void ApplicationPause(bool paused) => SendAll("OnApplicationPause", paused);
        public static void ApplicationFocus(bool focused) => SendAll("OnApplicationFocus", focused);

        public static void KeyDown(KeyCode k) => Input.queuedKeys.Add(k);
        public static void SetMouse(Vector3 position, bool button0Held) { Input.mousePosition = position; Input.nextMouseHeld = button0Held; }
        public static void SetTouches(params Touch[] touches) => Input.next = (Touch[])touches.Clone();

        // A prefab-like object outside the scene: never found, never updated; Instantiate copies it into the scene.
        // Parent children to it before adding their components.
        public static GameObject Prefab(string name) => new GameObject(name) { m_asset = true };

        internal static void Write(string line)
        {
            Log.Add(line);
            Logged?.Invoke(line);
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                var list = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (var mb in list)
                {
                    mb.m_startQueued = false;
                    if (mb.m_destroyed || mb.m_started || !mb.m_live) continue;
                    mb.m_started = true;
                    CallLifecycle(mb, "Start");
                }
            }
        }

        static void LoadLevelNow(int level)
        {
            foreach (var go in objects.ToArray())
                if (!go.m_destroyed && go.transform.m_parent == null && !go.m_asset && !go.m_keep) DestroyNow(go);
            loading = true;
            try { LevelLoader?.Invoke(level); }
            finally { loading = false; }
            foreach (var go in objects.ToArray()) if (go.transform.m_parent == null && !go.m_destroyed) RefreshTree(go);
            SendAll("OnLevelWasLoaded", level);
        }

        // ---- reflection: lifecycle methods and messages ----
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name, bool withArg = false)
        {
            if (methods.TryGetValue((type, name, withArg), out var found)) return found;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    int n = m.GetParameters().Length;
                    if (m.Name != name || n > 1 || m.IsGenericMethodDefinition) continue;
                    if (found == null || n == (withArg ? 1 : 0)) found = m;
                }
            return methods[(type, name, withArg)] = found;
        }

        internal static object Invoke(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try { return m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogError("Failed to call function " + m.Name + " of class " + mb.GetType().Name + ": " + e.Message); }
            return null;
        }

        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            var m = FindMethod(mb.GetType(), name);
            if (m == null || m.GetParameters().Length != 0) return;
            // Any lifecycle method returning an IEnumerator becomes a coroutine, Update and
            // LateUpdate included, and a new one is started on every call; Unity reports an error
            // for an Update written as a coroutine.
            if (Invoke(mb, m, null) is IEnumerator e) StartRoutine(mb, e);
        }

        static void Deliver(GameObject go, string name, object value, ref bool found)
        {
            foreach (var c in go.m_components.ToArray())
            {
                if (c is not MonoBehaviour mb || mb.m_destroyed) continue;
                var m = FindMethod(mb.GetType(), name, value != null);
                if (m == null) continue;
                found = true;
                if (Invoke(mb, m, value) is IEnumerator e) StartRoutine(mb, e);
            }
        }

        // As the engine does, an object deactivated with SetActive gets no message.
        internal static void Send(GameObject go, string name, object value, SendMessageOptions options, bool broadcast)
        {
            if (!go.activeInHierarchy) return;
            bool found = false;
            Deliver(go, name, value, ref found);
            if (broadcast)
                foreach (var t in go.GetComponentsInChildren<Transform>(false))
                    if (t.m_go != go) Deliver(t.m_go, name, value, ref found);
            if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        static void SendAll(string name, object value)
        {
            foreach (var go in objects.ToArray())
                if (go.activeInHierarchy) Send(go, name, value, SendMessageOptions.DontRequireReceiver, false);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.m_components.ToArray()) if (c is MonoBehaviour mb) mb.EngineRefresh();
            foreach (var ch in go.transform.m_children.ToArray()) RefreshTree(ch.m_go);
        }

        // ---- coroutines ----
        const int Next = 0, Seconds = 1, EndFrame = 2, Wait = 3, Poll = 4;
        static readonly Dictionary<Type, PropertyInfo> isDone = new Dictionary<Type, PropertyInfo>();

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (owner.m_destroyed || !owner.m_go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutines(MonoBehaviour owner)
        {
            foreach (var c in routines.ToArray())
                if (c.owner == owner) { c.done = true; routines.Remove(c); }
        }

        static bool Alive(Coroutine c) => !c.owner.m_destroyed && c.owner.m_go.activeInHierarchy;

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); c.done = true; routines.Remove(c); return; }
            if (c.done) return;
            if (!more)
            {
                c.done = true; routines.Remove(c);
                foreach (var w in c.waiters.ToArray()) if (!w.done && w.kind == Wait && Alive(w)) Step(w);
                return;
            }
            object y = c.routine.Current;
            c.frame = Time.frameCount; c.kind = Next; c.poll = null;
            switch (y)
            {
                case null: return;
                case WaitForSeconds w: c.kind = Seconds; c.until = Time.m_time + w.seconds; return;
                case WaitForEndOfFrame: c.kind = EndFrame; endOfFrame.Add(c); return;
                case Coroutine o: if (!o.done) { c.kind = Wait; o.waiters.Add(c); } return;
                case IEnumerator e:
                    var n = StartRoutine(c.owner, e);
                    if (n != null && !n.done) { c.kind = Wait; n.waiters.Add(c); }
                    return;
            }
            // Any other yielded object with a public bool isDone is polled each frame; one without
            // it resumes next frame, as in Unity, which polls only its own asynchronous operations
            // this way.
            if (IsDoneProperty(y.GetType()) != null) { c.kind = Poll; c.poll = y; }
        }

        static PropertyInfo IsDoneProperty(Type t)
        {
            if (!isDone.TryGetValue(t, out var p))
            {
                p = t.GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public);
                isDone[t] = p = p?.PropertyType == typeof(bool) ? p : null;
            }
            return p;
        }

        static void StepRoutines()
        {
            foreach (var c in routines.ToArray())
            {
                if (c.done) continue;
                if (!Alive(c)) { c.done = true; routines.Remove(c); continue; }
                if (c.frame >= Time.frameCount) continue;
                if (c.kind == Next || c.kind == Seconds && Time.m_time + 1e-6 >= c.until
                    || c.kind == Poll && (bool)IsDoneProperty(c.poll.GetType()).GetValue(c.poll))
                    Step(c);
            }
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t)
        {
            if ((object)obj != null && !obj.m_destroyed) pendingDestroy.Add((obj, Time.m_time + t));
        }

        static void ProcessDestroys()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = pendingDestroy.FindAll(d => d.at <= Time.m_time + 1e-6);
                if (due.Count == 0) return;
                pendingDestroy.RemoveAll(d => d.at <= Time.m_time + 1e-6);
                foreach (var d in due) DestroyNow(d.obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed) return;
            switch (obj)
            {
                case GameObject go:
                    go.transform.m_parent?.m_children.Remove(go.transform);
                    DestroyTree(go);
                    break;
                case Transform _: Debug.LogError("Destroying the transform component is not permitted."); break;
                case Component c: RemoveComponent(c); break;
                default: obj.m_destroyed = true; break;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (var ch in go.transform.m_children.ToArray()) DestroyTree(ch.m_go);
            foreach (var c in go.m_components.ToArray()) if (c is not Transform) RemoveComponent(c);
            go.m_destroyed = true; go.transform.m_destroyed = true;
            objects.Remove(go);
        }

        static void RemoveComponent(Component c)
        {
            if (c.m_destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.m_live) { mb.m_live = false; CallLifecycle(mb, "OnDisable"); }
                if (mb.m_awoken) CallLifecycle(mb, "OnDestroy");
                StopRoutines(mb);
                behaviours.Remove(mb);
            }
            c.m_destroyed = true;
            c.m_go.m_components.Remove(c);
        }

        // ---- Instantiate ----
        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        // The callers instantiate GameObjects only.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // A component fails this cast; Unity's Instantiate also takes a component, copying its
            // whole GameObject and returning the matching copied component.
            var src = (GameObject)original;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(src, null, map);
            copy.name = src.name + "(Clone)";
            copy.transform.m_pos = position ?? src.transform.position;
            copy.transform.m_rot = rotation ?? src.transform.rotation;
            foreach (var o in new List<object>(map.Values))
                if (o is Component c && c is not Transform) RemapFields(c, c.GetType(), map);
            RefreshTree(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer, m_activeSelf = src.m_activeSelf };
            Transform t = go.transform, st = src.transform;
            map[src] = go; map[st] = t;
            t.m_pos = st.m_pos; t.m_rot = st.m_rot; t.m_scale = st.m_scale;
            if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
            foreach (var c in src.m_components)
            {
                if (c is Transform || c.m_destroyed) continue;
                var cc = (Component)c.EngineShallowCopy();
                cc.EngineNewId(); cc.m_go = go;
                if (cc is MonoBehaviour mb) { mb.m_awoken = mb.m_started = mb.m_live = mb.m_startQueued = false; behaviours.Add(mb); }
                go.m_components.Add(cc);
                map[c] = cc;
            }
            foreach (var ch in st.m_children) if (!ch.m_go.m_destroyed) CopyTree(ch.m_go, t, map);
            return go;
        }

        // Points references into the original hierarchy at the copy; lists, arrays and [Serializable] data get their own copies.
        static void RemapFields(object obj, Type type, Dictionary<object, object> map)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.FieldType.IsValueType) continue;
                    object v = f.GetValue(obj), nv = Remap(v, map);
                    if (!ReferenceEquals(v, nv)) f.SetValue(obj, nv);
                }
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Type || v is Delegate) return v;
            if (map.TryGetValue(v, out var m)) return m;
            if (v is Object) return v;
            Type t = v.GetType();
            if (v is Array a && a.Rank == 1)
            {
                var na = (Array)a.Clone(); map[v] = na;
                if (!t.GetElementType().IsValueType) for (int i = 0; i < na.Length; i++) na.SetValue(Remap(na.GetValue(i), map), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t, v); map[v] = nl;
                if (!t.GetGenericArguments()[0].IsValueType) for (int i = 0; i < nl.Count; i++) nl[i] = Remap(nl[i], map);
                return nl;
            }
            if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"))
            {
                var c = memberwiseClone.Invoke(v, null); map[v] = c;
                RemapFields(c, t, map);
                return c;
            }
            return v;
        }
    }
}
