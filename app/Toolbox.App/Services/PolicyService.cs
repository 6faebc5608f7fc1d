using System.Collections.Generic;
using System.ComponentModel.Composition;
using Toolbox.Client.Declarations.Services;
using Toolbox.Client.Declarations.Services.Policies;
using Toolbox.General.Objects;

namespace Toolbox.App.Services
{
    /// <summary>
    /// The policies on the toolbox objects offered to the user. The program is given no policy, so every object is allowed.
    /// </summary>
    [Export(typeof(IToolboxPolicyService))]
    public class PolicyService : IToolboxPolicyService
    {
        public IEnumerable<T> ApplyObjectScopePolicies<T>(IEnumerable<T> objects, ToolboxObjectScope scope) where T : IToolboxObjectInfo
        {
            return objects;
        }

        public bool IsObjectNameAllowed(string name)
        {
            return true;
        }
    }
}
