using System.Collections.Generic;
using Toolbox.Client.Declarations.Services.Policies;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.Services
{
    /// <summary>
    /// The policies that decide which toolbox objects the user is offered.
    /// </summary>
    public interface IToolboxPolicyService
    {
        /// <summary>
        /// The objects of <paramref name="scope"/> that the policies allow.
        /// </summary>
        IEnumerable<T> ApplyObjectScopePolicies<T>(IEnumerable<T> objects, ToolboxObjectScope scope) where T : IToolboxObjectInfo;

        /// <summary>
        /// Whether the policies allow the object named <paramref name="name"/>.
        /// </summary>
        bool IsObjectNameAllowed(string name);
    }
}
