// Stand-in for Behavior Designer (BehaviorDesigner.Runtime): shared variables, the trees' assets,
// the BehaviorTree component and the global variables, each keeping its variables by name.
using System.Collections.Generic;
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public abstract class SharedVariable
    {
        public abstract object GetValue();
        public abstract void SetValue(object value);
        // A copy for one tree; a list or dictionary value is copied too, so each tree has its own.
        internal SharedVariable Clone()
        {
            SharedVariable c = (SharedVariable)MemberwiseClone();
            object v = GetValue();
            if (v is System.Collections.ICollection && v.GetType().IsGenericType) c.SetValue(System.Activator.CreateInstance(v.GetType(), v));
            return c;
        }
    }

    public class SharedVariable<T> : SharedVariable
    {
        protected T mValue;
        public T Value { get { return mValue; } set { mValue = value; } }
        public override object GetValue() { return mValue; }
        public override void SetValue(object value) { mValue = (T)value; }
    }

    // A named set of variables, as a tree, a tree asset and the global variables have.
    public class VariableSet
    {
        internal readonly Dictionary<string, SharedVariable> vars = new Dictionary<string, SharedVariable>();

        public SharedVariable GetVariable(string name)
        {
            SharedVariable v;
            return vars.TryGetValue(name, out v) ? v : null;
        }

        public void SetVariable(string name, SharedVariable item) { vars[name] = item; }

        // Sets the value of the named variable; a name not yet known gets a new variable.
        public void SetVariableValue(string name, object value)
        {
            SharedVariable v = GetVariable(name);
            if (v == null) SetVariable(name, v = new SharedVariable<object>());
            v.SetValue(value);
        }
    }

    // A tree asset: the variables each tree that runs it starts from.
    public class ExternalBehavior : Object
    {
        internal readonly VariableSet Variables = new VariableSet();
        public void SetVariable(string name, SharedVariable item) { Variables.SetVariable(name, item); }
        public void SetVariableValue(string name, object value) { Variables.SetVariableValue(name, value); }
    }

    public class ExternalBehaviorTree : ExternalBehavior { }

    public class BehaviorTree : MonoBehaviour
    {
        VariableSet variables = new VariableSet();
        ExternalBehavior external;

        // Setting the asset gives this tree its own copies of the asset's variables, in a set of its own
        // (trees copied by Instantiate hold the same set until then).
        public ExternalBehavior ExternalBehavior
        {
            get { return external; }
            set
            {
                external = value;
                variables = new VariableSet();
                if (value != null)
                    foreach (var p in value.Variables.vars)
                        variables.SetVariable(p.Key, p.Value.Clone());
            }
        }

        public SharedVariable GetVariable(string name) { return variables.GetVariable(name); }
        public void SetVariableValue(string name, object value) { variables.SetVariableValue(name, value); }
    }

    public class GlobalVariables : VariableSet
    {
        static GlobalVariables instance;
        public static GlobalVariables Instance { get { return instance ?? (instance = new GlobalVariables()); } }
        static GlobalVariables() { EngineLoop.OnReset += () => instance = null; }
    }
}
