using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Predictions;

namespace Toolbox.Client.Declarations
{
    public partial interface IToolboxClient
    {
        /// <summary>
        /// Makes a gap filling list of the category's chemicals for the target and the endpoint, with its session
        /// and first state (the endpoint against <paramref name="descriptor"/>, predicted by <paramref name="approach"/>)
        /// </summary>
        Task<IGapFillingStateList> CreateGapFillingListAsync(IChemicalList category, ChemicalRef target, IReadOnlyList<string> endpointPath,
            string descriptor, ToolboxPredictionApproach approach);
    }
}
