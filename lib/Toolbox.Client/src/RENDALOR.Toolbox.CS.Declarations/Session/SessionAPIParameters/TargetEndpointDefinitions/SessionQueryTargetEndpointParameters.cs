/*
 * Carries a query about an endpoint path or a taxonomy rank to a session call, and its answer
 * back. The path constructors chain, so each sets its own values on top of the shorter one's. The
 * rank constructor sets only TaxonomyRank.
 */
using System.Collections.Generic;
using Toolbox.General.EndpointTree;
using Toolbox.General.EndpointTree.Statistic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.TargetEndpointDefinitions
{
    /// <summary>
    /// Asks for the metadata of the data at an endpoint path (their labels, or their values), or for the values of a taxonomy rank.
    /// </summary>
    public class SessionQueryTargetEndpointParameters : SessionBasicParameters
    {
        public SessionQueryTargetEndpointParameters(IRigidPath path)
        {
            Path = path;
        }

        public SessionQueryTargetEndpointParameters(IRigidPath path, IEnumerable<MetaDataLabel> metadataOfInterest)
            : this(path)
        {
            // Copies the labels into a new list, so later changes to the caller's sequence don't
            // reach the query; a null sequence stays null rather than becoming empty.
            MetadataOfInterest = metadataOfInterest == null ? null : new List<MetaDataLabel>(metadataOfInterest);
        }

        public SessionQueryTargetEndpointParameters(IRigidPath path, MetaDataCollection definedMetadata, IEnumerable<MetaDataLabel> metadataOfInterest,
            List<MetaDataLabel> updatePath)
            : this(path, metadataOfInterest)
        {
            DefinedMetadata = definedMetadata;
            UpdatePath = updatePath;
        }

        /// <summary>
        /// Does not chain to the path constructors, so Path and all the metadata properties stay
        /// null.
        /// </summary>
        public SessionQueryTargetEndpointParameters(string taxonomyRank)
        {
            TaxonomyRank = taxonomyRank;
        }

        public IRigidPath Path { get; }

        public IReadOnlyList<MetaDataLabel> MetadataOfInterest { get; }

        public MetaDataCollection DefinedMetadata { get; }

        public List<MetaDataLabel> UpdatePath { get; }

        public string TaxonomyRank { get; }
    }

    public class SessionQueryTargetEndpointResult : SessionBasicResult
    {
        /// <summary>
        /// Starts as an empty list, while MetadaLabelsAndValues stays null until set.
        /// </summary>
        public IReadOnlyList<MetaDataLabel> MetadaLabels { get; set; } = new List<MetaDataLabel>();

        public MetaDataCollection MetadaLabelsAndValues { get; set; }
    }
}
