using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Substance
{
    /// <summary>
    /// The chemicals found by a search of the server API, with the server's message about the search.
    /// </summary>
    public class SearchTaskChemResult : ISearchChemResult
    {
        private readonly List<IChem> _chemicals;

        public SearchTaskChemResult(IEnumerable<IChem> chemicals)
        {
            _chemicals = chemicals?.ToList() ?? new List<IChem>();
        }

        /// <summary>
        /// Gets a value indicating whether the search has a hit.
        /// </summary>
        public bool Result => _chemicals.Count > 0;

        public string Message { get; set; }

        public IEnumerator<IChem> GetEnumerator() => _chemicals.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
