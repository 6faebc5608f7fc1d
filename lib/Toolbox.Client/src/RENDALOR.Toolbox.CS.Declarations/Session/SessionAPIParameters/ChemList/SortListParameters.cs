using System.Collections.Generic;
using RENDALOR.Toolbox.CS.Declarations.Declarations;
using Toolbox.General.Tools;

namespace RENDALOR.Toolbox.CS.Declarations.Session.SessionAPIParameters.ChemList
{
    /// <summary>
    /// Sorts the chemicals of a list by their values in a data matrix row. Without a sort type it only asks for
    /// the units (or scales) of the row's values that the list can be sorted against.
    /// </summary>
    public class SortListParameters : SessionListParameters
    {
        public SortListParameters(int producerId, int listId, int documentId)
            : base(documentId, listId)
        {
            ProducerId = producerId;
        }

        public SortListParameters(SortType sortType, int producerId, int listId, int documentId)
            : this(producerId, listId, documentId)
        {
            SortType = sortType;
        }

        public int ProducerId { get; }

        /// <summary>
        /// Gets the order of the sort; null: only the units are asked for.
        /// </summary>
        public SortType? SortType { get; }

        /// <summary>
        /// Gets or sets the unit (or scale) whose values give the order; the chemicals without such values go last.
        /// </summary>
        public SortCriteria UnitToSortAgainst { get; set; }
    }

    /// <summary>
    /// Answer to <see cref="SortListParameters"/>: the units of the row's values, with how many chemicals and values each has.
    /// </summary>
    public class SortListResult : SessionBasicResult
    {
        public List<SortCriteria> Units { get; set; } = new List<SortCriteria>();
    }
}
