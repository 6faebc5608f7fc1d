using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Substance;
using Toolbox.General.Server;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemicalSearch
{
    /// <summary>
    /// Searches the chemicals of the server's sources by name.
    /// </summary>
    public class SearchByNameAPIParameters : SessionBasicParameters
    {
        public SearchByNameAPIParameters(ICondition condition, string name, SearchNameOptions options)
        {
            Condition = condition;
            Name = name;
            Options = options;
        }

        /// <summary>
        /// Gets the stereo mode of the search.
        /// </summary>
        public ICondition Condition { get; }

        public string Name { get; }

        /// <summary>
        /// Gets the whole name, start of a name, or part of a name.
        /// </summary>
        public SearchNameOptions Options { get; }
    }

    /// <summary>
    /// Answer to <see cref="SearchByNameAPIParameters"/>.
    /// </summary>
    public class SearchByNameAPIResult : SessionBasicResult
    {
        /// <summary>
        /// Gets or sets the chemicals found.
        /// </summary>
        public IReadOnlyList<TaskChem> ResultChemicals { get; set; }
    }
}
