using System.Collections.Generic;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// The policies of the installation: which toolbox objects are offered by default
    /// </summary>
    public interface IToolboxPolicyService
    {
        /// <summary>
        /// The objects of <paramref name="objects"/> that the default policy of the scope lets through
        /// </summary>
        IEnumerable<T> ApplyObjectScopePolicies<T>(IEnumerable<T> objects, ToolboxObjectScope scope) where T : IToolboxObjectInfo;

        /// <summary>
        /// False when the policies leave the object of this name out
        /// </summary>
        bool IsObjectNameAllowed(string objectName);
    }
}
