// Stand-in for UFPS's event system (vp_GlobalEvent, vp_GlobalEventReturn, vp_TargetEvent,
// vp_TargetEventOptions): callbacks registered by name (and, for target events, by the object they
// were registered on), kept apart by their argument types, cleared when the engine loop resets.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public enum vp_TargetEventOptions { DontRequireReceiver = 1 }

static class vp_EventTable
{
    static readonly object global = new object();
    static readonly Dictionary<object, Dictionary<KeyValuePair<string, Type>, Delegate>> map =
        new Dictionary<object, Dictionary<KeyValuePair<string, Type>, Delegate>>(ReferenceEqualityComparer.Instance);

    static vp_EventTable() { EngineLoop.OnReset += map.Clear; }

    internal static void Add<D>(object target, string name, D d) where D : Delegate
    {
        Dictionary<KeyValuePair<string, Type>, Delegate> m;
        if (!map.TryGetValue(target ?? global, out m)) map[target ?? global] = m = new Dictionary<KeyValuePair<string, Type>, Delegate>();
        var k = new KeyValuePair<string, Type>(name, typeof(D));
        Delegate old;
        m.TryGetValue(k, out old);
        m[k] = Delegate.Combine(old, d);
    }

    internal static void Remove<D>(object target, string name, D d) where D : Delegate
    {
        Dictionary<KeyValuePair<string, Type>, Delegate> m;
        Delegate old;
        var k = new KeyValuePair<string, Type>(name, typeof(D));
        if (!map.TryGetValue(target ?? global, out m) || !m.TryGetValue(k, out old)) return;
        Delegate rest = Delegate.Remove(old, d);
        if (rest == null) m.Remove(k); else m[k] = rest;
    }

    internal static D Global<D>(string name) where D : Delegate { return Find<D>(global, name); }

    // A global event nothing here hears goes to the game's unseen parts (the battle's controllers): it is printed.
    internal static D Sent<D>(string name, params object[] args) where D : Delegate
    {
        D d = Global<D>(name);
        // An unheard global event prints a line here; UFPS's vp_GlobalEvent.Send, in its default
        // mode, passes over an event nobody listens to without output.
        if (d == null) Debug.Log("[event] " + string.Join(" ", name, string.Join(", ", args)).TrimEnd());
        return d;
    }

    // A target event with no receiver is an error unless the sender said it need not have one.
    internal static D Target<D>(object target, string name, vp_TargetEventOptions options) where D : Delegate
    {
        D d = target == null ? null : Find<D>(target, name);
        if (d == null && (options & vp_TargetEventOptions.DontRequireReceiver) == 0)
            Debug.LogError("Error: (vp_TargetEvent) Target object '" + target + "' has no receiver for the event '" + name + "'.");
        return d;
    }

    // The callbacks registered on a target under a name, of any argument types (for the host's send).
    internal static IEnumerable<Delegate> Receivers(object target, string name)
    {
        Dictionary<KeyValuePair<string, Type>, Delegate> m;
        return map.TryGetValue(target, out m) ? m.Where(p => p.Key.Key == name).Select(p => p.Value).ToArray() : new Delegate[0];
    }

    static D Find<D>(object target, string name) where D : Delegate
    {
        Dictionary<KeyValuePair<string, Type>, Delegate> m;
        Delegate d;
        return map.TryGetValue(target, out m) && m.TryGetValue(new KeyValuePair<string, Type>(name, typeof(D)), out d) ? (D)d : null;
    }
}

public static class vp_GlobalEvent
{
    public static void Register(string name, Action callback) { vp_EventTable.Add(null, name, callback); }
    public static void Unregister(string name, Action callback) { vp_EventTable.Remove(null, name, callback); }
    public static void Send(string name) { vp_EventTable.Sent<Action>(name)?.Invoke(); }
}

public static class vp_GlobalEvent<T>
{
    public static void Register(string name, Action<T> callback) { vp_EventTable.Add(null, name, callback); }
    public static void Unregister(string name, Action<T> callback) { vp_EventTable.Remove(null, name, callback); }
    public static void Send(string name, T arg) { vp_EventTable.Sent<Action<T>>(name, arg)?.Invoke(arg); }
}

public static class vp_GlobalEvent<T, U>
{
    public static void Register(string name, Action<T, U> callback) { vp_EventTable.Add(null, name, callback); }
    public static void Unregister(string name, Action<T, U> callback) { vp_EventTable.Remove(null, name, callback); }
    public static void Send(string name, T arg1, U arg2) { vp_EventTable.Sent<Action<T, U>>(name, arg1, arg2)?.Invoke(arg1, arg2); }
}

// Send answers with the registered callback's value, or the type's default when none is registered.
public static class vp_GlobalEventReturn<R>
{
    public static void Register(string name, Func<R> callback) { vp_EventTable.Add(null, name, callback); }
    public static void Unregister(string name, Func<R> callback) { vp_EventTable.Remove(null, name, callback); }
    public static R Send(string name) { var f = vp_EventTable.Global<Func<R>>(name); return f == null ? default(R) : f(); }
}

public static class vp_GlobalEventReturn<T, R>
{
    public static void Register(string name, Func<T, R> callback) { vp_EventTable.Add(null, name, callback); }
    public static void Unregister(string name, Func<T, R> callback) { vp_EventTable.Remove(null, name, callback); }
    public static R Send(string name, T arg) { var f = vp_EventTable.Global<Func<T, R>>(name); return f == null ? default(R) : f(arg); }
}

// Target events: registered on and sent to one object (a GameObject, Transform or component, as given).
public static class vp_TargetEvent
{
    public static void Register(object target, string name, Action callback) { vp_EventTable.Add(target, name, callback); }
    public static void Unregister(object target, string name, Action callback) { vp_EventTable.Remove(target, name, callback); }
    public static void Send(object target, string name, vp_TargetEventOptions options = 0)
    { vp_EventTable.Target<Action>(target, name, options)?.Invoke(); }
}

public static class vp_TargetEvent<T>
{
    public static void Register(object target, string name, Action<T> callback) { vp_EventTable.Add(target, name, callback); }
    public static void Unregister(object target, string name, Action<T> callback) { vp_EventTable.Remove(target, name, callback); }
    public static void Send(object target, string name, T arg, vp_TargetEventOptions options = 0)
    { vp_EventTable.Target<Action<T>>(target, name, options)?.Invoke(arg); }
}

public static class vp_TargetEvent<T, U>
{
    public static void Register(object target, string name, Action<T, U> callback) { vp_EventTable.Add(target, name, callback); }
    public static void Unregister(object target, string name, Action<T, U> callback) { vp_EventTable.Remove(target, name, callback); }
    public static void Send(object target, string name, T arg1, U arg2, vp_TargetEventOptions options = 0)
    { vp_EventTable.Target<Action<T, U>>(target, name, options)?.Invoke(arg1, arg2); }
}

public static class vp_TargetEvent<T, U, V>
{
    public static void Register(object target, string name, Action<T, U, V> callback) { vp_EventTable.Add(target, name, callback); }
    public static void Unregister(object target, string name, Action<T, U, V> callback) { vp_EventTable.Remove(target, name, callback); }
    public static void Send(object target, string name, T arg1, U arg2, V arg3, vp_TargetEventOptions options = 0)
    { vp_EventTable.Target<Action<T, U, V>>(target, name, options)?.Invoke(arg1, arg2, arg3); }
}
