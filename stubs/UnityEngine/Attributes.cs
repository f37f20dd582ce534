// Stand-in for the Unity engine's script attributes (UnityEngine): SerializeField marks the fields that views set and Instantiate copies; ContextMenu is an editor marker.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
}
