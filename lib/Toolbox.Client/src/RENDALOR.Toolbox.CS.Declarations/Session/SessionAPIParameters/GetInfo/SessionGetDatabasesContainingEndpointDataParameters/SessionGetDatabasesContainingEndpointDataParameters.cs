using RENDALOR.Queries.Definitions.DataQuery;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.SessionGetDatabasesContainingEndpointDataParameters
{
    /// <summary>
    /// Asks for the databases that hold data for an endpoint, for the chemicals of a list.
    /// </summary>
    public class SessionGetDatabasesContainingEndpointDataParameters : SessionListParameters
    {
        public SessionGetDatabasesContainingEndpointDataParameters(int documentId, int listId)
            : base(documentId, listId)
        {
        }

        /// <summary>
        /// Gets or sets the endpoint (position in the endpoint tree and metadata) to look for.
        /// </summary>
        public DataPointQuery DataPointQuery { get; set; }
    }
}
