/*
 * Answers data queries against a session-hosted data service: it builds query parameter objects,
 * sends them through an ISessionApi taken from the StructureMap container, and unpacks the first
 * (or indexed) query result. Path trees can be pruned of excluded databases before a
 * text-metadata-values query, and trees fetched for given data sources get database leaves added
 * afterwards. Unit-family results come back as codes and are mapped through a lazily resolved
 * IFamilyGroup.
 */
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.StructureMap2;
using RENDALOR.UoM.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using Toolbox.Client.Declarations.Remote;
using Toolbox.Infrastructure.Services;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DataQuery;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.DatabaseReliability;
using RENDALOR.Queries.Definitions.DataQuery.Services;

namespace Toolbox.Modules.Input
{
    [Export(typeof(IToolboxDataQueryService))]
    public class ToolboxDataQueryService : IToolboxDataQueryService, IDataQueryService
    {
        /// <summary>
        /// Cached after the first FamilyGroup access; SessionApi, by contrast, is resolved again on
        /// every access.
        /// </summary>
        private IFamilyGroup _familyGroup;

        private IFamilyGroup FamilyGroup
        {
            get
            {
                if(_familyGroup == null)
                {
                    _familyGroup = RENDALOR.StructureMap2.StructureMapContainer.Container.GetInstance<IFamilyGroup>();
                }
                return _familyGroup;
            }
        }

        /// <summary>
        /// Returns a copy of the node whose children keep every non-database node, and every
        /// DatabaseTreeNode whose lowercased Name is absent from exceptedFromSources. The list must
        /// already be lowercase, so the match ignores case only because the caller lowers it.
        /// Example: a child database "DB1" with exclusions ["db1"] is dropped with its whole
        /// subtree. A non-database node is kept even if all its descendants are removed.
        /// </summary>
        private static PathTreeNode RemovePathByExcludedDatabasesRecursively(PathTreeNode node, IEnumerable<string> exceptedFromSources)
        {
            var clone = node.Clone() as PathTreeNode;
            foreach (var child in node.Children)
            {
                if(!(child is DatabaseTreeNode) || 
                    !exceptedFromSources.Contains((child as DatabaseTreeNode).Name.ToLower()))
                {
                    var childClone = RemovePathByExcludedDatabasesRecursively(child, exceptedFromSources);
                    clone.AddChild(childClone);
                }
            }
            return clone;
        }

        private IEnumerable<PathTreeNode> RemovePathsByExcludedDatabases(IEnumerable<PathTreeNode> nodes, IEnumerable<string> exceptFromSources)
        {
            // Lowercased once and materialized, so each Contains check in the recursion works on a
            // fixed list rather than re-running the Select.
            exceptFromSources = exceptFromSources.Select(x => x.ToLower()).ToList();
            var nodesWithRemovedPath = new List<PathTreeNode>();
            foreach(var node in nodes)
            {
                var nodeclone = RemovePathByExcludedDatabasesRecursively(node, exceptFromSources);
                nodesWithRemovedPath.Add(nodeclone);
            }
            return nodesWithRemovedPath;
        }

        /// <summary>
        /// Walks every node depth-first and mutates the trees in place: each leaf that is not a
        /// DatabaseTreeNode receives one new DatabaseTreeNode per entry in excludedSources.
        /// Example: leaf "A" with sources ["X","Y"] ends with children X and Y. Added nodes are
        /// never pushed, so they are not visited again; database leaves are left as they are.
        /// </summary>
        private void CleanupPathsWithoutEndpointsOrDuplicates(List<PathTreeNode> trees, IEnumerable<string> excludedSources)
        {
            Stack<PathTreeNode> pending = new Stack<PathTreeNode>();
            foreach(var tree in trees)
            {
                pending.Push(tree);
            }

            while(pending.Count > 0)
            {
                var current = pending.Pop();
                if(!current.Children.Any())
                {
                    if(!(current is DatabaseTreeNode))
                    {
                        foreach(var source in excludedSources)
                        {
                            current.Children.Add(new DatabaseTreeNode(source));
                        }
                    }
                }
                else
                {
                    foreach(var node in current.Children)
                    {
                        pending.Push(node);
                    }
                }
            }
        }

        private ISessionApi SessionApi
        {
            get
            {
                return StructureMapContainer.Container.GetInstance<ISessionApi>();
            }
        }

        /// <summary>
        /// With no data sources, sends one EndpointStructure query and returns the first result's
        /// tree. Otherwise it fetches trees for the given sources and gives each non-database leaf
        /// a database child for every requested source. dataSources is enumerated more than once on
        /// that path.
        /// </summary>
        public IReadOnlyCollection<PathTreeNode> GetEndpointTree(IEnumerable<string> dataSources = null)
        {
            if(dataSources == null)
            {
                return SessionApi.ExecuteSessionMethod<SessionQueryDataParameters, SessionQueryDataResult>(new SessionQueryDataParameters(new[] { new QueryItem(QueryWhat.EndpointStructure, null, null) })).QueryResults[0].EndpointTree;
            }
            else
            {
                GetEndpointPathTreeForGivenDataSourcesParameters parameters = new GetEndpointPathTreeForGivenDataSourcesParameters(dataSources.ToList());
                var allTrees = SessionApi.ExecuteSessionMethod<GetEndpointPathTreeForGivenDataSourcesParameters, GetEndpointPathTreeForGivenDataSourcesResult>(parameters).Tree;
                CleanupPathsWithoutEndpointsOrDuplicates(allTrees, dataSources);
                return allTrees;
            }
        }

