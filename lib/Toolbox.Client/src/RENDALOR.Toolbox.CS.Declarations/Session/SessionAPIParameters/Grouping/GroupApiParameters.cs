using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Grouping
{
    /// <summary>
    /// Asks for the chemicals of the sources that a profiler puts into the same categories as the target.
    /// </summary>
    public class GroupApiParameters : SessionBasicParameters
    {
        public GroupApiParameters(Guid targetId, Guid profilerGuid, IEnumerable<string> sources, string profilerOptions)
        {
            TargetId = targetId;
            ProfilerGuid = profilerGuid;
            Sources = sources;
            ProfilerOptions = profilerOptions;
        }

        public Guid TargetId { get; }

        public Guid ProfilerGuid { get; }

        /// <summary>
        /// Gets the names of the sources to take the chemicals from.
        /// </summary>
        public IEnumerable<string> Sources { get; }

        public string ProfilerOptions { get; }
    }

    /// <summary>
    /// Answer to <see cref="GroupApiParameters"/>.
    /// </summary>
    public class GroupApiResult : SessionBasicResult
    {
        public IReadOnlyList<TaskChem> Chemicals { get; set; }
    }
}
