using System.Collections.Generic;
using Toolbox.Client.Declarations;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the data sources (databases, inventories) that hold a chemical.
    /// </summary>
    public class GetChemicalSourcesParameters : SessionBasicParameters
    {
        public GetChemicalSourcesParameters(IChemical chemical)
        {
            Chemical = chemical;
        }

        public IChemical Chemical { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetChemicalSourcesParameters"/>.
    /// </summary>
    public class GetChemicalSourcesResult : SessionBasicResult
    {
        public IReadOnlyList<string> Sources { get; set; } = new List<string>();
    }
}
