// Stand-in for the Unity engine's object model (UnityEngine): Object (with its "fake null"), GameObject, Component,
// Behaviour, MonoBehaviour: the scene's objects, their components, Instantiate/Destroy, Invoke and coroutines.
#pragma warning disable CS0660, CS0661
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name = "";
        public virtual string name { get => m_name; set => m_name = value; }
        /// <summary>
        /// Only the short type name follows the object's name here, while Unity's ToString gives
        /// the namespace-qualified name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        public static Object Instantiate(Object original) => Clone(original, null, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, null, position, rotation);

        static Object Clone(Object o, Transform parent, Vector3? pos, Quaternion? rot)
        {
            if (o == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject g = o as GameObject ?? (o as Component)?.gameObject;
            if (g == null)
            {
                Object a = (Object)o.MemberwiseClone();
                a.name += "(Clone)";
                return a;
            }
            var map = new Dictionary<Object, Object>();
            GameObject c = EngineLoop.Copy(new[] { g }, map)[0];
            c.name += "(Clone)";
            EngineLoop.Place(c, parent, pos, rot);
            return map[o];
        }

        public static void Destroy(Object obj, float t = 0) { if (obj != null) EngineLoop.doomed.Add((obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) => EngineLoop.Kill(obj);
        /// <summary>
        /// A child object is not refused here; its topmost parent is marked to be kept instead, and
        /// no warning is given, while Unity logs a warning that DontDestroyOnLoad only works for
        /// root objects or their components.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Transform t = (target as GameObject)?.transform ?? (target as Component)?.transform;
            while (t != null && t.parent != null) t = t.parent;
            if (t != null) t.gameObject.keep = true;
        }

        // Components of the active objects of the scene.
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var l = new List<T>();
            foreach (GameObject r in EngineLoop.roots.ToArray()) r.Collect(l, false);
            return l.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal bool self = true, scene, keep;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool scene)
        {
            this.name = name;
            this.scene = scene;
            Attach(transform = new Transform());
            if (scene) EngineLoop.roots.Add(this);
        }

        internal void Attach(Component c) { c.go = this; comps.Add(c); }
        public GameObject gameObject => this;
        public bool activeSelf => self;
        public bool activeInHierarchy => self && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value)
        {
            if (value == self) return;
            bool was = activeInHierarchy;
            self = value;
            EngineLoop.Changed(this, was);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // UI objects carry a RectTransform, which takes the place of the Transform.
            if ((type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI" || type == typeof(Canvas)) && !(transform is RectTransform))
                transform = transform.Become(new RectTransform());
            if (typeof(Transform).IsAssignableFrom(type)) return transform;
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (scene && activeInHierarchy) EngineLoop.Wake(c);
            return c;
        }

        public T GetComponent<T>() { foreach (Component c in comps) if (c is T t) return t; return default; }
        public Component GetComponent(Type type) => comps.Find(type.IsInstanceOfType);
        public Component GetComponent(string type) => comps.Find(c => c.GetType().Name == type);
        public T[] GetComponents<T>() { var l = new List<T>(); foreach (Component c in comps) if (c is T t) l.Add(t); return l.ToArray(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { var a = GetComponentsInChildren<T>(includeInactive); return a.Length > 0 ? a[0] : default; }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { var l = new List<T>(); Collect(l, includeInactive); return l.ToArray(); }
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.par)
                if (t.go.activeInHierarchy && t.go.GetComponent<T>() is T c) return c;
            return default;
        }
        internal void Collect<T>(List<T> l, bool all)
        {
            if (!all && !activeInHierarchy) return;
            foreach (Component c in comps) if (c is T t) l.Add(t);
            foreach (Transform k in transform.kids) k.gameObject.Collect(l, all);
        }

        // An active object by name, or by a path from a root ("A/B/C").
        public static GameObject Find(string name)
        {
            foreach (GameObject r in EngineLoop.roots.ToArray())
            {
                GameObject g = name.Contains('/') ? r.Path(name.TrimStart('/')) : r.Named(name);
                if (g != null && g.activeInHierarchy) return g;
            }
            return null;
        }
        internal GameObject Path(string path)
        {
            string[] s = path.Split('/', 2);
            if (s[0] != name) return null;
            return s.Length == 1 ? this : transform.Find(s[1])?.gameObject;
        }
        GameObject Named(string n)
        {
            if (!activeInHierarchy) return null;
            if (name == n) return this;
            foreach (Transform k in transform.kids) { GameObject g = k.gameObject.Named(n); if (g != null) return g; }
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, enableSent;
        internal EngineLoop.Msgs msgs;
        internal virtual bool SelfEnabled => true;
        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal override bool SelfEnabled => m_enabled;
        public bool enabled
        {
            get => m_enabled;
            set { if (m_enabled != value) { m_enabled = value; EngineLoop.Toggle(this); } }
        }
        public bool isActiveAndEnabled => m_enabled && go.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineLoop.invokes.Add(new EngineLoop.Call { mb = this, name = methodName, due = Time.time + time, rate = repeatRate });
        public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => i.mb == this);
        public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => i.mb == this && i.name == methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => EngineLoop.StartCo(this, routine, null);
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            // A name that matches no method is not checked for here, while Unity logs that the
            // coroutine couldn't be started and starts nothing.
            var m = EngineLoop.Method(GetType(), methodName, -1);
            // As Unity: a value for a coroutine that takes none is refused, and nothing starts.
            if (value != null && m.GetParameters().Length == 0)
            {
                Debug.LogError("Failed to call function " + methodName + " of class " + GetType().Name + ": it takes no parameters.");
                return null;
            }
            return EngineLoop.StartCo(this, (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }
        // By name, only the coroutines started by that name stop, as in Unity.
        public void StopCoroutine(string methodName) => Stop(c => c.name == methodName);
        public void StopCoroutine(Coroutine routine) => Stop(c => c == routine);
        internal void Stop(Predicate<Coroutine> p) { foreach (Coroutine c in EngineLoop.coroutines) if (c.mb == this && p(c)) c.done = true; }
    }
}
