using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.EndpointTree;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Data
{
    /// <summary>
    /// Asks for the data of a chemical at a position of the endpoint tree (the root for all its data).
    /// </summary>
    public class GetDataApiParameters : SessionBasicParameters
    {
        public GetDataApiParameters(TaskChem chemical, Designation restrictions)
        {
            Chemical = chemical;
            Restrictions = restrictions;
        }

        public TaskChem Chemical { get; }

        /// <summary>
        /// Gets the position, and the metadata the data must have.
        /// </summary>
        public Designation Restrictions { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetDataApiParameters"/>.
    /// </summary>
    public class GetDataApiResult : SessionBasicResult
    {
        public IReadOnlyList<IDataPoint> DataPoints { get; set; }
    }
}
