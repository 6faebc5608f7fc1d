using System;

namespace Toolbox.Docking.Api.Control
{
    /// <summary>
    /// A task with a caption, progress and cancellation, which can be split into sub tasks.
    /// </summary>
    public interface ITbInitTask : IDisposable
    {
        string Caption { get; }

        DateTime StartedAt { get; }

        /// <summary>
        /// Gets or sets the range of the task's progress.
        /// </summary>
        int MaxProgress { get; set; }

        int ProgressLevel { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the progress is meaningful; when not, the progress display may step faster.
        /// </summary>
        bool MeaningfulProgress { get; set; }

        string Status { get; set; }

        bool IsTimeOut { get; set; }

        ITbCancellationToken TbToken { get; }

        ITbInitTask CreateSubTask(string subTaskCaption, int subTaskMaxProgress, bool meaningfulProgress);

        /// <summary>
        /// Advances the progress by one work item.
        /// </summary>
        void WorkItemDone();

        void LogException(Exception exception);
    }
}
