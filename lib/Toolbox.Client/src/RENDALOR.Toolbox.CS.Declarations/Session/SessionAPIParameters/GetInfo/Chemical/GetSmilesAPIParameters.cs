using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical
{
    /// <summary>
    /// Asks for the SMILES of a chemical.
    /// </summary>
    public class GetSmilesAPIParameters : SessionBasicParameters
    {
        public GetSmilesAPIParameters(IChem chemical)
        {
            Chemical = chemical;
        }

        public IChem Chemical { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetSmilesAPIParameters"/>.
    /// </summary>
    public class GetSmilesAPIResult : SessionBasicResult
    {
        public string Smiles { get; set; }
    }
}
