using System;
using System.Collections.Generic;
using Toolbox.General.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GetInfo
{
    /// <summary>
    /// Asks for the identity (CAS number, names, SMILES) of the chemicals of a list.
    /// </summary>
    public class GetSubstanceInfosParameters : SessionListParameters
    {
        public GetSubstanceInfosParameters(int documentId, int listId)
            : base(documentId, listId)
        {
        }
    }

    /// <summary>
    /// Answer to <see cref="GetSubstanceInfosParameters"/>, in the order of the list; null for a chemical the server does not know.
    /// </summary>
    public class GetSubstanceInfosResult : SessionBasicResult
    {
        public IReadOnlyList<SubstanceInfo> Substances { get; set; }
    }

    /// <summary>
    /// Asks which chemicals of a list may be exported (the others come from sources whose data may not leave the program).
    /// </summary>
    public class GetNonRestrictedChemicalsParameters : SessionListParameters
    {
        public GetNonRestrictedChemicalsParameters(int documentId, int listId)
            : base(documentId, listId)
        {
        }
    }

    public class GetNonRestrictedChemicalsResult : SessionBasicResult
    {
        public IReadOnlyList<Guid> Chemicals { get; set; }
    }
}
