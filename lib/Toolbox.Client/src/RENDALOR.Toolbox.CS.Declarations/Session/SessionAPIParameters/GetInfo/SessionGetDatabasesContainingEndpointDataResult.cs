using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Answer to <see cref="SessionGetDatabasesContainingEndpointDataParameters.SessionGetDatabasesContainingEndpointDataParameters"/>.
    /// </summary>
    public class SessionGetDatabasesContainingEndpointDataResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the names of the databases with data for the endpoint.
        /// </summary>
        public List<string> Databases { get; set; }
    }
}
