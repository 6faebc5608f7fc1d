/*
 * Carries the inputs for invoking a query tool: the chemical list, a query mode and an optional
 * callback for when the search completes.
 */
using System.Collections.Generic;
using Toolbox.Client.Declarations;

namespace Toolbox.Infrastructure.Declarations
{
    public class InvokeQueryToolArgs
    {
        /// <summary>
        /// Leaves List null, Mode at its enum default and SearchCompletedCallback null; the
        /// callback cannot be set later because its setter is private.
        /// </summary>
        public InvokeQueryToolArgs()
        {

        }

        public InvokeQueryToolArgs(IChemicalList list, SearchCompletedCallback callback = null)
        {
            this.List = list;
            this.SearchCompletedCallback = callback;
        }

        public IChemicalList List { get; set; }
        /// <summary>
        /// Neither constructor assigns Mode, so callers set it after construction.
        /// </summary>
        public QueryToolMode Mode { get; set; }
        public SearchCompletedCallback SearchCompletedCallback { get; private set; }
    }
}
