using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.AOP;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Explain;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ToolboxObjects;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// The members the shell's services behind the context menus use: explanations, adverse outcome pathways, options of toolbox objects.
    /// </summary>
    public partial interface IToolboxClient
    {
        /// <summary>
        /// The explanation that the explainer gives of a result: of the chemical's data in the row, of a profiling category, of a prediction's domain.
        /// </summary>
        Task<ExplainResultAPIResult> ExplainResultAsync(string explainerId, IToolboxObjectId producerObject, IChemical chemical, string smiles,
            IResultProducer producer, string caption);

        /// <summary>
        /// The adverse outcome pathways leading to the endpoints at or below the row.
        /// </summary>
        IReadOnlyList<AOPInfo> GetEndpointAOPs(IResultProducer producer);

        Task<GetToolboxObjectOptionsAPIResult> GetToolboxObjectOptionsAsync(IToolboxObjectId toolboxObject);

        Task<SetToolboxObjectOptionsAPIResult> SetToolboxObjectOptionsAsync(IToolboxObjectId toolboxObject, IReadOnlyDictionary<string, string> options);
    }
}
