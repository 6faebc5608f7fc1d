using System;
using System.Threading;

namespace RENDALOR
{
    /// <summary>Control of a running task: cancellation, sub tasks, messages and status.</summary>
    public interface ITaskControl
    {
        bool IsCancellationRequested { get; }

        CancellationToken Token { get; }

        /// <summary>Gets the object the task creates.</summary>
        IObjectId CreateObject { get; }

        TaskFlags Flags { get; }

        /// <summary>Gets the depth of the task: 0 for a task, parent's + 1 for a sub task.</summary>
        int TaskLevel { get; }

        InfoLevel InfoToLogLevel { get; set; }

        IOasisServiceContainer ServiceContainer { get; }

        IOasisLogSource Log { get; }

        void ThrowIfCancellationRequested();

        ITaskControl GetSubTask(IObjectId createObject, string taskName, int workItemsToDo = 0, int subTaskTimeoutMs = 0);

        void InfoMessage(string info, InfoLevel level);

        void RegisterInfoMehtod(InfoMethod infoMethod, InfoLevel level);

        TaskStatus GetTaskStatus(bool includeSubTasks);
    }

    /// <summary>Receives the messages of a task.</summary>
    public delegate void InfoMethod(string info, InfoLevel level);

    [Flags]
    public enum TaskFlags
    {
        None = 0
    }

    public enum InfoLevel
    {
        Info = 0
    }
}
