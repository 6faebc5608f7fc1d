using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical
{
    /// <summary>
    /// Asks for the CAS number and names of a chemical.
    /// </summary>
    public class GetChemicalIdentityAPIParameters : SessionBasicParameters
    {
        public GetChemicalIdentityAPIParameters(ChemicalRef chemical)
        {
            Chemical = chemical;
        }

        public ChemicalRef Chemical { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetChemicalIdentityAPIParameters"/>.
    /// </summary>
    public class GetChemicalIdentityAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the CAS number, 0 when the chemical has none.
        /// </summary>
        public long Cas { get; set; }

        public IReadOnlyList<string> Names { get; set; }
    }
}
