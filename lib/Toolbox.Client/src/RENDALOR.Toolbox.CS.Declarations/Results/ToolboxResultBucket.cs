using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Results
{
    /// <summary>
    /// The results of a data matrix cell; <see cref="FormattedResults"/> holds them as the cell shows them, when it was formatted.
    /// </summary>
    public class ToolboxResultBucket : List<ToolboxResult>
    {
        public ToolboxResultBucket(IEnumerable<ToolboxResult> results)
            : base(results)
        {
        }

        public IReadOnlyList<FormattedToolboxResult> FormattedResults { get; set; }
    }

    /// <summary>
    /// A result with the text the data matrix shows for it.
    /// </summary>
    public class FormattedToolboxResult
    {
        public FormattedToolboxResult(ToolboxResult toolboxResult, string text)
        {
            ToolboxResult = toolboxResult;
            Text = text;
        }

        public ToolboxResult ToolboxResult { get; }

        public string Text { get; }
    }
}
