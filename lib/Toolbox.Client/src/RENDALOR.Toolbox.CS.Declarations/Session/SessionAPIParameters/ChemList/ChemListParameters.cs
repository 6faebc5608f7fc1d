using System;
using System.Collections.Generic;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList
{
    /// <summary>
    /// Gives a list another caption; the document itself when the list id is -1.
    /// </summary>
    public class SessionRenameListParameters : SessionListParameters
    {
        public SessionRenameListParameters(int listId, int documentId, string caption)
            : base(documentId, listId)
        {
            Caption = caption;
        }

        public string Caption { get; }
    }

    public class SessionRenameListResult : SessionBasicResult
    {
    }

    /// <summary>
    /// How the target chemical of a list is multiplied into products.
    /// </summary>
    public enum MultiplicationType
    {
        Metabolism,
        Tautomerism,
        Decomposition
    }

    /// <summary>
    /// The multiplication asked: its type and, for a metabolism, the simulator.
    /// </summary>
    public class ListMultiplicationOptions
    {
        public ListMultiplicationOptions(MultiplicationType type, Guid simulator = default)
        {
            Type = type;
            Simulator = simulator;
        }

        public MultiplicationType Type { get; }

        public Guid Simulator { get; }
    }

    /// <summary>
    /// Multiplies the target chemical of a list into lists of its products (metabolites, tautomers, components).
    /// </summary>
    public class MultiplyStructureToListAPIParameters : SessionListParameters
    {
        public MultiplyStructureToListAPIParameters(int documentId, int listId, ListMultiplicationOptions options)
            : base(documentId, listId)
        {
            Options = options;
        }

        public ListMultiplicationOptions Options { get; }
    }

    /// <summary>
    /// Answer to <see cref="MultiplyStructureToListAPIParameters"/>: the list made and its child lists.
    /// </summary>
    public class MultiplyStructureToListAPIResult : SessionBasicResult
    {
        public bool Canceled { get; set; }

        public int ResultListId { get; set; } = -1;

        public IReadOnlyList<int> ChildListsIds { get; set; } = new List<int>();
    }
}
