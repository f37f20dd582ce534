// The console host: does the engine's part for the game. It opens scene 0 and runs commands read one a line from
// its input (see README): frames, load, open, click, drag, call, send, add, hit, throw, show, save/prefs, quit.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    static bool quit;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static void Main()
    {
        Application.LoadLevel(0);
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Execute(line);
    }

    public static void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line[0] == '#') return;
        Console.WriteLine("> " + line);
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = words.Length > 1 ? line.Substring(words[0].Length).Trim() : "";
        try
        {
            GameObject g = words[0] == "click" || words[0] == "drag" || words[0] == "add" || words[0] == "hit" || words[0] == "show" && words.Length > 1 ? Obj(words[1]) : null;
            switch (words[0])
            {
                case "frames": EngineLoop.Frames(int.Parse(words[1]), words.Length > 2 ? float.Parse(words[2], Inv) : 1f / 30); break;
                case "load": Application.LoadLevel(rest); break;
                case "open": if (!Resources.Open(rest)) Console.WriteLine("no view " + rest); break;
                case "click": if (g != null) Click(g); break;
                case "drag": if (g != null) Drag(g, float.Parse(words[2], Inv), float.Parse(words[3], Inv)); break;
                case "call": Call(words[1], words[2], words.Skip(3).ToArray()); break;
                case "send": Send(words[1], words.Skip(2).ToArray()); break;
                case "add": if (g != null) { if (Class(words[2]) is Type t) g.AddComponent(t); else Console.WriteLine("no class " + words[2]); } break;
                case "hit": if (g != null) Hit(g, words[2], float.Parse(words[3], Inv)); break;
                case "throw": Throw(words[1], words[2], (Vector3)Arg(words[3], typeof(Vector3))); break;
                case "show":
                    if (words.Length == 1) { Console.WriteLine("scene " + Application.loadedLevelName); foreach (GameObject r in EngineLoop.roots) Show(r, 1); }
                    else if (g != null) Show(g, 0);
                    break;
                case "save": case "prefs":
                    string[] d = PlayerPrefs.Dump();
                    Console.WriteLine(d.Length == 0 ? "(nothing saved)" : string.Join(Environment.NewLine, d));
                    break;
                case "quit": quit = true; break;
                default: Console.WriteLine("unknown command " + words[0]); break;
            }
        }
        catch (Exception x) { Console.WriteLine("[Host] " + x.GetType().Name + ": " + x.Message); }
    }

    // An active object as GameObject.Find takes it, else a path from a root (active or not).
    static GameObject Find(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) foreach (GameObject r in EngineLoop.roots) if ((g = r.Path(name)) != null) break;
        return g;
    }

    static GameObject Obj(string name)
    {
        GameObject g = Find(name);
        if (g == null) Console.WriteLine("no object " + name);
        return g;
    }

    // A class of the game or the stand-ins by name.
    static Type Class(string name) => new[] { typeof(GlobalData), typeof(GameObject) }.SelectMany(x => x.Assembly.GetTypes()).FirstOrDefault(x => x.Name == name);

    // The object a class's Instance (property, field or method) or GetInstance() gives.
    static object InstanceOf(Type t) => t.GetProperty("Instance")?.GetValue(null) ?? t.GetField("Instance")?.GetValue(null)
        ?? (t.GetMethod("Instance", Type.EmptyTypes) ?? t.GetMethod("GetInstance", Type.EmptyTypes))?.Invoke(null, null);

    // An argument as its parameter takes it: x,y,z for a Vector3, an object's name for a GameObject, Transform or component
    // (for a parameter of type object, a name that finds an object gives its first component), else a constant.
    static object Arg(string s, Type t)
    {
        if (t.IsEnum) return Enum.Parse(t, s);
        if (t == typeof(Vector3)) { float[] f = s.Split(',').Select(x => float.Parse(x, Inv)).ToArray(); return new Vector3(f[0], f[1], f[2]); }
        bool obj = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
        GameObject g = obj ? Obj(s) : t == typeof(object) ? Find(s) : null;
        if (obj) return g == null || t == typeof(GameObject) ? g : g.GetComponent(t);
        if (g != null) return g.GetComponents<Component>().FirstOrDefault(c => !(c is Transform)) ?? (object)g;
        return Convert.ChangeType(s, t, Inv);
    }

    // Parameters that take n arguments (those left out have defaults); the arguments for them.
    static bool Fits(MethodInfo m, int n) => m.GetParameters().Count(q => !q.IsOptional) <= n && n <= m.GetParameters().Length;
    static object[] Args(ParameterInfo[] ps, string[] args) => ps.Select((q, i) => i < args.Length ? Arg(args[i], q.ParameterType) : q.DefaultValue).ToArray();

    static bool Live(object h) => !(h is Behaviour b) || b.isActiveAndEnabled;

    // As a tap: the nearest object up the hierarchy with a click handler gets OnPointerClick (a Button runs onClick).
    static void Click(GameObject g)
    {
        if (!g.activeInHierarchy) { Console.WriteLine(g.name + " is inactive"); return; }
        for (Transform t = g.transform; t != null; t = t.parent)
        {
            var hs = t.gameObject.GetComponents<IPointerClickHandler>().Where(Live).ToArray();
            if (hs.Length == 0) continue;
            foreach (IPointerClickHandler h in hs) h.OnPointerClick(new PointerEventData(null) { pointerPress = t.gameObject, clickCount = 1 });
            return;
        }
        Console.WriteLine("nothing on " + g.name + " takes a click");
    }

    static void Drag(GameObject g, float dx, float dy)
    {
        var e = new PointerEventData(null) { pointerDrag = g, dragging = true, delta = new Vector2(dx, dy) };
        foreach (var h in g.GetComponents<IBeginDragHandler>().Where(Live)) h.OnBeginDrag(e);
        foreach (var h in g.GetComponents<IDragHandler>().Where(Live)) h.OnDrag(e);
        e.dragging = false;
        foreach (var h in g.GetComponents<IEndDragHandler>().Where(Live)) h.OnEndDrag(e);
        foreach (var h in g.GetComponents<IDropHandler>().Where(Live)) h.OnDrop(e);
    }

    // "OBJ Comp.Method args": a public method of a component (or of the GameObject); "Class Method args": the class's
    // static method, or the method of the object its Instance or GetInstance() gives. A result is printed.
    static void Call(string who, string cm, string[] args)
    {
        bool onObj = cm.Contains('.');
        string[] p = onObj ? cm.Split('.') : new[] { who, cm };
        GameObject g = onObj ? Obj(who) : null;
        Type t = onObj ? null : Class(who);
        if (onObj ? g == null : t == null) { if (!onObj) Console.WriteLine("no class " + who); return; }
        object target = !onObj ? null : p[0] == "GameObject" ? g : g.GetComponent(p[0]);
        if (onObj && target == null) { Console.WriteLine("no " + p[0] + " on " + g.name); return; }
        MethodInfo m = (t ?? target.GetType()).GetMethods().OrderBy(x => x.GetParameters().Length).FirstOrDefault(x => x.Name == p[1] && Fits(x, args.Length));
        if (m == null) { Console.WriteLine("no method " + p[0] + "." + p[1] + " taking " + args.Length + " arguments"); return; }
        if (t != null && !m.IsStatic) target = InstanceOf(t);
        object r = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, Args(m.GetParameters(), args), null);
        if (m.ReturnType != typeof(void)) Console.WriteLine("= " + (r ?? "null"));
    }

    // "EVENT [arg]": a global event with no argument or one int or string. "OBJ EVENT [args]": a target event of the object
    // (registered on it, its transform or one of its components), its arguments taken as call takes them.
    static void Send(string name, string[] args)
    {
        GameObject g = args.Length > 0 ? Find(name) : null;
        if (g == null)
        {
            if (args.Length == 0) vp_GlobalEvent.Send(name);
            else if (int.TryParse(args[0], out int n)) vp_GlobalEvent<int>.Send(name, n);
            else vp_GlobalEvent<string>.Send(name, args[0]);
            return;
        }
        string ev = args[0];
        args = args.Skip(1).ToArray();
        MethodInfo m = null;
        Delegate d = new object[] { g }.Concat(g.GetComponents<Component>()).SelectMany(o => vp_EventTable.Receivers(o, ev))
            .FirstOrDefault(x => Fits(m = x.GetType().GetMethod("Invoke"), args.Length));
        if (d == null) Console.WriteLine("nothing on " + g.name + " hears " + ev + " with " + args.Length + " arguments");
        else m.Invoke(d, BindingFlags.DoNotWrapExceptions, null, Args(m.GetParameters(), args), null);
    }

    // The player's bullet: DAMAGE to the body, from the battle's player, on the named part's collider.
    static void Hit(GameObject g, string part, float damage)
    {
        PlayerData p = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        Collider c = g.GetComponentsInChildren<Collider>(true).FirstOrDefault(x => x.name == part);
        if (p == null || c == null) { Console.WriteLine(p == null ? "no player" : "no part " + part + " on " + g.name); return; }
        var bullet = new GameObject("bullet");
        bullet.AddComponent<Renderer>();
        vp_TargetEvent<DamageInfo>.Register(bullet.transform, EventName.SHOW_BULLETEFFECT, x => { });
        var d = new DamageInfo(p, DamageInfo.DamageType.PlayerBullet, bullet.transform, damage) { Hit = new Hit { hit = c, hit_pos = c.transform.position } };
        vp_TargetEvent<DamageInfo>.Send(g, EventName.DAMAGE, d);
        UnityEngine.Object.Destroy(bullet);
    }

    // The player's throw from his hand (his camera): a grenade or fire bomb started with the item_use row and thrown at
    // the point; a zombie bomb blows up there.
    static void Throw(string view, string item, Vector3 at)
    {
        var data = new ItemUseData();
        data.LoadDataById(item);
        PlayerData p = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        GameObject hand = p == null ? null : p.GetComponentInChildren<Camera>().gameObject;
        GameObject b = ResoucesLoading.Instance.Instantiate(view, hand == null ? at : hand.transform.position, Quaternion.identity);
        if (b == null) { Console.WriteLine("no view " + view); return; }
        if (b.GetComponent<ZombieBomb>())
            vp_TargetEvent<Vector3, DamageInfo.DamageType, ItemUseData>.Send(b, EventName.ZOMBIEEXPLOSION_CREATE, at, DamageInfo.DamageType.ZombieExplosion, data);
        else if (hand == null) Console.WriteLine("no player");
        else if (b.GetComponent<Grenades>() is Grenades gr && gr.initGrenades(hand, DamageInfo.DamageType.PlayerExplosion, data)) gr.ThrowGrenades(at);
        else if (b.GetComponent<FireBomb>() is FireBomb f && f.initFireBomb(hand, DamageInfo.DamageType.PlayerExplosion, data, 0.9f)) f.ThrowFireBomb(at);
    }

    static void Show(GameObject g, int depth)
    {
        // A disabled component is marked "-", an image shows its sprite, a 3D object its turned angles.
        var cs = g.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => (c is Behaviour b && !b.enabled ? "-" : "") +
            (c is Text t ? "Text \"" + t.text + "\"" : c is Camera cam ? "Camera fov " + cam.fieldOfView.ToString(Inv) : c is Image i ? "Image " + i.fillAmount.ToString(Inv) + (i.sprite != null ? " " + i.sprite.name : "") : c.GetType().Name));
        string s = string.Join(", ", cs), r = g.transform is RectTransform || g.transform.localEulerAngles == Vector3.zero ? "" : " rot " + g.transform.localEulerAngles;
        Console.WriteLine(new string(' ', depth * 2) + (g.activeSelf ? "" : "!") + g.name + (s.Length > 0 ? " : " + s : "") + r);
        foreach (Transform k in g.transform) Show(k.gameObject, depth + 1);
    }
}
