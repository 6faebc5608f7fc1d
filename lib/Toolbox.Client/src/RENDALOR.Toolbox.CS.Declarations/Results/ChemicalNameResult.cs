using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// The names of a chemical (a cell of the chemical name row), shown as its text.
    /// </summary>
    public class ChemicalNameResult : ToolboxTextResult
    {
        public IReadOnlyList<string> Names { get; set; }
    }
}
