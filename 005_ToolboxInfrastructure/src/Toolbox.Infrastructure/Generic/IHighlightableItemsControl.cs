using System.Collections.Generic;

namespace Toolbox.Infrastructure.Generic
{
    // Define an interface for controls that can highlight items
    public interface IHighlightableItemsControl
    {
        /// <summary>
        /// This is write-only; the control receives the items but callers cannot read them back.
        /// </summary>
        IEnumerable<HighlightedItemModel> HighlightedSource { set; }
    }
}
