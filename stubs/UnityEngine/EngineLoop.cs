// Stand-in for the Unity engine's player loop (UnityEngine): the life cycle messages, frames, Invoke, coroutines,
// Time, Application (scene loading) and the yield instructions. EngineLoop is the driver the host and tests run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Player")]

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> live = new List<Component>();
        internal static readonly List<Call> invokes = new List<Call>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object o, float t)> doomed = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string nextLevel;
        internal static bool inFrame;
        static float fixedTime;

        public static event Action OnReset;
        public static event Action Ticked;

        public static void Reset()
        {
            foreach (GameObject g in roots.ToArray()) Kill(g);
            roots.Clear(); live.Clear(); invokes.Clear(); coroutines.Clear(); doomed.Clear(); loads.Clear();
            nextLevel = null;
            fixedTime = 0;
            Resources.Clear();
            Time.time = Time.deltaTime = Time.realtimeSinceStartup = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Application.loadedLevelName = "";
            OnReset?.Invoke();
        }

        public static void Frames(int n, float dt = 1f / 30) { for (int i = 0; i < n; i++) Frame(dt); }

        public static void Frame(float dt)
        {
            inFrame = true;
            try
            {
                Time.frameCount++;
                // Here realtimeSinceStartup grows by the simulated dt. Unity reads the real clock
                // instead; in both, timeScale does not affect it.
                Time.realtimeSinceStartup += dt;
                float d = Time.deltaTime = dt * Time.timeScale;
                Time.time += d;
                foreach (AsyncOperation op in loads.ToArray()) op.Step();
                Starts();
                // Each frame runs as many fixed steps as the scaled time owes, with no upper
                // bound. For example, dt 1 at timeScale 1 gives about 50 FixedUpdate steps in one
                // frame. Unity caps the time these steps cover with Time.maximumDeltaTime.
                for (fixedTime += d; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
                {
                    Time.deltaTime = Time.fixedDeltaTime;
                    Each(m => m.FixedUpdate);
                    RunCos(1);
                }
                Time.deltaTime = d;
                Each(m => m.Update);
                Invokes();
                RunCos(0);
                Each(m => m.LateUpdate);
                try { Ticked?.Invoke(); } catch (Exception x) { Debug.LogException(x); }
                RunCos(2);
                foreach (var (o, t) in doomed.ToArray()) if (t <= Time.time) { doomed.Remove((o, t)); Kill(o); }
                live.RemoveAll(c => c.destroyed);
            }
            finally { inFrame = false; }
            if (nextLevel != null) { string n = nextLevel; nextLevel = null; Application.Switch(n); }
        }

        // The messages a component type answers, found by name (private ones too) as Unity does.
        internal sealed class Msgs
        {
            internal MethodInfo Awake, OnEnable, OnDisable, Start, Update, FixedUpdate, LateUpdate, OnDestroy;
            static readonly Dictionary<Type, Msgs> cache = new Dictionary<Type, Msgs>();
            internal static Msgs Of(Type t)
            {
                if (cache.TryGetValue(t, out Msgs m)) return m;
                return cache[t] = new Msgs
                {
                    Awake = Method(t, "Awake"), OnEnable = Method(t, "OnEnable"), OnDisable = Method(t, "OnDisable"),
                    Start = Method(t, "Start"), Update = Method(t, "Update"), FixedUpdate = Method(t, "FixedUpdate"),
                    LateUpdate = Method(t, "LateUpdate"), OnDestroy = Method(t, "OnDestroy")
                };
            }
        }

        // A method by name on the type or its bases, with that many parameters (-1: any).
        internal static MethodInfo Method(Type t, string name, int args = 0)
        {
            for (; t != null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && (args < 0 || m.GetParameters().Length == args)) return m;
            return null;
        }

        static Msgs M(Component c) => c.msgs ??= Msgs.Of(c.GetType());

        internal static void Send(Component c, MethodInfo m)
        {
            if (m == null) return;
            try
            {
                object r = m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
                // Every message that returns an IEnumerator is started here as a coroutine. Unity
                // does this for Start, but not for Awake or Update.
                if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            }
            catch (Exception x) { Debug.LogException(x); }
        }

        static bool Running(Component c) => !c.destroyed && c.SelfEnabled && c.go.activeInHierarchy;

        static void Starts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (Component c in live.ToArray())
                    if (!c.started && Running(c)) { c.started = any = true; Send(c, M(c).Start); }
            }
        }

        static void Each(Func<Msgs, MethodInfo> f)
        {
            foreach (Component c in live.ToArray()) if (c.started && Running(c)) Send(c, f(M(c)));
        }

        // Awake (once) and OnEnable for a component of an object that is now active.
        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                live.Add(c);
                Send(c, M(c).Awake);
            }
            if (c.SelfEnabled && !c.enableSent && Running(c)) { c.enableSent = true; Send(c, M(c).OnEnable); }
        }

        static void Wake(GameObject g)
        {
            if (!g.self) return;
            foreach (Component c in g.comps.ToArray()) if (g.activeInHierarchy && !c.destroyed) Wake(c);
            foreach (Transform k in g.transform.kids.ToArray()) if (g.activeInHierarchy) Wake(k.gameObject);
        }

        static void Sleep(Component c)
        {
            if (c is MonoBehaviour mb) mb.Stop(x => true);
            if (c.enableSent) { c.enableSent = false; Send(c, M(c).OnDisable); }
        }

        static void Sleep(GameObject g, bool top)
        {
            if (!top && !g.self) return;
            foreach (Component c in g.comps.ToArray()) Sleep(c);
            foreach (Transform k in g.transform.kids.ToArray()) Sleep(k.gameObject, false);
        }

        // After an object's activeSelf or parent changed: OnEnable/OnDisable down the hierarchy.
        internal static void Changed(GameObject g, bool was)
        {
            if (!g.scene || g.destroyed || was == g.activeInHierarchy) return;
            if (was) Sleep(g, true); else Wake(g);
        }

        internal static void Toggle(Behaviour b)
        {
            if (!b.go.scene || !b.awoken || !b.go.activeInHierarchy) return;
            if (b.m_enabled) Wake(b);
            else if (b.enableSent) { b.enableSent = false; Send(b, M(b).OnDisable); }
        }

        internal static void Kill(Object o)
        {
            if ((object)o == null || o.destroyed) return;
            // A Transform given here matches none of the branches and is left as it is, with
            // nothing logged. Unity logs an error when asked to destroy a Transform.
            if (o is GameObject g)
            {
                if (g.scene && g.activeInHierarchy) Sleep(g, true);
                Bury(g, false);
                Bury(g, true);
                if (g.transform.par != null) g.transform.par.kids.Remove(g.transform);
                roots.Remove(g);
            }
            else if (o is Component c && !(c is Transform))
            {
                Sleep(c);
                if (c.awoken) Send(c, M(c).OnDestroy);
                c.go.comps.Remove(c);
                c.destroyed = true;
            }
            else if (!(o is Component)) o.destroyed = true;
        }

        // OnDestroy through the tree first, then every object and component of it is destroyed.
        static void Bury(GameObject g, bool mark)
        {
            foreach (Component c in g.comps.ToArray())
                if (mark) c.destroyed = true; else if (c.awoken && !c.destroyed) Send(c, M(c).OnDestroy);
            foreach (Transform k in g.transform.kids.ToArray()) Bury(k.gameObject, mark);
            if (mark) g.destroyed = true;
        }

        // Copies object trees with their components; references into the copied trees point into the copy.
        // As Unity's serializer does, a script's copy takes its public and [SerializeField] fields of values, objects,
        // arrays, lists and events; the rest keep what the copy's constructor gave (a stand-in's fields are all copied).
        internal static List<GameObject> Copy(IList<GameObject> src, Dictionary<Object, Object> map)
        {
            var pairs = new List<(Component, Component)>();
            var outs = new List<GameObject>();
            foreach (GameObject s in src) outs.Add(Copy(s, map, pairs));
            foreach (var (a, b) in pairs)
                for (Type t = a.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
                {
                    bool stub = t.Assembly == typeof(Object).Assembly;
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!stub && (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsNotSerialized || f.IsInitOnly)) continue;
                        object v = f.GetValue(a);
                        // A field holding an instance of a plain [Serializable] class is not
                        // copied and keeps the constructor's value. Elements of such classes in
                        // lists or arrays are shared with the source. Unity's serializer copies
                        // these field by field.
                        if (stub || v == null || v is string || v is Object || v is IList || v is Events.UnityEventBase || v.GetType().IsValueType)
                            f.SetValue(b, Dup(v, map));
                    }
                }
            return outs;
        }

        static GameObject Copy(GameObject s, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            var g = new GameObject(s.name, false) { tag = s.tag, layer = s.layer, self = s.self };
            foreach (Component c in s.comps)
            {
                Component n = c is Transform ? g.AddComponent(c.GetType()) : (Component)Activator.CreateInstance(c.GetType(), true);
                if (n is Transform t) { t.lp = s.transform.lp; t.lr = s.transform.lr; t.ls = s.transform.ls; }
                else g.Attach(n);
                if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
                map[c] = n;
                pairs.Add((c, n));
            }
            map[s] = g;
            foreach (Transform k in s.transform.kids)
            {
                GameObject kc = Copy(k.gameObject, map, pairs);
                kc.transform.par = g.transform;
                g.transform.kids.Add(kc.transform);
            }
            return g;
        }

        static object Dup(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case Object o: return map.TryGetValue(o, out Object r) ? r : o;
                case Array a when a.Rank == 1:
                    var na = (Array)a.Clone();
                    for (int i = 0; i < na.Length; i++) na.SetValue(Dup(a.GetValue(i), map), i);
                    return na;
                case Events.UnityEventBase e: return e.Dup(map);
                case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (object x in l) nl.Add(Dup(x, map));
                    return nl;
                default: return v;
            }
        }

        // Puts a copied tree into the scene (under a parent, at a pose) and runs its Awake/OnEnable.
        internal static void Place(GameObject c, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (parent != null) c.transform.SetParent(parent, false);
            if (pos.HasValue) c.transform.position = pos.Value;
            if (rot.HasValue) c.transform.rotation = rot.Value;
            Enter(c);
            if (parent == null) roots.Add(c);
            if (c.activeInHierarchy) Wake(c);
        }
        static void Enter(GameObject g) { g.scene = true; foreach (Transform k in g.transform.kids) Enter(k.gameObject); }

        internal sealed class Call { internal MonoBehaviour mb; internal string name; internal float due, rate; }

        static void Invokes()
        {
            var due = invokes.FindAll(i => i.due <= Time.time);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Call i in due)
            {
                if (!invokes.Contains(i)) continue;
                if (i.rate < 0 || i.mb.destroyed) invokes.Remove(i); else i.due += i.rate;
                if (i.mb.destroyed) continue;
                MethodInfo m = Method(i.mb.GetType(), i.name);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.mb.GetType().Name + "." + i.name + " couldn't be called.");
                else Send(i.mb, m);
            }
        }

        internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator e, string name)
        {
            if (!mb.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { mb = mb, name = name };
            co.stack.Push(e);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        // Runs a coroutine to its next yield; a yielded IEnumerator runs nested.
        static void Step(Coroutine co)
        {
            while (!co.done)
            {
                if (co.mb.destroyed) { co.done = true; return; }
                IEnumerator e = co.stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x) { Debug.LogException(x); co.done = true; return; }
                if (!more) { co.stack.Pop(); co.done = co.stack.Count == 0; continue; }
                if (e.Current is IEnumerator n) { co.stack.Push(n); continue; }
                co.wait = e.Current;
                co.frame = Time.frameCount;
                if (co.wait is WaitForSeconds w) co.until = Time.time + w.seconds;
                return;
            }
        }

        // Phase 0: after Update; 1: after FixedUpdate; 2: at the end of the frame.
        static void RunCos(int phase)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                bool later = Time.frameCount > co.frame;
                bool ready = co.wait switch
                {
                    WaitForEndOfFrame _ => phase == 2,
                    WaitForFixedUpdate _ => phase == 1 && later,
                    WaitForSeconds _ => phase == 0 && later && Time.time >= co.until,
                    AsyncOperation op => phase == 0 && op.isDone,
                    Coroutine c => phase == 0 && c.done,
                    _ => phase == 0 && later
                };
                if (ready && !co.done) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mb;
        internal string name;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int frame;
        internal float until;
        internal bool done;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    // A scene loading over a few frames: the switch happens when it completes.
    public class AsyncOperation : YieldInstruction
    {
        internal string level;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        internal void Step()
        {
            // Progress rises by a fixed 0.3 each frame up to 0.9, and the next frame switches the
            // scene: 0.3, 0.6, 0.9, then the switch on the fourth frame. In Unity the pace depends
            // on the load itself, and there is nothing here that holds a load at 0.9.
            if (progress < 0.9f) { progress = Math.Min(0.9f, progress + 0.3f); return; }
            EngineLoop.loads.Remove(this);
            Application.Switch(level);
            progress = 1;
            isDone = true;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Build indices map onto this fixed list, where Unity takes them from the build settings.
        /// An index outside 0 to 2 throws IndexOutOfRangeException from the array lookup.
        /// </summary>
        static readonly string[] levels = { "StartScene", "MenuScene", "loading" };
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(int index) => LoadLevel(levels[index]);
        // Called during a frame, the switch happens at the frame's end, as in Unity.
        public static void LoadLevel(string name)
        {
            Console.WriteLine("[Application] LoadLevel " + name);
            if (EngineLoop.inFrame) EngineLoop.nextLevel = name; else Switch(name);
        }
        public static AsyncOperation LoadLevelAsync(int index) => LoadLevelAsync(levels[index]);
        public static AsyncOperation LoadLevelAsync(string name)
        {
            Console.WriteLine("[Application] LoadLevelAsync " + name);
            var op = new AsyncOperation { level = name };
            EngineLoop.loads.Add(op);
            return op;
        }

        // Every object goes but those kept with DontDestroyOnLoad; then the scene's view, where one ships, is opened.
        internal static void Switch(string name)
        {
            foreach (GameObject g in EngineLoop.roots.ToArray()) if (!g.keep) EngineLoop.Kill(g);
            loadedLevelName = name;
            if (!Resources.Open("scenes/" + name))
                Console.WriteLine("[Application] " + name + " has no view here: the scene is empty");
        }
    }
}
