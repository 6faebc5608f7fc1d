using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using RENDALOR.Toolbox.CS.Declarations.Results;
using Toolbox.General.EndpointTree;

namespace Toolbox.Client.Declarations
{
    /// <summary>
    /// A row of the data matrix: produces the results of the chemicals of a list.
    /// </summary>
    public interface IResultProducer : ITreeNode
    {
        new int Id { get; }

        new string Caption { get; }

        IReadOnlyList<string> FullPath { get; }

        IReadOnlyList<IResultProducer> ChildNodes { get; }

        /// <summary>
        /// Gets the row above, or null for a top row.
        /// </summary>
        IResultProducer Parent { get; }

        List<string> RelevantDataSources { get; set; }

        /// <summary>
        /// Gets which of the values of a cell the row shows: all of them, their mean, the lowest or the highest.
        /// </summary>
        ResultFilterType ResultsFilter { get; }

        IEnumerable<ToolboxResult> GetResults(IChemical chemical, bool aggregatedData = false);

        /// <summary>
        /// How many chemicals of <paramref name="list"/> have values in this row.
        /// </summary>
        NodeStatistic GetNodeStatistic(IChemicalList list);
    }
}
