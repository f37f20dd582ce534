// Stand-in for the Unity engine's events (UnityEngine.Events): UnityEvent with runtime listeners and the persistent
// listeners a view wires (as the editor does), UnityAction.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal List<(Object target, string method, string arg)> calls = new List<(Object, string, string)>();
        internal List<Delegate> runtime = new List<Delegate>();

        // The persistent listeners run first, each with its constant argument.
        internal void Persistent()
        {
            foreach (var (t, name, arg) in calls.ToArray())
            {
                if (t == null) continue;
                MethodInfo m = EngineLoop.Method(t.GetType(), name, -1);
                ParameterInfo[] ps = m.GetParameters();
                object[] a = ps.Length == 0 ? null : new[] { Resources.Parse(ps[0].ParameterType, arg, null) };
                m.Invoke(t, BindingFlags.DoNotWrapExceptions, null, a, null);
            }
        }

        // An instantiated copy keeps the persistent listeners (remapped into the copy) and drops the runtime ones.
        internal UnityEventBase Dup(Dictionary<Object, Object> map)
        {
            var e = (UnityEventBase)MemberwiseClone();
            e.calls = calls.ConvertAll(c => (map.TryGetValue(c.target, out Object n) ? n : c.target, c.method, c.arg));
            e.runtime = new List<Delegate>();
            return e;
        }

        public void RemoveAllListeners() => runtime.Clear();
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => runtime.Add(call);
        public void RemoveListener(UnityAction call) => runtime.Remove(call);
        public void Invoke()
        {
            Persistent();
            foreach (UnityAction a in runtime.ToArray()) a();
        }
    }
}
