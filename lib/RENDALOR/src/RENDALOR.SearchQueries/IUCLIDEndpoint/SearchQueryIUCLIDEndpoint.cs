using System.Collections.Generic;
using RENDALOR.Queries.Definitions.DataQuery;

namespace RENDALOR.SearchQueries.IUCLIDEndpoint
{
    /// <summary>Query for the IUCLID endpoint study records of a substance: the text metadata they must have.</summary>
    public class SearchQueryIUCLIDEndpoint : DataQuery
    {
        public List<TextQuery> TextMetadata { get; set; } = new List<TextQuery>();
    }

    /// <summary>The properties an IUCLID id search may look in.</summary>
    public static class IUCLIDEndpointSearchConstants
    {
        /// <summary>The IUCLID entity types whose ids may be searched.</summary>
        public static readonly List<string> IUCLIDSearchAllowProps = new List<string> { "Substance", "Mixture", "ReferenceSubstance", "Dossier" };
    }
}
