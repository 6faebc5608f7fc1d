/*
 * Serves the context menus of the data matrix, lists and toolbox objects through session calls,
 * and keeps client state in step with the session. Setting a target endpoint and deleting
 * predictions run as named session actions on the document of the list or chemical.
 * SynchronizeTargets copies a list's target chemical, target endpoint and comment rows from a
 * SessionListInfo and reports whether any of them changed. OnSessionActionDone mirrors a
 * successful results filter onto the producer it finds by a recursive search of the static
 * producer tree.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Documents;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using RENDALOR.Toolbox.CS.Declarations.ToolboxObjectsMetadata;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.DataStructures;
using Toolbox.Client.Declarations.DataStructures.ResultProducers;
using Toolbox.General.ChemicalList;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.Shared.ToolboxObjectsMetadata;

namespace Toolbox.Client
{
    /// <summary>
    /// The members the context menus of the data matrix, of the lists and of the toolbox objects use.
    /// </summary>
    public partial class ToolboxClient
    {
        public GetChemicalIdentityAPIResult GetIdentity(ChemicalRef chemical)
        {
            var result = _sessionApi.ExecuteSessionMethod<GetChemicalIdentityAPIParameters, GetChemicalIdentityAPIResult>(new GetChemicalIdentityAPIParameters(chemical));
            // On failure it returns an identity with an empty Names list, so callers can enumerate
            // names without a null check.
            return result.Success ? result : new GetChemicalIdentityAPIResult { Names = new List<string>() };
        }

        public Task<IChemicalList> CreateSubListAsync(string caption, ChemListType listType, string description,
            IChemicalList parent, IChemicalList source, IEnumerable<int> indices, ChemicalRef targetChemical = null)
        {
            // Turns positions in source into the chemicals themselves and forwards to the overload
            // that takes chemicals. An out-of-range index throws here, before any session call.
            return CreateSubListAsync(caption, listType, description, parent, source, indices.Select(i => source[i]).ToList(), targetChemical);
        }

        public async Task SetTargetEndpointAsync(IChemicalList list, DesignationOrderedWithRelevant endpoint, bool applyToChildren)
        {
            // An endpoint whose TargetEndpoint is null is sent as null, the same as passing no
            // endpoint at all.
            var result = await ExecuteSessionActionAsync<SessionSetTargetEndpointParameters, SessionSetTargetEndpointResult>(
                "Setting target endpoint", list.Document, list, new SessionSetTargetEndpointParameters(list.Document.Id, list.Id, endpoint?.TargetEndpoint == null ? null : endpoint, applyToChildren));
            // A failed action surfaces as an InvalidOperationException that carries the session's
            // message.
            if (!result.Success)
            {
                throw new System.InvalidOperationException(result.ErrorMessage);
            }
        }

        public Task<DeletePredictionsAPIResult> DeletePredictionAsync(IChemical chemical, IResultProducer producer, IEnumerable<ToolboxDataPointResult> predictions)
        {
            // Only the DataId of each prediction goes into the request, collected into a list
            // before the call.
            return ExecuteSessionActionAsync<DeletePredictionsAPIParameters, DeletePredictionsAPIResult>("Deleting predictions", chemical.Document, chemical.List,
                new DeletePredictionsAPIParameters(chemical.Id, predictions.Select(p => p.DataId).ToList()));
        }

        /// <summary>
        /// Takes from the session's list record its target chemical, target endpoint and comment rows; true when one of them changed.
        /// </summary>
        private bool SynchronizeTargets(ChemicalList list, SessionListInfo info)
        {
            // A new wrapper is built on every call, and the change test below compares it with the
            // list's current one through Equals. Two nulls count as equal.
            var targetChemical = info.TargetChemical == null ? null : new Chemical(list, info.TargetChemical);
            var producer = info.TargetEndpoint == null ? null : StaticProducers.Find(info.TargetEndpoint.TargetEndpoint.RigidPath);
            // Is null when there is no target endpoint. OfType drops relevant paths that do not
            // resolve to an ITreeNodeEndpoint, including nulls.
            var relevant = info.TargetEndpoint?.RelevantEndpoints.Select(e => StaticProducers.Find(e.RigidPath)).OfType<ITreeNodeEndpoint>().ToList();
            // A null from the session is treated as no rows, so it matches an empty list on the
            // client.
            var commentRows = info.CommentRows ?? new List<string>();

            // Changes are judged before any assignment: producers compare by reference and comment
            // rows by order. Example: rows [a, b] against [b, a] count as a change. Relevant
            // endpoints are not compared.
            var changed = !Equals(list.TargetChemical, targetChemical) || list.TargetEndpoint?.Producer != producer || !list.CommentRows.SequenceEqual(commentRows);
            list.TargetChemical = targetChemical;
            // Always replaced, even when producer is null, so list.TargetEndpoint is never null
            // after synchronizing.
            list.TargetEndpoint = new TargetEndpoint(producer, relevant ?? new List<ITreeNodeEndpoint>());
            // Stores a copy, so the list does not share the session info's collection.
            list.CommentRows = commentRows.ToList();
            return changed;
        }

        /// <summary>
        /// Keeps on the client what a session action changed outside the lists: the values a row shows.
        /// </summary>
        private void OnSessionActionDone(object parameters, object result)
        {
            // Only a successful filter action is mirrored, and only when the producer id resolves
            // to a concrete ResultProducer in the tree.
            if (parameters is SessionFilterResultsParameters filter && result is SessionBasicResult { Success: true }
                && FindProducer(StaticProducers.RootProducers, filter.ProducerId) is ResultProducer producer)
            {
                producer.ResultsFilter = filter.FilterType;
            }
        }

        /// <summary>
        /// A depth-first pre-order search: each producer is checked before its children, and the
        /// first match wins. Returns null when no producer in the tree has the id.
        /// </summary>
        private static IResultProducer FindProducer(IEnumerable<IResultProducer> producers, int id)
        {
            foreach (var producer in producers)
            {
                if (producer.Id == id)
                {
                    return producer;
                }

                var found = FindProducer(producer.ChildNodes, id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The target endpoint of a list and the endpoints relevant to it.
        /// </summary>
        private class TargetEndpoint : ITargetEndpoint
        {
            /// <summary>
            /// Holds the values as given. SynchronizeTargets passes an empty list rather than null
            /// for the relevant producers.
            /// </summary>
            public TargetEndpoint(IResultProducer producer, IEnumerable<ITreeNodeEndpoint> relevantProducers)
            {
                Producer = producer;
                RelevantProducers = relevantProducers;
            }

            public IResultProducer Producer { get; }

            public IEnumerable<ITreeNodeEndpoint> RelevantProducers { get; }
        }
    }
}