        public IReadOnlyCollection<string> GetDescriptorMetadataKeys(IEnumerable<PathTreeNode> paths)
        {
            var parameters = new SessionQueryDataParameters(new[]{new QueryItem(QueryWhat.DescriptorMetadata, paths, null)});
            return SessionApi.ExecuteSessionMethod<SessionQueryDataParameters, SessionQueryDataResult>(parameters).QueryResults[0].Values;
        }

        public IReadOnlyCollection<string> GetTextMetadataKeys(IEnumerable<PathTreeNode> paths)
        {
            var parameters = new SessionQueryDataParameters(new[] { new QueryItem(QueryWhat.TextMetadata, paths, null) });
            var result = SessionApi.ExecuteSessionMethod<SessionQueryDataParameters, SessionQueryDataResult>(parameters);
            // Exact, case-sensitive match; when present, a copy of the server list with "Taxon"
            // appended is returned instead of the list itself.
            if (result.QueryResults[0].Values.Contains("Test organisms (species)"))
            {
                return new List<string>(result.QueryResults[0].Values)
                {
                    "Taxon"
                };
            }
            return result.QueryResults[0].Values;
        }

        public async Task<Tuple<IReadOnlyCollection<string>, IReadOnlyCollection<string>>> GetMetadataKeys(IEnumerable<PathTreeNode> paths)
        {
            // Materialized once so both query items share the same sequence instead of enumerating
            // paths twice.
            var pathsEnumerable = paths as PathTreeNode[] ?? paths.ToArray();
            var parameters = new SessionQueryDataParameters(new[]
            {
                new QueryItem(QueryWhat.TextMetadata, pathsEnumerable, null),
                new QueryItem(QueryWhat.DescriptorMetadata, pathsEnumerable, null)
            });

            var result = await SessionApi.ExecuteSessionMethodAsync<SessionQueryDataParameters, SessionQueryDataResult>(parameters, null);
            // Results are indexed in the order the query items were added: Item1 holds text
            // metadata keys, Item2 holds descriptor metadata keys.
            return new Tuple<IReadOnlyCollection<string>, IReadOnlyCollection<string>>(result.QueryResults[0].Values, result.QueryResults[1].Values);
        }

        public IReadOnlyCollection<string> GetTextMetadataValues(IEnumerable<PathTreeNode> paths, string metadataKey, IEnumerable<string> exceptFromSources = null)
        {
            // Only a non-empty exclusion list triggers pruning; the pruned copies replace paths
            // and the caller's trees are not changed.
            if (exceptFromSources != null && exceptFromSources.Any())
            {
                paths = RemovePathsByExcludedDatabases(paths, exceptFromSources);
            }
            var parameters = new SessionQueryDataParameters(new[] { new QueryItem(QueryWhat.TextMetadataValues, paths, metadataKey) });
            var result = SessionApi.ExecuteSessionMethod<SessionQueryDataParameters, SessionQueryDataResult>(parameters);
            return result.QueryResults[0].Values;
        }

        public IEnumerable<IUnitFamily> GetUnitFamilies(IEnumerable<PathTreeNode> paths)
        {
            return this.GetUnitFamilies(paths, null);
        }

        public IEnumerable<IUnitFamily> GetUnitFamiliesByTE(DataPointQuery query)
        {
            var parameters = new SessionQueryDataTEParameters(query);
            var result = SessionApi.ExecuteSessionMethod<SessionQueryDataTEParameters, SessionQueryDataTEResult>(parameters);
            // Select is lazy, so FamilyGroup is resolved and each scale code converted only when
            // the result is enumerated, and again on every enumeration.
            return result.Scales.Select(x => FamilyGroup.FamilyByInvCode(x));
        }

        public IEnumerable<IUnitFamily> GetUnitFamilies(IEnumerable<PathTreeNode> paths, string descriptor)
        {
            // A null paths argument returns an empty list without calling the session.
            if (paths == null)
                return new List<IUnitFamily>();
            // A null or empty descriptor selects the plain UnitFamilies query; any other value
            // asks for families from that descriptor and is passed along with the query.
            QueryWhat what = String.IsNullOrEmpty(descriptor) ? QueryWhat.UnitFamilies : QueryWhat.UnitFamiliesFromDescriptor;
            var parameters = new SessionQueryDataParameters(new[]
            {
                new QueryItem(what, paths.ToList(), descriptor)
            });
            var result = SessionApi.ExecuteSessionMethod<SessionQueryDataParameters, SessionQueryDataResult>(parameters);
            return result.QueryResults[0].Values.Select(x => FamilyGroup.FamilyByInvCode(x));
        }
    }
}
