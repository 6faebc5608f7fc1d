using System.Collections.Generic;

namespace Toolbox.Modules.DataMatrix
{
    /// <summary>
    /// Base of the source of the data matrix view: the columns (chemicals) the user has marked.
    /// </summary>
    public abstract class DataMatrixSource
    {
        /// <summary>
        /// Gets the indices in the list of the chemicals marked in the data matrix.
        /// </summary>
        public List<int> HighlightedChemIndices { get; } = new List<int>();
    }
}
