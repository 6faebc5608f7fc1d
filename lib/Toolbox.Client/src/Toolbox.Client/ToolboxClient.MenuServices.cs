/*
 * Wraps the session calls behind the context-menu services: explaining a result, listing an
 * endpoint's adverse outcome pathways, and reading and writing a toolbox object's options.
 * Explaining runs as a named session action through ExecuteSessionActionAsync, using the
 * chemical's document and list. The pathway call goes to _sessionApi synchronously, and the option
 * calls go to it asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.AOP;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Explain;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ToolboxObjects;
using Toolbox.Client.Declarations;
using Toolbox.General.Objects;

namespace Toolbox.Client
{
    /// <summary>
    /// The members the shell's services behind the context menus use: explanations, adverse outcome pathways, options of toolbox objects.
    /// </summary>
    public partial class ToolboxClient
    {
        public Task<ExplainResultAPIResult> ExplainResultAsync(string explainerId, IToolboxObjectId producerObject, IChemical chemical, string smiles,
            IResultProducer producer, string caption)
        {
            // The null-conditional reads let producerObject, chemical and producer be null, and
            // each then contributes null instead of throwing.
            var parameters = new ExplainResultAPIParameters(explainerId, producerObject?.Guid, chemical?.Id, smiles, producer?.FullPath, caption);
            // The document and list come from the chemical, so both are null when chemical is
            // null.
            return ExecuteSessionActionAsync<ExplainResultAPIParameters, ExplainResultAPIResult>("Explaining", chemical?.Document, chemical?.List, parameters);
        }

        public IReadOnlyList<AOPInfo> GetEndpointAOPs(IResultProducer producer)
        {
            var result = _sessionApi.ExecuteSessionMethod<GetEndpointAOPsAPIParameters, GetEndpointAOPsAPIResult>(new GetEndpointAOPsAPIParameters(producer.FullPath));
            // A failed call yields an empty list instead of the result's AOPs.
            return result.Success ? result.AOPs : new List<AOPInfo>();
        }

        public Task<GetToolboxObjectOptionsAPIResult> GetToolboxObjectOptionsAsync(IToolboxObjectId toolboxObject)
        {
            // Success is not checked here, so the caller gets the raw result with its Success flag
            // and error message.
            return _sessionApi.ExecuteSessionMethodAsync<GetToolboxObjectOptionsAPIParameters, GetToolboxObjectOptionsAPIResult>(
                new GetToolboxObjectOptionsAPIParameters(toolboxObject.Guid));
        }

        public Task<SetToolboxObjectOptionsAPIResult> SetToolboxObjectOptionsAsync(IToolboxObjectId toolboxObject, IReadOnlyDictionary<string, string> options)
        {
            // The options dictionary goes into the request as given, keyed to the object's Guid.
            // As with the getter, failure is left to the caller.
            return _sessionApi.ExecuteSessionMethodAsync<SetToolboxObjectOptionsAPIParameters, SetToolboxObjectOptionsAPIResult>(
                new SetToolboxObjectOptionsAPIParameters(toolboxObject.Guid, options));
        }
    }
}
