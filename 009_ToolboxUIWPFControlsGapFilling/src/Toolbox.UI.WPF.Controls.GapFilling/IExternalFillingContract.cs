/*
 * Declares calls for marking, focusing and selecting points, keyed either by integer data point
 * ids or by chemical Guid ids. It also declares calls that request details for, or select,
 * CompoundPoint items against a state list.
 */
namespace Toolbox.UI.WPF.Controls.GapFilling
{
    using System;
    using System.Collections.Generic;

    using Toolbox.Client.Declarations;
    using Toolbox.UI.WPF.Controls.GapFilling.GraphDrawing.Models;

    using RENDALOR.Toolbox.CS.Declarations.GapFilling.History;

    public partial interface IExternalFillingContract
    {
        void MarkNodesFromDataPointIds(IEnumerable<int> dataPointIds, GFStateHistoryItem reasonToMark);

        void MarkNodesFromChemical(Guid chemicalId);

        void FocusNodesFromChemical(Guid chemicalId);

        /// <summary>
        /// Callers that omit the optional flags get no event raised and auto-scrolling left on.
        /// </summary>
        void SelectMultiplePointsByChemId(IEnumerable<Guid> ids, bool raiseEvent = false, bool autoScroll = true);

        void SelectPointsByDataId(List<int> ids);

        void RequestPointDetails(IEnumerable<CompoundPoint> enumerable, IGapFillingStateList state);

        void SelectChemicalsRequested(IEnumerable<CompoundPoint> chemicals, IGapFillingStateList list,
                                      bool autoScroll = true);
    }
}
