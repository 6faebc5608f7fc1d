using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.General.ChemicalList;
using Toolbox.General.EndpointTree;
using Toolbox.Shared.ToolboxObjectsMetadata;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The members the context menus of the data matrix, of the lists and of the toolbox objects use.
    /// </summary>
    public partial interface IToolboxClient
    {
        /// <summary>
        /// The CAS number and names of the chemical.
        /// </summary>
        GetChemicalIdentityAPIResult GetIdentity(ChemicalRef chemical);

        /// <summary>
        /// Makes a list of the chemicals of <paramref name="source"/> at <paramref name="indices"/>; under the document when <paramref name="parent"/> is null.
        /// </summary>
        Task<IChemicalList> CreateSubListAsync(string caption, ChemListType listType, string description,
            IChemicalList parent, IChemicalList source, IEnumerable<int> indices, ChemicalRef targetChemical = null);

        /// <summary>
        /// Sets the target endpoint of the list (and the endpoints relevant to it); a null target endpoint clears it.
        /// </summary>
        Task SetTargetEndpointAsync(IChemicalList list, DesignationOrderedWithRelevant endpoint, bool applyToChildren);

        /// <summary>
        /// Deletes predictions of the chemical.
        /// </summary>
        Task<DeletePredictionsAPIResult> DeletePredictionAsync(IChemical chemical, IResultProducer producer, IEnumerable<ToolboxDataPointResult> predictions);
    }
}
