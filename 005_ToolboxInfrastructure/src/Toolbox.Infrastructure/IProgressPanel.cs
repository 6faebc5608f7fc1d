using System;
using Toolbox.General;
using Toolbox.Infrastructure.Services;

namespace Toolbox.Infrastructure
{
	public interface IProgressPanel
	{
		/// <summary>
		/// maxValue sets the range of a determinate task; BeginIndeterminate needs no range, and
		/// its taskName may be omitted.
		/// </summary>
		ProgressToken BeginProgress(string taskName, int maxValue);
		ProgressToken BeginIndeterminate(string taskName = null);
		void SetIndeterminate(string taskName, bool isIndeterminate, bool atomic = false);

        void InterruptCurrentTask();
        /// <summary>
        /// Occurs when user interrupts, progress is canceled in the progress panel, 
        /// but the container is responsible for calling token.Dispose()
        /// </summary>
        event EventHandler<ProgressToken> TaskInterrupted;
	}
}
