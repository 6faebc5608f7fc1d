/*
 * Common toolbox object contract, adding to its id flags for options, domain, mixtures, tautomeric
 * sets and deletion, client module names for options, domain and result explainers and the
 * visualizer, About text, and extra actions.
 */
using System.Collections.Generic;
using Toolbox.General.ExtraAction;
using Toolbox.General.Plugin;
using Toolbox.Declarations;

namespace Toolbox.General.Objects
{
    public interface IToolboxObjectInfo : IToolboxObjectId
    {
        bool HasOptions { get; }
        bool HasDomain { get; }
        bool WorkWithMixtures { get; }
        bool WorkWithTautomericSets { get; }
        string ClientOptionsModule { get; }
        string ClientDomainExplainer { get; }
        string ResultsExplainer { get; }
        string ClientVisualizer { get; }
        ITbObjectAbout ObjectAbout { get; }
        IEnumerable<ExtraActionInfo> ExtraActions { get; }
        bool CanBeDeleted { get; }
    }
}
