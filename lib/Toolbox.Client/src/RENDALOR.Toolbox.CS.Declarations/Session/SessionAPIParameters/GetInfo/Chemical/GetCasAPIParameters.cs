using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical
{
    /// <summary>
    /// Asks for the CAS number of a chemical.
    /// </summary>
    public class GetCasAPIParameters : SessionBasicParameters
    {
        public GetCasAPIParameters(IChem chemical)
        {
            Chemical = chemical;
        }

        public IChem Chemical { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetCasAPIParameters"/>.
    /// </summary>
    public class GetCasAPIResult : SessionBasicResult
    {
        public long Cas { get; set; }
    }
}
