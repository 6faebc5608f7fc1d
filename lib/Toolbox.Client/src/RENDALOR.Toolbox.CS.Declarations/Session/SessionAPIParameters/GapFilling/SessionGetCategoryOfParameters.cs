using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.GapFilling
{
    /// <summary>
    /// The categories a profiler puts the given chemicals of a list in.
    /// </summary>
    public class SessionGetCategoryOfParameters : SessionListParameters
    {
        public SessionGetCategoryOfParameters(int documentId, int listId, Guid profilerId, List<Guid> chemicalIds)
            : base(documentId, listId)
        {
            ProfilerId = profilerId;
            ChemicalIds = chemicalIds;
        }

        public Guid ProfilerId { get; }

        public List<Guid> ChemicalIds { get; }
    }

    /// <summary>
    /// The categories of the chemicals (each once).
    /// </summary>
    public class SessionGetCategoryOfResult : SessionBasicResult
    {
        public List<string> Categories { get; set; } = new List<string>();
    }
}
