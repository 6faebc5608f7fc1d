// Stands in for the Toolbox server: what the input module asks about the store's data - the endpoint tree and the
// metadata and units at its paths (for the query tool and the endpoint selection, from the store's "metadata"), and the
// identity of chemicals.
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
        /// The CAS number, names and SMILES of the chemicals of a list, in its order.
        /// </summary>
        private GetSubstanceInfosResult Answer(GetSubstanceInfosParameters parameters)
        {
            var chemicals = ListChemicals(parameters.DocumentId, parameters.ListId);
            if (chemicals == null)
            {
                return Failed(new GetSubstanceInfosResult(), $"There is no list {parameters.ListId} in document {parameters.DocumentId}.");
            }

            return new GetSubstanceInfosResult { Substances = chemicals.Select(c => Store.Find(c) is StoreChemical s ? Info(s) : null).ToList() };
        }

        /// <summary>
        /// The store's data may all be exported: the chemicals of the list that the store knows.
        /// </summary>
        private GetNonRestrictedChemicalsResult Answer(GetNonRestrictedChemicalsParameters parameters)
        {
            var chemicals = ListChemicals(parameters.DocumentId, parameters.ListId);
            if (chemicals == null)
            {
                return Failed(new GetNonRestrictedChemicalsResult(), $"There is no list {parameters.ListId} in document {parameters.DocumentId}.");
            }

            return new GetNonRestrictedChemicalsResult { Chemicals = chemicals.Where(c => Store.Find(c) != null).ToList() };
        }

        private GetSubstanceInfoResult Answer(GetSubstanceInfoParameters parameters)
        {
            var chemical = Store.Find(parameters.Chemical.Id);
            if (chemical == null)
            {
                return Failed(new GetSubstanceInfoResult(), $"There is no chemical {parameters.Chemical.Id}.");
            }

            return new GetSubstanceInfoResult { SubstanceInfo = Info(chemical) };
        }

        /// <summary>
        /// The endpoint tree of the store's data (folders and endpoints); at the paths, the labels and values of the metadata
        /// of the store's endpoints (text metadata all: the store holds no numeric ones) and the unit families of their data.
        /// </summary>
        private SessionQueryDataResult Answer(SessionQueryDataParameters parameters)
        {
            var result = new SessionQueryDataResult();
            foreach (var item in parameters.Items)
            {
                var answer = new QueryItemResult();
                var endpoints = item.Paths == null ? new List<StoreEndpoint>() : EndpointsOn(item.Paths);
                if (item.What == QueryWhat.EndpointStructure)
                {
                    answer.EndpointTree = EndpointTree(Store.Endpoints.Select(e => e.Path));
                }
                else if (item.What == QueryWhat.TextMetadata)
                {
                    answer.Values = endpoints.SelectMany(e => e.Metadata.Keys).Distinct().OrderBy(l => l).ToList();
                }
                else if (item.What == QueryWhat.TextMetadataValues)
                {
                    answer.Values = endpoints.Where(e => e.Metadata.ContainsKey(item.Key)).Select(e => e.Metadata[item.Key]).Distinct().OrderBy(v => v).ToList();
                }
                else if (item.What == QueryWhat.UnitFamilies)
                {
                    answer.Values = endpoints.Select(e => UnitOperations.FamilyGroup.Unit(e.Unit).Family.InvCode).Distinct().ToList();
                }

                result.QueryResults.Add(answer);
            }
            return result;
        }

        /// <summary>
        /// The store's endpoints at or below the paths of the path tree.
        /// </summary>
        private List<StoreEndpoint> EndpointsOn(IEnumerable<PathTreeNode> paths)
        {
            var leaves = PathsOf(paths).ToList();
            return Store.Endpoints.Where(e => leaves.Any(p => e.Path.Take(p.Count).SequenceEqual(p))).ToList();
        }

        /// <summary>
        /// The endpoint tree of the data of the sources named; the store's endpoints hold data of its database only.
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
        /// The metadata of the store's data at the path (text metadata all): their labels, and the values of those of interest
        /// (all when none is named) on the endpoints that hold the values of the metadata defined already; the store holds no
        /// taxonomy.
        /// </summary>
        private SessionQueryTargetEndpointResult Answer(SessionQueryTargetEndpointParameters parameters)
        {
            var result = new SessionQueryTargetEndpointResult
            {
                MetadaLabelsAndValues = new MetaDataCollection(Enumerable.Empty<MetaDataTextValues>(), Enumerable.Empty<MetaDataNumericalValues>())
            };
            if (parameters.Path == null)
            {
                return Failed(result, $"{Store.Database} holds no taxonomy: there are no values of the rank {parameters.TaxonomyRank}.");
            }

            var endpoints = EndpointsAt(parameters.Path, null);
            if (endpoints.Count == 0)
            {
                return Failed(result, NoEndpoint(parameters.Path, null));
            }

            var labels = endpoints.SelectMany(e => e.Metadata.Keys).Distinct().OrderBy(l => l).ToList();
            var defined = parameters.DefinedMetadata?.Text.Where(d => d.Values.Count > 0).ToList() ?? new List<MetaDataTextValues>();
            var holding = endpoints.Where(e => defined.All(d => e.Metadata.TryGetValue(d.Label, out var value) && d.Values.Contains(value))).ToList();
            var ofInterest = parameters.MetadataOfInterest?.Select(m => m.Label).ToList() ?? labels;
            result.MetadaLabels = labels.Select(l => new MetaDataLabel(l)).ToList();
            result.MetadaLabelsAndValues = new MetaDataCollection(
                ofInterest.Select(l => new MetaDataTextValues(l, holding.Where(e => e.Metadata.ContainsKey(l)).Select(e => e.Metadata[l]).Distinct().OrderBy(v => v))),
                Enumerable.Empty<MetaDataNumericalValues>());
            return result;
        }

        private IReadOnlyList<System.Guid> ListChemicals(int documentId, int listId)
        {
            if (!_documents.TryGetValue(documentId, out var document))
            {
                return null;
            }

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
        /// The tree of the paths: a folder node a step, an endpoint node the last step.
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
        /// The paths from the roots of the path tree to its leaves.
        /// </summary>
        private static IEnumerable<IReadOnlyList<string>> PathsOf(IEnumerable<PathTreeNode> nodes) => Paths(nodes, new List<string>());
    }
}
