/*
 * Carries a request to simulate one chemical's metabolism with a chosen simulator, and an answer
 * holding the simulation result, for the session call GetMetabolitesOf, named after the
 * parameters' type.
 */
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Metabolism;
using Toolbox.General.Objects;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.Metabolism
{
    /// <summary>
    /// Simulates the metabolism of a chemical.
    /// </summary>
    public class GetMetabolitesOfAPIParameters : SessionBasicParameters
    {
        /// <summary>
        /// Derives from the basic parameters, so the call is tied to no document or list.
        /// </summary>
        public GetMetabolitesOfAPIParameters(IMetabolismToolboxObjectInfo simulator, TaskChem chemical)
        {
            Simulator = simulator;
            Chemical = chemical;
        }

        public IMetabolismToolboxObjectInfo Simulator { get; }

        public TaskChem Chemical { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetMetabolitesOfAPIParameters"/>.
    /// </summary>
    public class GetMetabolitesOfAPIResult : SessionBasicResult
    {
        public TbMetabolismResult MetabolismResult { get; set; }
    }
}
