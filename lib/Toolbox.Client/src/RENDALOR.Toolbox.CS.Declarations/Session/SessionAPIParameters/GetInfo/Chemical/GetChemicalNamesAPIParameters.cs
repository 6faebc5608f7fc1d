using System.Collections.Generic;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical
{
    /// <summary>
    /// Asks for the names of a chemical.
    /// </summary>
    public class GetChemicalNamesAPIParameters : SessionBasicParameters
    {
        public GetChemicalNamesAPIParameters(IChem chemical)
        {
            Chemical = chemical;
        }

        public IChem Chemical { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetChemicalNamesAPIParameters"/>.
    /// </summary>
    public class GetChemicalNamesAPIResult : SessionBasicResult
    {
        public IReadOnlyList<string> ChemNames { get; set; }
    }
}
