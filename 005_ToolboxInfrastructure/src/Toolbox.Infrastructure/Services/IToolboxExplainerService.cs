/*
 * Declares the explanation entry points: a check on an IUiState, a synchronous Explain over ready
 * ExplainResult items, and async calls. The async calls explain a UI state, one result with a
 * named explainer, a profiler category for a chemical given as IChemical or string, or a QSAR
 * domain.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Interfaces;
using Toolbox.Client.Declarations.Results;
using Toolbox.General.Objects;

namespace Toolbox.Infrastructure.Services
{
    public interface IToolboxExplainerService
    {
        bool CanExplain(IUiState subject);
        void Explain(IReadOnlyList<ExplainResult> results);

        Task Explain(IUiState subject);
        Task ExplainExact(IExplainResult subject, string explainerId);
        Task ExplainProfilingCategory(IProfilerToolboxObjectInfo profiler, IChemical chemical, string category);
        Task ExplainProfilingCategory(IProfilerToolboxObjectInfo profiler, string chemical, string category);
        Task DisplayDomain(IQsarToolboxObjectInfo qsarId, IExplainResult uiState, string explainerId);

    }
}
