/*
 * A data matrix row as a tree node that derives its identity from its parent and fetches its data
 * through the session. The constructor computes ParentId and FullPath from the parent and adds the
 * row to the parent's children. FullPath feeds the Designation behind RigidPath, Description and
 * Equals, and also the session query in GetResults. GetNodeStatistic calls GetResults once per
 * chemical of a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Results;
using RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data;
using Toolbox.Client.Declarations.Remote;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Metadata;
using Toolbox.General.Objects;

namespace Toolbox.Client.Declarations.DataStructures.ResultProducers
{
    /// <summary>
    /// A row of the data matrix: a node of the endpoint tree whose results are the data the session holds at its path.
    /// </summary>
    public class ResultProducer : IResultProducer, ITreeNodePredefinedEndpoint
    {
        private readonly ISessionApi _sessionApi;
        private readonly List<ResultProducer> _childNodes = new List<ResultProducer>();
        private readonly Designation _designation;

        public ResultProducer(ISessionApi sessionApi, int id, ResultProducer parent, string caption)
        {
            _sessionApi = sessionApi;
            Id = id;
            // Roots get -1, which never clashes with ProducerTree ids, since those start at 1.
            ParentId = parent?.Id ?? -1;
            Parent = parent;
            Caption = caption;
            // The parent's path plus this caption: parent [A] and caption B give [A,B], and a root
            // gives [caption].
            FullPath = (parent?.FullPath ?? Array.Empty<string>()).Append(caption).ToList();
            _designation = new Designation(FullPath, new Description());
            // This runs last, so the row is fully set before it becomes visible in the parent's
            // ChildNodes.
            parent?._childNodes.Add(this);
        }

        public int Id { get; }

        public int ParentId { get; }

        public IResultProducer Parent { get; }

        public ResultFilterType ResultsFilter { get; internal set; }

        public string Caption { get; }

        public IReadOnlyList<string> FullPath { get; }

        public IReadOnlyList<IResultProducer> ChildNodes => _childNodes;

        public List<string> RelevantDataSources { get; set; }

        public IReadOnlyList<string> PathCaptions => FullPath;

        /// <summary>
        /// Rows of this type never have flex paths or dependencies, so these members are fixed
        /// empty values.
        /// </summary>
        public IEnumerable<IToolboxObjectInfo> DependOnObjects => Enumerable.Empty<IToolboxObjectInfo>();

        /// <summary>
        /// The same list as ChildNodes, exposed as tree nodes.
        /// </summary>
        public IReadOnlyList<ITreeNode> ChildTreeNodes => _childNodes;

        public IReadOnlyList<string> FlexPathValues => Array.Empty<string>();

        public IReadOnlyList<string> FlexPathNames => Array.Empty<string>();

        public bool DynamicTreeHierarchySet { get; set; }

        public IRigidPath RigidPath => _designation.RigidPath;

        public IDescription Description => _designation.Description;

        public bool Equals(IDesignation other) => _designation.Equals(other);

        /// <summary>
        /// The data of <paramref name="chemical"/> at this row and below it, each value by its own id.
        /// </summary>
        public IEnumerable<ToolboxResult> GetResults(IChemical chemical, bool aggregatedData = false)
        {
            var result = _sessionApi.ExecuteSessionMethod<SessionGetChemicalDataParameters, SessionGetChemicalDataResult>(
                new SessionGetChemicalDataParameters(chemical.Id, FullPath, aggregatedData));
            // A failed call gives an empty bucket, not an exception.
            return new ToolboxResultBucket(result.Success ? result.Results : Enumerable.Empty<ToolboxResult>());
        }

        public NodeStatistic GetNodeStatistic(IChemicalList list)
        {
            // Counts the chemicals at indexes 0 to Count-1 with at least one non-aggregated
            // result. With three chemicals of which two have data, the count is 2. Each chemical
            // costs one session call.
            return new NodeStatistic(Enumerable.Range(0, list.Count).Count(i => GetResults(list.Chemical(i)).Any()));
        }

        public override string ToString() => Caption;
    }
}
