using System;
using System.Collections.Generic;

namespace Toolbox.Client.Declarations.GapFilling
{
    /// <summary>
    /// The control that shows a gap filling session, as the other parts of the program call it (help bits).
    /// </summary>
    public interface IGapFillingSessionControl
    {
        void MarkByWs(Guid wsCalculatorGuid);

        void HighlightChemicalsWithTheSameSmilesAsTarget(IGapFillingStateList list);

        void HighlightDataIds(ISet<int> dataIds, IGapFillingStateList gfList);

        void UpdateCanAcceptPrediction();
    }
}
