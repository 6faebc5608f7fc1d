using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// Formats the results of the data matrix as text.
    /// </summary>
    public interface IResultFormatter
    {
        /// <summary>
        /// The text of the results of a data matrix cell; <paramref name="smiles"/> is the chemical's, for unit conversions by molecular weight.
        /// </summary>
        string Format(IEnumerable<ToolboxResult> results, string smiles);
    }
}
