using Toolbox.General.Chemical;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical
{
    /// <summary>
    /// Asks for the type of substance of a chemical (mono-constituent, multi-constituent, ...).
    /// </summary>
    public class GetSubstanceTypeApiParameters : SessionBasicParameters
    {
        public GetSubstanceTypeApiParameters(IChem chemical)
        {
            Chemical = chemical;
        }

        public IChem Chemical { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetSubstanceTypeApiParameters"/>.
    /// </summary>
    public class GetSubstanceTypeApiResult : SessionBasicResult
    {
        public SubstanceType SubstanceType { get; set; }
    }
}
