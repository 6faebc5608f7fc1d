using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// The names of a chemical (a cell of the chemical name row).
    /// </summary>
    public class ChemicalNameResult : ToolboxResult
    {
        public IReadOnlyList<string> Names { get; set; }
    }
}
