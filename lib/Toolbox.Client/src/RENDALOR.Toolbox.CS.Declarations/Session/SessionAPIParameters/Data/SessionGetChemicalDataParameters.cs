using System;
using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data
{
    /// <summary>
    /// Asks for the data of a chemical at an endpoint path (a row of the data matrix) and below it.
    /// </summary>
    public class SessionGetChemicalDataParameters : SessionBasicParameters
    {
        public SessionGetChemicalDataParameters(Guid chemicalId, IReadOnlyList<string> path, bool aggregated)
        {
            ChemicalId = chemicalId;
            Path = path;
            Aggregated = aggregated;
        }

        public Guid ChemicalId { get; }

        public IReadOnlyList<string> Path { get; }

        /// <summary>
        /// Gets a value that is true for one value made of all the values found.
        /// </summary>
        public bool Aggregated { get; }
    }

    /// <summary>
    /// Answer to <see cref="SessionGetChemicalDataParameters"/>.
    /// </summary>
    public class SessionGetChemicalDataResult : SessionBasicResult
    {
        public IReadOnlyList<ToolboxResult> Results { get; set; }
    }

    /// <summary>
    /// Asks for the endpoint tree: the paths of the data that the session's sources hold.
    /// </summary>
    public class SessionGetEndpointTreeParameters : SessionBasicParameters
    {
    }

    /// <summary>
    /// Answer to <see cref="SessionGetEndpointTreeParameters"/>.
    /// </summary>
    public class SessionGetEndpointTreeResult : SessionBasicResult
    {
        public IReadOnlyList<IReadOnlyList<string>> Paths { get; set; }
    }
}
