using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General;
using Toolbox.General.Objects;
using Toolbox.General.Predictions;

namespace Toolbox.Client.Declarations
{
    public partial interface IToolboxClient
    {
        /// <summary>
        /// Makes a gap filling list of the category's chemicals for the target and the endpoint, with its session
        /// and first state (the endpoint against <paramref name="descriptor"/>, predicted by <paramref name="approach"/>).
        /// </summary>
        Task<IGapFillingStateList> CreateGapFillingListAsync(IChemicalList category, ChemicalRef target, IReadOnlyList<string> endpointPath,
            string descriptor, ToolboxPredictionApproach approach);

        /// <summary>
        /// Gets a value indicating whether the server serves one user or many.
        /// </summary>
        ServerMode ServerMode { get; }

        /// <summary>
        /// The categories the profiler puts the chemicals of the list in.
        /// </summary>
        Task<IReadOnlyList<string>> GetCategoryOfAsync(IChemicalList list, ProfilerToolboxObjectInfo profiler, string options,
            IReadOnlyList<ChemicalRef> chemicals, string metabolism);
    }
}
