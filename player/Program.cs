// The console host: does the engine's part for the game. It opens scene 0 and runs commands read one a line from
// its input (see README): frames, load, open, click, drag, call, send, show, save/prefs, quit.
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
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = a.Length > 1 ? line.Substring(a[0].Length).Trim() : "";
        try
        {
            GameObject g = a[0] == "click" || a[0] == "drag" || a[0] == "call" || a[0] == "show" && a.Length > 1 ? Obj(a[1]) : null;
            switch (a[0])
            {
                case "frames": EngineLoop.Frames(int.Parse(a[1]), a.Length > 2 ? float.Parse(a[2], Inv) : 1f / 30); break;
                case "load": Application.LoadLevel(rest); break;
                case "open": if (!Resources.Open(rest)) Console.WriteLine("no view " + rest); break;
                case "click": if (g != null) Click(g); break;
                case "drag": if (g != null) Drag(g, float.Parse(a[2], Inv), float.Parse(a[3], Inv)); break;
                case "call": if (g != null) Call(g, a[2], a.Skip(3).ToArray()); break;
                case "send": Send(a[1], a.Length > 2 ? a[2] : null); break;
                case "show":
                    if (a.Length == 1) { Console.WriteLine("scene " + Application.loadedLevelName); foreach (GameObject r in EngineLoop.roots) Show(r, 1); }
                    else if (g != null) Show(g, 0);
                    break;
                case "save": case "prefs":
                    string[] d = PlayerPrefs.Dump();
                    Console.WriteLine(d.Length == 0 ? "(nothing saved)" : string.Join(Environment.NewLine, d));
                    break;
                case "quit": quit = true; break;
                default: Console.WriteLine("unknown command " + a[0]); break;
            }
        }
        catch (Exception x) { Console.WriteLine("[Host] " + x.GetType().Name + ": " + x.Message); }
    }

    // An active object as GameObject.Find takes it, else a path from a root (active or not).
    static GameObject Obj(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) foreach (GameObject r in EngineLoop.roots) if ((g = r.Path(name)) != null) break;
        if (g == null) Console.WriteLine("no object " + name);
        return g;
    }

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

    // "Comp.Method args": a public method of a component (or of the GameObject) with constant arguments.
    static void Call(GameObject g, string cm, string[] args)
    {
        string[] p = cm.Split('.');
        object target = p[0] == "GameObject" ? g : g.GetComponent(p[0]);
        if (target == null) { Console.WriteLine("no " + p[0] + " on " + g.name); return; }
        MethodInfo m = target.GetType().GetMethods().FirstOrDefault(x => x.Name == p[1] && x.GetParameters().Length == args.Length);
        if (m == null) { Console.WriteLine("no method " + cm + " taking " + args.Length + " arguments"); return; }
        object[] v = m.GetParameters().Select((q, i) => q.ParameterType.IsEnum ? Enum.Parse(q.ParameterType, args[i])
            : Convert.ChangeType(args[i], q.ParameterType, Inv)).ToArray();
        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, v, null);
    }

    static void Send(string name, string arg)
    {
        if (arg == null) vp_GlobalEvent.Send(name);
        else if (int.TryParse(arg, out int n)) vp_GlobalEvent<int>.Send(name, n);
        else vp_GlobalEvent<string>.Send(name, arg);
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
