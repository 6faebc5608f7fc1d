using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Results;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A row of the data matrix: produces the results of the chemicals of a list
    /// </summary>
    public interface IResultProducer
    {
        int Id { get; }

        string Caption { get; }

        IReadOnlyList<string> FullPath { get; }

        IReadOnlyList<IResultProducer> ChildNodes { get; }

        List<string> RelevantDataSources { get; set; }

        IEnumerable<ToolboxResult> GetResults(IChemical chemical, bool aggregatedData);
    }
}
