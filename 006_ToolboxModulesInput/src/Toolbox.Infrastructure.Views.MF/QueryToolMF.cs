using System;
using System.Collections.Generic;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Views.MF
{
    /// <summary>
    /// What the query tool window is opened for: its mode, the properties searched by value, and what to do with the list found.
    /// </summary>
    public class QueryToolMF
    {
        public QueryToolMF(QueryToolMode mode)
        {
            Mode = mode;
        }

        public QueryToolMode Mode { get; }

        /// <summary>
        /// Gets or sets the ids of the properties (identifiers) searched by value.
        /// </summary>
        public List<string> PropertyIds { get; set; } = new List<string>();

        /// <summary>
        /// Gets or sets the call made with the list found (null when none)..
        /// </summary>
        public Action<IChemicalList> SearchCompletedCallback { get; set; }
    }
}
