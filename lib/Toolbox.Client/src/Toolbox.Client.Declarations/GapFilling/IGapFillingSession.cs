using System;
using System.Collections.Generic;

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// The gap filling session of a gap filling state list
    /// </summary>
    public interface IGapFillingSession
    {
        /// <summary>
        /// The view of the session (its chart)
        /// </summary>
        IGapFillingViewControl ViewControl { get; }
    }

    /// <summary>
    /// What can be marked or highlighted in the view of a gap filling session
    /// </summary>
    public interface IGapFillingViewControl
    {
        /// <summary>
        /// Marks the data points calculated by the calculator
        /// </summary>
        void MarkByWs(Guid calculator);

        void HighlightChemicalsWithTheSameSmilesAsTarget(IGapFillingStateList list);

        void HighlightDataIds(IEnumerable<Guid> dataIds, IGapFillingStateList list);
    }

    /// <summary>
    /// A gap filling state shown as an item (of the document tree)
    /// </summary>
    public interface IGapFillingState
    {
    }
}
