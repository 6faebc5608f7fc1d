using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;

namespace Toolbox.Client.Declarations.Services.Policies
{
    /// <summary>
    /// The kinds of toolbox objects that policies restrict
    /// </summary>
    public enum ToolboxObjectScope
    {
        Profiler,
        Simulator,
        Qsar,
        Domain
    }

    /// <summary>
    /// Applies the policies of the installation (which toolbox objects may be used) to lists of toolbox objects
    /// </summary>
    public interface IToolboxPolicyService
    {
        /// <summary>
        /// The objects of <paramref name="objects"/> that the policies allow in the scope
        /// </summary>
        IEnumerable<T> ApplyObjectScopePolicies<T>(IEnumerable<T> objects, ToolboxObjectScope scope) where T : ToolboxObjectInfo;
    }
}
