using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.InputSearch
{
    /// <summary>
    /// Answer to a search that puts the chemicals found into a list of the document.
    /// </summary>
    public class SessionSearchResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the id of the list made of the chemicals found, -1 when none was found.
        /// </summary>
        public int ResultListId { get; set; } = -1;

        public IReadOnlyList<ChemicalRef> ChemicalList { get; set; }

        /// <summary>
        /// Gets or sets what was found, for the user.
        /// </summary>
        public string Message { get; set; }
    }
}
