/*
 * An immutable snapshot of one task's name, its progress as Value out of MaxValue, and the object
 * it creates. SubTasks holds the sub tasks' snapshots, so a status forms a tree.
 */
using System.Collections.Generic;

namespace RENDALOR
{
    /// <summary>Snapshot of a task's progress.</summary>
    public class TaskStatus
    {
        public TaskStatus(IObjectId createObject, string taskName, int maxValue, int value, List<TaskStatus> subTasks)
        {
            CreateObject = createObject;
            TaskName = taskName;
            MaxValue = maxValue;
            Value = value;
            SubTasks = subTasks;
        }

        public IObjectId CreateObject { get; }

        public string TaskName { get; }

        public int MaxValue { get; }

        public int Value { get; }

        public List<TaskStatus> SubTasks { get; }
    }
}
