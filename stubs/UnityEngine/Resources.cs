// Stand-in for the Unity engine's Resources (UnityEngine) and its assets: TextAsset from .csv/.txt, a GameObject
// template from a .prefab view (the text form of a prefab or scene, see DESIGN.md "Views"), Sprite, Texture2D,
// AudioClip, Material, Font as plain named objects made from placeholder files.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
        public override string ToString() => text;
    }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object
    {
        public Rect rect;
        /// <summary>
        /// The pivot argument is dropped here, while Unity's sprite stores it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name, rect = rect };
    }
    public class AudioClip : Object { }
    public class Material : Object { }
    public class Font : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, List<GameObject>> views = new Dictionary<string, List<GameObject>>();
        static Dictionary<string, Type> types;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Clear() { assets.Clear(); views.Clear(); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type type)
        {
            string key = path + "|" + type.Name;
            if (!assets.TryGetValue(key, out Object a)) assets[key] = a = Find(path, type);
            return a;
        }
        /// <summary>
        /// Nothing is unloaded here, and the operation is already done when it returns, while
        /// Unity's runs asynchronously and frees assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { progress = 1, isDone = true };

        static Object Find(string path, Type type)
        {
            string f = Path.Combine(Root, path);
            bool any = type == typeof(Object), obj = any || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
            if (obj && View(path) is List<GameObject> v) return type == typeof(GameObject) || any ? v[0] : v[0].GetComponent(type);
            // Only .csv and .txt files are read as text here, while Unity also makes TextAssets
            // from other extensions such as .json, .xml and .bytes.
            if (any || type == typeof(TextAsset))
                foreach (string e in new[] { ".csv", ".txt" })
                    if (File.Exists(f + e)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f + e) };
            if (obj && !any || type == typeof(TextAsset) || !Directory.Exists(Path.GetDirectoryName(f))) return null;
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(f), Path.GetFileName(f) + ".*"))
            {
                if (file.EndsWith(".prefab")) continue;
                if (any) type = Path.GetExtension(file) switch
                {
                    ".png" or ".jpg" or ".tga" or ".psd" => typeof(Texture2D),
                    ".wav" or ".mp3" or ".ogg" => typeof(AudioClip),
                    ".mat" => typeof(Material),
                    ".ttf" or ".otf" => typeof(Font),
                    _ => typeof(Object)
                };
                var o = (Object)Activator.CreateInstance(type);
                o.name = Path.GetFileName(path);
                return o;
            }
            return null;
        }

        // Opens every root of a view into the scene under its own name (as a scene's objects are).
        internal static bool Open(string path)
        {
            List<GameObject> v = View(path);
            if (v == null) return false;
            foreach (GameObject g in EngineLoop.Copy(v, new Dictionary<Object, Object>())) EngineLoop.Place(g, null, null, null);
            return true;
        }

        // Parses a view into templates (outside the scene: no life cycle until instantiated).
        internal static List<GameObject> View(string path)
        {
            if (views.TryGetValue(path, out List<GameObject> v)) return v;
            string file = Path.Combine(Root, path + ".prefab");
            if (!File.Exists(file)) return null;
            views[path] = v = new List<GameObject>();
            var stack = new List<GameObject>();
            var sets = new List<(GameObject, string, int)>();
            GameObject last = null;
            string[] lines = File.ReadAllLines(file);
            for (int n = 0; n < lines.Length; n++)
            {
                string s = lines[n].Trim();
                if (s.Length == 0 || s[0] == '#') continue;
                if (s[0] == '.') { sets.Add((last, s, n + 1)); continue; }
                int depth = (lines[n].Length - lines[n].TrimStart().Length) / 2;
                bool off = s[0] == '!';
                string[] nc = s.Substring(off ? 1 : 0).Split(':', 2);
                var g = new GameObject(nc[0].Trim(), false) { self = !off };
                if (depth == 0) v.Add(g); else g.transform.SetParent(stack[depth - 1].transform, false);
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(g);
                if (nc.Length > 1)
                    foreach (string c in Split(nc[1], ','))
                        g.AddComponent(TypeOf(c) ?? throw new Exception(path + ".prefab:" + (n + 1) + ": no component " + c));
                last = g;
            }
            foreach (var (g, s, n) in sets)
            {
                try { Set(g, s, v); }
                catch (Exception x) { throw new Exception(path + ".prefab:" + n + ": " + x.Message, x); }
            }
            return v;
        }

        static Type TypeOf(string name)
        {
            if (types == null)
            {
                types = new Dictionary<string, Type>();
                try { Assembly.Load("Game"); } catch (Exception) { }
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] ts;
                    try { ts = a.GetTypes(); } catch (Exception) { continue; }
                    foreach (Type t in ts)
                        if (typeof(Component).IsAssignableFrom(t)) { types.TryAdd(t.Name, t); types.TryAdd(t.FullName, t); }
                }
            }
            return types.TryGetValue(name, out Type r) ? r : null;
        }

        // ".Comp.member = value", ".tag = value" or ".layer = value" on the object above.
        static void Set(GameObject g, string line, List<GameObject> roots)
        {
            int eq = line.IndexOf('=');
            string lhs = line.Substring(1, eq - 1).Trim(), value = line.Substring(eq + 1).Trim();
            int dot = lhs.LastIndexOf('.');
            if (dot < 0)
            {
                if (lhs == "tag") g.tag = Unquote(value); else if (lhs == "layer") g.layer = int.Parse(value); else throw new Exception("no " + lhs);
                return;
            }
            string comp = lhs.Substring(0, dot), member = lhs.Substring(dot + 1);
            Component c = comp == "Transform" ? g.transform : g.GetComponent(comp) ?? throw new Exception("no component " + comp + " on " + g.name);
            MemberInfo m = null;
            for (Type t = c.GetType(); m == null && t != null; t = t.BaseType)
            {
                const BindingFlags DeclaredMembers = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                m = (MemberInfo)t.GetField(member, DeclaredMembers) ?? t.GetProperty(member, DeclaredMembers);
            }
            var fi = m as FieldInfo;
            var pi = m as PropertyInfo ?? (fi == null ? throw new Exception("no member " + member + " in " + comp) : null);
            // As in the editor, only a script's public or [SerializeField] fields are set (and copied by Instantiate).
            if (fi != null && fi.DeclaringType.Assembly != typeof(Object).Assembly && !fi.IsPublic && !fi.IsDefined(typeof(SerializeField)))
                throw new Exception(member + " of " + comp + " is not serialized");
            Type type = fi?.FieldType ?? pi.PropertyType;
            if (typeof(UnityEventBase).IsAssignableFrom(type))
            {
                var e = (UnityEventBase)(fi != null ? fi.GetValue(c) : pi.GetValue(c));
                if (e == null) { e = (UnityEventBase)Activator.CreateInstance(type); if (fi != null) fi.SetValue(c, e); else pi.SetValue(c, e); }
                foreach (string call in Split(value, ';')) e.calls.Add(Listener(call, roots));
                return;
            }
            object val = Parse(type, value, roots);
            if (fi != null) fi.SetValue(c, val); else pi.SetValue(c, val);
        }

        // "path:Comp.Method(arg)": a persistent listener, as the editor wires one.
        static (Object, string, string) Listener(string call, List<GameObject> roots)
        {
            int colon = call.IndexOf(':'), open = call.IndexOf('(');
            string cm = open < 0 ? call.Substring(colon + 1) : call.Substring(colon + 1, open - colon - 1);
            string arg = open < 0 ? null : call.Substring(open + 1, call.LastIndexOf(')') - open - 1).Trim();
            int dot = cm.LastIndexOf('.');
            var g = (GameObject)Ref(typeof(GameObject), call.Substring(0, colon).Trim(), roots);
            string comp = cm.Substring(0, dot).Trim(), method = cm.Substring(dot + 1).Trim();
            Object target = comp == "GameObject" ? g : g.GetComponent(comp) ?? throw new Exception("no component " + comp + " on " + g.name);
            if (EngineLoop.Method(target.GetType(), method, -1) == null) throw new Exception("no method " + cm);
            return (target, method, string.IsNullOrEmpty(arg) ? null : arg);
        }

        // A value read by the type of the field it goes to.
        internal static object Parse(Type t, string v, List<GameObject> roots)
        {
            if (t == typeof(string)) return Unquote(v);
            if (v == "null") return null;
            if (t.IsEnum) return Enum.Parse(t, v);
            if (t.IsPrimitive) return Convert.ChangeType(v, t, Inv);
            if (typeof(Object).IsAssignableFrom(t)) return Ref(t, v, roots);
            List<string> parts = Split(v, ',');
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList l = t.IsArray ? Array.CreateInstance(et, parts.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < parts.Count; i++)
                    if (t.IsArray) l[i] = Parse(et, parts[i], roots); else l.Add(Parse(et, parts[i], roots));
                return l;
            }
            // A value of several numbers (Vector2, Vector3, Color, Rect, RectOffset...): its constructor taking that many.
            ParameterInfo[] ps = Array.Find(t.GetConstructors(), c => c.GetParameters().Length == parts.Count)?.GetParameters()
                ?? throw new Exception(t.Name + " is not made of " + parts.Count + " values");
            var args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++) args[i] = Parse(ps[i].ParameterType, parts[i], roots);
            return Activator.CreateInstance(t, args);
        }

        // "@path": a Resources asset; else a path in this view from a root's name: the object, its transform or its component.
        static object Ref(Type t, string v, List<GameObject> roots)
        {
            if (v.StartsWith("@"))
            {
                bool comp = typeof(Component).IsAssignableFrom(t);
                Object a = Load(v.Substring(1), comp ? typeof(GameObject) : t) ?? throw new Exception("no asset " + v);
                return comp ? ((GameObject)a).GetComponent(t) : a;
            }
            GameObject g = null;
            foreach (GameObject r in roots) if ((g = r.Path(v)) != null) break;
            if (g == null) throw new Exception("no object " + v);
            return t == typeof(GameObject) || t == typeof(Object) ? g : t.IsInstanceOfType(g.transform) ? g.transform : g.GetComponent(t);
        }

        internal static string Unquote(string v) => v.Length > 1 && v[0] == '"' && v[v.Length - 1] == '"' ? v.Substring(1, v.Length - 2) : v;

        // Splits at sep outside quotes.
        static List<string> Split(string v, char sep)
        {
            var l = new List<string>();
            if (v.Trim().Length == 0) return l;
            bool q = false;
            int st = 0;
            for (int i = 0; i < v.Length; i++)
            {
                if (v[i] == '"') q = !q;
                else if (v[i] == sep && !q) { l.Add(v.Substring(st, i - st).Trim()); st = i + 1; }
            }
            l.Add(v.Substring(st).Trim());
            return l;
        }
    }
}
