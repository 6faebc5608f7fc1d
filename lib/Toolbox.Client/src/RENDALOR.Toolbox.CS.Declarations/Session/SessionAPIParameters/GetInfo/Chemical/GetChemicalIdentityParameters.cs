using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo.Chemical
{
    /// <summary>
    /// Asks for an identity of a chemical: "Cas", "Name", "Smiles", "CasSmilesRelation" or "Sources".
    /// </summary>
    public class GetChemicalIdentityParameters : SessionBasicParameters
    {
        public GetChemicalIdentityParameters(Guid chemicalId, string kind)
        {
            ChemicalId = chemicalId;
            Kind = kind;
        }

        public Guid ChemicalId { get; }

        public string Kind { get; }
    }

    /// <summary>
    /// Answer to <see cref="GetChemicalIdentityParameters"/>: the values (a chemical may have several names or sources).
    /// </summary>
    public class GetChemicalIdentityResult : SessionBasicResult
    {
        public IReadOnlyList<string> Values { get; set; } = new List<string>();
    }
}
