// Stand-in for Behavior Designer (BehaviorDesigner.Runtime.Tasks): the task base classes, their status
// and the category attribute.
using System;
using UnityEngine;

namespace BehaviorDesigner.Runtime.Tasks
{
    public enum TaskStatus { Inactive, Failure, Success, Running }

    [AttributeUsage(AttributeTargets.Class)]
    public class TaskCategoryAttribute : Attribute
    {
        public TaskCategoryAttribute(string category) { }
    }

    public abstract class Task
    {
        // The object of the tree running the task.
        public GameObject gameObject;

        public virtual void OnAwake() { }
        public virtual TaskStatus OnUpdate() { return TaskStatus.Success; }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public abstract class Action : Task { }
}
