// Stands in for the Toolbox server: what the input module asks about the store's data - the endpoint tree and the
// metadata and units at its paths (for the query tool and the endpoint selection), and the identity of chemicals.
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DatabaseReliability;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DataQuery;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.TargetEndpointDefinitions;
using Toolbox.General.EndpointTree.Statistic;
using Toolbox.General.Helper;
using Toolbox.General.Substance;

namespace ToolboxServer
{
    public partial class ToolboxServer
    {
        /// <summary>
        /// The CAS number, names and SMILES of the chemicals of a list, in its order
        /// </summary>
        private GetSubstanceInfosResult Answer(GetSubstanceInfosParameters parameters)
        {
            var chemicals = ListChemicals(parameters.DocumentId, parameters.ListId);
            if (chemicals == null)
                return Failed(new GetSubstanceInfosResult(), $"There is no list {parameters.ListId} in document {parameters.DocumentId}.");
            return new GetSubstanceInfosResult { Substances = chemicals.Select(c => Store.Find(c) is StoreChemical s ? Info(s) : null).ToList() };
        }

        /// <summary>
        /// The store's data may all be exported: the chemicals of the list that the store knows
        /// </summary>
        private GetNonRestrictedChemicalsResult Answer(GetNonRestrictedChemicalsParameters parameters)
        {
            var chemicals = ListChemicals(parameters.DocumentId, parameters.ListId);
            if (chemicals == null)
                return Failed(new GetNonRestrictedChemicalsResult(), $"There is no list {parameters.ListId} in document {parameters.DocumentId}.");
            return new GetNonRestrictedChemicalsResult { Chemicals = chemicals.Where(c => Store.Find(c) != null).ToList() };
        }

        private GetSubstanceInfoResult Answer(GetSubstanceInfoParameters parameters)
        {
            var chemical = Store.Find(parameters.Chemical.Id);
            if (chemical == null)
                return Failed(new GetSubstanceInfoResult(), $"There is no chemical {parameters.Chemical.Id}.");
            return new GetSubstanceInfoResult { SubstanceInfo = Info(chemical) };
        }

        /// <summary>
        /// The endpoint tree of the store's data (folders and endpoints); the store has no metadata, so their keys and values are empty;
        /// the unit families are those of the endpoints at the paths
        /// </summary>
        private SessionQueryDataResult Answer(SessionQueryDataParameters parameters)
        {
            var result = new SessionQueryDataResult();
            foreach (var item in parameters.Items)
            {
                var answer = new QueryItemResult();
                if (item.What == QueryWhat.EndpointStructure)
                    answer.EndpointTree = EndpointTree(Store.Endpoints.Select(e => e.Path));
                else if (item.What == QueryWhat.UnitFamilies && item.Paths != null)
                    answer.Values = Store.Endpoints.Where(e => PathsOf(item.Paths).Any(p => e.Path.Take(p.Count).SequenceEqual(p)))
                        .Select(e => UnitOperations.FamilyGroup.Unit(e.Unit).Family.InvCode).Distinct().ToList();
                result.QueryResults.Add(answer);
            }
            return result;
        }

        /// <summary>
        /// The endpoint tree of the data of the sources named; the store's endpoints hold data of its database only
        /// </summary>
        private GetEndpointPathTreeForGivenDataSourcesResult Answer(GetEndpointPathTreeForGivenDataSourcesParameters parameters)
        {
            var tree = parameters.DataSources.Contains(Store.Database)
                ? EndpointTree(Store.Endpoints.Select(e => e.Path.Append(Store.Database).ToList()))
                : new List<PathTreeNode>();
            return new GetEndpointPathTreeForGivenDataSourcesResult { Tree = tree };
        }

        private SessionQueryDataTEResult Answer(SessionQueryDataTEParameters parameters)
        {
            var paths = PathsOf(parameters.Query.DataPath).ToList();
            return new SessionQueryDataTEResult
            {
                Scales = Store.Endpoints.Where(e => paths.Any(p => e.Path.Take(p.Count).SequenceEqual(p)))
                    .Select(e => UnitOperations.FamilyGroup.Unit(e.Unit).Family.InvCode).Distinct().ToList()
            };
        }

        /// <summary>
        /// The store's data has no metadata: no labels and no values at any path
        /// </summary>
        private SessionQueryTargetEndpointResult Answer(SessionQueryTargetEndpointParameters parameters)
        {
            return new SessionQueryTargetEndpointResult
            {
                MetadaLabels = new List<MetaDataLabel>(),
                MetadaLabelsAndValues = new MetaDataCollection(Enumerable.Empty<MetaDataTextValues>(), Enumerable.Empty<MetaDataNumericalValues>())
            };
        }

        private IReadOnlyList<System.Guid> ListChemicals(int documentId, int listId)
        {
            if (!_documents.TryGetValue(documentId, out var document))
                return null;
            var list = listId < 0 || listId == document.Root.Id ? document.Root : document.Lists.FirstOrDefault(l => l.Id == listId);
            return list?.Chemicals.Select(c => c.Id).ToList();
        }

        private static SubstanceInfo Info(StoreChemical chemical)
        {
            var info = new SubstanceInfo(chemical.Id, chemical.Cas, chemical.Names.FirstOrDefault(), chemical.Smiles);
            info.Names.AddSynonims(chemical.Names.Skip(1));
            return info;
        }

        /// <summary>
        /// The tree of the paths: a folder node a step, an endpoint node the last step
        /// </summary>
        private static List<PathTreeNode> EndpointTree(IEnumerable<IReadOnlyList<string>> paths)
        {
            var roots = new List<PathTreeNode>();
            foreach (var path in paths)
            {
                var level = roots;
                for (int i = 0; i < path.Count; i++)
                {
                    var node = level.FirstOrDefault(n => n.Name == path[i]);
                    if (node == null)
                    {
                        node = i == path.Count - 1 ? new EndpointTreeNode(path[i]) : new EndpointPathTreeNode(path[i]);
                        level.Add(node);
                    }
                    level = node.Children;
                }
            }
            return roots;
        }

        /// <summary>
        /// The paths from the roots of the path tree to its leaves
        /// </summary>
        private static IEnumerable<IReadOnlyList<string>> PathsOf(IEnumerable<PathTreeNode> nodes) => Paths(nodes, new List<string>());
    }
}
