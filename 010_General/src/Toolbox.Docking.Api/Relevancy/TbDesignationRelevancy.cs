using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Toolbox.Docking.Api.Data;

namespace Toolbox.Docking.Api.Relevancy
{
    /// <summary>
    /// Relevancy of an endpoint (rigid path in the endpoint tree plus metadata), as passed through the docking API.
    /// </summary>
    [DataContract(Name = "TbDesignationRelevancy", Namespace = "")]
    public class TbDesignationRelevancy
    {
        [DataMember(Name = "MetadataLocation")]
        List<string> _metadataLocation;

        public TbDesignationRelevancy(IEnumerable<string> metadataLocation, TbMetadata metadata, TbRelevancy relevancy)
        {
            _metadataLocation = metadataLocation?.ToList() ?? new List<string>();
            Metadata = metadata;
            Relevancy = relevancy;
        }

        /// <summary>
        /// Gets the rigid path of the endpoint.
        /// </summary>
        public IReadOnlyList<string> MetadataLocation => _metadataLocation;

        [DataMember(Name = "Metadata")]
        public TbMetadata Metadata { get; private set; }

        [DataMember(Name = "Relevancy")]
        public TbRelevancy Relevancy { get; private set; }
    }
}
