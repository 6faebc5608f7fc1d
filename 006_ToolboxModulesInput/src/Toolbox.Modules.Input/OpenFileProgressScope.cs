using Toolbox.Infrastructure;

namespace Toolbox.Modules.Input
{
    /// <summary>
    /// The progress shown while a file of chemicals is read.
    /// </summary>
    public class OpenFileProgressScope
    {
        public ProgressToken Progress { get; set; }

        /// <summary>
        /// Shows the percentage read.
        /// </summary>
        public void ReportProgress(int percent)
        {
            if (Progress != null)
            {
                Progress.Value = percent;
            }
        }

        /// <summary>
        /// Shows the reading as finished.
        /// </summary>
        public void Complete()
        {
            if (Progress != null)
            {
                Progress.Value = Progress.MaxValue;
            }
        }
    }
}
