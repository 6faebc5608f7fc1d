using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ToolboxObjects
{
    /// <summary>
    /// The options a toolbox object (profiler, simulator, QSAR, ...) runs with in the session.
    /// </summary>
    public class GetToolboxObjectOptionsAPIParameters : SessionBasicParameters
    {
        public GetToolboxObjectOptionsAPIParameters(Guid objectGuid)
        {
            ObjectGuid = objectGuid;
        }

        public Guid ObjectGuid { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetToolboxObjectOptionsAPIParameters"/>: each option's name and value.
    /// </summary>
    public class GetToolboxObjectOptionsAPIResult : SessionBasicResult
    {
        public Dictionary<string, string> Options { get; set; } = new Dictionary<string, string>();
    }

    /// <summary>
    /// Sets options of a toolbox object for the rest of the session.
    /// </summary>
    public class SetToolboxObjectOptionsAPIParameters : SessionBasicParameters
    {
        public SetToolboxObjectOptionsAPIParameters(Guid objectGuid, IReadOnlyDictionary<string, string> options)
        {
            ObjectGuid = objectGuid;
            Options = options;
        }

        public Guid ObjectGuid { get; }

        public IReadOnlyDictionary<string, string> Options { get; }
    }

    /// <summary>
    /// Answer to <see cref="SetToolboxObjectOptionsAPIParameters"/>.
    /// </summary>
    public class SetToolboxObjectOptionsAPIResult : SessionBasicResult
    {
    }
}
