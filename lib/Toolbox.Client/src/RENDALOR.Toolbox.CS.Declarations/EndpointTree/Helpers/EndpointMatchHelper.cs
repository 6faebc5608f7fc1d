using System.Collections.Generic;
using System.Linq;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Endpoint;
using Toolbox.General.Metadata;

namespace RENDALOR.Toolbox.CS.Declarations.EndpointTree.Helpers
{
    /// <summary>
    /// Matching of endpoint tree nodes against a designation.
    /// </summary>
    public static class EndpointMatchHelper
    {
        /// <summary>
        /// Matches an endpoint node against a designation.
        /// </summary>
        /// <param name="endpoint">The endpoint tree node.</param>
        /// <param name="designation">The designation to look for.</param>
        /// <param name="matchLength">Number of path elements (rigid nodes and metadata) of the node that match the designation.</param>
        public static EndpointPathMatchResult Match(ITreeNodeEndpoint endpoint, IDesignation designation, out int matchLength)
        {
            matchLength = 0;

            if (endpoint?.RigidPath != null && designation?.RigidPath != null && designation.RigidPath.Count > endpoint.RigidPath.Count
                && designation.RigidPath.Contains(endpoint.RigidPath))
            {
                matchLength = designation.RigidPath.Count;
                return EndpointPathMatchResult.RigidDescendant;
            }

            if (endpoint?.RigidPath == null || designation?.RigidPath == null || !endpoint.RigidPath.Equals(designation.RigidPath))
            {
                return EndpointPathMatchResult.NoMatch;
            }

            IDescription nodeDescription = endpoint.Description ?? Description.EmptyDescription;
            IDescription description = designation.Description ?? Description.EmptyDescription;

            matchLength = endpoint.RigidPath.Count;

            if (nodeDescription.IsEmpty() && description.IsEmpty())
            {
                return EndpointPathMatchResult.SamePath;
            }

            if (nodeDescription.Equals(description))
            {
                matchLength += nodeDescription.MetaDataCount;
                return EndpointPathMatchResult.ExactMatchWithDescription;
            }

            if (description.Contains(nodeDescription))
            {
                matchLength += nodeDescription.MetaDataCount;
                return EndpointPathMatchResult.PathMatch;
            }

            if (nodeDescription.Satisfied(description))
            {
                matchLength += nodeDescription.MetaDataCount;
                return EndpointPathMatchResult.ClosePathMatch;
            }

            return EndpointPathMatchResult.NoMatch;
        }

        /// <summary>
        /// Matches two rigid paths: the same path, or <paramref name="position"/> below <paramref name="path"/>.
        /// </summary>
        public static EndpointPathMatchResult HardPathsMatch(IRigidPath path, IRigidPath position)
        {
            if (path == null || position == null)
            {
                return EndpointPathMatchResult.NoMatch;
            }

            if (path.Equals(position))
            {
                return EndpointPathMatchResult.SamePath;
            }

            return position.Count > path.Count && position.Contains(path) ? EndpointPathMatchResult.HardPathDescendant : EndpointPathMatchResult.NoMatch;
        }

        /// <summary>
        /// The endpoint nodes that lead to the designation, the best first: exact matches, then nodes whose metadata
        /// are part of the designation's, then nodes whose metadata cover the designation's; the longer match first.
        /// </summary>
        public static IEnumerable<ITreeNodeEndpoint> GetBestMatches(IDesignation designation, IEnumerable<ITreeNodeEndpoint> endpoints)
        {
            var matches = new List<(ITreeNodeEndpoint endpoint, int rank, int length)>();

            foreach (var endpoint in endpoints)
            {
                var result = Match(endpoint, designation, out int length);
                int rank = Rank(result);
                if (rank >= 0)
                {
                    matches.Add((endpoint, rank, length));
                }
            }

            return matches.OrderBy(m => m.rank).ThenByDescending(m => m.length).Select(m => m.endpoint).ToList();
        }

        private static int Rank(EndpointPathMatchResult result)
        {
            switch (result)
            {
                case EndpointPathMatchResult.SamePath:
                case EndpointPathMatchResult.ExactMatchWithDescription:
                    return 0;
                case EndpointPathMatchResult.PathMatch:
                    return 1;
                case EndpointPathMatchResult.ClosePathMatch:
                    return 2;
                default:
                    return -1;
            }
        }
    }
}
