/*
 * Answers endpoint-selection queries in two ways: by walking a predefined endpoint tree fetched
 * from the data query service, and by sending metadata queries to the session API. A path is
 * matched one segment at a time against node names, ignoring case. FastComparison returns the
 * original node at the end of a path. Clone and NodesComparison instead build a copied single
 * branch down that path, and that branch is what GetMetadataKeys and GetMetadataValues hand back
 * to the data query service. Services are resolved from the static container on each call, and
 * several session queries run through Task.Run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Lamar;
using RENDALOR.Queries.Definitions.DataQuery;
using RENDALOR.StructureMap2;
using RENDALOR.Toolbox.CS.Declarations.Session;
using Toolbox.Client.Declarations;
using Toolbox.Client.Declarations.Remote;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.EndpointTree.Statistic;
using Toolbox.Infrastructure.EndpointSelection;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.TargetEndpointDefinitions;
using RENDALOR.Queries.Definitions.DataQuery.Services;

namespace Toolbox.Modules.Input.Services
{
    public class SelectEndpointDataProvider : ISelectEndpointDataProvider, IPredefinedEndpointTreeCacheWrapper
    {
        /// <summary>
        /// A node counts as having only empty children when every one of its children has a name in
        /// this array; the array is also passed to GetTextMetadataValues.
        /// </summary>
        private static readonly string[] _endpointsInScope = {"ECHA CHEM (beta)"};
        private List<PathTreeNode> _predefinedTreeCache;
        private static readonly List<string> treeWithUnnecessaryEndpointNamesRemoved = new List<string>() {"St", "Pa", "Ph", "En", "Ec","Hu"};

        /// <summary>
        /// The tree is fetched from the data query service on the first read and then reused by
        /// this instance.
        /// </summary>
        private List<PathTreeNode> PredefinedTree
        {
            get
            {
                if (_predefinedTreeCache == null)
                {
                    var endpointTree = StructureMapContainer.Container.GetInstance<IDataQueryService>();
                    _predefinedTreeCache = endpointTree.GetEndpointTree().ToList();
                }
                return _predefinedTreeCache;
            }
        }

        /// <summary>
        /// Takes the client's root producers, drops the one captioned "Observed metabolism", and
        /// keeps only those that implement ITreeNodePredefinedEndpoint; any others are skipped
        /// without notice.
        /// </summary>
        public IEnumerable<ITreeNodePredefinedEndpoint> GetPredefinedTree()
        {
            var rootNodes = StructureMapContainer.Container.GetInstance<IToolboxClient>().StaticProducers
                .RootProducers.Where(x => x.Caption != "Observed metabolism");
            var retVal = new List<ITreeNodePredefinedEndpoint>();
            foreach (var root in rootNodes)
            {
                var endpointRoot = root as ITreeNodePredefinedEndpoint;
                if (endpointRoot != null)
                {
                    retVal.Add(endpointRoot);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the root of a copied branch, or null when a path segment is not found or when
        /// endpointType is given and no child of the last path node has that name. For example,
        /// path A, B with type X copies A and B, then attaches B's child named X under the copy of
        /// B.
        /// </summary>
        private static PathTreeNode Clone(IEnumerable<PathTreeNode> nodesForComparison, ITreeNodeEndpoint endpointDefinition, string endpointType = "")
        {
            var retDesignation = new BranchCloneState(endpointType);
            return NodesComparison(nodesForComparison, endpointDefinition.RigidPath.ToList(), retDesignation) ? retDesignation.Root : null;
        }

        /// <summary>
        /// Recursive matcher whose progress is held in the shared state's Index. The path must have
        /// at least one segment, because segment zero is read before any length check. Each matched
        /// node is copied and linked under the previous copy.
        /// </summary>
        private static bool NodesComparison(IEnumerable<PathTreeNode> nodesForComparison, IReadOnlyList<string> desintationDesignation, BranchCloneState nodesComparisonOldNewDict)
        {
            var currentNode =
                nodesForComparison.FirstOrDefault(
                    x => x.Name != null && x.Name.Equals(desintationDesignation[nodesComparisonOldNewDict.Index], StringComparison.InvariantCultureIgnoreCase));
            if (currentNode != null)
            {
                nodesComparisonOldNewDict.AddNode(currentNode);
                // Index is incremented before it is compared, so matching the last of two segments
                // makes Index 2, which equals Count and ends the walk.
                if (++nodesComparisonOldNewDict.Index == desintationDesignation.Count)
                {
                    return nodesComparisonOldNewDict.ComparisonFinishedProcedure(currentNode);
                }
                return NodesComparison(currentNode.Children, desintationDesignation, nodesComparisonOldNewDict);
            }
            return false;
        }

        /// <summary>
        /// Holds the state of one branch copy: the index of the path segment being matched, the
        /// first copied node, and the most recent copy that new nodes are attached to.
        /// </summary>
        private class BranchCloneState
        {
            private readonly string _endpointType;
            public PathTreeNode Root { get; private set; }
            private PathTreeNode _lastNode;
            private int _index;
            public int Index
            {
                get => _index;
                set => _index = value;
            }

            public void AddNode(PathTreeNode node)
            {
                var newNode = node.Clone() as PathTreeNode;

                

                // The first node added becomes Root; every later copy is appended to the children
                // of the one added just before it.
                if (Root == null)
                {
                    Root = newNode;
                }
                if (_lastNode != null)
                {
                    _lastNode.Children.Add(newNode);
                }
                _lastNode = newNode;
            }

            /// <summary>
            /// With no endpoint type, the finished branch receives all named children of the
            /// matched node except those that ContainsOnlyEmptyChildrenList rejects. With a type,
            /// it receives only the first child whose name matches, ignoring case, and a missing
            /// match makes the whole clone fail. The attached children are the original nodes, not
            /// copies.
            /// </summary>
            public bool ComparisonFinishedProcedure(PathTreeNode node)
            {
                if (string.IsNullOrEmpty(_endpointType))
                {
                    _lastNode.Children.AddRange(node.Children.Where(x => !String.IsNullOrEmpty(x.Name) && !ContainsOnlyEmptyChildrenList(x)));
                    return true;
                }
                var matchingNode = node.Children.FirstOrDefault(MatchName);
                if (matchingNode == null) {return false;}
                _lastNode.Children.Add(matchingNode);
                return true;
            }

            private bool MatchName(PathTreeNode x)
            {
                return x.Name != null && x.Name.Equals(_endpointType, StringComparison.InvariantCultureIgnoreCase);
            }



            public BranchCloneState(string endpointType)
            {
                _endpointType = endpointType;
            }

            /// <summary>
            /// All returns true for an empty child list, so a child with no children of its own is
            /// also excluded by the filters that use this.
            /// </summary>
            public static bool ContainsOnlyEmptyChildrenList(PathTreeNode node)
            {
                return node.Children.All(x => _endpointsInScope.Contains(x.Name));
            }
        }

        /// <summary>
        /// Walks the original tree without copying anything. For path A, B it finds A at the top
        /// level, index becomes 1, which is less than 2, so it searches A's children for B; index
        /// then becomes 2 and B is returned. It returns null on the first segment that is not
        /// found.
        /// </summary>
        private PathTreeNode FastComparison(IReadOnlyCollection<PathTreeNode> predefinedTreeToSearch, IReadOnlyList<string> rpathInput, int index = 0)
        {
            var node = predefinedTreeToSearch.FirstOrDefault(child => child.Name != null && child.Name.Equals(rpathInput[index], StringComparison.InvariantCultureIgnoreCase));
            if (node != null)
            {
                index++;
                return index < rpathInput.Count ? FastComparison(node.Children, rpathInput, index) : node;
            }
            return null;
        }


        public IEnumerable<string> GetEndpoints(ITreeNodeEndpoint producer)
        {
            var pathList = producer.RigidPath.ToList();
            var selectedNode = FastComparison(PredefinedTree, pathList);
            // Returns the distinct, sorted names of the found node's named children, leaving out
            // those whose children are all in-scope names, or an empty list when the path is not
            // found.
            return selectedNode != null ? selectedNode.Children.Where(x => !string.IsNullOrEmpty(x.Name) && !BranchCloneState.ContainsOnlyEmptyChildrenList(x)).Select(x => x.Name).Distinct().OrderBy(x => x) : new List<string>();
        }

        /// <summary>
        /// onlyForEndpoint narrows the branch to one endpoint child; if left empty, the branch
        /// keeps all of the filtered children. A failed match returns an empty list without calling
        /// the service.
        /// </summary>
        public async Task<IEnumerable<string>> GetMetadataKeys(ITreeNodeEndpoint producer, string onlyForEndpoint = "")
        {
            var predefinedNodes = Clone(PredefinedTree, producer, onlyForEndpoint);
            if (predefinedNodes == null)
            {
                return new List<string>();
            }

            var twoCollections = await StructureMapContainer.Container
                .GetInstance<IDataQueryService>()
                .GetMetadataKeys(new List<PathTreeNode>() { predefinedNodes });

            var n = new List<string>();
            // The service returns a pair of collections; both are merged and duplicates are
            // removed.
            n.AddRange(twoCollections.Item1);
            n.AddRange(twoCollections.Item2);

            return n.Distinct().ToList();
        }

        public IEnumerable<string> GetMetadataValues(ITreeNodeEndpoint producer, List<string> endpoints, string metaKey)
        {
            var retVal = new List<string>();
            if (endpoints == null)
            {
                return retVal;
            }

            // One branch is built per endpoint name, and names that do not match a child of the
            // producer's path are dropped.
            var predefinedNodes = endpoints.Select(x => Clone(PredefinedTree, producer, x)).Where(x => (x != null)).ToList();

            if (!predefinedNodes.Any())
            {
                return retVal;
            }

            return StructureMapContainer.Container.GetInstance<IDataQueryService>().
                GetTextMetadataValues(predefinedNodes, metaKey, _endpointsInScope).Concat(new[] {string.Empty});
        }

        public IReadOnlyList<IReadOnlyList<string>> GetDefaultMetadataKeys(ITreeNodeEndpoint producer)
        {
            // The default metadata key groups come from SetTreeHierarchyOptions and depend only on
            // the producer's path.
            return  SetTreeHierarchyOptions.GetDefaultSettings(producer.RigidPath);
        }

        public Task<IReadOnlyList<MetaDataLabel>> GetAvailableMetaDataLabelsAsync(IRigidPath rPath)
        {
            var sessionService = StructureMapContainer.Container.GetInstance<ISessionApi>();
            var sessionParameters =
                new SessionQueryTargetEndpointParameters(rPath);
            // The blocking session call runs on the thread pool, and only its label list is
            // returned.
            return Task.Run(() =>
                    sessionService
                        .ExecuteSessionMethod<SessionQueryTargetEndpointParameters, SessionQueryTargetEndpointResult>(
                            sessionParameters)
                        .MetadaLabels);
        }

        /// <summary>
        /// A synchronous query that sends the labels of interest and returns the labels together
        /// with their values.
        /// </summary>
        public MetaDataCollection GetAvailableMetaDataValues(IRigidPath rpath, IEnumerable<MetaDataLabel> metadataOfInterest)
        {
            var sessionService = StructureMapContainer.Container.GetInstance<ISessionApi>();
            var sessionParameters =
                new SessionQueryTargetEndpointParameters(rpath, metadataOfInterest);
            return sessionService
                .ExecuteSessionMethod<SessionQueryTargetEndpointParameters, SessionQueryTargetEndpointResult>(
                    sessionParameters).MetadaLabelsAndValues;
        }

        public Task<IReadOnlyList<string>> GetMetaDataLabelsAsync(IRigidPath rpath)
        {
            var sessionService = StructureMapContainer.Container.GetInstance<ISessionApi>();
            var sessionParameters =
                new SessionQueryTargetEndpointParameters(rpath);
            // Same query as GetAvailableMetaDataLabelsAsync, but each label is reduced to its
            // Label text.
            return Task.Run(() =>
                sessionService.ExecuteSessionMethod<SessionQueryTargetEndpointParameters,
                    SessionQueryTargetEndpointResult>(sessionParameters).MetadaLabels.Select(x => x.Label)
                    .ToList() as IReadOnlyList<string>);
        }

        public Task<MetaDataCollection> GetMetaDataValuesAsync(IRigidPath rpath, MetaDataCollection definedMetadata,
            IEnumerable<MetaDataLabel> metadataOfInterest, List<MetaDataLabel> callUpdatePathAsync)
        {
            var sessionService = StructureMapContainer.Container.GetInstance<ISessionApi>();
            var sessionParameters =
                new SessionQueryTargetEndpointParameters(rpath, definedMetadata, metadataOfInterest, callUpdatePathAsync);
            // Sends the metadata already defined, the labels of interest and the extra label list
            // together in one session request.
            return Task.Run(() =>
                sessionService.ExecuteSessionMethod<SessionQueryTargetEndpointParameters,
                    SessionQueryTargetEndpointResult>(sessionParameters).MetadaLabelsAndValues);
        }

        public IEnumerable<(IRigidPath path, IReadOnlyList<MetaDataLabel> metaData)> GetHierarchy()
        {
            // Each default setting is a tab-separated line. The first field is a path parsed with
            // '#' as the separator, and the remaining fields are labels. For example, a line
            // holding A#B, Duration and Sex gives path A#B with a numerical Duration label and a
            // plain Sex label.
            foreach (var settings in SetTreeHierarchyOptions.DefaultHierarchyHR())
            {
                var splitSettings =
                    settings.Split('\t');
                var retVal = new RigidPath(splitSettings[0], '#');
                var metadataInterpretation =
                    splitSettings.Skip(1).Select(x => x == "Duration" ? new MetaDataNumericalValues(x) as MetaDataLabel : new MetaDataLabel(x))
                        .ToList();
                // Results are produced lazily, so the settings are parsed again on each
                // enumeration.
                yield return (retVal, metadataInterpretation as IReadOnlyList<MetaDataLabel>);
            }
        }

        public Task<MetaDataCollection> GetTaxonomyValuesAsync(string taxonomyRank)
        {
            var sessionService = StructureMapContainer.Container.GetInstance<ISessionApi>();
            // The taxonomy rank alone forms the request, which runs on the thread pool.
            var sessionParameters =
                new SessionQueryTargetEndpointParameters(taxonomyRank);
            return Task.Run(() =>
                sessionService
                    .ExecuteSessionMethod<SessionQueryTargetEndpointParameters, SessionQueryTargetEndpointResult>(
                        sessionParameters).MetadaLabelsAndValues);
        }
    }
}
